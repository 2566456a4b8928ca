using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Globalization;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.UltraGauge.Resources;
using Infragistics.WebUI.WebControls;
using Infragistics.WebUI.Shared;


namespace Infragistics.WebUI.UltraWebGauge
{
	/// <summary>
	/// UltraGauge Web Control.
	/// </summary>
	[ToolboxBitmap(typeof(UltraGauge), "UltraGauge.png")]
	[ToolboxData("<{0}:UltraGauge runat=server></{0}:UltraGauge>")]
	[Designer("Infragistics.UltraGauge.Design.UltraWebGaugeDesigner, " + AssemblyRef.GaugeDesignDll)]
	[Infragistics.WebUI.Util.Serialization.PresetSerializationFlags(Infragistics.WebUI.Util.Serialization.PresetSerializationFlags.RestrictType)]
	[Infragistics.WebUI.Util.Serialization.PresetSerializationFlags(Infragistics.WebUI.Util.Serialization.PresetSerializationFlags.RestrictProperties)]
	[Infragistics.WebUI.Util.Serialization.PresetSerializationFlags(Infragistics.WebUI.Util.Serialization.PresetSerializationFlags.RestrictType | Infragistics.WebUI.Util.Serialization.PresetSerializationFlags.RestrictProperties)]
	[UltraLicense("WebGauge")]
	public class UltraGauge : 
		SmartWebControl, 
		IGaugeComponent, 
		IUltraLicensedComponent, 
		System.Web.UI.ICallbackEventHandler, 
		Infragistics.WebUI.Design.IGetClientSideEvents
	{
		#region Variables

		
		// Default size in pixels used when a dimension cannot be resolved
		private const int DefaultSize = 250;

		private const string CLASSNAME_JS = "WebGauge";

		internal static object _LockableStaticObject = new object();
		private static readonly Random _Randomizer = new System.Random();

		private string valueFromClient, asyncValues;
		private HitTest hitTest;
		private ClientSideEvents clientSideEvents;

		// The URL of the temp image. Used by dynamic image generation
		private string imageUrl;
		
		// The physical path that represents the mapped location on the file system
		private string mappedPath;

		// List of the names and creation times of images that will need to be 
		// deleted later. 
		static System.Collections.ArrayList imagesToDelete;

		private string _ImageAltFormatString;
		private UltraLicense _License;
		private string _Version;
		private WebGaugeDeploymentScenario _DeploymentScenario;
		private int _RefreshInterval = -1;
		#endregion Variables

		#region IGaugeComponent Members

		/// <summary>
		/// Returns true if the control is in design mode
		/// </summary>
		bool IGaugeComponent.DesignMode
		{
			get
			{
				return this.DesignMode;
			}
		}

		void IGaugeComponent.Invalidate()
		{
			// nop But keep the member in the IGaugeComponent interface
			// in case of need.
		}

		System.ComponentModel.ISite IGaugeComponent.Site
		{
			get
			{
				return this.Site;
			}
		}

		System.Drawing.Rectangle IGaugeComponent.Bounds
		{
			get
			{
				Size size = this.GetRunTimeImageSize();
				// The bounds are always at the origin and sized by GetRunTimeImageSize.
				return new Rectangle(0,0,size.Width,size.Height);
			}
		}
		#endregion //IGaugeComponent Members

		#region Constructor and Finalizer

		/// <summary>
		/// Creates a new instance of Infragistics.WebUI.UltraWebGauge.UltraGauge
		/// </summary>
		public UltraGauge()
		{
			// add code for validating license
			this._License = System.ComponentModel.LicenseManager.Validate (this.GetType(), this) as UltraLicense;

			// Initialize the gauge collection
			this._Gauges = new GaugeCollection(this);

			// Initialize the effect collection
			this._Effects = new GaugeEffectCollection(this);

			// Create a core for rendering
			this._GaugeCore = new UltraGaugeCore(this);

			// Create deployment
			this._DeploymentScenario = new WebGaugeDeploymentScenario(this);

			this._Annotations = new GaugeAnnotationCollection(this);
			// The script file name and resource path are set together; the resource name is built
			// from the file name.
			javaScriptFile = JAVASCRIPTFILENAME_DEFAULT;
			resourceJavaScript = "Infragistics.WebUI.UltraWebGauge.js." + javaScriptFile;
		}

        internal const string JAVASCRIPTFILENAME_DEFAULT = "ig_webGauge.js";
        private const string JavaScriptFileNameDefault = "";

		#endregion Constructor and Finalizer

		#region ImageAltFormatString

		/// <summary>
		/// Returns or sets the format string used to generate a string to show when an image is rendered from within an UltraWebGauge.
		/// The format string is used to generate alt text used by the img tag generated for UltraWebGauge, GaugeElements and GaugeAnnotations.
		/// The following substitution values are available using the {x} syntax:
		/// {0} - the name of the element, if available
		/// {1} - the type of the element (radial, linear or annotation object)
		/// </summary>
		[LocalizedDescription("SR_UltraGauge_ImageAltFormatString")]
		[DefaultValue(null)]
		[PersistenceMode(PersistenceMode.Attribute)]
		public virtual string ImageAltFormatString
		{
			get
			{
				return this._ImageAltFormatString;
			}
			set
			{
				this._ImageAltFormatString = value;
			}
		}
		#endregion //ImageAltFormatString

		#region Web Specific

		#region Rendering

		/// <summary>
		/// Called by control parent to write contents to the specified System.Web.UI.HtmlTextWriter 
		/// object, which writes content to be rendered on the client.
		/// </summary>
		/// <param name="writer">Indicates the HtmlTextWriter object used to send content.</param>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			
			base.RenderContents(writer);

			// Since render is being called here, need to call this method to ensure proper member values.
			this.EnsureRenderer();

			// The client object is created before the contents are written, under the "WebGauge"
			// script class name.
			this.renderer.RenderControlCreate(writer, CLASSNAME_JS);
			this.renderer.RenderContents(writer);
		}



		#endregion //Rendering

		#region [Web Incompatible] StyleSheetFileName

		/// <summary>
		/// Gets or sets stylesheet name used for this control.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string StyleSheetFileName
		{
			get { return base.StyleSheetFileName; }
			set { base.StyleSheetFileName = value; }
		}
		#endregion //[Web Incompatible] StyleSheetFileName
		#region [Web Incompatible] StyleSetPath

		/// <summary>
		/// Gets or sets Url virtual path to directory containing Xml agents.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string StyleSetPath
		{
			get { return base.StyleSetPath; }
			set { base.StyleSetPath = value; }
		}
		#endregion //[Web Incompatible] StyleSetPath
		#region [Web Incompatible] StyleSetName

		/// <summary>
		/// Gets or sets stylesheet agent name used for this control.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string StyleSetName
		{
			get { return base.StyleSetName; }
			set { base.StyleSetName = value; }
		}
		#endregion //[Web Incompatible] StyleSetName
		#region [Web Incompatible] StyleSheetDirectory

