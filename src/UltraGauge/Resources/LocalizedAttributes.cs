using System;
using System.ComponentModel;
using Infragistics.WebUI.UltraWebGauge;

namespace Infragistics.UltraGauge.Resources
{
	/// <summary>
	/// A description read from the Strings resource by its key.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		public LocalizedDescriptionAttribute(string key)
			: base(SR.GetString(key))
		{
		}
	}

	/// <summary>
	/// A category read from the Strings resource by its key.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string key)
			: base(key)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}
}
