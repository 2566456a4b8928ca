using System.Collections;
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

		public virtual void RenderControlCreate(HtmlTextWriter output, string className)
		{
		}

		public StringBuilder RenderControlCreateString(string className)
		{
			return this.RenderControlScript(className);
		}

		public virtual StringBuilder RenderControlScript(string className)
		{
			return new StringBuilder();
		}

		public virtual void RenderContents(HtmlTextWriter output)
		{
		}

		protected virtual void RenderClientEvents(ArrayList propertyList, StringBuilder buffer)
		{
		}

		protected void RenderControlProperties(ArrayList propertyList, StringBuilder buffer)
		{
			foreach (object property in propertyList)
				buffer.Append('"').Append(property).Append("\",");
		}

		protected void RenderPostDataField(HtmlTextWriter output)
		{
		}
	}
}
