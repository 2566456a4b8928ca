/*
 * Posts to the example site's Default.aspx the way its client script does, reusing the page's
 * hidden fields and one cookie container, and checks the answers. Callback arguments use the
 * query-string form that SmartCallback.ApplyClientValues parses, so ValueFromClient and
 * AsyncValues land on the gauge's string properties.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGauge.Tests
{
	// Callbacks posted as the client script posts them, against the example's Default.aspx.
	[Collection("Example site")]
	public class CallbackTests
	{
		readonly ExampleSite site;
		readonly CookieContainer cookies = new CookieContainer();
		readonly string fields;

		public CallbackTests(ExampleSite site)
		{
			this.site = site;
			fields = ExampleSite.HiddenFields(site.Get("/Default.aspx", cookies).Text);
		}

		// Posts a Refresh callback and returns the answer's parts: image URL, marker lines, "aR|".
		string[] Refresh(string valueFromClient, string asyncValues)
		{
			// Each value is encoded on its own, then the whole argument is encoded again as
			// __CALLBACKPARAM, so colons, pipes and newlines survive both decodings.
			string argument = "operation=Refresh&ValueFromClient=" + WebUtility.UrlEncode(valueFromClient) + "&AsyncValues=" + WebUtility.UrlEncode(asyncValues);
			var reply = site.Post("/Default.aspx", fields + "__CALLBACKID=Gauge1&__CALLBACKPARAM=" + WebUtility.UrlEncode(argument), cookies);
			Assert.Equal(HttpStatusCode.OK, reply.Status);
			var parts = Regex.Matches(reply.Text, "\"((?:[^\"\\\\]|\\\\.)*)\"");
			Assert.Equal(3, parts.Count);
			Assert.Matches("^/GaugeImages/Gauge1_\\w+\\.png\\?t=\\d+$", parts[0].Groups[1].Value);
			Assert.Equal("aR|5000", parts[2].Groups[1].Value);
			// Newlines in the answer arrive escaped as a backslash and an n, so the split is on
			// that two-character pair.
			return parts[1].Groups[1].Value.Split(new[] { "\\n" }, System.StringSplitOptions.None);
		}

		[Fact]
		public void ClickOnTheDialMovesTheNeedleThroughTheHitTest()
		{
			// Straight above the dial's centre on a 400 by 300 image shown at half size: half the scale.
			var lines = Refresh("50:30:200:150:0:click", "");
			// The point (50, 30) on a 200 by 150 view of the 400 by 300 image scales by two to
			// (100, 60), which the digital line shows with the angle 270.
			Assert.Equal(new[] { "r|0|0|0|50", "l|1|0|0|65", "d|2|100,60 270" }, lines);
		}

		[Fact]
		public void AsyncValuesApplyAtTheNextCallbackAndTheNextPostback()
		{
			var lines = Refresh("", "r|0|0|0|80\nl|1|0|0|10\nr|9|0|0|5");
			Assert.Equal("r|0|0|0|80", lines[0]);
			Assert.Equal("l|1|0|0|10", lines[1]);
			Assert.Matches("^d\\|2\\|\\d\\d:\\d\\d:\\d\\d$", lines[2]);
			string state = "ValueFromClient=&AsyncValues=" + WebUtility.UrlEncode("r|0|0|0|80");
			// Gauge1 is the name RenderPostDataField gives the hidden field, so on this postback
			// LoadPostData hands the state to ApplyClientValues.
			string page = site.Post("/Default.aspx", fields + "Gauge1=" + WebUtility.UrlEncode(state) + "&Raise=Raise", cookies).Text;
			Assert.Contains("Needle at 90", page);
		}

		[Fact]
		public void AGaugeIndexPastTheEndChangesNothingAndStillAnswers()
		{
			Assert.Equal(new[] { "r|0|0|0|30", "l|1|0|0|65" }, Refresh("", "r|3|0|0|5\nd|7|x").Take(2));
		}
	}
}
