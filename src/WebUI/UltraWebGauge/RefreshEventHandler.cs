namespace Infragistics.WebUI.UltraWebGauge
{
	/// <summary>
	/// Represents the method that handles a refresh of the gauge.
	/// </summary>
	public delegate void RefreshEventHandler(object sender, RefreshEventArgs e);
}
