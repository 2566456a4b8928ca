using System.ComponentModel;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// Base of the objects that set how a gauge component looks or is deployed.
	/// </summary>
	public class GaugeAppearanceObject
	{
		private readonly IGaugeComponent gaugeComponent;

		public GaugeAppearanceObject(IGaugeComponent gaugeComponent)
		{
			this.gaugeComponent = gaugeComponent;
		}

		/// <summary>
		/// The component this object belongs to.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IGaugeComponent GaugeComponent
		{
			get { return this.gaugeComponent; }
		}

		/// <summary>
		/// True when the object differs from its defaults and needs persisting.
		/// </summary>
		internal virtual bool ShouldSerialize()
		{
			return true;
		}
	}
}
