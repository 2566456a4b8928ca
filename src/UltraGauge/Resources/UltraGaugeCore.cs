using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// One shape of a rendering: a path filled and stroked in plain colours; an empty colour skips that part.
	/// </summary>
	public class Primitive
	{
		private readonly GraphicsPath path;
		private readonly Color fill, stroke;

		public Primitive(GraphicsPath path, Color fill, Color stroke)
		{
			this.path = path;
			this.fill = fill;
			this.stroke = stroke;
		}

		public GraphicsPath Path
		{
			get { return this.path; }
		}

		public Color Fill
		{
			get { return this.fill; }
		}

		public Color Stroke
		{
			get { return this.stroke; }
		}

		/// <summary>
		/// Fills, then strokes the path.
		/// </summary>
		internal void Draw(Graphics graphics)
		{
			if (false == this.fill.IsEmpty)
			{
				using (Brush brush = new SolidBrush(this.fill))
				{
					graphics.FillPath(brush, this.path);
				}
			}
			if (false == this.stroke.IsEmpty)
			{
				using (Pen pen = new Pen(this.stroke, 2))
				{
					graphics.DrawPath(pen, this.path);
				}
			}
		}
	}

	/// <summary>
	/// The shapes of one rendering in drawing order.
	/// </summary>
	public class PrimitiveCollection : Collection<Primitive>
	{
		/// <summary>
		/// The em size of labels in pixels: the default font's size at 96 dots per inch.
		/// </summary>
		private static readonly float LABEL_SIZE = Text.FONT_DEFAULT.SizeInPoints * 96 / 72;

		internal void Add(GraphicsPath path, Color fill, Color stroke)
		{
			this.Add(new Primitive(path, fill, stroke));
		}

		/// <summary>
		/// Adds a text as large as fits the box, centred in it.
		/// </summary>
		internal void AddText(string text, RectangleF box, Color fill)
		{
			PointF centre = new PointF(box.X + box.Width / 2, box.Y + box.Height / 2);
			this.AddText(text, 100, centre, new SizeF(box.Width * 0.9f, box.Height * 0.6f), fill);
		}

		/// <summary>
		/// Raises RenderLabel for a scale value and adds the text the handlers leave, centred on a point.
		/// </summary>
		internal void AddLabel(IGaugeComponent component, double value, PointF centre)
		{
			RenderLabelEventArgs e = new RenderLabelEventArgs(value, value.ToString(CultureInfo.CurrentCulture));
			component.OnRenderLabel(e);
			this.AddText(e.Text, LABEL_SIZE, centre, SizeF.Empty, Color.Black);
		}

		/// <summary>
		/// Adds a text as a filled path of the given em size centred on a point, scaled to fit a
		/// size unless that is empty. Text is a path like any shape so that effects cover it too.
		/// </summary>
		private void AddText(string text, float emSize, PointF centre, SizeF fit, Color fill)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			GraphicsPath path = new GraphicsPath();
			path.AddString(text, Text.FONT_DEFAULT.FontFamily, (int)FontStyle.Regular, emSize, PointF.Empty, StringFormat.GenericTypographic);
			// Blank text has no glyphs to place.
			if (path.PointCount == 0)
			{
				return;
			}
			RectangleF drawn = path.GetBounds();
			float scale = 1;
			if (false == fit.IsEmpty)
			{
				scale = System.Math.Min(fit.Width / drawn.Width, fit.Height / drawn.Height);
			}
			// Moves the glyphs' centre to the origin, scales them, then moves them onto the centre.
			using (Matrix matrix = new Matrix())
			{
				matrix.Translate(centre.X, centre.Y);
				matrix.Scale(scale, scale);
				matrix.Translate(-drawn.X - drawn.Width / 2, -drawn.Y - drawn.Height / 2);
				path.Transform(matrix);
			}
			this.Add(path, fill, Color.Empty);
		}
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

		/// <summary>
		/// Adds the primitives of each gauge and annotation, placed in an image of the given size,
		/// applies the effects to them and draws them all.
		/// </summary>
		public void Render(Graphics graphics, Size size, PrimitiveCollection primitives)
		{
			graphics.SmoothingMode = this.component.SmoothingMode;
			graphics.TextRenderingHint = this.component.TextRenderingHint;
			foreach (Gauge gauge in this.component.Gauges)
			{
				gauge.Render(primitives, Geometry.Place(gauge.Bounds, gauge.BoundsMeasure, size), this.component);
			}
			foreach (GaugeAnnotation annotation in this.component.Annotations)
			{
				annotation.Render(primitives, Geometry.Place(annotation.Bounds, annotation.BoundsMeasure, size));
			}
			foreach (GaugeEffect effect in this.component.Effects)
			{
				effect.Apply(primitives);
			}
			foreach (Primitive primitive in primitives)
			{
				primitive.Draw(graphics);
			}
		}
	}
}