		/// <summary>
		/// Gets or sets Url virtual path to directory containing CSS files.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string StyleSheetDirectory
		{
			get { return base.StyleSheetDirectory; }
			set { base.StyleSheetDirectory = value; }
		}
		#endregion //[Web Incompatible] StyleSheetDirectory
    
		#region [Web Incompatible] JavaScriptFileName

		/// <summary>
		/// Gets or sets javascript file name to be used for this control.
		/// </summary>
        [DefaultValue( JavaScriptFileNameDefault )]
		public override string JavaScriptFileName
		{
			get
			{
                return base.JavaScriptFileName;
			}
			set
			{
                base.JavaScriptFileName = value;
			}
		}
		#endregion //[Web Incompatible] JavaScriptFileName
    
        #endregion

        #region Dispose

		/// <summary>
		/// Releases the resources used by this instance of the UltraWebGauge class.
		/// </summary>
		public override void Dispose()
		{
			if( this._License != null )
			{
				this._License.Dispose();
				this._License = null;
			}

			// Delete old images if needed
			if( this.DeploymentScenario.DeleteOldImages )
				this.DeleteOldImages();

			// Let the base object clean itself up
			base.Dispose ();
		}

        /// <summary>
        /// Clean up when the image is no longer needed
        /// </summary>
        private void DeleteOldImages()
        {
            // Save the filename of the old image
            string imageName = this.imageUrl;
            // With no image rendered by this instance nothing is tracked; older entries are
            // handled on a later pass by another instance.
            if (imageName == null)	// Note: there is no image associated with this instance
                return;   //   of UltraWebGauge, we can do the cleanup at our next pass thru here

            // Parse out the extension of the old image
            string imageType = imageName.Substring(imageName.LastIndexOf('.') + 1);

            // The list is shared by every instance, so concurrent disposals take the shared
            // static lock while they read and change it.
            lock (_LockableStaticObject)
            {
                // PERFORMANCE: Keep a static list of all the images that need
                // to be cleaned up.
                if (imagesToDelete == null)
                    imagesToDelete = new System.Collections.ArrayList();

                int i = imagesToDelete.Count;
                // One timestamp is used for the whole pass, so every age comparison uses the same
                // "now".
                long now = DateTime.Now.Ticks;

                // Walks the list backwards so RemoveAt(i) does not shift entries that are still to be
                // visited.
                while (i-- > 0)
                {
                    // Get the next image information
                    object[] arr = imagesToDelete[i] as object[];
                    if (arr != null)
                    {
                        // If we just created this image, then update the creation
                        // time and remove the string representing the old url
                        if (imageName != null &&
                            arr[0].Equals(imageName))
                        {
                            arr[1] = now;
                            imageName = null;
                        }
                        else if (now - (long)arr[1] > (10 * 60 * 1E7))
                        {
                            imagesToDelete.RemoveAt(i);

                            string path = arr[0] as string;
                            if (path != null)
                            {
                                // Don't let any exceptions thrown in this method get back to the caller
                                try
                                {
                                    if (File.Exists(path))
                                        File.Delete(path);
                                }
                                catch (Exception) { }
                            }
                        }
                    }
                }

                // Find all the images in the assigned location. Delete the old ones.
                string[] files = Directory.GetFiles(this.mappedPath, this.ClientID + "*." + imageType);

                i = files == null ? 0 : files.Length;
                // With one file or none nothing is deleted, so a lone image stays even when it is old.
                if (i > 1)
                {
                    while (i-- > 0)
                    {
                        string path = files[i];

                        // Don't let any exceptions thrown in this method get back to the caller
                        try
                        {
                            // If this is an old file, delete it.
                            // 20 * 60 * 1E7 ticks is twenty minutes; files last written earlier than
                            // that are removed.
                            if (now - File.GetLastWriteTime(path).Ticks > (20 * 60 * 1E7))
                            {
                                File.Delete(path);
                            }
                        }
                        catch (Exception) { }
                    }
                }

                // Save the old image name and creation time so that we can
                // examine it later if the control has been garbage collected.
                if (imageName != null)
                    imagesToDelete.Add(new object[] { imageName, now });
            }
        }
        #endregion //Dispose

        #region IUltraLicensedComponent Members

        /// <summary>
        /// Returns the license of this UltraWebGauge instance.
        /// </summary>
		UltraLicense IUltraLicensedComponent.License
		{
			get 
			{ 
				return this._License;
			}
		}
		#endregion //IUltraLicensedComponent Members

		#region OBSOLETED

		/// <summary>
		/// Obsolete. Do not use.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual string Version
		{
			get
			{
				return this._Version;
			}
			set
			{
				this._Version = value;
			}
		}

		#endregion //OBSOLETED

		#region Methods

		/// <summary>
		/// Draws the gauge and saves it to a file.
		/// </summary>
		/// <param name="filePath">The file to save the image to.</param>
		/// <param name="imageType">The type of image to save to the file.</param>
		/// <param name="size">The size of the image to be saved.</param>
		public virtual void SaveTo( string filePath, GaugeImageType imageType, System.Drawing.Size size )
		{
			// The file is created or overwritten, and the stream is closed even if rendering
			// throws.
			using( FileStream stream = File.Create( filePath ) )
			{
				this.SaveTo(stream, imageType, size);
				stream.Close();
			}
		}

