using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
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
			// The dial is the largest circle the bounds hold, less a small margin.
			float radius = Math.Min(bounds.Width, bounds.Height) / 2f - 4;
			PointF centre = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
			GraphicsPath dial = new GraphicsPath();
			dial.AddEllipse(centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
			primitives.Add(dial, Color.WhiteSmoke, Color.DimGray);
			foreach (RadialGaugeScale scale in this.scales)
			{
				scale.Render(primitives, centre, radius, component);
			}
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
			// The track lies across the bounds, a tenth of their width in from each side.
			RectangleF track = new RectangleF(bounds.X + bounds.Width * 0.1f, bounds.Y + bounds.Height * 0.3f, bounds.Width * 0.8f, bounds.Height * 0.2f);
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(track);
			primitives.Add(path, Color.WhiteSmoke, Color.DimGray);
			foreach (LinearGaugeScale scale in this.scales)
			{
				scale.Render(primitives, track, component);
			}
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
			GraphicsPath display = new GraphicsPath();
			display.AddRectangle(bounds);
			primitives.Add(display, Color.Black, Color.Empty);
			primitives.AddText(this.text, bounds, Color.Lime);
		}
	}
}
