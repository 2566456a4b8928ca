using System.ComponentModel;
using System.Drawing;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// Something drawn onto the gauge image beside the gauges.
	/// </summary>
	public abstract class GaugeAnnotation
	{
		private Rectangle bounds = Rectangle.Empty;
		private Measure boundsMeasure = Measure.Pixels;

		/// <summary>
		/// Where the annotation lies, placed as a gauge's bounds are.
		/// </summary>
		[DefaultValue(typeof(Rectangle), "0, 0, 0, 0")]
		public Rectangle Bounds
		{
			get { return this.bounds; }
			set { this.bounds = value; }
		}

		[DefaultValue(Measure.Pixels)]
		public Measure BoundsMeasure
		{
			get { return this.boundsMeasure; }
			set { this.boundsMeasure = value; }
		}

		/// <summary>
		/// Adds the primitives of the annotation, drawn in the given placed bounds.
		/// </summary>
		internal abstract void Render(PrimitiveCollection primitives, Rectangle bounds);
	}

	/// <summary>
	/// A text drawn in a box.
	/// </summary>
	public class BoxAnnotation : GaugeAnnotation
	{
		private string text;

		[DefaultValue(null)]
		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		internal override void Render(PrimitiveCollection primitives, Rectangle bounds)
		{
		}
	}

	/// <summary>
	/// Changes the primitives of a rendering after everything was drawn.
	/// </summary>
	public abstract class GaugeEffect
	{
		internal abstract void Apply(PrimitiveCollection primitives);
	}

	/// <summary>
	/// Casts a shadow of everything drawn.
	/// </summary>
	public class ShadowGaugeEffect : GaugeEffect
	{
		internal override void Apply(PrimitiveCollection primitives)
		{
		}
	}
}
