using System.ComponentModel;
using System.Drawing;
using System.Web.UI;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// A gauge drawn into the image of a gauge component.
	/// </summary>
	public abstract class Gauge
	{
		private Rectangle bounds = Rectangle.Empty;
		private Measure boundsMeasure = Measure.Pixels;

		/// <summary>
		/// Where the gauge lies in the image; a Width or Height of 0 or less takes the whole image.
		/// </summary>
		[DefaultValue(typeof(Rectangle), "0, 0, 0, 0")]
		public Rectangle Bounds
		{
			get { return this.bounds; }
			set { this.bounds = value; }
		}

		/// <summary>
		/// Whether Bounds are in pixels or in percent of the image size.
		/// </summary>
		[DefaultValue(Measure.Pixels)]
		public Measure BoundsMeasure
		{
			get { return this.boundsMeasure; }
			set { this.boundsMeasure = value; }
		}

		/// <summary>
		/// Adds the primitives of the gauge, drawn in the given placed bounds.
		/// </summary>
		internal abstract void Render(PrimitiveCollection primitives, Rectangle bounds, IGaugeComponent component);
	}

	/// <summary>
	/// A round dial with needles.
	/// </summary>
	public class RadialGauge : Gauge
	{
		private readonly RadialGaugeScaleCollection scales = new RadialGaugeScaleCollection();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public RadialGaugeScaleCollection Scales
		{
			get { return this.scales; }
		}

		internal override void Render(PrimitiveCollection primitives, Rectangle bounds, IGaugeComponent component)
		{
		}
	}

	/// <summary>
	/// A straight track with bar markers.
	/// </summary>
	public class LinearGauge : Gauge
	{
		private readonly LinearGaugeScaleCollection scales = new LinearGaugeScaleCollection();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public LinearGaugeScaleCollection Scales
		{
			get { return this.scales; }
		}

		internal override void Render(PrimitiveCollection primitives, Rectangle bounds, IGaugeComponent component)
		{
		}
	}

	/// <summary>
	/// A gauge that shows a text.
	/// </summary>
	public class DigitalGauge : Gauge
	{
		private string text;

		[DefaultValue(null)]
		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		internal override void Render(PrimitiveCollection primitives, Rectangle bounds, IGaugeComponent component)
		{
		}
	}
}
