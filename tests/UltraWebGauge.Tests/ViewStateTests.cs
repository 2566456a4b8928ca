/*
 * Round-trips the gauge control's view state, whose Hashtable holds the settings as XML under the
 * key XML. StateGauge opens the protected save and load calls, and Built fills one with the shared
 * gauges from Gauges.Build. The tests check what a load restores, what it replaces in a control
 * already filled, what it ignores in hand-written XML, and what Reset clears.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Web.UI;
using Infragistics.UltraGauge.Resources;
using Infragistics.WebUI.UltraWebGauge;
using Xunit;

namespace UltraWebGauge.Tests
{
	/// <summary>
	/// Lives in the test assembly, outside the gauge library, so the Preset XML can name a gauge
	/// type from another assembly.
	/// </summary>
	public class ForeignGauge : DigitalGauge
	{
	}

	public class ViewStateTests
	{
		// Calls the view state methods as the page framework does.
		class StateGauge : UltraGauge
		{
			public Hashtable Save()
			{
				// A page built from Default.aspx resolves the image URL; the design site stands in for
				// the request that maps the image folder.
				var page = new Page { AppRelativeVirtualPath = "~/Default.aspx" };
				page.Controls.Add(this);
				// Set after the control joins the page; every member of this site except
				// DesignMode and Name answers null.
				this.Site = new DesignSite();
				return (Hashtable)this.SaveViewState();
			}

			public void LoadState(object state)
			{
				this.LoadViewState(state);
			}
		}

		class DesignSite : ISite
		{
			public IComponent Component { get { return null; } }
			public IContainer Container { get { return null; } }
			public bool DesignMode { get { return true; } }
			public string Name { get; set; }
			public object GetService(Type serviceType) { return null; }
		}

		static StateGauge Built(string text)
		{
			var control = new StateGauge { ID = "G1" };
			// Build makes a plain UltraGauge, so its gauges are moved into a StateGauge; needle
			// 12.5 and bar 60 differ from Build's defaults.
			foreach (Gauge gauge in Gauges.Build(12.5, 60, text).Gauges)
				control.Gauges.Add(gauge);
			return control;
		}

		[Fact]
		public void SavedStateLoadsIntoAControlWhoseMarkupFilledItAndSavesTheSame()
		{
			// The text holds markup characters, a tab and a newline, which the XML must escape and
			// load back unchanged.
			var source = Built("Value <&>\"\t\n 1");
			((RadialGauge)source.Gauges[0]).Scales[0].StartAngle = 90.5;
			((RadialGauge)source.Gauges[0]).Scales[0].Axis.Maximum = 200;
			source.Annotations.Add(new BoxAnnotation { Text = "Bounds", Bounds = new Rectangle(1, 2, 3, 4) });
			source.Effects.Add(new ShadowGaugeEffect());
			source.DeploymentScenario.Mode = ImageDeploymentMode.Session;
			source.DeploymentScenario.ImageURL = "img/#CLIENT.#EXT";
			source.DeploymentScenario.DeleteOldImages = false;
			source.RefreshInterval = 5;
			source.BitMapSize = new Size(120, 80);
			source.ClientSideEvents.Click = "onClick";
			Hashtable state;
			var culture = Thread.CurrentThread.CurrentCulture;
			// Under de-DE, 90.5 formats as 90,5, so the read-back of StartAngle below checks that
			// the saved number does not depend on the current culture.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				state = source.Save();
			}
			finally
			{
				// Restored in finally so a failed save does not leave other tests on the German
				// culture.
				Thread.CurrentThread.CurrentCulture = culture;
			}
			// The newline in the digital text must be escaped, not written as a line break.
			Assert.DoesNotContain("\n", (string)state["XML"]);

			var target = new StateGauge();
			// Content as if from markup; after the load, the gauges and annotation from state
			// replace it rather than join it.
			target.Gauges.Add(new DigitalGauge { Text = "from markup" });
			target.Annotations.Add(new BoxAnnotation());
			target.LoadState(state);

			Assert.Equal(3, target.Gauges.Count);
			var radial = (RadialGauge)target.Gauges[0];
			Assert.Equal(new Rectangle(0, 0, 50, 100), radial.Bounds);
			Assert.Equal(Measure.Percent, radial.BoundsMeasure);
			Assert.Equal(90.5, radial.Scales[0].StartAngle);
			Assert.Equal(200, radial.Scales[0].Axis.Maximum);
			Assert.Equal(12.5, Gauges.Needle(target).Value);
			Assert.Equal(60d, Gauges.Bar(target).Value);
			Assert.Equal("Value <&>\"\t\n 1", ((DigitalGauge)target.Gauges[2]).Text);
			Assert.Equal("Bounds", ((BoxAnnotation)Assert.Single(target.Annotations)).Text);
			Assert.IsType<ShadowGaugeEffect>(Assert.Single(target.Effects));
			Assert.Equal(ImageDeploymentMode.Session, target.DeploymentScenario.Mode);
			Assert.Equal("img/#CLIENT.#EXT", target.DeploymentScenario.ImageURL);
			Assert.False(target.DeploymentScenario.DeleteOldImages);
			Assert.Equal(5, target.RefreshInterval);
			Assert.Equal(new Size(120, 80), target.BitMapSize);
			Assert.Equal("onClick", target.ClientSideEvents.Click);
			// Saving the loaded control must give the same XML, so a round trip neither loses nor
			// adds anything.
			Assert.Equal(state["XML"], target.Save()["XML"]);
		}

		/// <summary>
		/// Names a test-assembly gauge, an annotation and a bare Gauge inside Gauges, plus
		/// AsyncValues and ControlStyle, none of which the test expects back.
		/// </summary>
		const string Preset = "<Preset xmlns:p=\"urn:property\" xmlns:t=\"Infragistics.UltraGauge.Resources,Ixnelia.WebUI.UltraWebGauge.v16.2\""
			+ " xmlns:f=\"UltraWebGauge.Tests,UltraWebGauge.Tests\"><t:UltraGauge AsyncValues=\"d|0|set\" RefreshInterval=\"7\">"
			+ "<p:Gauges><f:ForeignGauge /><t:BoxAnnotation /><t:Gauge /><t:DigitalGauge Text=\"kept\" /></p:Gauges>"
			+ "<p:ControlStyle BackColor=\"Red\" /></t:UltraGauge></Preset>";

		[Fact]
		public void ForeignTypesAndPropertiesASaveWouldNotWriteAreNotLoaded()
		{
			var control = new StateGauge();
			control.Annotations.Add(new BoxAnnotation());
			// Only the DigitalGauge and RefreshInterval survive; the annotation added beforehand
			// is cleared too, since the load replaces the collection.
			control.LoadState(new Hashtable { { "XML", Preset } });
			Assert.Equal("kept", ((DigitalGauge)Assert.Single(control.Gauges)).Text);
			Assert.Null(control.AsyncValues);
			Assert.True(control.BackColor.IsEmpty);
			Assert.Equal(7, control.RefreshInterval);
			Assert.Empty(control.Annotations);
		}

		[Fact]
		public void ResetEmptiesTheCollectionsAndPutsDefaultsBack()
		{
			var control = Built("x");
			control.Annotations.Add(new BoxAnnotation());
			control.Effects.Add(new ShadowGaugeEffect());
			control.ClientSideEvents.Click = "onClick";
			control.RefreshInterval = 5;
			control.BitMapSize = new Size(120, 80);
			control.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			control.Reset();
			Assert.Empty(control.Gauges);
			Assert.Empty(control.Annotations);
			Assert.Empty(control.Effects);
			Assert.True(control.ClientSideEvents.IsEmpty);
			// Defaults after Reset: RefreshInterval -1, BitMapSize empty, SmoothingMode Default.
			Assert.Equal(-1, control.RefreshInterval);
			Assert.Equal(Size.Empty, control.BitMapSize);
			Assert.Equal(System.Drawing.Drawing2D.SmoothingMode.Default, control.SmoothingMode);
		}
	}
}
