using System;
using System.IO;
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

		/// <summary>
		/// Registers the script to run once the page's form and the control's elements exist, and
		/// returns "". Asked to write it inline, or without a page holding a form to register it
		/// with, it returns the script in script tags for the caller to write. Scripts run in the
		/// order they are registered, so order is not used.
		/// </summary>
		public static string RegisterScriptBlock(Control control, Type type, string key, StringBuilder script, bool writeInline, int order)
		{
			Page page = control.Page;
			if (writeInline || page == null || page.Form == null)
				return "<script type=\"text/javascript\">" + script + "</script>";
			page.ClientScript.RegisterStartupScript(type, key, script.ToString(), true);
			return string.Empty;
		}

		/// <summary>
		/// True when the writer discards what is written to it, as when a control is rendered
		/// only to run its rendering code.
		/// </summary>
		public static bool IsNullRendering(Control control, HtmlTextWriter writer)
		{
			TextWriter inner = writer;
			while (inner is HtmlTextWriter)
			{
				TextWriter next = ((HtmlTextWriter)inner).InnerWriter;
				if (next == inner)
					break;
				inner = next;
			}
			StreamWriter stream = inner as StreamWriter;
			return inner == TextWriter.Null || (stream != null && stream.BaseStream == Stream.Null);
		}
	}
}
