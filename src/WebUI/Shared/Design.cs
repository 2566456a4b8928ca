using System;

namespace Infragistics.WebUI.Design
{
	/// <summary>
	/// Lets the client-side event editor read the events of a control.
	/// </summary>
	public interface IGetClientSideEvents
	{
		/// <summary>
		/// The name of the control on the client.
		/// </summary>
		string GetClientSideControlName();

		/// <summary>
		/// The object holding the client-side events.
		/// </summary>
		object GetClientSideEvents();
	}

	/// <summary>
	/// Names the arguments a client-side event handler is called with.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ClientSideEventArgumentsAttribute : Attribute
	{
		private readonly string arguments;

		public ClientSideEventArgumentsAttribute(string arguments)
		{
			this.arguments = arguments;
		}

		/// <summary>
		/// The comma separated argument names.
		/// </summary>
		public string Arguments
		{
			get { return this.arguments; }
		}
	}
}
