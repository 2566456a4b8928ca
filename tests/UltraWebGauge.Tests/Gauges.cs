/*
 * Builds a three-gauge control that tests render or round-trip, and reads its markers back by
 * position. Needle and Bar index the collection in the order Build adds gauges, radial first and
 * linear second, so they suit only controls built this way or restored from one.
 */
using System.Drawing;
using Infragistics.UltraGauge.Resources;
using Infragistics.WebUI.UltraWebGauge;

namespace UltraWebGauge.Tests
{
	// Builds the controls the tests share: one radial, one linear and one digital gauge.
	static class Gauges
	{
		/// <summary>
		/// Bounds are percentages: the radial gauge fills the left half, the linear the top right
		/// quarter and the digital the bottom right quarter.
		/// </summary>
		public static UltraGauge Build(double needle = 25, double bar = 75, string text = "12:34")
		{
			var control = new UltraGauge { ID = "G1" };
			var radial = new RadialGauge { Bounds = new Rectangle(0, 0, 50, 100), BoundsMeasure = Measure.Percent };
			var radialScale = new RadialGaugeScale();
			radialScale.Markers.Add(new RadialGaugeMarker { Value = needle });
			radial.Scales.Add(radialScale);
			var linear = new LinearGauge { Bounds = new Rectangle(50, 0, 50, 50), BoundsMeasure = Measure.Percent };
			var linearScale = new LinearGaugeScale();
			linearScale.Markers.Add(new LinearGaugeMarker { Value = bar });
			linear.Scales.Add(linearScale);
			control.Gauges.Add(radial);
			control.Gauges.Add(linear);
			control.Gauges.Add(new DigitalGauge { Text = text, Bounds = new Rectangle(50, 50, 50, 50), BoundsMeasure = Measure.Percent });
			return control;
		}

		public static RadialGaugeMarker Needle(UltraGauge control)
		{
			return ((RadialGauge)control.Gauges[0]).Scales[0].Markers[0];
		}

		public static LinearGaugeMarker Bar(UltraGauge control)
		{
			return ((LinearGauge)control.Gauges[1]).Scales[0].Markers[0];
		}
	}
}
