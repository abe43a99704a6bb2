// Stand-in for the AutoImageSize COM component (ais.dll), which is Windows-only and not
// to be had here. It resizes with SkiaSharp and writes the component's statistics line.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

using SkiaSharp;
using CydeNix.Imaging.AIS;

namespace ImgSize2Lib
{
	public class AutoImageSizeClass
	{
		private const string VERSION = "2.0 (SkiaSharp stand-in)";

		private AspectRatioGuides aspectRatioGuide = AspectRatioGuides.Album;
		private ResizeFilters resizeFilter = ResizeFilters.Bicubic;
		private int jpgQuality = 75;
		private string cacheDir = "";
		private string cacheWebPath = "";
		private string regName;
		private string regCode;
		private string statistics = "";
		private SKColor background = SKColors.White;

		public AspectRatioGuides AspectRatioGuide
		{
			get { return aspectRatioGuide; }
			set { aspectRatioGuide = value; }
		}

		public ResizeFilters ResizeFilter
		{
			get { return resizeFilter; }
			set { resizeFilter = value; }
		}

		public int JPGQuality
		{
			get { return jpgQuality; }
			set { jpgQuality = value; }
		}

		public string CacheDir
		{
			get { return cacheDir; }
			set { cacheDir = value; }
		}

		public string CacheWebPath
		{
			get { return cacheWebPath; }
			set { cacheWebPath = value; }
		}

		public string RegName
		{
			set { regName = value; }
		}

		public string RegCode
		{
			set { regCode = value; }
		}

		public string Statistics
		{
			get { return statistics; }
		}

		public void SetPNGDefaultBackground(int paletteIndex, int r, int g, int b, int gray)
		{
			background = new SKColor((byte) r, (byte) g, (byte) b);
		}

		public string ChangeImageSize(string inputFile, int width, int height)
		{
			Stopwatch watch = Stopwatch.StartNew();
			using (SKCodec codec = SKCodec.Create(inputFile))
			{
				if (codec == null)
				{
					throw new IOException("Cannot read the image file " + inputFile);
				}

				int w = width;
				int h = height;
				int sourceWidth = codec.Info.Width;
				int sourceHeight = codec.Info.Height;
				switch (aspectRatioGuide)
				{
					case AspectRatioGuides.Width:
						h = width * sourceHeight / sourceWidth;
						break;
					case AspectRatioGuides.Height:
						w = height * sourceWidth / sourceHeight;
						break;
					case AspectRatioGuides.Album:
						int side = Math.Max(width, height);
						w = sourceWidth >= sourceHeight ? side : side * sourceWidth / sourceHeight;
						h = sourceWidth >= sourceHeight ? side * sourceHeight / sourceWidth : side;
						break;
				}

				string fileName = Path.GetFileNameWithoutExtension(inputFile) + "_" + w + "x" + h
					+ "_" + resizeFilter + "_" + jpgQuality + ".jpg";
				string cacheFile = Path.Combine(cacheDir, fileName);
				bool cached = File.Exists(cacheFile)
					&& File.GetLastWriteTimeUtc(cacheFile) >= File.GetLastWriteTimeUtc(inputFile);
				if (!cached)
				{
					using (SKBitmap bitmap = SKBitmap.Decode(codec))
					using (SKImage source = SKImage.FromBitmap(bitmap))
					using (SKSurface surface = SKSurface.Create(new SKImageInfo(w, h)))
					{
						surface.Canvas.Clear(background);
						surface.Canvas.DrawImage(source, new SKRect(0, 0, w, h), Sampling());
						using (SKImage image = surface.Snapshot())
						using (SKData data = image.Encode(SKEncodedImageFormat.Jpeg, jpgQuality))
						using (FileStream stream = File.Create(cacheFile))
						{
							data.SaveTo(stream);
						}
					}
				}

				statistics = "AutoImageSizeStats|version = " + VERSION
					+ "|Elapsed time = " + watch.Elapsed.TotalSeconds.ToString(CultureInfo.InvariantCulture)
					+ " seconds|" + (cached ? "Cached" : "Not cached")
					+ "|Original image size = " + sourceWidth + "x" + sourceHeight
					+ "|Transform filter = " + resizeFilter + "|JPEG quality = " + jpgQuality
					+ "|Aspect ratio guide = " + aspectRatioGuide;
				return cacheWebPath + "/" + fileName;
			}
		}

		private SKSamplingOptions Sampling()
		{
			switch (resizeFilter)
			{
				case ResizeFilters.Box:
					return new SKSamplingOptions(SKFilterMode.Nearest);
				case ResizeFilters.Triangle:
					return new SKSamplingOptions(SKFilterMode.Linear);
				case ResizeFilters.Gaussian:
				case ResizeFilters.BSpline:
				case ResizeFilters.Cubic1:
				case ResizeFilters.Simple:
					return new SKSamplingOptions(new SKCubicResampler(1f, 0f));
				case ResizeFilters.Cubic2:
					return new SKSamplingOptions(new SKCubicResampler(0.15f, 0.75f));
				case ResizeFilters.Hermite:
					return new SKSamplingOptions(new SKCubicResampler(0f, 0f));
				case ResizeFilters.Mitchell:
				case ResizeFilters.Bicubic:
					return new SKSamplingOptions(SKCubicResampler.Mitchell);
				default:
					return new SKSamplingOptions(SKCubicResampler.CatmullRom);
			}
		}
	}
}
