using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Web.UI;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// The range of a scale and the interval of its tickmarks.
	/// </summary>
	public class Axis
	{
		private double minimum = 0, maximum = 100, tickmarkInterval = 10;

		[DefaultValue(0d)]
		public double Minimum
		{
			get { return this.minimum; }
			set { this.minimum = value; }
		}

		[DefaultValue(100d)]
		public double Maximum
		{
			get { return this.maximum; }
			set { this.maximum = value; }
		}

		[DefaultValue(10d)]
		public double TickmarkInterval
		{
			get { return this.tickmarkInterval; }
			set { this.tickmarkInterval = value; }
		}

		/// <summary>
		/// The place of a value on the scale, from 0 at the minimum to 1 at the maximum.
		/// </summary>
		public double Map(object value)
		{
			double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
			return (number - this.minimum) / (this.maximum - this.minimum);
		}

		/// <summary>
		/// The values of the tickmarks, from the minimum up to the maximum at the tickmark interval;
		/// none for an interval of 0 or less.
		/// </summary>
		internal IEnumerable<double> GetTickmarks()
		{
			if (this.tickmarkInterval <= 0)
			{
				yield break;
			}
			// Counting steps keeps the values from drifting, and the slack keeps a maximum that
			// falls on a step.
			for (int i = 0; this.minimum + i * this.tickmarkInterval <= this.maximum + this.tickmarkInterval / 1000; i++)
			{
				yield return this.minimum + i * this.tickmarkInterval;
			}
		}
	}

	/// <summary>
	/// A scale of a radial gauge, swept from its start to its end angle.
	/// </summary>
	public class RadialGaugeScale : IHaveAxis
	{
		private readonly Axis axis = new Axis();
		private readonly RadialGaugeMarkerCollection markers = new RadialGaugeMarkerCollection();
		private double startAngle = 135, endAngle = 405;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public Axis Axis
		{
			get { return this.axis; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public RadialGaugeMarkerCollection Markers
		{
			get { return this.markers; }
		}

		/// <summary>
		/// The angle of the minimum in degrees, clockwise from the right.
		/// </summary>
		[DefaultValue(135d)]
		public double StartAngle
		{
			get { return this.startAngle; }
			set { this.startAngle = value; }
		}

		/// <summary>
		/// The angle of the maximum in degrees, clockwise from the right.
		/// </summary>
		[DefaultValue(405d)]
		public double EndAngle
		{
			get { return this.endAngle; }
			set { this.endAngle = value; }
		}

		public Axis GetAxis()
		{
			return this.axis;
		}

		/// <summary>
		/// Adds the tickmarks, labels and needles of the scale on a dial of the given centre and radius.
		/// </summary>
		internal void Render(PrimitiveCollection primitives, PointF centre, float radius, IGaugeComponent component)
		{
			foreach (double value in this.axis.GetTickmarks())
			{
				double angle = this.GetAngle(value);
				GraphicsPath tickmark = new GraphicsPath();
				tickmark.AddLine(Geometry.Polar(centre, radius * 0.85f, angle), Geometry.Polar(centre, radius * 0.95f, angle));
				primitives.Add(tickmark, Color.Empty, Color.DimGray);
				primitives.AddLabel(component, value, Geometry.Polar(centre, radius * 0.72f, angle));
			}
			// A needle is a narrow triangle from its base around the centre to its tip.
			float half = Math.Max(radius * 0.03f, 1.5f);
			foreach (RadialGaugeMarker marker in this.markers)
			{
				double angle = this.GetAngle(marker.Value);
				GraphicsPath needle = new GraphicsPath();
				needle.AddPolygon(new PointF[] { Geometry.Polar(centre, half, angle - 90), Geometry.Polar(centre, radius * 0.8f, angle), Geometry.Polar(centre, half, angle + 90) });
				primitives.Add(needle, Color.Firebrick, Color.Empty);
			}
			GraphicsPath hub = new GraphicsPath();
			hub.AddEllipse(centre.X - 2 * half, centre.Y - 2 * half, 4 * half, 4 * half);
			primitives.Add(hub, Color.DimGray, Color.Empty);
		}

		/// <summary>
		/// The angle a value lies at between the start and the end angle.
		/// </summary>
		private double GetAngle(object value)
		{
			return this.startAngle + (this.endAngle - this.startAngle) * this.axis.Map(value);
		}
	}

	/// <summary>
	/// A scale of a linear gauge, from its left to its right end.
	/// </summary>
	public class LinearGaugeScale : IHaveAxis
	{
		private readonly Axis axis = new Axis();
		private readonly LinearGaugeMarkerCollection markers = new LinearGaugeMarkerCollection();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public Axis Axis
		{
			get { return this.axis; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public LinearGaugeMarkerCollection Markers
		{
			get { return this.markers; }
		}

		public Axis GetAxis()
		{
			return this.axis;
		}

		/// <summary>
		/// Adds the bars of the scale in the track, and its tickmarks and labels below it.
		/// </summary>
		internal void Render(PrimitiveCollection primitives, RectangleF track, IGaugeComponent component)
		{
			foreach (LinearGaugeMarker marker in this.markers)
			{
				GraphicsPath bar = new GraphicsPath();
				bar.AddRectangle(new RectangleF(track.Left, track.Top + track.Height / 4, track.Width * (float)this.axis.Map(marker.Value), track.Height / 2));
				primitives.Add(bar, Color.SteelBlue, Color.Empty);
			}
			foreach (double value in this.axis.GetTickmarks())
			{
				float x = track.Left + track.Width * (float)this.axis.Map(value);
				GraphicsPath tickmark = new GraphicsPath();
				tickmark.AddLine(x, track.Bottom + 2, x, track.Bottom + 2 + track.Height / 2);
				primitives.Add(tickmark, Color.Empty, Color.DimGray);
				primitives.AddLabel(component, value, new PointF(x, track.Bottom + track.Height + 8));
			}
		}
	}

	/// <summary>
	/// A needle of a radial scale.
	/// </summary>
	public class RadialGaugeMarker
	{
		private object value = 0d;

		/// <summary>
		/// The value the needle points at; text converts as an invariant number.
		/// </summary>
		[TypeConverter(typeof(DoubleConverter))]
		public object Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
	}

	/// <summary>
	/// A bar of a linear scale, from the scale's start to its value.
	/// </summary>
	public class LinearGaugeMarker
	{
		private object value = 0d;

		/// <summary>
		/// The value the bar reaches; text converts as an invariant number.
		/// </summary>
		[TypeConverter(typeof(DoubleConverter))]
		public object Value
		{
			get { return this.value; }
			set { this.value = value; }
		}
	}
}
