namespace Infragistics.WebUI.UltraWebGauge {
    using System;

        /// <summary>
        /// Summary description for AssemblyRef.
        /// </summary>
        /// 

    internal class AssemblyRef
    {

		#region AssemblyPrefixText
	/// <summary>
	/// The prefix that begins the assembly names below. The design-time references spell it out in
	/// full rather than building on this constant, so a change here does not reach them.
	/// </summary>
	internal const string AssemblyPrefix = "Ixnelia";
	#endregion //AssemblyPrefixText

		// This is a const based on our version number
		private const string AssemblyVersionString = "Version=16.2.20162.1023" + ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
		
		// All of the Type fully-qualified assembly declarations
		public const string GaugeDesignDll  = "Ixnelia.WebUI.UltraGauge.v16.2.Design, " + AssemblyVersionString;
		/// <summary>
		/// The resource name keeps the Infragistics.WebUI.UltraWebGauge namespace, while the
		/// assembly names carry the prefix above.
		/// </summary>
		public const string StringsResourceName = "Infragistics.WebUI.UltraWebGauge.Core.Strings";

		#region JavaScriptResource
		// JavaScript Resource via Resource attribute for a Folder and File
		private const string JavaScriptNamespace	= "Infragistics.WebUI.UltraWebGauge.js.";
		/// <summary>
		/// The script name is the namespace plus the file name, so the folder and file must stay in
		/// step with how the script is embedded.
		/// </summary>
		public const string JavaScriptResource		= JavaScriptNamespace + "ig_webGauge.js";
		#endregion

		// Designers
		public const string Design = "Ixnelia.WebUI.Design.v16.2, " + AssemblyVersionString;

		/// <summary>
		/// This is a type-qualified name: the type, then the design assembly, then the version and
		/// key. Its version must match AssemblyVersionString.
		/// </summary>
		public const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, " + "Ixnelia.WebUI.Design.v16.2, " + AssemblyVersionString;


        /// <summary>
        /// Create a private constructor so it cannot be instantiated.
        /// Shouldn't be used, should only be ref'ed
        /// </summary>
		private AssemblyRef() {
		}
	}

}
