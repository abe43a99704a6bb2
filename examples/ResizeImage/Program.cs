/*
 * Command-line example that resizes the image named in args[0] to the width and height in args[1]
 * and args[2], writing into a ./cache folder, then prints the returned web path and the statistics
 * of that call; args[3] and args[4] optionally pick the aspect-ratio guide and filter by enum
 * name.
 */
using System;
using System.IO;

using CydeNix.Imaging;
using AIS = CydeNix.Imaging.AIS;

namespace ResizeImage
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.WriteLine("usage: ResizeImage <image> <width> <height> [<guide> [<filter>]]");
				return 1;
			}

			AutoImageSize ais = new AutoImageSize();
			// CreateDirectory also returns a folder that already exists, so repeated runs share
			// one cache.
			ais.CacheDir = Directory.CreateDirectory("cache").FullName;
			ais.CacheWebPath = "/cache";
			if (args.Length > 3)
			{
				// Enum.Parse is case-sensitive here and throws on a name that is not in the enum.
				ais.AspectRatioGuide = (AIS.AspectRatioGuides) Enum.Parse(typeof(AIS.AspectRatioGuides), args[3]);
			}
			if (args.Length > 4)
			{
				ais.ResizeFilter = (AIS.ResizeFilters) Enum.Parse(typeof(AIS.ResizeFilters), args[4]);
			}

			Console.WriteLine(ais.ChangeImageSize(args[0], int.Parse(args[1]), int.Parse(args[2])));
			// Read only after ChangeImageSize, since statistics cannot be read before any resize.
			Console.WriteLine(ProcessingStatistics.FromAutoImageSize(ais));
			return 0;
		}
	}
}
