/*
 * Turns the web gauge into HTML and client script. RenderContents maps the image folder, asks the
 * gauge to update its image according to the deployment mode, and writes either an img tag or a
 * div holding an error message, then a post-data field outside design mode. Render assembles a
 * separate property string: the image path, a flat record of every marker value and digital text,
 * and the refresh interval. RenderControlScript adds a client refresh call, and
 * RenderControlCreate registers the creation script under a key built from the control's UniqueID.
 */
using Infragistics.UltraGauge.Resources;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.WebControls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.Shared.Util;

namespace Infragistics.WebUI.UltraWebGauge
{
	internal class WebGaugeRenderer : SmartRenderer
	{
		/// <summary>
		/// Null when the hosted control is not an UltraGauge; RenderControlScript checks for that
		/// before using it.
		/// </summary>
		private UltraGauge Gauge
		{
			get
			{
				return this.smartWebControl as UltraGauge;
			}
		}
		/// <summary>
		/// Incremented by RenderContents once for each rendering that is not a null rendering.
		/// </summary>
		private int _RenderCount;
		/// <summary>
		/// Amount of times an attempt was made to generate and render the gauge
		/// </summary>
		internal int RenderCount
		{
			get
			{
				return this._RenderCount;
			}
			set
			{
				this._RenderCount = value;
			}
		}
		/// <summary>
		/// Sentinel compared against the mapped path in RenderContents; a match is reported as a
		/// path-mapping error instead of an image.
		/// </summary>
		internal const string ERROR = "ERROR";

		public WebGaugeRenderer(UltraGauge gauge, WebAgent webAgent)
			: base(gauge, webAgent)
		{
		}

		private string GetMappedPath()
		{
			return this.Gauge.GetMappedPath();
		}
		/// <summary>
		/// Set by RenderContents when ClientScript reports a null rendering; this class only ever
		/// sets it to true.
		/// </summary>
		private bool _IsNullRendering;
		internal bool IsNullRendering
		{
			get
			{
				return this._IsNullRendering;
			}
			set
			{
				this._IsNullRendering = value;
			}
		}

