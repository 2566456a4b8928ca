using Infragistics.UltraGauge.Resources;
using System;
using System.ComponentModel;
using System.Web;

namespace Infragistics.WebUI.UltraWebGauge
{
    /// <summary>
    /// Specialized appearance object for web gauge deployment which defines where graphics are stored and how they are accessed
    /// </summary>
	public class WebGaugeDeploymentScenario : GaugeAppearanceObject
	{
		/// <summary>
		/// The default folder, relative to the mapped path. It must stay equal to the DefaultValue
		/// attribute and to the check in ShouldSerialize.
		/// </summary>
		private const string FILEPATH_DEFAULT = "GaugeImages";
		/// <summary>
		/// The tokens #CLIENT, #SESSION and #EXT are replaced in ResolveFilePathAndImageURL.
		/// #SEQNUM(n) may also be added to cycle file names.
		/// </summary>
		private const string IMAGEURL_DEFAULT = "GaugeImages/#CLIENT_#SESSION.#EXT";

		/// <summary>
		/// Identifies the default value of IMAGEPIPEURL
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public const string IMAGEPIPEURL_DEFAULT = "GaugeImage.aspx";

		private GaugeImageType _ImageType;

		private string _FilePath = FILEPATH_DEFAULT;

		/// <summary>
		/// The relative or absolute physical path/file where this gauge image is stored
		/// <p class="body">When the ImageDeploymentMode is FileSystem, this may be set to a relative path or an absolute physical path
		/// (i.e. including the drive).  When in FileSystem mode, all files are saved in this folder (e.g. "GaugeImages").  When the FilePath
		/// starts with '~', then the '~' represents the root of the virtual service.  In this case for example "~/GaugeImages/" is equivalent to 
		/// "GaugeImages" assuming the application is deployed in the root virtual directory.</p>
		/// <p class="body">Changes in the file path are persisted between sessions.</p> 
		/// <p class="body">For security considerations, the account under which ASP.NET is running must have enough permissions to create the images.</p>
		/// </summary>
		/// <seealso cref="WebGaugeDeploymentScenario.ImageURL"/>
		[DefaultValue(FILEPATH_DEFAULT)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("SR_WebGaugeDeploymentScenario_FilePath")]
		public virtual string FilePath
		{
			get
			{
				return this._FilePath;
			}
			set
			{
				this._FilePath = value;
			}
		}
		private string _FilePathResolved;

		private string _ImageURL = IMAGEURL_DEFAULT;
		private string _ImageURLResolved;

		/// <summary>
		/// URL where generated images are accessed
		/// <p class="body">This shows the pattern that shall be used by the generated URL.  This URL may be relative 
		/// or absolute.</p>
		/// <p class="note">Note: If this is set to a directory, the filename is automatically appended to the path (i.e. 'MyGauge.jpg).
		/// When the ImageDeploymentMode is Session, a '/' character is automatically appended, if needed, to the passed in ImageURL 
		/// to make this a directory path.  ImagePipeURL will be used as the filename.</p>
		/// </summary>
		/// <seealso cref="WebGaugeDeploymentScenario.ImagePipeURL"/>
		[DefaultValue(IMAGEURL_DEFAULT)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("SR_WebGaugeDeploymentScenario_ImageURL")]
		public virtual string ImageURL
		{
			get
			{
				return this._ImageURL;
			}
			set
			{
				this._ImageURL = value;
			}
		}
		/// <summary>
		/// This must match IMAGEPIPEURL_DEFAULT, or the designer will see a non-default value and
		/// persist it.
		/// </summary>
		private string _ImagePipeURL = WebGaugeDeploymentScenario.IMAGEPIPEURL_DEFAULT;
		/// <summary>
		/// Private only URL where generated images are accessed
		/// <p class="note">Note: this is a non-persistent property that will be serialized in code generation in case the value is not the expected dfault.</p>
		/// </summary>
		/// <seealso cref="WebGaugeDeploymentScenario.ImageURL"/>
		/// <seealso cref="WebGaugeDeploymentScenario.ImageType"/>
		[DefaultValue(IMAGEPIPEURL_DEFAULT)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("SR_WebGaugeDeploymentScenario_ImagePipeURL")]
		public virtual string ImagePipeURL
		{
			get
			{
				return this._ImagePipeURL;
			}
			set
			{
				this._ImagePipeURL = value;
			}
		}

		private bool _DeleteOldImages = true;

		/// <summary>
		/// Removes all but the current forever gauge images from disk when a new image is generated
		/// <p class="body">When set to true, the filesystem will not fill up with gauge images when using a scenario of <b>Always Refresh</b>.  
		/// <b>Note</b> that this could be turned off if a strategy was in place outside of the gauge to delete the images from the filesystem.  The environment
		/// however must be under control meaning the gauge is being watched (not and end-user's web page hit 'refresh'), or there
		/// would be potential for training the users.</p>
		/// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("SR_WebGaugeDeploymentScenario_DeleteOldImages")]
		public virtual bool DeleteOldImages
		{
			get
			{
				return this._DeleteOldImages;
			}
			set
			{
				this._DeleteOldImages = value;
			}
		}

