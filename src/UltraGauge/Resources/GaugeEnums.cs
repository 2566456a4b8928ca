namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// Shape of a dial.
	/// </summary>
	public enum DialShape
	{
		Elliptical = 0,
		Rectangular = 1,
	}

	/// <summary>
	/// Direction of an element.
	/// </summary>
	public enum Direction
	{
		Left = 0,
		Right = 1,
		Upward = 2,
		Downward = 3,
	}

	/// <summary>
	/// Image format of a generated gauge image.
	/// </summary>
	public enum GaugeImageType
	{
		/// <summary>
		/// These names, lower-cased, become the file extension of generated images. Png (0) is the
		/// default.
		/// </summary>
		Png = 0,
		Jpg = 1,
		Bmp = 2,
		Gif = 3,
	}

	/// <summary>
	/// Style of a gradient.
	/// </summary>
	public enum Gradient
	{
		Vertical = 0,
		Horizontal = 1,
		BackwardDiagonal = 2,
		ForwardDiagonal = 3,
		HorizontalBump = 4,
		VerticalBump = 5,
		Circular = 6,
		Rectangular = 7,
		Elliptical = 8,
	}

	/// <summary>
	/// Where generated gauge images are stored.
	/// </summary>
	public enum ImageDeploymentMode
	{
		/// <summary>
		/// FileSystem (0) is the default and needs an existing FilePath folder. Session needs an
		/// active session.
		/// </summary>
		FileSystem = 0,
		Session = 1,
	}

	/// <summary>
	/// How an image fills its area.
	/// </summary>
	public enum ImageFit
	{
		Tile = 0,
		Stretch = 1,
		Center = 2,
	}

	/// <summary>
	/// Orientation of a linear gauge.
	/// </summary>
	public enum LinearOrientation
	{
		Horizontal = 0,
		Vertical = 1,
	}

	/// <summary>
	/// Z position of the tickmarks of a linear gauge.
	/// </summary>
	public enum LinearTickmarkZPosition
	{
		AboveMarkers = 0,
		BelowMarkers = 1,
	}

	/// <summary>
	/// Unit of a measurement.
	/// </summary>
	public enum Measure
	{
		Pixels = 0,
		Percent = 1,
	}

	/// <summary>
	/// Orientation of the labels of a radial gauge.
	/// </summary>
	public enum RadialLabelOrientation
	{
		Horizontal = 0,
		Angular = 1,
		Outward = 2,
	}

	/// <summary>
	/// Segment style of a digital gauge.
	/// </summary>
	public enum SegmentMode
	{
		SevenSegment = 0,
		FourteenSegment = 1,
	}

	/// <summary>
	/// Built-in texture.
	/// </summary>
	public enum Texture
	{
		Arrow = 0,
		Bars = 1,
		Blocks = 2,
		Boxes = 3,
		Button = 4,
		Canvas = 5,
		Carpet = 6,
		Circle = 7,
		Cloud = 8,
		Crackle = 9,
		CrownJewels = 10,
		DarkGrain = 11,
		Diamonds = 12,
		Eye = 13,
		FabricA = 14,
		FabricB = 15,
		GrainA = 16,
		GrainB = 17,
		GrainC = 18,
		Grate = 19,
		Horizontal = 20,
		LightGrain = 21,
		MetalCurtains = 22,
		MoltenRock = 23,
		Needles = 24,
		Nubs = 25,
		PaperTowel = 26,
		Rings = 27,
		Speckle = 28,
		Staples = 29,
		TVStatic = 30,
		TreeRoots = 31,
		TwirlA = 32,
		TwirlB = 33,
		Vague = 34,
		Vertical = 35,
		Weave = 36,
		Wood = 37,
	}
}
