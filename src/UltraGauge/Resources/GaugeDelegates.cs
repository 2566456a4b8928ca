namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// Represents the method that handles the addition of an item to a gauge collection.
	/// </summary>
	internal delegate void GaugeCollectionItemAddedEventHandler(object sender, GaugeCollectionItemAddedEventArgs e);

	/// <summary>
	/// Represents the method that handles the rendering of a label.
	/// </summary>
	public delegate void RenderLabelEventHandler(object sender, RenderLabelEventArgs e);
}
