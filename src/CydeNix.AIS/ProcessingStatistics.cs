/*
 * Turns the pipe-delimited statistics string of an AutoImageSize wrapper into typed, read-only
 * values. FromAutoImageSize runs the private constructor, which matches the whole string against
 * one regex and converts each captured group into a field. Fields are set only there, so an
 * instance reflects Statistics as it was when built.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

using AIS = CydeNix.Imaging.AIS;

namespace CydeNix.Imaging
{
	public sealed partial class ProcessingStatistics
	{

		/// <summary>
		/// Anchored at both ends, so the whole string must match; group 3 is free text, and the
		/// last group takes the rest of the line.
		/// </summary>
		private const string STATS_PATTERN = 
			@"^AutoImageSizeStats\|version = ([^|]+)\|Elapsed time = (\S+) seconds\|([^|]+)\|Original image size = (\d+)x(\d+)\|Transform filter = ([^|]+)\|JPEG quality = ([^|]+)\|Aspect ratio guide = (.+)$";

		private string aisVersion;
		private double elapsedTime;
		private bool isCached;
		private Size originalSize;
		private AIS.ResizeFilters filter;
		private int jpgQuality;
		private AIS.AspectRatioGuides guide;


		private ProcessingStatistics(AutoImageSize ais)
		{
			// A string not in the expected shape, such as one read before any resize, fails here
			// and throws below.
			Match m = Regex.Match(ais.Statistics, STATS_PATTERN);
			if (!m.Success)
			{
				throw new ArgumentException(
					"The statistics of this AutoImageSize cannot be read; has it resized an image yet?");
			}

			aisVersion = m.Groups[1].Value;
			// Invariant culture, so "1.25" parses as 1.25 whatever the thread's locale.
			elapsedTime = double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
			// Any text other than exactly "Cached" gives false.
			isCached = m.Groups[3].Value == "Cached";
			originalSize = new Size(int.Parse(m.Groups[4].Value), int.Parse(m.Groups[5].Value));
			// Enum.Parse accepts a member name or number, such as "Lanczos3" or "8"; an unknown
			// name throws ArgumentException.
			filter = (AIS.ResizeFilters) Enum.Parse(typeof(AIS.ResizeFilters), m.Groups[6].Value);
			jpgQuality = int.Parse(m.Groups[7].Value);
			guide = (AIS.AspectRatioGuides) Enum.Parse(typeof(AIS.AspectRatioGuides), m.Groups[8].Value);
		}


		public static ProcessingStatistics FromAutoImageSize(AutoImageSize ais) 
		{
			return new ProcessingStatistics(ais);
		}



		public override string ToString() 
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("AISVersion = " + this.AISVersion + "\n");
			sb.Append("ElapsedTime = " + this.ElapsedTime + " seconds\n");
			sb.Append("JPGQuality = " + this.JPGQuality + "\n");
			sb.Append("IsCached = " + this.IsCached + "\n");
			sb.Append("OriginalSize = " + this.OriginalSize + "\n");
			sb.Append("ResizeFilter = " + this.ResizeFilter + "\n");
			sb.Append("AspectRatioGuide = " + this.AspectRatioGuide);

			return sb.ToString();
		}




		public string AISVersion 
		{
			get { return aisVersion; }
		}

		public double ElapsedTime 
		{
			get { return elapsedTime; }
		}

		public int JPGQuality 
		{
			get { return jpgQuality; }
		}

		public bool IsCached 
		{
			get { return isCached; }
		}

		public Size OriginalSize 
		{
			get { return originalSize; }
		}

		public AIS.ResizeFilters ResizeFilter 
		{
			get { return filter; }
		}

		public AIS.AspectRatioGuides AspectRatioGuide 
		{
			get { return guide; }
		}


	}
}
