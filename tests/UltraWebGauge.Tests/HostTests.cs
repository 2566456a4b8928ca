/*
 * Drives the running example site over HTTP and checks the HTML, images and scripts the gauge
 * produces, plus two renderings done in process. Pages are fetched through the shared ExampleSite.
 * A fresh CookieContainer gives a request with no session, while reusing one keeps the ASP.NET
 * session across requests. Image tests read files under the site's example folder, and create and
 * remove their own files there.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web.UI;
using Infragistics.WebUI.Shared;
using Infragistics.WebUI.UltraWebGauge;
using Xunit;

namespace UltraWebGauge.Tests
{
	[Collection("Example site")]
	public class HostTests
	{
		readonly ExampleSite site;

		public HostTests(ExampleSite site)
		{
			this.site = site;
		}

		static Match Single(string pattern, string text)
		{
			// Assert.Single fails unless the pattern matches exactly once, which also catches a
			// tag written twice.
			return (Match)Assert.Single(Regex.Matches(text, pattern));
		}

		static Size Decode(ExampleSite.Reply reply)
		{
			// Fails on any non-PNG reply before decoding; the size returned is that of the decoded
			// bitmap.
			Assert.Equal("image/png", reply.ContentType);
			using (var image = Image.FromStream(new MemoryStream(reply.Body)))
				return image.Size;
		}

		string ImageName(string query)
		{
			string page = site.Get("/Cases.aspx?case=" + query, new CookieContainer()).Text;
			// Returns the image file name without folder or extension, the part between
			// GaugeImages/ and .png.
			return Single("<img src=\"/GaugeImages/(\\w+)\\.png\\?t=", page).Groups[1].Value;
		}

		[Fact]
		public void FileSystemPageShowsTheDrawnImageTheCreateScriptAndTheClientScript()
		{
			var cookies = new CookieContainer();
			string page = site.Get("/Default.aspx", cookies).Text;
			string session = cookies.GetCookies(new Uri("http://127.0.0.1:" + site.Port))["ASP.NET_SessionId"].Value;
			var img = Single("<img src=\"([^\"]+)\" alt=\"([^\"]*)\" id=\"Gauge1\" style=\"([^\"]*)\"", page);
			// The file name joins the control ID and the session cookie, followed by a numeric t
			// query.
			Assert.Matches("^/GaugeImages/Gauge1_" + session + "\\.png\\?t=\\d+$", img.Groups[1].Value);
			Assert.Equal("Gauge1 gauge (UltraGauge)", img.Groups[2].Value);
			Assert.Contains("width:400px;height:300px;", img.Groups[3].Value);
			Assert.Equal(new Size(400, 300), Decode(site.Get(img.Groups[1].Value, cookies)));
			Assert.Contains("<input type=\"hidden\" name=\"Gauge1\" id=\"Gauge1_data\" value=\"\" />", page);
			Assert.Contains("var oGauge1 = new WebGauge(\"Gauge1\", [[\"click\",\"gaugeClicked\",false]],[], function(arg, ctx, oncomplete, onerror){ window.WebForm_DoCallback('Gauge1',arg,oncomplete,ctx,onerror,true); });oGauge1.setRefreshInterval(5000);", page);
			string js = File.ReadAllText(Path.Combine(site.Repository, "src/WebUI/UltraWebGauge/js/ig_webGauge.js"));
			bool served = false;
			foreach (Match script in Regex.Matches(page, "<script src=\"([^\"]+)\""))
			{
				// Script URLs in the attribute are HTML-encoded, so &amp; must be decoded before
				// the request.
				var reply = site.Get(WebUtility.HtmlDecode(script.Groups[1].Value), cookies);
				Assert.Equal(HttpStatusCode.OK, reply.Status);
				// At least one served script must equal the repository's ig_webGauge.js as text.
				served |= reply.Text == js;
			}
			Assert.True(served);
		}

		[Fact]
		public void MissingFolderShowsTheErrorWithTheMappedPathInPlaceOfTheImage()
		{
			string page = site.Get("/Cases.aspx?case=missing", new CookieContainer()).Text;
			Assert.DoesNotContain("<img", page);
			Assert.Contains("<div id=\"CaseGauge\" style=\"background-color:lightSteelBlue;", page);
			Assert.Contains("Unable to find directory " + Path.Combine(site.Root, "NoSuchFolder") + ".", page);
		}

		[Fact]
		public void SessionImageIsServedByThePipeOnlyForItsKey()
		{
			var cookies = new CookieContainer();
			string page = site.Get("/SessionMode.aspx", cookies).Text;
			string src = Single("<img src=\"(GaugeImage\\.aspx\\?GaugeID=SessionGauge&KxRx=\\d+&t=\\d+)\"", page).Groups[1].Value;
			Assert.Equal(new Size(300, 300), Decode(site.Get("/" + src, cookies)));
			// Swapping the KxRx number for 1 must not return the image; 8 bytes is the length of a
			// PNG signature alone, so a shorter body cannot be a PNG.
			var wrong = site.Get("/" + Regex.Replace(src, "KxRx=\\d+", "KxRx=1"), cookies);
			Assert.DoesNotContain("image", wrong.ContentType);
			Assert.True(wrong.Body.Length < 8);
			// A new cookie container has no session, so the same URL must also fail.
			Assert.True(site.Get("/" + src, new CookieContainer()).Body.Length < 8);
		}

		[Fact]
		public void SequenceNumberCyclesThroughThreeNamesThatHoldTheClientId()
		{
			// Names look like Seq1_CaseGauge, so the digit is at index 3. If it is 1, the next
			// three requests must give Seq2, Seq0 and Seq1.
			int first = int.Parse(ImageName("seq").Substring(3, 1));
			for (int i = 1; i <= 3; i++)
				Assert.Equal("Seq" + (first + i) % 3 + "_CaseGauge", ImageName("seq"));
		}

		[Fact]
		public void DisposeDeletesTheGaugesImagesOlderThanTwentyMinutesAndKeepsTheCurrent()
		{
			string folder = Path.Combine(site.Root, "GaugeImages");
			string stale = Path.Combine(folder, "CaseGauge_stale.png"), recent = Path.Combine(folder, "CaseGauge_recent.png"), other = Path.Combine(folder, "Other_stale.png");
			foreach (var file in new[] { stale, recent, other })
			{
				File.WriteAllBytes(file, new byte[1]);
				// Stale and other are 21 minutes old, recent 19; other lacks the CaseGauge prefix,
				// so only stale should be deleted.
				File.SetLastWriteTime(file, DateTime.Now.AddMinutes(file == recent ? -19 : -21));
			}
			string current = Path.Combine(folder, ImageName("current") + ".png");
			Assert.False(File.Exists(stale));
			Assert.True(File.Exists(recent) && File.Exists(other) && File.Exists(current));
			// Removes the files the test made; the image of the current request is left.
			File.Delete(recent);
			File.Delete(other);
		}

		[Fact]
		public void PostbacksKeepTheRaisedNeedleAndAGaugeAddedInCode()
		{
			var cookies = new CookieContainer();
			string page = site.Get("/Default.aspx", cookies).Text;
			Assert.Contains("Needle at 30", page);
			for (int i = 0; i < 2; i++)
				page = site.Post("/Default.aspx", ExampleSite.HiddenFields(page) + "Raise=Raise", cookies).Text;
			Assert.Contains("Needle at 50", page);
			page = site.Get("/Cases.aspx?case=added", cookies).Text;
			Assert.Contains("1 gauges", page);
			// Posting the page back must still show one gauge, so the gauge added in code is not
			// doubled by restored state.
			Assert.Contains("1 gauges", site.Post("/Cases.aspx?case=added", ExampleSite.HiddenFields(page), cookies).Text);
		}

		[Fact]
		public void WithoutAPageTheGaugeWritesItsCreateScriptInlineWithNoCallbackAndNoOuterTag()
		{
			var writer = new StringWriter();
			new UltraGauge { ID = "G1" }.RenderControl(new HtmlTextWriter(writer));
			string html = writer.ToString();
			// With no Page there is no callback, so the callback argument is null.
			Assert.StartsWith("<script type=\"text/javascript\">var oG1 = new WebGauge(\"G1\", [],[], null);</script><div id=\"G1\"", html);
			// With a folder that exists the image is saved there and its URL stays unresolved.
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			var gauge = new UltraGauge { ID = "G2" };
			gauge.DeploymentScenario.FilePath = folder;
			gauge.RenderControl(new HtmlTextWriter(writer));
			// The writer still holds G1's output, hence Contains; with no session the name takes
			// unknown in its place.
			Assert.Contains("<img src=\"GaugeImages/G2_unknown.png?t=", writer.ToString());
			Assert.True(File.Exists(Path.Combine(folder, "G2_unknown.png")));
			Directory.Delete(folder, true);
		}

		[Fact]
		public void NullRenderingIsARenderingIntoADiscardedWriter()
		{
			// An HtmlTextWriter over TextWriter.Null, even nested, or over StreamWriter.Null
			// counts as discarded; the first argument is null in each case.
			Assert.True(ClientScript.IsNullRendering(null, new HtmlTextWriter(new HtmlTextWriter(TextWriter.Null))));
			Assert.True(ClientScript.IsNullRendering(null, new HtmlTextWriter(StreamWriter.Null)));
			Assert.False(ClientScript.IsNullRendering(null, new HtmlTextWriter(new StringWriter())));
		}
	}
}
