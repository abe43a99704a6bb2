/*
 * Checks the resize wrapper end to end: each test draws a one-color source image into its own
 * temporary folder, points the cache at that folder, resizes, and then decodes the written file
 * and parses the statistics to check the output size, the options that were used and whether the
 * result came from the cache. One test covers how transparent pixels are filled, and another shows
 * that statistics before any resize are rejected.
 */
using System;
using System.Drawing;
using System.IO;

using SkiaSharp;
using Xunit;

using AIS = CydeNix.Imaging.AIS;

namespace CydeNix.Imaging.Tests
{
	public class AutoImageSizeTests
	{
		/// <summary>
		/// Each case asks for 50x200 from a 1000x500 source: Album fits the larger requested side,
		/// 200, to the wider source side, giving 200x100; None keeps 50x200; Width keeps 50 and
		/// scales height to 25; Height keeps 200 and scales width to 400.
		/// </summary>
		[Theory]
		[InlineData(AIS.AspectRatioGuides.Album, 200, 100)]
		[InlineData(AIS.AspectRatioGuides.None, 50, 200)]
		[InlineData(AIS.AspectRatioGuides.Width, 50, 25)]
		[InlineData(AIS.AspectRatioGuides.Height, 400, 200)]
		public void ChangeImageSizeResizesByTheGuideAndServesTheCache(AIS.AspectRatioGuides guide, int width, int height)
		{
			// A fresh folder per run means no cache file left by an earlier run can make the first
			// call count as cached.
			string folder = Directory.CreateTempSubdirectory().FullName;
			string input = DrawImage(folder, "photo.jpg", 1000, 500, SKColors.Blue, SKEncodedImageFormat.Jpeg);
			AutoImageSize ais = CreateAutoImageSize(folder);
			ais.AspectRatioGuide = guide;
			ais.ResizeFilter = AIS.ResizeFilters.Box;
			ais.JPGQuality = 60;

			string webPath = ais.ChangeImageSize(input, 50, 200);
			ProcessingStatistics stats = ProcessingStatistics.FromAutoImageSize(ais);

			Assert.StartsWith("/cache/", webPath);
			// The cache folder is this test folder, so the output is found by taking the file name
			// from the web path.
			using (SKCodec codec = SKCodec.Create(Path.Combine(folder, Path.GetFileName(webPath))))
			{
				Assert.Equal(new SKSizeI(width, height), codec.Info.Size);
			}
			Assert.Equal(new Size(1000, 500), stats.OriginalSize);
			Assert.Equal(AIS.ResizeFilters.Box, stats.ResizeFilter);
			Assert.Equal(60, stats.JPGQuality);
			Assert.Equal(guide, stats.AspectRatioGuide);
			Assert.False(stats.IsCached);

			// Same input and options give the same path, and the second call is served from the
			// cache.
			Assert.Equal(webPath, ais.ChangeImageSize(input, 50, 200));
			Assert.True(ProcessingStatistics.FromAutoImageSize(ais).IsCached);

			// The filter is part of the cache file name, so changing it gives a new path.
			ais.ResizeFilter = AIS.ResizeFilters.Bell;
			Assert.NotEqual(webPath, ais.ChangeImageSize(input, 50, 200));
			Assert.Equal("Bell", ProcessingStatistics.FromAutoImageSize(ais).ResizeFilter.ToString());

			// The filter is still Bell here, so only the quality differs from the previous call;
			// the new name has no cached file yet.
			ais.JPGQuality = 80;
			Assert.NotEqual(webPath, ais.ChangeImageSize(input, 50, 200));
			Assert.False(ProcessingStatistics.FromAutoImageSize(ais).IsCached);
		}

		[Fact]
		public void TransparentPixelsComeOutInThePNGDefaultBackground()
		{
			string folder = Directory.CreateTempSubdirectory().FullName;
			string input = DrawImage(folder, "clear.png", 20, 20, SKColors.Transparent, SKEncodedImageFormat.Png);
			AutoImageSize ais = CreateAutoImageSize(folder);
			// The source is fully transparent, so every output pixel should come out as the
			// background color 200,30,40.
			ais.SetPNGDefaultBackground(0, Color.FromArgb(200, 30, 40), 0);

			string webPath = ais.ChangeImageSize(input, 20, 20);

			using (SKBitmap result = SKBitmap.Decode(Path.Combine(folder, Path.GetFileName(webPath))))
			{
				SKColor pixel = result.GetPixel(10, 10);
				// The ranges leave ten units of slack on each channel for lossy encoding of the
				// output.
				Assert.InRange(pixel.Red, 190, 210);
				Assert.InRange(pixel.Green, 20, 40);
				Assert.InRange(pixel.Blue, 30, 50);
			}
		}

		[Fact]
		public void StatisticsCannotBeReadBeforeAnyResize()
		{
			AutoImageSize ais = new AutoImageSize();

			// No ChangeImageSize call has been made, so parsing the statistics must fail with
			// ArgumentException.
			Assert.Throws<ArgumentException>(() => ProcessingStatistics.FromAutoImageSize(ais));
		}

		private static AutoImageSize CreateAutoImageSize(string cacheDir)
		{
			AutoImageSize ais = new AutoImageSize();
			ais.CacheDir = cacheDir;
			ais.CacheWebPath = "/cache";
			return ais;
		}

		/// <summary>
		/// Writes a width by height image filled with one color in the given format at quality 90
		/// and returns its path.
		/// </summary>
		private static string DrawImage(string folder, string name, int width, int height, SKColor color, SKEncodedImageFormat format)
		{
			string path = Path.Combine(folder, name);
			using (SKBitmap bitmap = new SKBitmap(width, height))
			{
				bitmap.Erase(color);
				using (SKData data = bitmap.Encode(format, 90))
				using (FileStream stream = File.Create(path))
				{
					data.SaveTo(stream);
				}
			}
			return path;
		}
	}
}
