using System.Collections.ObjectModel;
using System.Drawing;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// The shapes of one rendering in drawing order.
	/// </summary>
	public class PrimitiveCollection : Collection<object>
	{
	}

	/// <summary>
	/// Draws the gauges, annotations and effects of a gauge component.
	/// </summary>
	public class UltraGaugeCore
	{
		private readonly IGaugeComponent component;

		public UltraGaugeCore(IGaugeComponent component)
		{
			this.component = component;
		}

		public void Render(Graphics graphics, Size size, PrimitiveCollection primitives)
		{
		}
	}
}
