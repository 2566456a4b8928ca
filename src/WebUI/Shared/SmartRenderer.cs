using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Web.UI;
using Infragistics.WebUI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Writes the HTML and the client creation script of a SmartWebControl.
	/// </summary>
	public abstract class SmartRenderer
	{
		/// <summary>
		/// The control being rendered.
		/// </summary>
		protected SmartWebControl smartWebControl;

		private readonly WebAgent webAgent;

		protected SmartRenderer(SmartWebControl control, WebAgent webAgent)
		{
			this.smartWebControl = control;
			this.webAgent = webAgent;
		}

		public Page Page
		{
			get { return this.smartWebControl.Page; }
		}

		public bool DesignMode
		{
			get { return this.smartWebControl.IsDesignMode; }
		}

		/// <summary>
		/// Registers the create script of the client object; the renderers of the controls do it.
		/// </summary>
		public virtual void RenderControlCreate(HtmlTextWriter output, string className)
		{
		}

		public StringBuilder RenderControlCreateString(string className)
		{
			return this.RenderControlScript(className);
		}

		/// <summary>
		/// Builds the create script: a variable "o" + ClientID holding a new client object of the
		/// class, given the id, the client events, the properties and the callback function.
		/// </summary>
		public virtual StringBuilder RenderControlScript(string className)
		{
			string clientID = this.smartWebControl.ClientID;
			ArrayList propertyList = new ArrayList();
			StringBuilder script = new StringBuilder();
			script.Append("var o").Append(clientID).Append(" = new ").Append(className).Append("(\"").Append(clientID).Append("\", ");
			this.RenderClientEvents(propertyList, script);
			script.Append('[');
			this.RenderControlProperties(propertyList, script);
			script.Append("], ");
			if (this.Page != null)
				script.Append("function(arg, ctx, oncomplete, onerror){ ").Append(this.Page.ClientScript.GetCallbackEventReference(this.smartWebControl, "arg", "oncomplete", "ctx", "onerror", true)).Append("; }");
			else
				script.Append("null");
			return script.Append(");");
		}

		public virtual void RenderContents(HtmlTextWriter output)
		{
		}

		protected virtual void RenderClientEvents(ArrayList propertyList, StringBuilder buffer)
		{
		}

		/// <summary>
		/// Writes each property as a JavaScript (and JSON) string literal followed by a comma.
		/// </summary>
		protected void RenderControlProperties(ArrayList propertyList, StringBuilder buffer)
		{
			foreach (object property in propertyList)
			{
				buffer.Append('"');
				foreach (char c in Convert.ToString(property, CultureInfo.InvariantCulture))
				{
					if (c == '"' || c == '\\')
						buffer.Append('\\').Append(c);
					else if (c == '\n')
						buffer.Append("\\n");
					else if (c < ' ' || c == '\u2028' || c == '\u2029')
						buffer.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
					else
						buffer.Append(c);
				}
				buffer.Append("\",");
			}
		}

		/// <summary>
		/// Writes the hidden field that carries the control's data back on a postback.
		/// </summary>
		protected void RenderPostDataField(HtmlTextWriter output)
		{
			output.Write("<input type=\"hidden\" name=\"" + this.smartWebControl.UniqueID + "\" id=\"" + this.smartWebControl.ClientID + "_data\" value=\"\" />");
		}
	}
}
