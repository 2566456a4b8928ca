namespace Infragistics.WebUI.WebControls
{
	/// <summary>
	/// The browsers a control renders for.
	/// </summary>
	public enum BrowserTarget
	{
		Auto = 0,
	}

	/// <summary>
	/// Describes the browser that made the request.
	/// </summary>
	public class WebAgent
	{
		private readonly string userAgent;

		public WebAgent(string userAgent)
		{
			this.userAgent = userAgent;
		}

		/// <summary>
		/// The user agent string of the request, or null without one.
		/// </summary>
		public string UserAgent
		{
			get { return this.userAgent; }
		}
	}
}