		/// <summary>
		/// Constructor.  Creates a deployment scenario object for a web gauge, with all properties initialized to default values.
		/// </summary>
		public WebGaugeDeploymentScenario()
			: this(null)
		{
		}

		/// <summary>
		/// Creates a deployment scenario object for a web gauge, with all properties initialized to default values.
		/// The gauge is saved so that if properties are changed the gauge will automatically be refreshed.
		/// </summary>
		/// <param name="gaugeComponent">the related gauge component, such as WebGauge</param>
		public WebGaugeDeploymentScenario(IGaugeComponent gaugeComponent)
			: base(gaugeComponent)
		{
		}
		/// <summary>
		/// Png is also the enum's zero value, so the unset field and the declared default agree.
		/// ShouldSerialize compares against Png.
		/// </summary>
		[DefaultValue(GaugeImageType.Png)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("SR_WebGaugeDeploymentScenario_ImageType")]
		public virtual GaugeImageType ImageType
		{
			get
			{
				return this._ImageType;
			}
			set
			{
				this._ImageType = value;
			}
		}
		internal string FilePathResolved
		{
			get
			{
				return this._FilePathResolved;
			}
			set
			{
				this._FilePathResolved = value;
			}
		}

		internal string ImageURLResolved
		{
			get
			{
				return this._ImageURLResolved;
			}
			set
			{
				this._ImageURLResolved = value;
			}
		}

		/// <summary>
		/// Fills ImageURLResolved and FilePathResolved from ImageURL. The file path uses only the
		/// last '/' segment of the URL, joined to mappedPath. For example,
		/// "GaugeImages/#CLIENT_#SESSION.#EXT" becomes mappedPath\#CLIENT_#SESSION.#EXT, and its
		/// tokens are replaced before the sequence number.
		/// </summary>
		internal void ResolveFilePathAndImageURL(string mappedPath)
		{
			// Any "#SEQNUM" turns on sequencing, even without "(n)". In that case the maximum
			// stays 1 and the number is always 0.
			bool useSequence = this.ImageURL.IndexOf("#SEQNUM") >= 0;

			this.ImageURLResolved = this.ImageURL;

			// With no '/', the whole URL is the file name.
			string[] pieces = this.ImageURL.Split('/');
			string filename = pieces[pieces.Length - 1];
			this.FilePathResolved = System.IO.Path.Combine(mappedPath, filename);

			// The extension is the enum name in lower case, such as "png" or "jpg". It follows the
			// ImageType setting, not the real content of the file.
			string ext = this.ImageType.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture);

			string unique;
			string clientID;

			UltraGauge gauge = this.GaugeComponent as UltraGauge;
			if (gauge != null)
			{
				clientID = gauge.ClientID;

				try
				{
					// Session is read only outside design mode. Reading it can throw HttpException
					// when the context has no session, and that case is handled below.
					if (gauge.Page != null && !gauge.IsDesignMode && gauge.Page.Session != null)
					{
						unique = gauge.Page.Session.SessionID;
					}
					else
					{
						unique = "unknown";
					}
				}
				catch (HttpException)
				{
					unique = "none";
				}

				try
				{
					if (gauge.Page != null && gauge.Page.Request != null && this.FilePathResolved.StartsWith("~"))
					{
						// Replaces a leading '~' with the physical application root.
						this.FilePathResolved = gauge.Page.Request.PhysicalApplicationPath + this.FilePathResolved.Substring(1);
					}
				}
				catch (HttpException)
				{
					//Context not available
				}

				//not perfect... but better than fake '~' url..
				if (gauge.Page != null)
					this.ImageURLResolved = gauge.Page.ResolveUrl(this.ImageURLResolved);
			}
			else
			{
				unique = "unknown";
				clientID = "unknown";
			}

			// Tokens are replaced after the '~' mapping and before the sequence number, so the
			// sequence search finds the files of this gauge and session.
			this.ImageURLResolved = this.ImageURLResolved.Replace("#SESSION", unique).Replace("#CLIENT", clientID).Replace("#EXT", ext);
			this.FilePathResolved = this.FilePathResolved.Replace("#SESSION", unique).Replace("#CLIENT", clientID).Replace("#EXT", ext);

