/*
 * Builds UltraGauge controls without a page and checks how AsyncValues is parsed, the hit test
 * made from ValueFromClient, the image size rules, the written attributes, the client-side events
 * and the notices a designer hears. A fake site reports DesignMode as true and offers only a
 * recording IComponentChangeService, so the designer test can see which members each call reports.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Web.UI.WebControls;
using Infragistics.UltraGauge.Resources;
using Infragistics.WebUI.UltraWebGauge;
using Xunit;

namespace UltraWebGauge.Tests
{
	public class ControlTests
	{
		[Fact]
		public void AsyncValuesSetMarkersAndTextAndSkipIndexesPastTheEnd()
		{
			var control = Gauges.Build();
			// The last four entries point past the gauge, scale or marker count, or use the wrong
			// kind, and must leave the values the first three set; <split> in a digital text
			// becomes a pipe.
			control.AsyncValues = "r|0|0|0|12.5\nl|1|0|0|60\nd|2|a<split>b\nr|9|0|0|1\nr|0|3|0|1\nr|0|0|4|1\nl|0|0|0|1";
			Assert.Equal(12.5, Gauges.Needle(control).Value);
			Assert.Equal(60d, Gauges.Bar(control).Value);
			Assert.Equal("a|b", ((DigitalGauge)control.Gauges[2]).Text);
		}

		[Fact]
		public void HitTestScalesThePointToTheImageAndReadsTheModifiers()
		{
			var control = Gauges.Build();
			control.BitMapSize = new Size(200, 100);
			// The fields are x:y:shown width:shown height:modifiers:event, so (50, 25) in a 100 by
			// 50 view scales to (100, 50) on the 200 by 100 bitmap, and the modifier value 9 reads
			// as Shift with the button down.
			control.ValueFromClient = "50:25:100:50:9:click";
			var hit = control.GetHitTest();
			Assert.Equal(100, hit.X);
			Assert.Equal(50, hit.Y);
			Assert.True(hit.IsShiftDown && hit.IsMouseDown);
			Assert.False(hit.IsCtrlDown || hit.IsAltDown);
			Assert.Equal("click", hit.EventName);
		}

		[Theory]
		[InlineData("50:25:0:50:0:click")]
		[InlineData("50:25:100:0:0:click")]
		public void HitTestWithAZeroShownSizeLeavesThePointUnknown(string valueFromClient)
		{
			var control = Gauges.Build();
			control.ValueFromClient = valueFromClient;
			var hit = control.GetHitTest();
			// With either shown side at zero the point is not scaled: it stays at (-1, -1) and
			// lies inside no gauge.
			Assert.Equal(-1, hit.X);
			Assert.Equal(-1, hit.Y);
			Assert.False(hit.IsInside(control.Gauges[0]));
		}

		[Fact]
		public void HitTestFindsGaugesInPixelAndPercentBounds()
		{
			var control = Gauges.Build();
			control.BitMapSize = new Size(200, 200);
			control.ValueFromClient = "175:50:200:200:0:click";
			var hit = control.GetHitTest();
			// The radial gauge covers the left half in percent, the linear one the top right quarter.
			Assert.False(hit.IsInside(control.Gauges[0]));
			// The linear gauge's quarter spans x 100 to 200 and y 0 to 100 and is centred at (150,
			// 50); (175, 50) lies straight right of that centre, so its angle is 0.
			Assert.True(hit.IsInside(control.Gauges[1]));
			Assert.Equal(0, hit.GetAngle(control.Gauges[1]), 6);
			var pixels = new DigitalGauge { Bounds = new Rectangle(100, 0, 100, 100) };
			Assert.True(hit.IsInside(pixels));
			// A gauge with default bounds takes the whole image, centred at (100, 100); the point
			// is 75 right and 50 up, so its angle is 360 - 33.69 = 326.31 degrees.
			var whole = new DigitalGauge();
			// Up and right of the whole image's centre, clockwise from the right as drawing measures.
			Assert.Equal(360 - Math.Atan2(50, 75) * 180 / Math.PI, hit.GetAngle(whole), 6);
		}

		[Fact]
		public void RunTimeImageSizeFollowsBitMapSizeWidthHeightAndBorder()
		{
			var control = new UltraGauge();
			// With nothing set the image is 250 by 250, and a non-empty BitMapSize wins over Width
			// and Height.
			Assert.Equal(new Size(250, 250), control.GetRunTimeImageSize());
			control.BitMapSize = new Size(120, 80);
			Assert.Equal(new Size(120, 80), control.GetRunTimeImageSize());
			control.BitMapSize = Size.Empty;
			control.Width = Unit.Pixel(300);
			control.Height = Unit.Percentage(50);
			// With a pixel width of 300 and a percent height, both sides come out at 300.
			Assert.Equal(new Size(300, 300), control.GetRunTimeImageSize());
			control.Height = Unit.Pixel(100);
			control.BorderStyle = BorderStyle.Solid;
			control.BorderWidth = Unit.Pixel(2);
			// A solid 2 pixel border takes 2 from each side, so 300 by 100 becomes 296 by 96.
			Assert.Equal(new Size(296, 96), control.GetRunTimeImageSize());
			control.Width = Unit.Percentage(100);
			control.Height = Unit.Percentage(100);
			Assert.Equal(new Size(250, 250), control.GetRunTimeImageSize());
		}

		[Fact]
		public void CommonPropsWriteIdClassStyleAndTitle()
		{
			var control = new UltraGauge { ID = "G1", CssClass = "dial", ToolTip = "say \"hi\"", BitMapSize = new Size(120, 80) };
			// The style keeps 250 by 250 even though BitMapSize is 120 by 80, and the tooltip's
			// quotes are written as &quot; inside the attribute.
			Assert.Equal(" id=\"G1\" class=\"dial\" style=\"width:250px;height:250px;\" title=\"say &quot;hi&quot;\"", control.GetCommonProps(false, false));
			Assert.Contains("border-color:red;", control.GetCommonProps(true, false));
		}

		[Fact]
		public void ClientSideEventsAreEmptyUntilSetAndAfterReset()
		{
			var events = new UltraGauge().ClientSideEvents;
			Assert.True(events.IsEmpty);
			Assert.Equal("", events.ToString());
			events.Click = "onClick";
			events.MouseOut = null;
			Assert.False(events.IsEmpty);
			// Click alone makes the events non-empty; ToString then gives a marker text and not
			// the handler names.
			Assert.Equal("(Has Data)", events.ToString());
			events.Reset();
			Assert.True(events.IsEmpty);
			// After Reset, Click reads as an empty string and not as null.
			Assert.Equal("", events.Click);
		}

		[Fact]
		public void DesignerHearsInvalidateAndResetClientSideEvents()
		{
			var changes = new ChangeService();
			var control = new UltraGauge { Site = new DesignSite(changes) };
			control.Invalidate();
			// The site makes IsDesignMode true, so the change notices reach the recording service,
			// and Invalidate reports Visible.
			Assert.Equal(new[] { "Visible" }, changes.Members.ToArray());
			control.ClientSideEvents.Click = "onClick";
			control.ResetClientSideEvents();
			// ResetClientSideEvents adds one notice, for ClientSideEvents, and empties the events.
			Assert.Equal(new[] { "Visible", "ClientSideEvents" }, changes.Members.ToArray());
			Assert.True(control.ClientSideEvents.IsEmpty);
		}

		class DesignSite : ISite
		{
			readonly ChangeService changes;
			public DesignSite(ChangeService changes) { this.changes = changes; }
			public IComponent Component { get { return null; } }
			public IContainer Container { get { return null; } }
			public bool DesignMode { get { return true; } }
			public string Name { get; set; }
			public object GetService(Type serviceType) { return serviceType == typeof(IComponentChangeService) ? changes : null; }
		}

		class ChangeService : IComponentChangeService
		{
			public readonly System.Collections.Generic.List<string> Members = new System.Collections.Generic.List<string>();
			public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue) { Members.Add(member.Name); }
			public void OnComponentChanging(object component, MemberDescriptor member) { }
			public event ComponentEventHandler ComponentAdded { add { } remove { } }
			public event ComponentEventHandler ComponentAdding { add { } remove { } }
			public event ComponentChangedEventHandler ComponentChanged { add { } remove { } }
			public event ComponentChangingEventHandler ComponentChanging { add { } remove { } }
			public event ComponentEventHandler ComponentRemoved { add { } remove { } }
			public event ComponentEventHandler ComponentRemoving { add { } remove { } }
			public event ComponentRenameEventHandler ComponentRename { add { } remove { } }
		}
	}
}
