using System.Collections.ObjectModel;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// Base of the gauge collections: a list of items that page markup fills through Add.
	/// </summary>
	public class GaugeItemCollection<T> : Collection<T>
	{
		private readonly IGaugeComponent gaugeComponent;

		public GaugeItemCollection()
		{
		}

		public GaugeItemCollection(IGaugeComponent gaugeComponent)
		{
			this.gaugeComponent = gaugeComponent;
		}

		/// <summary>
		/// True when the collection holds anything to persist.
		/// </summary>
		internal bool ShouldSerialize()
		{
			return this.Count > 0;
		}

		/// <summary>
		/// Empties the collection.
		/// </summary>
		public void Reset()
		{
			this.Clear();
		}
	}

	public class GaugeCollection : GaugeItemCollection<Gauge>
	{
		public GaugeCollection(IGaugeComponent gaugeComponent)
			: base(gaugeComponent)
		{
		}
	}

	public class GaugeAnnotationCollection : GaugeItemCollection<GaugeAnnotation>
	{
		public GaugeAnnotationCollection(IGaugeComponent gaugeComponent)
			: base(gaugeComponent)
		{
		}
	}

	public class GaugeEffectCollection : GaugeItemCollection<GaugeEffect>
	{
		public GaugeEffectCollection(IGaugeComponent gaugeComponent)
			: base(gaugeComponent)
		{
		}
	}

	public class RadialGaugeScaleCollection : GaugeItemCollection<RadialGaugeScale>
	{
	}

	public class LinearGaugeScaleCollection : GaugeItemCollection<LinearGaugeScale>
	{
	}

	public class RadialGaugeMarkerCollection : GaugeItemCollection<RadialGaugeMarker>
	{
	}

	public class LinearGaugeMarkerCollection : GaugeItemCollection<LinearGaugeMarker>
	{
	}
}
