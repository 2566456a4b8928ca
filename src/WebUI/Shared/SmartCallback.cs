using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Infragistics.WebUI.Shared
{
	/// <summary>
	/// Parses a client callback into the controls it addresses and collects their answers.
	/// </summary>
	/// <remarks>
	/// The client sends its keys URL-encoded as in a query string, for example
	/// "operation=Refresh&amp;ValueFromClient=10%3A20%3A250%3A250%3A0%3Aclick&amp;AsyncValues=".
	/// </remarks>
	public class SmartCallback
	{
		private const string OPERATION_KEY = "operation";

		private readonly ArrayList registeredControls = new ArrayList();

		/// <summary>
		/// Parses the callback argument, hands the client's values to the control and registers it.
		/// </summary>
		public static SmartCallback CreateSmartCallback(string eventArgument, Page page, Control control)
		{
			SmartCallback callback = new SmartCallback();
			callback.registeredControls.Add(new Triplet(control, ApplyClientValues(control, eventArgument), null));
			return callback;
		}

		/// <summary>
		/// Reads the client's keys and sets each one that names a writable string property of the
		/// control, such as ValueFromClient and AsyncValues. Returns all the keys read.
		/// </summary>
		internal static Hashtable ApplyClientValues(Control control, string clientData)
		{
			Hashtable keys = new Hashtable();
			NameValueCollection values = HttpUtility.ParseQueryString(clientData ?? string.Empty);
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(control);
			foreach (string key in values.AllKeys)
			{
				if (key == null)
					continue;
				keys[key] = values[key];
				PropertyDescriptor property = properties[key];
				if (key != OPERATION_KEY && property != null && !property.IsReadOnly && property.PropertyType == typeof(string))
					property.SetValue(control, values[key]);
			}
			return keys;
		}

		/// <summary>
		/// One Triplet a control: the control, a Hashtable of the client's keys, the result.
		/// </summary>
		public ArrayList RegisteredControls
		{
			get { return this.registeredControls; }
		}

		/// <summary>
		/// The results of the registered controls, as the client reads them back.
		/// </summary>
		public string EmitResponse()
		{
			StringBuilder response = new StringBuilder();
			foreach (Triplet registered in this.registeredControls)
			{
				if (registered.Third != null)
					response.Append(registered.Third.ToString());
			}
			return response.ToString();
		}
	}
}