		public override void RenderControlCreate(HtmlTextWriter output, string className)
		{
			StringBuilder scriptBuilder = base.RenderControlCreateString(className);

			// The key is unique per control, for example "_UltraGauge1_start" for UniqueID
			// "UltraGauge1", so each gauge registers its own creation block.
			string scriptKey = string.Format(CultureInfo.InvariantCulture, "_{0}_start", this.Gauge.UniqueID);

			string ret = ClientScript.RegisterScriptBlock(this.Gauge, typeof(UltraGauge), scriptKey, scriptBuilder, false, 0);
            // Output shorter than two characters, such as an empty string, is not written.
            if (ret.Length > 1)
                output.Write(ret);
		}
		public override StringBuilder RenderControlScript(string className)
		{
			StringBuilder scriptBuilder = base.RenderControlScript(className);

			// render the update ax
			if (this.Gauge != null && this.Gauge.RefreshInterval > 0 && scriptBuilder != null)
			{
				// The client object is named "o" plus the ClientID; for ClientID "UltraGauge1" and
				// an interval of 5000 this appends "oUltraGauge1.setRefreshInterval(5000);". No
				// call is added when the interval is zero or negative.
				string gaugeName = "o" + this.Gauge.ClientID;
				scriptBuilder.Append(gaugeName).Append(".setRefreshInterval(").Append(this.Gauge.RefreshInterval).Append(");");
			}
			return scriptBuilder;
		}
		internal StringWriter Render(Hashtable context)
		{
			UltraGauge gauge = this.Gauge;
			// Updates the image without checking the deployment mode or the folder, unlike
			// RenderContents; the returned path is always the first list entry.
			string imagePath = gauge.UpdateImage(this.GetMappedPath(), gauge.GetRunTimeImageSize());

			ArrayList propertyList = new ArrayList();

			propertyList.Add(imagePath);

			// only send up custom gauge APIs if there is work to be done
			StringBuilder devolatileChanges = new StringBuilder();

			GaugeCollection theGauges = gauge.Gauges;

			// Each marker becomes a record of type flag, gauge index, scale index, marker index
			// and value, joined by SepFlag; records are joined by Sep2Flag. The marker's own Value
			// converter writes the value in invariant form, so the client sees the same decimal
			// separator whatever the server culture.
			for (int gaugeIndex = 0; gaugeIndex < theGauges.Count; gaugeIndex++)
			{
				Gauge g = theGauges[gaugeIndex];

				if (g is RadialGauge)
				{
					RadialGauge rg = (RadialGauge)g;
					for (int j = 0; j < rg.Scales.Count; j++)
					{
						RadialGaugeMarkerCollection markers = rg.Scales[j].Markers;
						for (int n = 0; n < markers.Count; n++)
						{
							// need to send back the values of all the markers per scale that are volatile
							string serializeValue = System.ComponentModel.TypeDescriptor.GetProperties(markers[n])["Value"].Converter.ConvertToInvariantString(markers[n].Value);

							// Puts a separator between records but not before the first.
							if (devolatileChanges.Length > 1)
								devolatileChanges.Append(UltraGauge.Sep2Flag);
							string markerInfo = UltraGauge.RadialFlag + UltraGauge.SepFlag + gaugeIndex + UltraGauge.SepFlag + j + UltraGauge.SepFlag + n + UltraGauge.SepFlag + serializeValue;

							devolatileChanges.Append(markerInfo);
						}
					}
				}
				if (g is LinearGauge)
				{
					LinearGauge lg = (LinearGauge)g;
					for (int j = 0; j < lg.Scales.Count; j++)
					{
						LinearGaugeMarkerCollection markers = lg.Scales[j].Markers;
						for (int n = 0; n < markers.Count; n++)
						{
							// need to send back the values of all the markers per scale that are volatile
							string serializeValue = System.ComponentModel.TypeDescriptor.GetProperties(markers[n])["Value"].Converter.ConvertToInvariantString(markers[n].Value);

							if (devolatileChanges.Length > 1)
								devolatileChanges.Append(UltraGauge.Sep2Flag);
							string markerInfo = UltraGauge.LinearFlag + UltraGauge.SepFlag + gaugeIndex + UltraGauge.SepFlag + j + UltraGauge.SepFlag + n + UltraGauge.SepFlag + serializeValue;

							devolatileChanges.Append(markerInfo);
						}
					}
				}
				if (g is DigitalGauge)
				{
					DigitalGauge dg = (DigitalGauge)g;
					if (dg.Text != null)
					{
						if (devolatileChanges.Length > 1)
							devolatileChanges.Append(UltraGauge.Sep2Flag);
						// SepFlag inside the text becomes SeparatorHideFlag and Sep2Flag becomes a
						// space, so user text cannot split the record or the record list. A
						// digital record has only the flag, gauge index and text; null text adds
						// nothing.
						string decharacterizedText = dg.Text.Replace(UltraGauge.SepFlag, UltraGauge.SeparatorHideFlag).Replace(UltraGauge.Sep2Flag, ' ');
						string markerInfo = UltraGauge.DigitalFlag + UltraGauge.SepFlag + gaugeIndex + UltraGauge.SepFlag + decharacterizedText;

						devolatileChanges.Append(markerInfo);
					}
				}
			}

			// When no marker or digital records were built, this entry is left out of the list.
			if (devolatileChanges.Length > 2)
				propertyList.Add(devolatileChanges.ToString());

			// Always the last entry, so the refresh interval is sent even when there are no marker
			// records.
			propertyList.Add("aR|" + gauge.RefreshInterval);

			StringBuilder builder = new StringBuilder();
			this.RenderControlProperties(propertyList, builder);
			// The properties string is expected to end its list with a comma, and only the last
			// comma is removed.
			builder.Remove(builder.ToString().LastIndexOf(","), 1);
			return new StringWriter(builder);
		}

