using System;
using System.Drawing;

using ImgSize2Lib;
using AIS = CydeNix.Imaging.AIS;

namespace CydeNix.Imaging
{
	/// <summary>
	/// Thin wrapper over one AutoImageSizeClass COM object; every member forwards straight to that
	/// instance.
	/// </summary>
	public sealed class AutoImageSize 
	{

		// our inner instance of the AutoImageSizeClass
		// for which to operate on.
		private AutoImageSizeClass ais = null;

		/// <exception cref="System.Exception">
		/// Thrown when the COM component cannot be created.
		/// </exception>
		public AutoImageSize()
		{
			// Any failure here, including the null check, is rethrown as a plain Exception that
			// names the required libraries. The caught exception survives only as its message
			// text.
			try 
			{
				ais = new AutoImageSizeClass();
				if (ais == null)
				{
					throw new Exception(
						"Could not create the AutoImageSize COM component.");
				}
			}
			catch (Exception e) 
			{
				System.Text.StringBuilder sb = 
					new System.Text.StringBuilder();
				
				sb.Append(
					"Could not create the AutoImageSize COM component. ");
				sb.Append(
					"This COM component is required for this .NET interoperability object ");
				sb.Append(
					"to function correctly. Please ensure that the COM component and its supporting ");
				sb.Append(
					"libraries (listed below) are installed and accessible.\n");
				sb.Append("\n");
				sb.Append("ais.dll\n");
				sb.Append("UBCryptoDLL.dll\n");
				sb.Append("_ISource22.dll\n");
				sb.Append("\n");
				sb.Append("Inner exception message: " + e.Message);

				throw new Exception(sb.ToString());
			}
		}


		public AIS.AspectRatioGuides AspectRatioGuide 
		{
			get
			{
				return ais.AspectRatioGuide;
			}
			set
			{
				ais.AspectRatioGuide = value;
			}
		}



		public string CacheDir
		{
			get
			{
				return ais.CacheDir;
			}

			set
			{
				ais.CacheDir = value;
			}
		}

		public string CacheWebPath
		{
			get
			{
				return ais.CacheWebPath;
			}

			set
			{
				ais.CacheWebPath = value;
			}
		}


		public int JPGQuality 
		{
			get
			{
				return ais.JPGQuality;
			}
			set
			{
				ais.JPGQuality = value;
			}
		}


		/// <summary>
		/// RegCode and RegName are write-only; their values go to the COM object and cannot be read
		/// back through this wrapper.
		/// </summary>
		public string RegCode 
		{
			set
			{
				ais.RegCode = value;
			}
		}

		public string RegName 
		{
			set
			{
				ais.RegName = value;
			}	
		}

		public AIS.ResizeFilters ResizeFilter 
		{
			get
			{
				return ais.ResizeFilter;
			}

			set
			{
				ais.ResizeFilter = value;
			}
		}

		/// <summary>
		/// Raw statistics text from the COM object, which ProcessingStatistics parses.
		/// </summary>
		public string Statistics 
		{
			get
			{
				return ais.Statistics;
			}
		}


		/// <summary>
		/// Returns the inner instance of the AutoImageSizeClass. Use this
		/// property to get at the inner instance if you need to use properties or
		/// methods that are not exposed by this AutoImageSize instance.
		/// </summary>
		public AutoImageSizeClass InnerAutoImageSizeCOMObject 
		{
			// This is the same instance the wrapper uses, so changes made through it show up here
			// too.
			get
			{
				return ais;
			}
		}



		/// <summary>
		/// Changes the size of an image (file).
		/// </summary>
		/// <param name="inputFile">The input image (file).</param>
		/// <param name="width">The new width.</param>
		/// <param name="height">The new height.</param>
		public string ChangeImageSize( 
			string inputFile,
			int width, 
			int height 
		)
		{
			return ais.ChangeImageSize(inputFile, width, height);
		}


		public void SetPNGDefaultBackground(int paletteIndex, Color c, int gray) 
		{
			// Only the R, G and B bytes (0-255) of the Color are passed; its alpha is dropped.
			ais.SetPNGDefaultBackground(
				paletteIndex, 
				c.R, c.G, c.B, 
				gray);
		}

		/// <summary>
		/// Sets the RGB-splitted version of the default color.
		/// </summary>
		public void SetPNGDefaultBackground(int paletteIndex, int r, int g, int b, int gray) 
		{
			ais.SetPNGDefaultBackground(
				paletteIndex, 
				r, g, b, 
				gray);
		}
	}
}