		/// <summary>
		/// Draws the gauge and saves it to a stream.
		/// </summary>
		/// <param name="stream">The stream to save the image to.</param>
		/// <param name="imageType">The type of image to save to the file.</param>
		/// <param name="size">The size of the image to be saved.</param>
		public virtual void SaveTo(System.IO.Stream stream, GaugeImageType imageType, System.Drawing.Size size)
		{
			using (Bitmap bmp = new Bitmap(size.Width, size.Height))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					// The bitmap starts transparent, so it is cleared only for a visible solid
					// back color.
					if (false == this.BackColor.IsEmpty &&
						this.BackColor != Color.Transparent)
					{
						g.Clear(this.BackColor);
					}

					this.Render(g, size);

					bmp.Save(stream, Platform.GetImageFormat(imageType));
				}
			}
		}

		/// <summary>
		/// Returns the type of the control. The type is used when smart rendering the control.
		/// </summary>
		public override Type GetControlType()
		{
			return typeof(UltraGauge);
		}

		/// <summary>
		/// Draws the gauge to the specified graphics object.
		/// </summary>
		/// <param name="graphics">The graphics object to draw the image to.</param>
		/// <param name="size">The size of the result image.</param>
		public virtual void Render(System.Drawing.Graphics graphics, System.Drawing.Size size)
		{
			this.GaugeCore.Render(graphics, size, new PrimitiveCollection());
		}
		#endregion //Methods

		#region Gauges

		// Backing variable
		private GaugeCollection _Gauges;

		/// <summary>
		/// A collection of gauges owned by this UltraWebGauge control.
		/// </summary>
		[LocalizedDescription("SR_UltraGauge_Gauges")]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual GaugeCollection Gauges 
		{
			get 
			{
				return this._Gauges;
			}
		}

		/// <summary>
		/// Clears the Gauges collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetGauges()
		{
			this.Gauges.Clear();
		}

		/// <summary>
		/// Returns a bool indicating whether the Gauges collection should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeGauges()
		{
			return _Gauges != null && _Gauges.ShouldSerialize();
		}
		#endregion //Gauges

		#region Effects

		// backing variable
		private GaugeEffectCollection _Effects;

		/// <summary>
		/// A collection of effects applied to the gauges.
		/// </summary>
		[LocalizedDescription("SR_UltraGauge_Effects")]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual GaugeEffectCollection Effects 
		{
			get 
			{
				return this._Effects;
			}
		}

		/// <summary>
		/// Indicates whether to serialize the Effects property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeEffects()
		{
			return _Effects != null && _Effects.ShouldSerialize();
		}
		#endregion //Effects

		#region SmoothingMode

		// backing variable
		private System.Drawing.Drawing2D.SmoothingMode _SmoothingMode;

		/// <summary>
		/// Indicates the type of rendering to use when drawing the gauge into a GDI+ drawing surface.
		/// </summary>
		[LocalizedDescription("SR_UltraGauge_SmoothingMode")]
		[DefaultValue(System.Drawing.Drawing2D.SmoothingMode.Default)]
		public virtual System.Drawing.Drawing2D.SmoothingMode SmoothingMode
		{
			get
			{
				return this._SmoothingMode;
			}
			set
			{
				this._SmoothingMode = value;
			}
		}
		#endregion //SmoothingMode

		#region Annotations

		// backing variable
		private GaugeAnnotationCollection _Annotations;

		/// <summary>
		/// A collection containing annotations that are drawn onto the UltraWebGauge
		/// </summary>
		[LocalizedDescription("SR_UltraGauge_Annotations")]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual GaugeAnnotationCollection Annotations 
		{
			get 
			{
				return this._Annotations;
			}
		}

		/// <summary>
		/// Clears the Annotations collection.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetAnnotations()
		{
			this.Annotations.Clear();
		}

		/// <summary>
		/// Returns a bool indicating whether the Annotations collection should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAnnotations()
		{
			return _Annotations != null && _Annotations.ShouldSerialize();
		}
		#endregion //Annotations

		#region TextRenderingHint

		// backing variable
		private System.Drawing.Text.TextRenderingHint _TextRenderingHint;
 
		/// <summary>
		/// Returns or sets the rendering quality for text strings.
		/// </summary>
		[LocalizedDescription("SR_UltraGauge_TextRenderingHint")]
		[DefaultValue(System.Drawing.Text.TextRenderingHint.SystemDefault)]
		public virtual System.Drawing.Text.TextRenderingHint TextRenderingHint
		{
			get
			{
				return this._TextRenderingHint;
			}
			set
			{
				this._TextRenderingHint = value;
			}
		}
		#endregion //TextRenderingHint

		#region GaugeCore

		// backing variable
		private UltraGaugeCore _GaugeCore;

		/// <summary>
		/// Returns an instance of the core gauge rendering object.
		/// </summary>
		private UltraGaugeCore GaugeCore 
		{
			get 
			{
				return this._GaugeCore;
			}
		}
		#endregion //GaugeCore

		#region DeploymentScenario

		/// <summary>
		/// An object that defines how temporary images will be stored on the server.
		/// </summary>
		[LocalizedDescription("SR_UltraGauge_DeploymentScenario")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual WebGaugeDeploymentScenario DeploymentScenario 
		{
			get 
			{
				return this._DeploymentScenario;
			}
		}

		/// <summary>
		/// Indicates whether to serialize the DeploymentScenario property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeDeploymentScenario()
		{
			return this._DeploymentScenario != null && this._DeploymentScenario.ShouldSerialize();
		}
		#endregion //DeploymentScenario

		#region CreateRenderer

		/// <summary>
		/// Called during rendering to get an renderer agent to perform smart rendering.
		/// </summary>
		protected override SmartRenderer CreateRenderer() 
		{
			return new WebGaugeRenderer(this, this.WebAgent );
		}
		#endregion //CreateRenderer

		#region GetImage
		/// <summary>
		/// Returns an image of the gauge in the image format specified
		/// </summary>
		/// <param name="imageType">The image type of the resulting image</param>
		/// <param name="size">The size of the desired image</param>
		/// <returns>An image of the gauge in the image format specified</returns>
		public virtual System.Drawing.Image GetImage(GaugeImageType imageType, System.Drawing.Size size)
		{
			System.Drawing.Image outImage;
			using(System.IO.MemoryStream ms = new System.IO.MemoryStream())
			{
				this.SaveTo(ms, imageType, size);
				// The decoded image is copied into a new Bitmap because an Image made from a
				// stream needs that stream to stay open, and this one is disposed.
				using(System.Drawing.Image bmp = System.Drawing.Image.FromStream(ms))
				{
					outImage = new Bitmap(bmp);
				}

			}
			return outImage;
		}
		#endregion // GetImage

		#region Invalidate

		/// <summary>
		/// Forces a design time component change event. 
		/// </summary>
		public virtual void Invalidate()
		{
			if(this.IsDesignMode)
			{
				System.ComponentModel.TypeDescriptor.Refresh(this);
				// This assumes a design-time Site is present in design mode and that it provides
				// the change service.
				IComponentChangeService service = (IComponentChangeService)this.Site.GetService(typeof(IComponentChangeService));
				PropertyDescriptor member = TypeDescriptor.GetProperties(this).Find("Visible", false);
				if (member != null)
				{
					bool value = (bool)member.GetValue(this);
					// Reporting an unchanged Visible value marks the component as changed, so the
					// designer refreshes.
					service.OnComponentChanged(this,member, value,value);
				}
			}
		}

		#endregion //Invalidate

		#region Persistence

		#region FilterViewState

		// SETUP Pattern constant
        private const string VIEWSTATE_PRESET_NAME = "ViewState";

		// Xml tokens and their single character replacements
		private static volatile string[][] xmlFlags;

		/// <summary>
		/// Filters text to replace chars that are undesirable with child text writes.
		/// </summary>
		/// <param name="xml">Text to be processed</param>
		/// <param name="save">True to save. false to reload.</param>
		/// <returns>The original text with the modified xml tags.</returns>
		private string FilterViewState( string xml, bool save )
		{
			// The table is built lazily and shared as a static; it holds only constant data, and is
			// published only once both rows are filled, so a concurrent request never sees it half built.
			if ( xmlFlags == null )
			{
				string[][] flags = new string[2][];
				flags[ 0 ] = new string[]
					{
						"BrushElement", "StrokeElement", "igGaugeProp:", "RadialGauge",
						"Markers>", "Labels", "Scale", "Axes>", "Color=\"", 
						"MinorTickmarks", "Needle", "Anchor>", "igGauge:", "Type=\"", 
						"Angle=\"", "Gauges>", "Precision", "Start", "TickmarkInterval=\"",
						"Start", "MajorTickmarks", "Bounds", "Value", "End",
						"Extent=\"", "String=\"", "Maximum=\"", "Minimum=\"", "Thickness=\"",
						"Width=\"", "Gradient"
					};

				int i = flags[0].Length;
				// ignore the first char because it is 0
				flags[ 1 ] = new string[ i ];
				while ( i-- > 0 )
					flags[ 1 ][ i ] = ( (char) (i+1) ).ToString(CultureInfo.InvariantCulture);
				xmlFlags = flags;
			}

			// Also replace return carriages and newlines so that they don't create new
			// elements when we write them to the xml.
			//
			if (save)
				xml = xml.Replace('\t', ' ').
					Replace('\n', ' ').
					Replace('\r', ' ');
					

			// The replacement characters are (char)1 to (char)31, so at most 31 tokens can map to
			// a distinct control character; any beyond that are skipped.
			int count = xmlFlags[0].Length;

			// Only the first 31 tokens are replaced.
			if (count > 31)
				count = 31;
			
			// Tokens are replaced from the last to the first both when saving and loading. Earlier
			// tokens that are substrings of later ones, such as "Start" or "Value", would
			// otherwise break longer tokens apart.
			while (count-- > 0)
			{
				if (save)
					xml = xml.Replace(xmlFlags[ 0 ][ count ], xmlFlags[ 1 ][ count ]);
				else
					xml = xml.Replace(xmlFlags[ 1 ][ count ], xmlFlags[ 0 ][ count ]);
			}

			return xml;
		}

		#endregion //FilterViewState

		#region SaveViewState

		/// <summary>
		/// Saves the changes to the control that have occurred since the Web user 
		/// control was loaded into server memory on a postback.
		/// </summary>
		/// <returns>State of the Web control, expressed as an Object object. This object is meant to be stored in the StateBag object.</returns>
		protected override object SaveViewState()
		{
			// The file path and image URL are resolved before the preset is saved, so the
			// serialized state contains the resolved values.
			this.DeploymentScenario.ResolveFilePathAndImageURL(this.GetMappedPath());

			System.IO.StringWriter writer = new System.IO.StringWriter();

			// The default NewLine value is the crlf sequence. This causes problems
			// with our serialization if we allow the newline into our xml.
			//
			writer.NewLine = string.Empty;

			// Call our Save Preset
			Infragistics.WebUI.Util.Serialization.Serializer.SavePreset(this, writer, VIEWSTATE_PRESET_NAME, VIEWSTATE_PRESET_NAME, 
				Infragistics.WebUI.Util.Serialization.PresetType.All, true);

			string result = writer.ToString();
			// The token filter shortens the xml stored in view state and is reversed in
			// LoadViewState with save = false.
			result = this.FilterViewState( result, true );

			System.Collections.Hashtable ht = new System.Collections.Hashtable();
			ht["XML"] = result;
			// Height and Width are stored with the invariant culture so that Unit.Parse reads them
			// back the same way under any server culture.
			ht["Height"] = this.Height.ToString(CultureInfo.InvariantCulture);
			ht["Width"] = this.Width.ToString(CultureInfo.InvariantCulture);
			return ht;
		}
		#endregion //SaveViewState

		#region LoadViewState

		/// <summary>
		/// Restores view-state information from a previous Web user control request that were saved by the Infragistics.WebUI.Shared.Control.Web.UI.Control.SaveViewState method.
		/// </summary>
		/// <param name="savedState">An Object that represents the control state The return value of the SaveViewState() method.</param>
		protected override void LoadViewState(object savedState)
		{
			System.Collections.Hashtable ht = savedState as System.Collections.Hashtable;
			if ( ht != null )
			{
				// The preset is loaded before Height and Width are applied, so the sizes from the
				// table win over any sizes in the preset.
				string preset = ht["XML"] as string;
				if ( preset != null )
				{
					preset = this.FilterViewState( preset, false );
					base.LoadPreset( new System.IO.StringReader(preset), true );
				}
				string h = ht["Height"] as string;
				string w = ht["Width"] as string;
				if ( h != null )
					this.Height = Unit.Parse( h, CultureInfo.InvariantCulture);
				if ( w != null )
					this.Width = Unit.Parse( w, CultureInfo.InvariantCulture);
			}
		}
		#endregion //LoadViewState

		#endregion //Persistence

		#region ICallbackHandler

		/// <summary>
		/// Fires when a callback is performed on a UltraWebGauge.
		/// </summary>
		public event RefreshEventHandler AsyncRefresh;
		/// <summary>
		/// Helper to invoke the AsyncRefresh event.
		/// </summary>
		private void OnAsyncRefresh()
		{
			if(null != AsyncRefresh)
				AsyncRefresh(this, new RefreshEventArgs(this.GetHitTest()));
		}

		private Infragistics.WebUI.Shared.SmartCallback _SmartCallback = null;
		/// <summary>
		/// A reference to the SmartCallback object which manages the callback information.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This object is also used to send back callback errors to the client.
		/// </p>
		/// </remarks>
		private Infragistics.WebUI.Shared.SmartCallback SmartCallback
		{
			get { return this._SmartCallback; }
			set { this._SmartCallback = value; }
		}

		private const string OPERATION_KEY = "operation";
		private const string REFRESH_VALUE = "Refresh";

		/// <summary>
		/// Listenrs for a callback event and handles the callback processing.
		/// </summary>
		/// <param name="eventArgument">The argument passed with the callback.</param>
		/// <remarks>
		/// <p class="body">
		/// The SmartCallback is allocated an its event arguments are set to the key
		/// values passed from the client.
		/// The registered controls object are processed and their results are
		/// added to the callback response. 
		/// </p>
		/// </remarks>
		private void RaiseCallbackEventHandler(string eventArgument)
		{
			// A new SmartCallback is made for every callback; GetCallbackResult relies on it being
			// set here first.
			this.SmartCallback = Infragistics.WebUI.Shared.SmartCallback.CreateSmartCallback( eventArgument, this.Page, this );
			if(null != this.SmartCallback && null != this.SmartCallback.RegisteredControls)
			{
				foreach (object temp in this.SmartCallback.RegisteredControls)
				{
					System.Web.UI.Triplet reg = temp as System.Web.UI.Triplet;
					if (reg != null)
					{
						System.Collections.Hashtable ht = reg.Second as System.Collections.Hashtable;
						// Only entries with operation "Refresh" are handled: the AsyncRefresh
						// event fires first so handlers can change values, then the gauge renders.
						if(ht != null && ht[OPERATION_KEY] as string == REFRESH_VALUE)
						{
							OnAsyncRefresh();
							// Render even if the live preview is disabled
							// Since render is being called here, need to call this method to ensure proper member values.
							this.EnsureRenderer();

							// The rendered result goes into the Third slot of the triplet, which
							// the SmartCallback sends back to the client.
							reg.Third = ((WebGaugeRenderer)this.renderer).Render(ht);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the string result from the server to the client to be processed in the onCallbackComplete function.
		/// </summary>
		/// <returns>A formated string from the SmartCallback server object used to parse out the response on the client.</returns>
		string System.Web.UI.ICallbackEventHandler.GetCallbackResult()
		{
			return this.SmartCallback.EmitResponse();
		}

		void System.Web.UI.ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
		{
			this.RaiseCallbackEventHandler(eventArgument);
		}
		/// <summary>
		/// Fired when the gauge performs label rendering
		/// </summary>
		public event RenderLabelEventHandler RenderLabel;
		void IGaugeComponent.OnRenderLabel(RenderLabelEventArgs e)
		{
			this.OnRenderLabel(e);
		}
		/// <summary>
		/// Fires the RenderLabel event
		/// </summary>
		/// <param name="e">Arguments for the event</param>
		protected virtual void OnRenderLabel(RenderLabelEventArgs e)
		{
			if ( null != RenderLabel )
				RenderLabel(this, e);
		}
		#endregion

		#region Image Generation

		/// <summary>
		/// Returns the shared random generator used for image keys.
		/// </summary>
		private static Random Randomizer
		{
			get
			{
				return _Randomizer;
			}
		}

		/// <summary>
		/// Renders the gauge image to the location defined by the DeploymentScenario
		/// and returns the url used to request it.
		/// </summary>
		/// <param name="mappedPath">The physical path where images are stored.</param>
		/// <param name="bitMapSize">The size of the image.</param>
		/// <returns>The url of the generated image.</returns>
		internal string UpdateImage(string mappedPath, System.Drawing.Size bitMapSize)
		{
			// The shared lock serializes use of the static Random, which is not thread-safe, and
			// the image writes of all instances.
			lock (_LockableStaticObject)
			{
				// The key is a random number from 11 to 162005, included in the URL as KxRx and
				// kept in the session under UniqueID + "_key".
				string key = Randomizer.Next(11, 162006).ToString();

				if (this.DeploymentScenario.Mode == ImageDeploymentMode.Session)
				{
					// Keep the image in the session and serve it through the image pipe
					this.Page.Session[this.UniqueID] = this.GetImage(this.DeploymentScenario.ImageType, bitMapSize);
					this.KeyIntoSession(key, this.UniqueID + "_key");
					// The "t" file-time value changes the URL each time so browsers do not reuse a
					// cached image.
					return this.DeploymentScenario.ImagePipeURL + "?GaugeID=" + this.UniqueID + "&KxRx=" + key + "&t=" + DateTime.Now.ToFileTime();
				}

				this.DeploymentScenario.ResolveFilePathAndImageURL(mappedPath);
				this.SaveTo(this.DeploymentScenario.FilePathResolved, this.DeploymentScenario.ImageType, bitMapSize);
				// imageUrl holds the physical file path, not a URL; DeleteOldImages uses it with
				// mappedPath to find old files.
				this.imageUrl = this.DeploymentScenario.FilePathResolved;
				this.mappedPath = mappedPath;

				// In design mode the designer gets the file path directly instead of the resolved
				// URL.
				if (this.IsDesignMode)
					return this.imageUrl;

				return this.DeploymentScenario.ImageURLResolved + "?t=" + DateTime.Now.ToFileTime();
			}
		}

		/// <summary>
		/// Stores the image key in the session. When the control renders more than once
		/// per request the keys are accumulated.
		/// </summary>
		/// <param name="secuKey">The key of the image.</param>
		/// <param name="sessionKey">The session entry holding the keys.</param>
		private void KeyIntoSession(string secuKey, string sessionKey)
		{
			if (this.Page != null && this.Page.Session != null)
			{
				WebGaugeRenderer gaugeRenderer = this.renderer as WebGaugeRenderer;
				// When the control renders more than once in a request, during an async postback,
				// or for a null rendering, keys are added to the existing ones instead of
				// replacing them. Earlier image URLs from the same request then keep a valid key.
				if (gaugeRenderer.RenderCount > 1 || this.IsAsyncPostBack || gaugeRenderer.IsNullRendering)
				{
					string singleKey = this.Page.Session[sessionKey] as string;
					if (singleKey != null)
					{
						// The first extra key turns the single stored string into a two-item
						// array.
						this.Page.Session[sessionKey] = new string[] { singleKey, secuKey };
						return;
					}

					string[] keys = this.Page.Session[sessionKey] as string[];
					if (keys != null)
					{
						// A new array one item longer is made because arrays cannot grow; for
						// example ["a","b"] becomes ["a","b","c"].
						string[] newKeys = new string[keys.Length + 1];
						keys.CopyTo(newKeys, 0);
						newKeys[newKeys.Length - 1] = secuKey;
						this.Page.Session[sessionKey] = newKeys;
						return;
					}

					this.Page.Session[sessionKey] = secuKey;
					return;
				}
				this.Page.Session[sessionKey] = secuKey;
			}
		}

		/// <summary>
		/// Returns or sets the interval used to refresh the gauge on the client. 
		/// A value of -1 disables the refresh.
		/// </summary>
		[LocalizedDescription("SR_UltraGauge_RefreshInterval")]
		[DefaultValue(-1)]
		public virtual int RefreshInterval
		{
			get
			{
				return this._RefreshInterval;
			}
			set
			{
				this._RefreshInterval = value;
			}
		}
		#endregion //Image Generation

		#region Async Refresh

		/// <summary>
		/// The value sent from the client.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ValueFromClient
		{
			get
			{
				return this.valueFromClient;
			}
			set
			{
				this.valueFromClient = value;
			}
		}

		/// <summary>
		/// The element values sent from the client. Setting the value applies
		/// the values to the gauge elements.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string AsyncValues
		{
			get
			{
				return this.asyncValues;
			}
			set
			{
				// The value is stored before the elements are updated, so the getter returns the
				// raw string even if processing stops partway.
				this.asyncValues = value;
				this.ProcessAsyncState(value);
			}
		}

		/// <summary>
		/// Processes the async update. The update
		/// will substitute the value of the target element to match the update.
		/// </summary>
		/// <param name="state">String representation of element values.</param>
		private void ProcessAsyncState(string state)
		{
			// Input shorter than three characters cannot hold a flag, an index and a value (for
			// example "d|0|x").
			if ( state == null || state.Length < 3 ) return;
			// Each line holds one element: "r|gauge|scale|marker|value",
			// "l|gauge|scale|marker|value" or "d|gauge|text".
			string[] elems = state.Split( Sep2Flag );
			foreach ( string elem in elems )
			{
				string[] parms = elem.Split( SepFlag[0] );
				int parmCount = parms.Length;
				if ( parmCount < 3 ) continue;
				// Indexes are parsed with the invariant culture. Input that is not numeric throws
				// a FormatException, and negative indexes pass the upper-bound checks.
				int gaugeIndex = int.Parse( parms[ 1 ], CultureInfo.InvariantCulture );
				if ( gaugeIndex >= this.Gauges.Count )
					continue;
				switch ( parms[ 0 ] )
				{
					case RadialFlag:
						RadialGauge rgauge = this.Gauges[ gaugeIndex ] as RadialGauge;
						if ( rgauge == null || parmCount < 5 ) continue;
						int scaleIndex = int.Parse( parms[ 2 ], CultureInfo.InvariantCulture );
						if ( scaleIndex >= rgauge.Scales.Count ) continue;
						int markerIndex = int.Parse( parms[ 3 ], CultureInfo.InvariantCulture );
						RadialGaugeMarkerCollection rmarkers = rgauge.Scales[ scaleIndex ].Markers;
						if ( markerIndex >= rmarkers.Count ) continue;

						// The text is converted through the Value property's TypeConverter with
						// the invariant culture, so "12.5" means the same on every server culture.
						rmarkers[ markerIndex ].Value = System.ComponentModel.TypeDescriptor.GetProperties( rmarkers[ markerIndex ] )["Value"].Converter.ConvertFromInvariantString( parms [ 4 ] );
						break;
					case LinearFlag:
						LinearGauge lgauge = Gauges[ gaugeIndex ] as LinearGauge;
						if ( lgauge == null || parmCount < 5 ) continue;
						scaleIndex = int.Parse( parms[ 2 ], CultureInfo.InvariantCulture );
						if ( scaleIndex >= lgauge.Scales.Count ) continue;
						markerIndex = int.Parse( parms[ 3 ], CultureInfo.InvariantCulture );
						LinearGaugeMarkerCollection lmarkers = lgauge.Scales[ scaleIndex ].Markers;
						if ( markerIndex >= lmarkers.Count ) continue;

						lmarkers[ markerIndex ].Value = System.ComponentModel.TypeDescriptor.GetProperties( lmarkers[ markerIndex ] )["Value"].Converter.ConvertFromInvariantString( parms [ 4 ] );
						break;
					case DigitalFlag:
						DigitalGauge dgauge = Gauges[ gaugeIndex ] as DigitalGauge;
						if ( dgauge != null && parmCount >= 3 )
							dgauge.Text = parms[ 2 ].Replace( SeparatorHideFlag, SepFlag );
						break;
				}
			}
		}
		#endregion //Async Refresh

		#region GetHitTest
		/// <summary>
		/// Gets the HitTest object for live preview. 
		/// </summary>
		/// <returns></returns>
		public HitTest GetHitTest()
		{
			// The HitTest object is created on first use and reused after that.
			if ( null == this.hitTest )
				this.hitTest = new HitTest( this );
			return this.hitTest;
		}
		#endregion //GetHitTest

		#region IsAsyncPostBack
		/// <summary>
		/// Informs the caller if a callback is pending on this control.
		/// </summary>
		/// <remarks>
		/// In an Async enabled control you need to switch logic if this control is 
		/// relying on a callback cycle to proceed. <b>Note:</b> If you are running if IsPostBack on
		/// the Page within Page_Load or Form_Load, you will return false within these events
		/// because the callback collection is populated after the page so therefore IsAsyncPostBack is 
		/// then true but you had already checked IsPostBack before the population. Use both to
		/// determine if a callback is happening at the end of the page load you need to.
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsAsyncPostBack
		{
			get
			{
				System.Web.UI.Page page = this.Page;
				return (null != page &&
					page.IsPostBack && 
					null != page.Request &&
					page.Request.Form["__CALLBACKID"] == this.UniqueID);
			}
		}
		#endregion //IsAsyncPostBack
    
		#region ClientSideEvents

		/// <summary>
		/// All the events that can be defined for the UltraGauge from client script
		/// (JavaScript/Visual Basic Scripting).
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LC_UltraGauge_ClientSideEvents")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public ClientSideEvents ClientSideEvents
		{
			get
			{
				// The events object is created on first use; the serialization check looks at the
				// field so it does not create one.
				if ( null == this.clientSideEvents )
					this.clientSideEvents = new ClientSideEvents(this);
				return this.clientSideEvents;
			}
		}

		/// <summary>
		/// Indicates whether to serialize the ClientSideEvents property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeClientSideEvents()
		{
			return null != this.clientSideEvents && false == this.clientSideEvents.IsEmpty;
		}

		/// <summary>
		/// Removes the ClientSideEvents object and makes ClientSideEvents equal to null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetClientSideEvents()
		{
			if ( null != this.clientSideEvents )
			{
				this.clientSideEvents.Reset();
				this.UpdateDesigner("ClientSideEvents");
			}
		}

		/// <summary>
		/// Gets the name of the client side control.
		/// </summary>
		string Infragistics.WebUI.Design.IGetClientSideEvents.GetClientSideControlName()
		{
			return this.ClientID;
		}

		/// <summary>
		/// Gets the client side events.
		/// </summary>
		object Infragistics.WebUI.Design.IGetClientSideEvents.GetClientSideEvents()
		{
			// The field is returned directly, so this is null until ClientSideEvents has been
			// read.
			return this.clientSideEvents;
		}
		#endregion //ClientSideEvents

		#region BitMapSize

		// If specified it indicates the size is being overridden. If it is empty then one or
		// more of the specfied size properties is empty.

		private System.Drawing.Size bitMapSize = System.Drawing.Size.Empty;

		/// <summary>
		/// Indicates the size of the UltraWebGauge.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If the dimensions are empty, then they will match the corresponding Width
		/// and Height of the overall control.
		/// </p>
		/// <p class="body">
		/// A value less than or equal to zero for either the Width or Height implies
		/// that the respective dimension is not fixed. 
		/// </p>
		/// <p class="body">
		/// If the size is empty, then all the dimensions are variable.
		/// </p>
		/// <p class="body">
		/// If a Width or Height is defined (non-empty and greater than zero) but the 
		/// Width of the UltraWebGauge is... <b>Empty</b>, then the gauge is Percent height by the defined Width,
		/// <b>Fixed</b>, the Height of the UltraWebGauge is a percent of the defined Width,<b>Empty</b>, 
		/// then the empty dimension is assumed to be Percent,<b>Fixed</b>, it is converted from its type 
		/// to pixels while the other dimension is percent height or width, <b>Percent</b> and <b>Fixed</b>, the 
		/// defined Width or Height is used as the dimension and the percent dimension is the smaller of 
		/// the fixed or 250 pixels. <b>Percent</b> and <b>Percent</b>, the dimensions are the smaller of 
		/// the Width/Height of the gauge or 250 pixels.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_UltraGauge_P_BitMapSize")]
		[LocalizedCategory("LC_Layout")]
		[DefaultValue(typeof(System.Drawing.Size), "0,0")]
		public Size BitMapSize 
		{
			get { return this.bitMapSize; }
			set 
			{
				this.bitMapSize = value;
			}
		}
		
		/// <summary>
		/// Returns the actual bitmap size
		/// </summary>
		/// <returns></returns>
		public Size GetRunTimeImageSize()
		{
			int width = this.bitMapSize.Width;
			int height = this.bitMapSize.Height;
			// A size set in both dimensions is used as is; the page layout is not consulted.
			if (width > 0 && height > 0)
				return this.bitMapSize;

			// Get the image size
			int defWidth = UltraGauge.DefaultSize;
			Unit ctrlWidth = this.Width;
			Unit ctrlHeight = this.Height;

			if (width > 0)
			{
				if (ctrlHeight.IsEmpty)
					return new Size(width, this.UnitSizeToInt(Unit.Empty, defWidth));
				// A fixed width with a percentage height gives a square, because a percentage
				// cannot be turned into pixels here.
				if (ctrlHeight.Type.Equals(UnitType.Percentage))
					return new Size(width, width);
				return new Size(width, this.UnitSizeToInt(ctrlHeight, defWidth));
			}

			if (height > 0)
			{
				if (ctrlWidth.IsEmpty)
					return new Size(this.UnitSizeToInt(Unit.Empty, defWidth), height);
				// A fixed height with a percentage width likewise gives a square, for example
				// (200, 200).
				if (ctrlWidth.Type.Equals(UnitType.Percentage))
					return new Size(height, height);
				return new Size(this.UnitSizeToInt(ctrlWidth, defWidth), height);
			}

			// From here the width and/or height is not defined.
			//
			if (false == ctrlWidth.IsEmpty)
			{
				if (false == ctrlHeight.IsEmpty)
				{
					if (ctrlWidth.Type.Equals(UnitType.Percentage))
					{
						if (ctrlHeight.Type.Equals(UnitType.Percentage))
						{
							// When both dimensions are percentages the image is the 250-pixel
							// default square.
							width = height = defWidth;
						}
						else
						{
							// Height is fixed
							width = height = this.UnitSizeToInt(ctrlHeight, defWidth);
						}
					}
					else
					{
						// Width is fixed 
						width = this.UnitSizeToInt(ctrlWidth, defWidth);
						if (ctrlHeight.Type.Equals(UnitType.Percentage))
						{
							height = width;
						}
						else
						{
							// Height is fixed
							height = this.UnitSizeToInt(ctrlHeight, defWidth);
						}
					}
				}
				else
				{
					// Height is empty
					height = this.UnitSizeToInt(Unit.Empty, defWidth);
					// Width is ...
					if (ctrlWidth.Type.Equals(UnitType.Percentage))
					{
						width = height;
					}
					else
					{
						// Width is fixed
						width = this.UnitSizeToInt(ctrlWidth, defWidth);
					}
				}
			}
			else
			{
				// Width is empty. 
				width = this.UnitSizeToInt(Unit.Empty, defWidth);
				// Height is...
				if (ctrlHeight.IsEmpty || ctrlHeight.Type.Equals(UnitType.Percentage))
				{
					height = width;
				}
				else
				{
					// Height is fixed
					height = this.UnitSizeToInt(ctrlHeight, defWidth);
				}
			}
			return new Size(width, height);
		}

		private int UnitSizeToInt(Unit unit, int def)
		{
			// An empty unit falls back to the default. A pixel unit gives its value. Any other
			// unit gives -1 and is converted further below.
			int width = unit.IsEmpty ? def : -1;
			// Only pixel units are resolved here; other unit types leave width at -1 and are
			// handled below.
			if (width == -1)
			{
				// Only size supported for empty width is Pixel
				if (unit.Type.Equals(UnitType.Pixel))
				{
					width = (int)unit.Value;
				}
			}
		
			if (width >= 0)
			{
				//  calculate the width of the gauge with consideration for the
				// border width
				Unit borderWidth = this.BorderWidth;

				// Border overhead is subtracted only for pixel borders with a visible style. For
				// example, 250 with a 2px border gives 250 - 4 = 246.
				if (borderWidth.IsEmpty ||
					this.BorderStyle == BorderStyle.None ||
					this.BorderStyle == BorderStyle.NotSet)
				{
					// no border overhead
				}
				else if (borderWidth.Type.Equals(UnitType.Pixel))
				{
					width -= ((int)borderWidth.Value) * 2;
					// If the border is wider than the size, the width is clamped to zero.
					if (width < 0)
						// did the border take up more pixels than we had?
						// set a small value so we don't have negative width
						width = 0;
				}
				// Note we should handle other definitions via some other means
				return width;
			}
			else if (unit.Type.Equals(UnitType.Point))
			{
				// 1 point is converted to 1.5 pixels
				return ((int)unit.Value * 3 ) / 2;
			}
			else if (unit.Type.Equals(UnitType.Cm))
			{
				// 1 inch = 2.54 cm and 40 pixels per inch gives us 15.75 (round to 15) pixels per cm
				return ((int)unit.Value) * 15;
			}
			else if (unit.Type.Equals(UnitType.Mm))
			{
				// 1 mm is converted to 3 pixels
				return ((int)unit.Value) * 3;
			}
			else if (unit.Type.Equals(UnitType.Inch))
			{
				// 1 inch = 40 pixels
				return ((int)unit.Value) * 40;
			}
			else if (unit.Type.Equals(UnitType.Pica))
			{
				// 1 pica is converted to 18 pixels
				return ((int)unit.Value) * 18;
			}
			//
			// Noting that there is no way to resolve a percent reliably
			// return the default size and by default we should never have
			// to go this route unless the percent is the only size that is
			// defined.
			//			
			return def;
		}
		#endregion BitMapSize

		#region JavaScript strings

		internal const string RadialFlag		= "r";
		internal const string LinearFlag		= "l";
		internal const string DigitalFlag		= "d";
		internal const string SeparatorHideFlag = "<split>";

		internal const string SepFlag			= "|";
		internal const char   Sep2Flag			= '\n';
		#endregion //JavaScript strings

		#region System.Web overrides

		/// <summary>
		/// Gets the common properties of the UltraWebGauge control. Used to 
		/// properly render the error message of the control or the state in the 
		/// designer.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public string GetCommonProps(bool error, bool design)
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			if ( ! design )
				str.Append(" id=\"" ).Append(this.ClientID).Append('"');

			if ( this.CssClass.Length > 0 )
				str	.Append(" class=\"")
					.Append(this.CssClass)
					.Append('"');

			System.Web.UI.AttributeCollection attributes = ( design || error ) ? null : this.Attributes;
			
			if ( null != attributes )
			{
				foreach( string key in attributes.Keys )
				{
					// The style attribute is left out here because WriteStyle writes it together
					// with the computed sizes.
					if ( ! key.ToUpper(CultureInfo.InvariantCulture).Equals("STYLE") )
						str	.Append(' ')
							.Append(key)
							.Append("=\"")
							.Append( attributes[key])
							.Append('"');
				}
			}
			// The length before " style=\"" is kept so the attribute can be removed again if no
			// style is written.
			int styleLength = str.Length;
			str.Append(" style=\"" );
			
			this.WriteStyle( str, error, design );

			// If the last character is still the opening quote, WriteStyle added nothing and the
			// empty style attribute is dropped.
			if ( str[str.Length-1] == '"')
				str.Length = styleLength;
			else
				str.Append('"');

			if ( ! error && ! design)
			{
				if ( this.AccessKey.Length > 0 )
					str.Append(" accesskey=\"").Append(this.AccessKey).Append('"');

				if ( 0 != this.TabIndex )
					str.Append(" tabindex=\"").Append(this.TabIndex).Append('"');

				if ( this.ToolTip.Length > 0 )
					str.Append(" title=\"").Append(this.ToolTip.Replace("\"", "&quot;")).Append('"');
			}
			return str.ToString();
		}
	
		private void WriteStyle(System.Text.StringBuilder str, bool error, bool design )
		{
			CssStyleCollection styleTags = this.Attributes.CssStyle;
			bool sizingDefined = false;
			bool heightDefined = false;

			if ( null != styleTags && styleTags.Count > 0 )
			{
				foreach( string attribute in styleTags.Keys )
				{
					// The Keys are case sensitive, so when using them to look up values in the CssStyleCollection, we should
					// always use the original string.
					str.Append(attribute).Append(':').Append(styleTags[attribute]).Append(';');

					if (attribute.ToUpper(CultureInfo.InvariantCulture).Equals("WIDTH"))
						sizingDefined = true;
					if (attribute.ToUpper(CultureInfo.InvariantCulture).Equals("HEIGHT"))
						heightDefined = true;
				}
			}

			if ( ! this.BackColor.IsEmpty )
				str.Append("background-color:").Append
					( System.Drawing.ColorTranslator.ToHtml(this.BackColor) )
					.Append(';');
			else if ( error )
				str.Append("background-color:lightSteelBlue;");

			if ( ! this.BorderWidth.IsEmpty )
				str.Append("border-width:").Append( this.BorderWidth.ToString(CultureInfo.InvariantCulture) ).Append(';');
			else if ( error )
				str.Append("border-width:1px;");

			if ( ! this.BorderColor.IsEmpty )
				str.Append("border-color:").Append
					( System.Drawing.ColorTranslator.ToHtml(this.BorderColor) )
					.Append(';');
			else if ( error )
				str.Append("border-color:red;");

			if ( BorderStyle.NotSet != this.BorderStyle )
				str.Append("border-style:").Append( this.BorderStyle.ToString() ).Append(';');
			else if ( error )
				str.Append("border-style:solid;");

			Unit width = this.Width;
			Unit height = this.Height;
			// Note always write width and height in designer
			//
			#region Dimensions

			bool defaultMissingDimension = (((width.IsEmpty || width.Type.Equals(UnitType.Pixel)) &&
				(!height.IsEmpty && !height.Type.Equals(UnitType.Pixel)))
				||
				((!width.IsEmpty && !width.Type.Equals(UnitType.Pixel))));	// Done in the
																			// interest of only one
																			// evaluation
																		  
			if (width.IsEmpty)
			{
				// if the height is specified, we'll always write them to the design so that we can adjust
				// when the height is fixed.
				//
				if (false == sizingDefined && (error || design || defaultMissingDimension || this.bitMapSize.Width > 0))
				{
					width = Unit.Pixel(UltraGauge.DefaultSize);
				}
			}
			else // designed and runtime the same except for when overriden
			{
				if ( ! design && ! error && ! defaultMissingDimension)
				{
					// If bitMapSize setting determines the size, don't write out the empty
					// width value at runtime.
					if (width.Type.Equals(UnitType.Pixel) && this.bitMapSize.Width <= 0)
						width = Unit.Empty;
				}
			}
			// write to style
			if (false == width.IsEmpty)
				str.Append("width:").Append( width.ToString(CultureInfo.InvariantCulture) ).Append(';');

			if (height.IsEmpty)
			{
				if (false == heightDefined && (error || design || defaultMissingDimension || this.bitMapSize.Height > 0))
				{
					height = Unit.Pixel(UltraGauge.DefaultSize);
				}
			}
			else
			{
				if ( ! design && ! error && ! defaultMissingDimension)
				{
					// If bitMapSize setting determines the size, don't write out the empty
					// height value at runtime ... leave it to native designer for now.
					if (height.Type.Equals(UnitType.Pixel) && this.bitMapSize.Height <= 0)
						height = Unit.Empty;
				}
			}
			// write to style
			if (false == height.IsEmpty)
				str.Append("height:").Append( height.ToString(CultureInfo.InvariantCulture) ).Append(';');

			#endregion //Dimensions

			if ( error )
			{
				str.Append("color:black;font-weight:bold;font-size:9pt;font-family:tahoma;padding:5px;");
			}
		}
		
		/// <summary>
		/// The Assert lets GetTempPath read environment variables when the caller has partial
		/// trust.
		/// </summary>
		[EnvironmentPermission(SecurityAction.Assert, Unrestricted=true)]
		private string GetTempPath()
		{
			return Path.GetTempPath();
		}

		/// <summary>
		/// Returns a mapped path based on the specified virtual path. 
		/// </summary>
		/// <returns>If the control is not in design mode and it is associated with
		/// a page, then the DeploymentScenario.FilePath is virtual path resolved by 
		/// the page.</returns>
		internal string GetMappedPath()
		{
			// In the designer the image goes to the system temp folder instead of the page path.
			if (this.IsDesignMode)
				// When the gauge is used in the designer, use a temporary path
				// to create the target image.
				return this.GetTempPath();
			else if (this.Page != null)
				return this.Page.MapPath(this.DeploymentScenario.FilePath);
			else if (System.IO.Directory.Exists(this.DeploymentScenario.FilePath))
				return this.DeploymentScenario.FilePath;
			else
				return WebGaugeRenderer.ERROR;
		}
		#endregion //System.Web overrides

		#region BrowserTarget

		/// <summary>
		/// The browser target is not used by the UltraGauge
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override BrowserTarget BrowserTarget
		{
			get
			{
				return base.BrowserTarget;
			}
			set
			{
				base.BrowserTarget = value;
			}
		}

		#endregion //BrowserTarget

		#region Serialization

		/// <summary>
		/// Resets the effects collection to its default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetEffects()
		{
			this.Effects.Reset();
		}

		/// <summary>
		/// Resets the state of the control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Reset()
		{
			base.Reset();
		}
		#endregion //Serialization
  }
}