		/// <summary>
		/// Writes an array of [name, handler, false] triples, one for each handler with non-empty
		/// text; names are matched to values by index. With only one handler set, the output is
		/// [["name","code",false]], and the trailing comma continues the property list.
		/// </summary>
		protected override void RenderClientEvents(ArrayList propertyList, StringBuilder buffer)
		{
			buffer.Append("[");
			ClientSideEvents css = this.Gauge.ClientSideEvents;
			int i = -1;
			bool first = false;
			while ((++i) < css.values.Length)
			{
				if (css.values[i].Length > 0)
				{
					buffer.Append(first ? ",[\"" : "[\"");
					buffer.Append(ClientSideEvents.names[i]).Append("\",\"").Append(css.values[i]).Append("\",false]");
					first = true;
				}
			}
			buffer.Append("],");
		}

		public override void RenderContents(HtmlTextWriter output)
		{
			base.RenderContents( output );

			string mappedPath = this.GetMappedPath();
			UltraGauge gauge = this.Gauge;

			// A null rendering sets the flag; any other rendering counts toward RenderCount.
			if (ClientScript.IsNullRendering(gauge, output))
			{
				this.IsNullRendering = true;
			}
			else
			{
				this.RenderCount += 1;
			}

			#region Error and Path Handling
			string error = null;

			if (mappedPath == WebGaugeRenderer.ERROR)
			{
				// Falls back to a built-in message when the localized lookup returns null.
				error = SR.GetString("SR_Web_MapPathError");
				if (error == null)
				{
					error = "Unable to map to FilePath.  Please ensure that either Page or Context are available to the control.";
				}
			}
			#endregion //Error and Path Handling

			string filePath = null;

			#region Error and Path Handling

			// Proceed only if we don't have any errors
			if (error == null)
			{
				// FileSystem needs an existing folder and reports a missing one with the path in
				// place of {0}. Session needs a Page and a Session; without them filePath stays
				// null and the generic error below is used, as it is for any other mode.
				switch (gauge.DeploymentScenario.Mode)
				{
					case ImageDeploymentMode.FileSystem:
						if (System.IO.Directory.Exists(mappedPath) == false)
						{
							error = SR.GetString("SR_FilePath_DoesNotExist");
							if (error == null)
							{
								error = "Unable to find directory {0}.  Please ensure that this folder exists so that gauge images can be saved there.  To change the folder's location, use the DeploymentScenario.FilePath property.";
							}

							error = String.Format(error, mappedPath);
							break;
						}
						filePath = gauge.UpdateImage(mappedPath, gauge.GetRunTimeImageSize());
						break;
					case ImageDeploymentMode.Session:
						if (this.Page != null && this.Page.Session != null)
						{
							filePath = gauge.UpdateImage(mappedPath, gauge.GetRunTimeImageSize());
						}
						break;
					default:
						break;
				}
			}

			#endregion //Error and Path Handling

			#region Image Rendering
			// A path of one character or less counts as no image.
			if (filePath != null && filePath.Length > 1)
			{
				output.Write("<img src=\"");
				output.Write(filePath);
				output.Write("\"");
				Hashtable labelParams = new Hashtable();
				output.Write(" alt=\"");
				// The alt text is built from ImageAltFormatString with an empty parameter table.
				output.Write(LabelFormatter.ReplaceKeywords(gauge, labelParams, gauge.ImageAltFormatString));
				output.Write("\"");

				output.Write(gauge.GetCommonProps(false, false));
				output.WriteLine(" />");
			}
			else if (error == null)
			{
				// Covers a missing image that no earlier check explained.
				error = "Error to render " + gauge.ClientID;
			}
			#endregion //Image Rendering

			#region Error Handling

			// If there was an error, display it in a div in the location where the gage would otherwise be
			if (error != null)
			{
				output.Write("<div");
				output.Write(gauge.GetCommonProps(true, false));
				output.Write(">");
				output.Write(error);
				output.Write("</div>");
			}
			#endregion //Error Handling

			// The post-data field is written only at run time, not in design mode.
			if (!this.DesignMode)
				this.RenderPostDataField(output);
		}
	}
}
