/*
 * Runs the example web site as a child process for the integration tests and gives them an HTTP
 * client for it. The constructor walks up to the folder holding start.sh, picks a port and
 * launches the script. It then blocks until the script prints a line beginning with Serving and
 * Default.aspx answers 200. Get and Post share Send, which turns each HTTP outcome into a Reply
 * rather than an exception, so callers check Status.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace UltraWebGauge.Tests
{
	// Starts the example site through ./start.sh on a free port and stops it with SIGTERM.
	public sealed class ExampleSite : IDisposable
	{
		/// <summary>
		/// Repository is the folder that holds start.sh; Root is its example subfolder, where tests
		/// look for written image files.
		/// </summary>
		public readonly string Repository, Root;
		public readonly int Port;
		readonly Process process;

		public ExampleSite()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "start.sh")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			Repository = dir;
			Root = Path.Combine(dir, "example");
			// Port 0 lets the OS pick a free loopback port; the listener is stopped at once so the
			// script can bind that number.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			process = Process.Start(new ProcessStartInfo("bash", "start.sh " + Port) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true });
			string line;
			// Drains output until the Serving line; if the stream closes first, line stays null
			// and the assertion below fails.
			while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("Serving"))
			{
			}
			Assert.NotNull(line);
			// Send reports a refused connection as status 0, so the loop keeps polling; 120 waits
			// of 500 ms give the site about a minute.
			for (int i = 0; Get("/Default.aspx", new CookieContainer()).Status != HttpStatusCode.OK; i++)
			{
				Assert.True(i < 120, "the example site did not answer");
				System.Threading.Thread.Sleep(500);
			}
		}

		public sealed class Reply
		{
			public HttpStatusCode Status;
			public string ContentType;
			public byte[] Body;
			public string Text { get { return Encoding.UTF8.GetString(Body); } }
		}

		// The page's hidden fields, URL-encoded as a form, less the gauge's post-data field.
		public static string HiddenFields(string page)
		{
			var form = new StringBuilder();
			// Only names starting with two underscores match; each value is HTML-decoded, then
			// URL-encoded, and followed by '&' so a caller can append more fields.
			foreach (Match field in Regex.Matches(page, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
				form.Append(field.Groups[1].Value).Append('=').Append(WebUtility.UrlEncode(WebUtility.HtmlDecode(field.Groups[2].Value))).Append('&');
			return form.ToString();
		}

		public Reply Get(string path, CookieContainer cookies)
		{
			return Send("GET", path, null, cookies);
		}

		// Posts the fields as a form, values URL-encoded.
		public Reply Post(string path, string form, CookieContainer cookies)
		{
			return Send("POST", path, form, cookies);
		}

		Reply Send(string method, string path, string form, CookieContainer cookies)
		{
			var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + Port + path);
			request.Method = method;
			request.CookieContainer = cookies;
			// Redirects come back with their own status so tests can see them.
			request.AllowAutoRedirect = false;
			if (form != null)
			{
				request.ContentType = "application/x-www-form-urlencoded";
				byte[] data = Encoding.UTF8.GetBytes(form);
				using (Stream stream = request.GetRequestStream())
					stream.Write(data, 0, data.Length);
			}
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException e) when (e.Response != null)
			{
				// Error statuses still carry a response, which becomes the Reply instead of an
				// exception.
				response = (HttpWebResponse)e.Response;
			}
			catch (WebException)
			{
				// No response at all, as with a refused connection, yields status 0 and an empty
				// body.
				return new Reply { Status = 0, Body = new byte[0] };
			}
			using (response)
			using (var body = new MemoryStream())
			{
				response.GetResponseStream().CopyTo(body);
				return new Reply { Status = response.StatusCode, ContentType = response.ContentType, Body = body.ToArray() };
			}
		}

		public void Dispose()
		{
			// kill sends SIGTERM to the script's process; the wait below is capped at 20 seconds
			// and its result is not checked.
			Process.Start("bash", "-c \"kill -TERM " + process.Id + "\"").WaitForExit();
			process.WaitForExit(20000);
		}
	}

	/// <summary>
	/// xUnit creates one ExampleSite for all classes in this collection and disposes it after the
	/// last of them.
	/// </summary>
	[CollectionDefinition("Example site")]
	public class ExampleSiteCollection : ICollectionFixture<ExampleSite>
	{
	}
}
