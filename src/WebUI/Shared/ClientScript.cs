using System;
using System.Text;
using System.Web.UI;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Registers the client scripts of the controls with their page.
	/// </summary>
	public sealed class ClientScript
	{
		private ClientScript()
		{
		}

		public static string RegisterScriptBlock(Control control, Type type, string key, StringBuilder script, bool addScriptTags, int order)
		{
			return string.Empty;
		}

		public static bool IsNullRendering(Control control, HtmlTextWriter writer)
		{
			return false;
		}
	}
}
