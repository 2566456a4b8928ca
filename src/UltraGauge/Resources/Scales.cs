using System;
using System.ComponentModel;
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
