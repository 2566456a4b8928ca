using System;
using System.Collections;
using System.Globalization;
using System.Web.UI;

namespace Infragistics.WebUI.Shared.Util
{
	/// <summary>
	/// Builds label texts from format strings.
	/// </summary>
	public sealed class LabelFormatter
	{
		private LabelFormatter()
		{
		}

		/// <summary>
		/// Replaces {0} with the element's name and {1} with its type. The parameters may hold
		/// either under the keys 0 and 1 in place of the element's own. A null format gives "".
		/// </summary>
		public static string ReplaceKeywords(Control element, Hashtable parameters, string format)
		{
			if (format == null)
				return string.Empty;
			object name = parameters[0] ?? element.ID;
			object type = parameters[1] ?? element.GetType().Name;
			return string.Format(CultureInfo.InvariantCulture, format, name, type);
		}
	}
}
