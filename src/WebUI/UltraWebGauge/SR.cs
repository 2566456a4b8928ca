using System.Globalization;
using System.Resources;

namespace Infragistics.WebUI.UltraWebGauge
{
	/// <summary>
	/// Reads the localized strings of the gauge from the Strings resource.
	/// </summary>
	internal sealed class SR
	{
		private static readonly ResourceManager resources = new ResourceManager(AssemblyRef.StringsResourceName, typeof(SR).Assembly);

		private SR()
		{
		}

		/// <summary>
		/// Returns the string stored under the key, or null when the resource has no such key.
		/// </summary>
		public static string GetString(string key)
		{
			return resources.GetString(key, CultureInfo.CurrentUICulture);
		}
	}
}
