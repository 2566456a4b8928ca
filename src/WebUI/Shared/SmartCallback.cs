using System.Collections;
using System.Web.UI;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Parses a client callback into the controls it addresses and collects their answers.
	/// </summary>
	public class SmartCallback
	{
		private readonly ArrayList registeredControls = new ArrayList();

		public static SmartCallback CreateSmartCallback(string eventArgument, Page page, Control control)
		{
			return new SmartCallback();
		}

		/// <summary>
		/// One Triplet a control: the control, a Hashtable of the client's keys, the result.
		/// </summary>
		public ArrayList RegisteredControls
		{
			get { return this.registeredControls; }
		}

		public string EmitResponse()
		{
			return string.Empty;
		}
	}
}
