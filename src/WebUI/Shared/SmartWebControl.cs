using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.WebControls;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Base of the web controls that render through a SmartRenderer and a client script.
	/// </summary>
	[ParseChildren(true)]
	[PersistChildren(false)]
	public abstract class SmartWebControl : WebControl, IPostBackDataHandler
	{
		/// <summary>
		/// The renderer made by CreateRenderer.
		/// </summary>
		protected SmartRenderer renderer;

		/// <summary>
		/// The file name of the client script, and the name of the resource that embeds it.
		/// </summary>
		protected string javaScriptFile, resourceJavaScript;

		private string styleSheetFileName = string.Empty, styleSetPath = string.Empty, styleSetName = string.Empty, styleSheetDirectory = string.Empty;
		private string javaScriptFileName = string.Empty;
		private BrowserTarget browserTarget;
		private WebAgent webAgent;

		protected SmartWebControl()
			: base(HtmlTextWriterTag.Unknown)
		{
		}

		/// <summary>
		/// Makes the renderer when there is none yet.
		/// </summary>
		protected void EnsureRenderer()
		{
			if (this.renderer == null)
				this.renderer = this.CreateRenderer();
		}

		/// <summary>
		/// Makes the renderer of the control.
		/// </summary>
		protected abstract SmartRenderer CreateRenderer();

		/// <summary>
		/// Registers the client script of the control, from JavaScriptFileName when it is set and
		/// otherwise the embedded resource through WebResource.axd, and the page's callback script.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (this.Page == null || this.IsDesignMode)
				return;
			ClientScriptManager manager = this.Page.ClientScript;
			if (this.JavaScriptFileName.Length > 0)
				manager.RegisterClientScriptInclude(this.GetControlType(), this.JavaScriptFileName, this.ResolveClientUrl(this.JavaScriptFileName));
			else
				manager.RegisterClientScriptResource(this.GetControlType(), this.resourceJavaScript);
			if (this is ICallbackEventHandler)
				manager.GetCallbackEventReference(this, "arg", "oncomplete", "ctx", "onerror", true);
		}

		/// <summary>
		/// Writes the contents alone: the control writes its own id, class and style.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			this.RenderContents(writer);
		}

		/// <summary>
		/// Writes no outer tag.
		/// </summary>
		public override void RenderBeginTag(HtmlTextWriter writer)
		{
		}

		/// <summary>
		/// Writes no outer tag.
		/// </summary>
		public override void RenderEndTag(HtmlTextWriter writer)
		{
		}

		/// <summary>
		/// The type whose assembly embeds the client script.
		/// </summary>
		public virtual Type GetControlType()
		{
			return this.GetType();
		}

		/// <summary>
		/// The browser that made the request.
		/// </summary>
		protected WebAgent WebAgent
		{
			get
			{
				if (this.webAgent == null)
				{
					string userAgent = null;
					if (this.Context != null && this.Page != null)
						userAgent = this.Page.Request.UserAgent;
					this.webAgent = new WebAgent(userAgent);
				}
				return this.webAgent;
			}
		}

		/// <summary>
		/// True when a designer hosts the control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDesignMode
		{
			get { return this.Site != null && this.Site.DesignMode; }
		}

		/// <summary>
		/// Loads the properties of the control from a preset.
		/// </summary>
		protected void LoadPreset(TextReader reader, bool clearCollections)
		{
			Infragistics.WebUI.Util.Serialization.Serializer.LoadPreset(this, reader, clearCollections);
		}

		/// <summary>
		/// Tells the designer that the named property changed.
		/// </summary>
		protected void UpdateDesigner(string propertyName)
		{
			if (!this.IsDesignMode)
				return;
			IComponentChangeService service = (IComponentChangeService)this.Site.GetService(typeof(IComponentChangeService));
			if (service != null)
				service.OnComponentChanged(this, TypeDescriptor.GetProperties(this)[propertyName], null, null);
		}

		/// <summary>
		/// Puts every property that can be reset back to its default. CanResetValue is false for a
		/// read-only property, so one that holds state (a collection) is reset through its Reset
		/// method when its ShouldSerialize method says it holds any.
		/// </summary>
		public virtual void Reset()
		{
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
			{
				if (property.CanResetValue(this) || (property.IsReadOnly && property.ShouldSerializeValue(this)))
					property.ResetValue(this);
			}
		}

		public virtual string StyleSheetFileName
		{
			get { return this.styleSheetFileName; }
			set { this.styleSheetFileName = value; }
		}

		public virtual string StyleSetPath
		{
			get { return this.styleSetPath; }
			set { this.styleSetPath = value; }
		}

		public virtual string StyleSetName
		{
			get { return this.styleSetName; }
			set { this.styleSetName = value; }
		}

		public virtual string StyleSheetDirectory
		{
			get { return this.styleSheetDirectory; }
			set { this.styleSheetDirectory = value; }
		}

		/// <summary>
		/// The URL of a client script file used in place of the embedded one.
		/// </summary>
		public virtual string JavaScriptFileName
		{
			get { return this.javaScriptFileName; }
			set { this.javaScriptFileName = value; }
		}

		public virtual BrowserTarget BrowserTarget
		{
			get { return this.browserTarget; }
			set { this.browserTarget = value; }
		}

		/// <summary>
		/// Hands the client state of the post-data field to the control, as a callback does.
		/// </summary>
		bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
		{
			SmartCallback.ApplyClientValues(this, postCollection[postDataKey]);
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}
	}
}
