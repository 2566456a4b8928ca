/*
 * Holds the client-side script handler text for a gauge's eight browser events in one string
 * array, whose slots line up by position with a static array of event names. Each public property
 * reads and writes one fixed slot, turning null into an empty string so a slot never holds null.
 * IsEmpty, Reset and ToString all walk the same array, so adding an event means growing both
 * arrays and giving the new property the next index.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using Infragistics.UltraGauge.Resources;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.UltraWebGauge {

    public class ClientSideEvents {

        #region members, constructors, destructors

        internal UltraGauge owner;

        /// <summary>
        /// One handler string per event, where values[i] belongs to names[i]; IsEmpty calls Length
        /// on each slot, which relies on the shown code never storing null here.
        /// </summary>
        internal String[] values;

        internal ClientSideEvents(UltraGauge owner) {
            this.owner = owner;
            // Exactly eight empty strings, one for each entry of names and each property index 0
            // through 7; a shorter array would make the later getters throw.
            values = new String[] { String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty };
        }
        #endregion

        #region properties

        /// <summary>
        /// Position matches the index each property uses; for example "click" is names[1] and pairs
        /// with Click, which reads values[1].
        /// </summary>
        internal static readonly String[] names = new String[] { "initialize", "click", "dblclick", "mousedown", "mouseup", "mousemove", "mouseover", "mouseout" };

        /// <summary>
        /// Initialize is declared with only the gauge argument "oGauge", while the mouse and click
        /// events below are declared with "oGauge,oEvent,x,y".
        /// </summary>
        [
        LocalizedDescription("LC_ClientSideEvents_P_Initialize"),
        NotifyParentProperty(true), 
        
        Editor(AssemblyRef.ClientSideEventEditor, typeof(UITypeEditor)),
        ClientSideEventArguments( "oGauge" ),
        DefaultValue("")
        ]
        public String Initialize {
            get {
                return this.values[ 0 ];
            }
            set {
                // Null is stored as an empty string, so the getter matches DefaultValue("") and
                // never returns null.
                this.values[ 0 ] = value == null ? String.Empty : value;
            }
        }

        [
        LocalizedDescription("LC_ClientSideEvents_P_Click"),
        NotifyParentProperty(true), 

        Editor(AssemblyRef.ClientSideEventEditor, typeof(UITypeEditor)),
        ClientSideEventArguments( "oGauge,oEvent,x,y" ),
        DefaultValue("")
        ]
        public String Click {
            get {
                return this.values[ 1 ];
            }
            set {
                // Same null-to-empty rule as Initialize, applied to slot 1.
                this.values[ 1 ] = value == null ? String.Empty : value;
            }
        }

        [
        LocalizedDescription("LC_ClientSideEvents_P_DblClick"),
        NotifyParentProperty(true), 

        Editor(AssemblyRef.ClientSideEventEditor, typeof(UITypeEditor)),
        ClientSideEventArguments( "oGauge,oEvent,x,y" ),
        DefaultValue("")
        ]
        public String DblClick {
            get {
                return this.values[ 2 ];
            }
            set {
                this.values[ 2 ] = value == null ? String.Empty : value;
            }
        }

        [
        LocalizedDescription("LC_ClientSideEvents_P_MouseDown"),
        NotifyParentProperty(true), 

        Editor(AssemblyRef.ClientSideEventEditor, typeof(UITypeEditor)),
        ClientSideEventArguments( "oGauge,oEvent,x,y" ),
        DefaultValue("")
        ]
        public String MouseDown {
            get {
                return this.values[ 3 ];
            }
            set {
                // Slot 3; like every setter here, null becomes an empty string.
                this.values[ 3 ] = value == null ? String.Empty : value;
            }
        }

        [
        LocalizedDescription("LC_ClientSideEvents_P_MouseUp"),
        NotifyParentProperty(true), 

        Editor(AssemblyRef.ClientSideEventEditor, typeof(UITypeEditor)),
        ClientSideEventArguments( "oGauge,oEvent,x,y" ),
        DefaultValue("")
        ]
        public String MouseUp {
            get {
                return this.values[ 4 ];
            }
            set {
                this.values[ 4 ] = value == null ? String.Empty : value;
            }
        }

        [
        LocalizedDescription("LC_ClientSideEvents_P_MouseMove"),
        NotifyParentProperty(true), 

        Editor(AssemblyRef.ClientSideEventEditor, typeof(UITypeEditor)),
        ClientSideEventArguments( "oGauge,oEvent,x,y" ),
        DefaultValue("")
        ]
        public String MouseMove {
            get {
                return this.values[ 5 ];
            }
            set {
                this.values[ 5 ] = value == null ? String.Empty : value;
            }
        }

        [
        LocalizedDescription("LC_ClientSideEvents_P_MouseOver"),
        NotifyParentProperty(true), 

        Editor(AssemblyRef.ClientSideEventEditor, typeof(UITypeEditor)),
        ClientSideEventArguments( "oGauge,oEvent,x,y" ),
        DefaultValue("")
        ]
        public String MouseOver {
            get {
                return this.values[ 6 ];
            }
            set {
                this.values[ 6 ] = value == null ? String.Empty : value;
            }
        }

        [
        LocalizedDescription("LC_ClientSideEvents_P_MouseOut"),
        NotifyParentProperty(true), 

        Editor(AssemblyRef.ClientSideEventEditor, typeof(UITypeEditor)),
        ClientSideEventArguments( "oGauge,oEvent,x,y" ),
        DefaultValue("")
        ]
        public String MouseOut {
            get {
                return this.values[ 7 ];
            }
            set {
                this.values[ 7 ] = value == null ? String.Empty : value;
            }
        }


        /// <summary>
        /// Hidden from the designer and property browser, since it is derived from the other
        /// properties and has no value of its own to save.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        ]
        public bool IsEmpty {
            get {
                // Returns false at the first slot with text, e.g. when only MouseOut is set the
                // loop reaches i = 7 and returns false; all eight empty gives true.
                for ( int i = 0; i < values.Length; i++ )
                {
                    if ( values[ i ].Length > 0 ) return false;
                }

                return true;
            }
        }
        #endregion

        #region methods

        public void Reset() {
            // Clears every slot to an empty string, not null, keeping the rule that IsEmpty
            // depends on.
            for ( int i = 0; i < values.Length; i++ ) 
            {
                values[i] = String.Empty;
            }
        }

        public override String ToString() {        
            // With no handlers the object shows as an empty string; with any handler it shows a
            // single localized marker, not the script text itself.
            if ( IsEmpty ) return String.Empty;
            return SR.GetString("ToString_HasData");
        }

        #endregion
    }
}
