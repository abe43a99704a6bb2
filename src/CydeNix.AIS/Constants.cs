namespace CydeNix.Imaging.AIS
{
	/// <summary>
	/// The valid filter types for geometric transformations.
	/// </summary>
	public enum ResizeFilters 
	{
		/// <summary>Box</summary>
		Box = 0,
		/// <summary>Triangle</summary>
		Triangle = 1,
		/// <summary>Hamming</summary>
		Hamming = 2,
		/// <summary>Gaussian</summary>
		Gaussian = 3,
		/// <summary>Bell</summary>
		Bell = 4,
		/// <summary>BSpline</summary>
		BSpline = 5,
		/// <summary>Cubic1 (B=1, C=0)</summary>
		Cubic1 = 6,
		/// <summary>Cubic2 (B=0.15, C=0.75)</summary>
		Cubic2 = 7,
		/// <summary>Lanczos3</summary>
		Lanczos3 = 8,
		/// <summary>Mitchell (B=1/3, C=1/3)</summary>
		Mitchell = 9,
		/// <summary>Sinc</summary>
		Sinc = 10,
		/// <summary>Hermite (B=0, C=0)</summary>
		Hermite = 11,
		/// <summary>Hanning</summary>
		Hanning = 12,
		/// <summary>Catrom (B=0, C=1/2)</summary>
		Catrom = 13,
		/// <summary>Bicubic. High-quality cubic (B=1/3, C=1/3) [2nd fastest]</summary>
		Bicubic = 14,
		/// <summary>Simple. Low-quality cubic (B=1, C=0) [the fastest]</summary>
		Simple = 15,
	}

	/// <summary>
	/// Aspect ratio constants/choices for image resizing.
	/// </summary>
	public enum AspectRatioGuides 
	{
		/// <summary>Do not keep aspect ratio</summary>
		None = 0, 
		/// <summary>Use the Album aspect ratio</summary>
		Album = 1,
		/// <summary>Use the Width value as the aspect ratio</summary>
		Width = 2, 
		/// <summary>Use the Height value as the aspect ratio</summary>
		Height = 3 
	}
}
