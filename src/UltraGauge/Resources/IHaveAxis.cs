namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// Defines an object that exposes an axis.
	/// </summary>
	public interface IHaveAxis
	{
		/// <summary>
		/// Returns the axis the caller maps values against.
		/// </summary>
		Axis GetAxis();
	}
}
