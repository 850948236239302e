/*
 * Stores the script handler names for six client-side tab events as strings in a StateBag that is
 * created on first use, so they persist through ASP.NET view state. Each property reads and writes
 * its own short key through StyleHelper, with "" as the default. HasData, ToString, Reset and
 * CopyFrom all work over the same six properties. The IStateManager members pass tracking, saving
 * and loading through to the bag. The tracking flag is remembered, so a bag created later starts
 * tracking too.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.UltraWebTab
{
	public class ClientSideEvents : IStateManager
	{
		/// <summary>
		/// These short keys, not the property names, are the StateBag keys. Each must stay unique
		/// because all six share one bag, and renaming one stops earlier saved state from loading
		/// into that property.
		/// </summary>
		internal const string Initialize_Tabs = "C_A";
		internal const string After_Select = "C_B";
		internal const string Before_Select = "C_C";
		internal const string Mouse_Over = "C_D";
		internal const string Mouse_Out = "C_E";
		internal const string Click_ID = "C_F";

		private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, " + AssemblyRef.Design;

		/// <summary>
		/// Stays null until the ViewState property first runs; SaveViewState treats null as nothing
		/// to save.
		/// </summary>
		internal StateBag viewState;
		internal bool isTrackingViewState = false;

		public ClientSideEvents()
		{
		}

		/// <summary>
		/// Lets an owner create the object already tracking, so values set right after construction
		/// are recorded and saved.
		/// </summary>
		internal ClientSideEvents( bool isTrack )
		{
			if ( isTrack )
				( (IStateManager)this ).TrackViewState();
		}

		#region Properties

		[	NotifyParentProperty(true),
		DefaultValue(""),
		LocalizedDescription("LD_ClientSideEvents_P_InitializeTabs"),
		Editor( ClientSideEventEditor, typeof( UITypeEditor ) ),
		Infragistics.WebUI.Design.ClientSideEventArguments( "oWebTab" )
		]
		public string InitializeTabs{
			get{ return StyleHelper.GetProp( this.ViewState, Initialize_Tabs, "" );}
			set{ StyleHelper.SetProp( this.ViewState, Initialize_Tabs, value, "" ); }
		}

		[	NotifyParentProperty(true),
		DefaultValue(""),
		LocalizedDescription("LD_ClientSideEvents_P_AfterSelectedTabChange"),
		Editor( ClientSideEventEditor, typeof( UITypeEditor ) ),
		Infragistics.WebUI.Design.ClientSideEventArguments( "oWebTab, oTab, oEvent" )
		]
		public string AfterSelectedTabChange
		{
			get{ return StyleHelper.GetProp( this.ViewState, After_Select, "" );}
			set{ StyleHelper.SetProp( this.ViewState, After_Select, value, "" );}
		}

		[	NotifyParentProperty(true),
		DefaultValue(""),
		LocalizedDescription("LD_ClientSideEvents_P_BeforeSelectedTabChange"),
		Editor( ClientSideEventEditor, typeof( UITypeEditor ) ),
		Infragistics.WebUI.Design.ClientSideEventArguments( "oWebTab, oTab, oEvent" )
		]
		public string BeforeSelectedTabChange{
			get{ return StyleHelper.GetProp( this.ViewState, Before_Select, "" );}
			set{ StyleHelper.SetProp( this.ViewState, Before_Select, value, "" );}
		}

		[	NotifyParentProperty(true),
		DefaultValue(""),
		LocalizedDescription("LD_ClientSideEvents_P_MouseOver"),
		Editor( ClientSideEventEditor, typeof( UITypeEditor ) ),
		Infragistics.WebUI.Design.ClientSideEventArguments( "oWebTab, oTab, oEvent" )
		]
		public string MouseOver{
			get{ return StyleHelper.GetProp( this.ViewState, Mouse_Over, "" );}
			set{ StyleHelper.SetProp( this.ViewState, Mouse_Over, value, "" );}
		}

		[	NotifyParentProperty(true),
		DefaultValue(""),
		LocalizedDescription("LD_ClientSideEvents_P_MouseOut"),
		Editor( ClientSideEventEditor, typeof( UITypeEditor ) ),
		Infragistics.WebUI.Design.ClientSideEventArguments( "oWebTab, oTab, oEvent" )
		]
		public string MouseOut{
			get{ return StyleHelper.GetProp( this.ViewState, Mouse_Out, "" );}
			set{ StyleHelper.SetProp( this.ViewState, Mouse_Out, value, "" );}
		}

		[	NotifyParentProperty(true),
		DefaultValue(""),
		LocalizedDescription("LD_ClientSideEvents_P_Click"),
		Editor( ClientSideEventEditor, typeof( UITypeEditor ) ),
		Infragistics.WebUI.Design.ClientSideEventArguments( "oWebTab, oTab, oEvent" )
		]
		public string Click
		{
			get{ return StyleHelper.GetProp( this.ViewState, Click_ID, "" );}
			set{ StyleHelper.SetProp( this.ViewState, Click_ID, value, "" );}
		}

		#endregion Properties

		#region overrides

		public override string ToString()
		{
			// Returns "" when no handler is set and otherwise a localized marker string, so it
			// shows whether any handler exists, not which one.
			if ( !HasData( this ) )
				return "";
			return SR.GetString( "UltraWebTab_HasData" );
		}

		#endregion overrides

		#region major methods

		public void Reset()
		{
			// Clears through the public setters, the same path as ordinary assignment.
			InitializeTabs = "";
			AfterSelectedTabChange = "";
			BeforeSelectedTabChange = "";
			MouseOver = "";
			MouseOut = "";
			Click = "";
		}

		public void CopyFrom( ClientSideEvents source )
		{
			// A null source counts as empty, so this object is cleared rather than left unchanged.
			if ( source == null )
			{
				Reset();
				return;
			}

			this.InitializeTabs			= source.InitializeTabs;
			this.AfterSelectedTabChange = source.AfterSelectedTabChange;
			this.BeforeSelectedTabChange= source.BeforeSelectedTabChange;
			this.MouseOver				= source.MouseOver;
			this.MouseOut				= source.MouseOut;
			this.Click					= source.Click;
		}

		/// <summary>
		/// Static so callers can pass a possibly null instance; null gives false, and so does an
		/// instance whose six strings are all empty.
		/// </summary>
		internal static bool HasData( ClientSideEvents events )
		{
			if ( events == null )
				return false;

			return events.InitializeTabs.Length > 0
				|| events.BeforeSelectedTabChange.Length > 0
				|| events.AfterSelectedTabChange.Length > 0
				|| events.MouseOver.Length > 0
				|| events.MouseOut.Length > 0
				|| events.Click.Length > 0;
		}

		#endregion major methods

		#region IStateManager
		internal StateBag ViewState{
			get
			{
				// The bag is created on demand. If tracking was switched on earlier, the new bag
				// must start tracking as well, or changes made now would not be marked dirty and
				// would be missing from saved state.
				if( viewState == null )
				{
					viewState = new StateBag( false );
					if( isTrackingViewState ) ( (IStateManager) viewState ).TrackViewState();
				}
				return viewState;
			}
		}

		bool IStateManager.IsTrackingViewState
		{ get{ return isTrackingViewState; }	}

		void IStateManager.LoadViewState(object savedState)
		{	
			( (IStateManager) ViewState).LoadViewState( savedState );
		}

		object IStateManager.SaveViewState()
		{
			// Returns null when no property was ever touched, so an untouched object writes
			// nothing.
			if( viewState != null ) return ((IStateManager)viewState).SaveViewState();
			else return null;
		}

		void IStateManager.TrackViewState()
		{
			// Repeat calls do nothing. The flag is set even when no bag exists, so ViewState can
			// apply it later.
			if( isTrackingViewState == true ) return;
			isTrackingViewState = true;
			if( viewState != null ) ( (IStateManager) viewState ).TrackViewState();
		}
		#endregion IStateManager
	}
}