			if (useSequence)
			{
				#region Resolve Sequence
				// Matches "#SEQNUM(5)", allowing spaces around the parentheses and the digits.
				// Group 1 holds the cycle length.
				string regexSequence = "#SEQNUM\\s*\\(\\s*(\\d+)\\s*\\)";
				long sequenceMaximum = 1L;
				if (System.Text.RegularExpressions.Regex.Match(this.ImageURL, regexSequence).Success)
				{
					// A value too large for Int64 throws here. A value of zero makes the modulo
					// below divide by zero.
					sequenceMaximum = Int64.Parse(System.Text.RegularExpressions.Regex.Matches(this.ImageURL, regexSequence)[0].Groups[1].Value);
				}
				else
				{
					sequenceMaximum = 1;
				}

				// Since the #SEQNUM is used, cycle through a sequence of files instead of keeping the same name.  This way there isn't just one file for 
				// everyone to cache and we get better control of which images are ultimately flushed since we know the most recent sequence number each
				// time we generate one.
				filename = filename.Replace("#SESSION", unique).Replace("#CLIENT", clientID);
				string searchRegexFile = System.Text.RegularExpressions.Regex.Replace(filename, regexSequence, "*").Replace("#EXT", "*");
				// Throws if mappedPath does not exist. The renderer checks for the folder only in
				// FileSystem mode.
				string[] currentFiles = System.IO.Directory.GetFiles(mappedPath, searchRegexFile);
				System.DateTime mostRecentFile = DateTime.MinValue;
				long mostRecentSequenceNumber = -1;
				// The regex is not anchored and the file name is not escaped. Characters such as
				// '.' keep their regex meaning, and the match runs against the full path.
				string filenameRegex = System.Text.RegularExpressions.Regex.Replace(filename, regexSequence, @"(\d+)").Replace("#EXT", @"\w*");
				foreach (string currentFileExisting in currentFiles)
				{
					System.Text.RegularExpressions.MatchCollection m = System.Text.RegularExpressions.Regex.Matches(currentFileExisting, filenameRegex);

					if (m.Count > 0 && m[0].Success)
					{
						long seqNum = Int64.Parse(m[0].Groups[1].Value);
						System.DateTime lastWriteTime = System.IO.File.GetLastWriteTime(currentFileExisting);
						// Picks the sequence number of the most recently written file, not the
						// highest one. Ties keep the first file found.
						if (lastWriteTime.CompareTo(mostRecentFile) > 0)
						{
							mostRecentFile = lastWriteTime;
							mostRecentSequenceNumber = seqNum;
						}
					}
				}
				// The next slot wraps around. With maximum 3, the last value 2 becomes 0. With no
				// files the value stays -1, so the result is 0.
				mostRecentSequenceNumber = (mostRecentSequenceNumber + 1) % sequenceMaximum;
				this.ImageURLResolved = System.Text.RegularExpressions.Regex.Replace(this.ImageURLResolved, regexSequence, mostRecentSequenceNumber.ToString());
				this.FilePathResolved = System.Text.RegularExpressions.Regex.Replace(this.FilePathResolved, regexSequence, mostRecentSequenceNumber.ToString());
				#endregion //Resolve Sequence
			}
		}

		private ImageDeploymentMode _Mode;
		/// <summary>
		/// Defines whether deployment is to the file system or to Session memory
		/// <p class="body">In this mode, the <b>filesystem</b> is used to store the image.  The automatic generation of a sequence #SEQNUM() can be used in this mode to reduce the amounth of storage consumed by 'new' gauge images. </p>
		/// <p class="body">In this mode, the gauge image is saved in memory tied to the end user's <b>session</b>.</p>
		/// </summary>
		/// <remarks>
		/// In FileSystem mode, the <b>FilePath</b> and <b>ImageURL</b> are used to generate how the images
		/// are generated and deleted.  Images are deleted when the gauge is no longer to point
		/// to them (or when the user agent longer references them in memory).
		/// <para>If <b>ImageURL</b> is for example 'GaugeImages/#CLIENT_#SESSION.#EXT', then each unique
		/// gauge and each unique user would have gauges defined in 'GaugeImages' directory based
		/// on the session and the gauge's ID.  If 'GaugeImages' goes away or the file system 
		/// permissions are not sufficient for the ASP.NET account to place the gauge images there, no actual gauge image will be saved
		/// but the generated HTML will simulate an IMG tag and show the error message in the region where the gauge will be displayed.</para>
		/// </remarks>
		[DefaultValue(ImageDeploymentMode.FileSystem)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("SR_WebGaugeDeploymentScenario_Mode")]
		public virtual ImageDeploymentMode Mode
		{
			get
			{
				return this._Mode;
			}
			set
			{
				this._Mode = value;
			}
		}

		/// <summary>
		/// Returns true if any property appears to be non-default and therefore needs persistence.
		/// </summary>
		/// <returns>true if design-time serialization should occur</returns>
		internal override bool ShouldSerialize()
		{
			// True if any property differs from its default. Every new persisted property must be
			// added here, and its default must match its DefaultValue attribute.
			return
				WebGaugeDeploymentScenario.FILEPATH_DEFAULT.Equals(this.FilePath) == false ||
				WebGaugeDeploymentScenario.IMAGEURL_DEFAULT.Equals(this.ImageURL) == false ||
				WebGaugeDeploymentScenario.IMAGEPIPEURL_DEFAULT.Equals(this.ImagePipeURL) == false ||
				this.ImageType != GaugeImageType.Png ||
				this.Mode != ImageDeploymentMode.FileSystem ||
				this.DeleteOldImages != true;
		}
	}
}
