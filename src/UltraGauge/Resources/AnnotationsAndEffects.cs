using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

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
			GraphicsPath box = new GraphicsPath();
			box.AddRectangle(bounds);
			primitives.Add(box, Color.LightYellow, Color.DimGray);
			primitives.AddText(this.text, bounds, Color.Black);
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
		/// <summary>
		/// Puts beneath everything drawn a copy of each shape, moved down and to the right and
		/// filled and stroked in a see-through black where the shape is.
		/// </summary>
		internal override void Apply(PrimitiveCollection primitives)
		{
			Color shadow = Color.FromArgb(64, Color.Black);
			Primitive[] drawn = new Primitive[primitives.Count];
			primitives.CopyTo(drawn, 0);
			for (int i = 0; i < drawn.Length; i++)
			{
				GraphicsPath path = (GraphicsPath)drawn[i].Path.Clone();
				using (Matrix offset = new Matrix())
				{
					offset.Translate(3, 3);
					path.Transform(offset);
				}
				primitives.Insert(i, new Primitive(path, drawn[i].Fill.IsEmpty ? Color.Empty : shadow, drawn[i].Stroke.IsEmpty ? Color.Empty : shadow));
			}
		}
	}
}
