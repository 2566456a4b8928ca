using System;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using Infragistics.WebUI.Shared;
using Infragistics.UltraGauge.Resources;

namespace Infragistics.WebUI.UltraWebGauge
{
	/// <summary>
	/// GaugeImagePipe displays a graphic produced by an instance of UltraWebGauge.
	/// See the online samples for usage.
	/// </summary>
	[
	ToolboxBitmap( typeof( GaugeImagePipe ), "GaugeImagePipe.png" ),
	Designer("Infragistics.UltraGauge.Design.GaugeImagePipeDesigner, " + AssemblyRef.GaugeDesignDll)
	]
    public class GaugeImagePipe : Control, IUltraLicensedComponent
	{
        #region license and constructor

        UltraLicense license;

        public GaugeImagePipe() 
        : base() 
        { 
            // Validates against the UltraGauge license type, so the pipe runs under the gauge's
            // license.
            license = (UltraLicense) LicenseManager.Validate(typeof(UltraGauge), this); 
        }
        #endregion

        #region members

        GaugeImageType _ImageType;
        bool _PragmaNoCache = true;
        #endregion


        #region properties

        /// <summary>
		/// Gets and sets a value indicating whether to send HTTP properties to disable caching of the graphical output.
		/// </summary>
        /// <value>Default is true; caching is to be disabled.</value>
		/// <remarks>
		/// <para class="body">Set PragmaNoCache to true to send a "pragma: no-cache" HTTP 
		/// property to a client's browser to disable caching of the graphical output.</para>
		/// </remarks>
		[
		Infragistics.UltraGauge.Resources.LocalizedDescription("SR_GaugeImagePipe_PragmaNoCache"),
		DefaultValue(true)
		]
		public virtual bool PragmaNoCache {
			get {
				return this._PragmaNoCache;
			}
			set {
				this._PragmaNoCache = value;
			}
		}

		/// <summary>
		/// Gets or sets the output data format of the image.
		/// </summary>
		/// <remarks>
		/// GaugeImagePipe defaults to PNG which is a more efficient format. Some older browsers (including older versions 
		/// of Internet Explorer, such as version 5 and 6) do not recognize the PNG mime type. Set the ImageType property 
		/// to GaugeImageType.GIF with these browsers.
		/// </remarks>
		[
		Infragistics.UltraGauge.Resources.LocalizedDescription("SR_GaugeImagePipe_ImageType"),
		DefaultValue( GaugeImageType.Png )
		]
		public virtual GaugeImageType ImageType {
			get { 
				return this._ImageType;
			}
			set {
				this._ImageType = value;
			}
		}

		/// <summary>
		/// Draws the message in red on a fixed 300 by 300 bitmap, and text that does not fit that
		/// rectangle is clipped.
		/// </summary>
		private Bitmap GetErrorImage( string errorMessage ) {
			Bitmap bmp = new Bitmap( 300, 300 );
			using ( Graphics g = Graphics.FromImage( bmp ) ) {
				g.DrawString( errorMessage, Text.FONT_DEFAULT, System.Drawing.Brushes.Red, new RectangleF( 0, 0, 300, 300 ) );
			}
			return bmp;
		}

		#endregion

		#region base class overrides

		/// <summary>
		/// See <see cref="System.Web.UI.Control.Render(HtmlTextWriter)"/>
		/// </summary>
		protected override void Render( HtmlTextWriter writer ) {
            if (this.DesignMode)
            {
                writer.Write("<div style=\"background-color:lightsteelblue; border:2px solid midnightblue; padding: 3px;\">Infragistics GaugeImagePipe\u2122</div>");
                return;
            }

            // With no Session there is nowhere to look up the image, so an error image is streamed
            // in place of the gauge, when there is a response to stream it into.
            if (this.Context == null || this.Context.Response == null || this.Context.Request == null || this.Context.Session == null)
            {
                if (this.Context != null && this.Context.Response != null)
                    using (Bitmap errorImage = this.GetErrorImage("GaugeImagePipe cannot render because Context, Response, Request, or Session is null"))
                        this.StreamImage(errorImage);
                return;
            }

			// Clears any page output buffered so far, so the response body holds only image bytes.
			this.Context.Response.Clear();

			string gaugeId = this.Context.Request.QueryString["GaugeID"];
			string kxrx = this.Context.Request.QueryString["KxRx"];

			// Reads the image and its key under the gauge's shared static lock, so this read does
			// not overlap other code that takes the same lock.
			lock ( UltraGauge._LockableStaticObject ) {
				Image image = this.Context.Session[gaugeId] as Image;
				// Streams the image only when it is found and the KxRx query value matches the key
				// stored under the id plus "_key", and otherwise the response carries no image.
				if ( image != null && this.CheckKey( kxrx, this.Context.Session[gaugeId + "_key"] ) ) {
					this.StreamImage( image );
				}
			}

            this.Context.Response.Write(this.Context.Response.Output.NewLine);
            
            this.Context.Response.Flush();
			// Ends the response here so that no page markup is written after the image.
			this.Context.Response.End();
		}

		private void StreamImage( Image image ) {

			
			if ( this.PragmaNoCache ) {
				this.Context.Response.AddHeader( "pragma", "no-cache" );			
			}

			// The content type comes from the enum name in lower case, for example Png gives
			// "image/png".
			this.Context.Response.ContentType = "image/" + ImageType.ToString().ToLower();

			// want to stream gif to memory stream so that a Content-Length is sent automatically.
			bool streamToMemoryStream = this.ImageType == GaugeImageType.Gif || this.ImageType == GaugeImageType.Bmp;

			Stream outputStream;
			MemoryStream tempStream;

			// Gif and Bmp are saved to memory first and then copied into the response in one
			// write, while other formats are saved straight into the response stream.
			if ( streamToMemoryStream ) {
				outputStream = tempStream = new MemoryStream();
			} else {
				outputStream = this.Context.Response.OutputStream;
				tempStream = null;
			}

			image.Save( outputStream, Platform.GetImageFormat( ImageType ) );

			if ( tempStream != null ) {
				byte[] data = tempStream.ToArray();
				this.Context.Response.OutputStream.Write( data, 0, data.Length );
			}

			// When the image was saved straight to the response, this closes the response output
			// stream itself.
			outputStream.Close();
			outputStream.Dispose();

		}

		#endregion

		#region methods
		private bool CheckKey
			(
			string givenKey,
			object fromSession
			)
		{
			// A missing session key never matches, even when the given key is null.
			if ( null == fromSession ) {
				return false;
			}

			if ( fromSession is String ) {
				// A single stored string must equal the given key exactly, using ordinal
				// comparison.
				return String.Equals( givenKey, fromSession );
			}

			// A stored string array matches when any of its entries equals the given key, and any
			// other stored type never matches.
			String[] fromSessionArray = fromSession as String[];

			if(null != fromSessionArray)
			{
				foreach( String i_key in fromSessionArray )
				{
					if ( i_key == givenKey )
					{
						return true;
					}
				}
			}

			return false;
		}
		#endregion

        #region IUltraLicensedComponent Members

        UltraLicense IUltraLicensedComponent.License
        {
            get { return this.license; }
        }
        #endregion
    }
}
