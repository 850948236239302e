namespace Infragistics.WebUI.UltraWebTab {
    using System;
    using System.Web.UI;

    /// <summary>
    /// Holds render related properties of the UltraWebTab.
    /// </summary>
    public class RenderProps {

		//RenderProps related properties
		internal static readonly string Bar_Height       = "igA";
		/// <summary>
		/// These keys name entries in the owner's shared state bag. They must stay unique and
		/// unchanged, or values saved on one request will not be found on the next.
		/// </summary>
		internal static readonly string Tab_Orientation  = "igB";
		internal static readonly string Text_Orientation = "igC";
		internal static readonly string Selected_Tab     = "igD";
		internal static readonly string ThreeD_Effect    = "igE";
		internal static readonly string Browser_Target   = "igK";
		internal static readonly string Java_Script      = "igL";
		internal static readonly string Image_Directory  = "igM";
		internal static readonly string Left_            = "igN";
		internal static readonly string Top_             = "igO";
		internal static readonly string Position_        = "igP";
		internal static readonly string LoadAll_TargetUrls = "igQ";
		internal static readonly string Auto_PostBack    = "igW";
		internal static readonly string Java_ScriptCommon = "igY";
		internal static readonly string Dummy_TargetUrl  = "igZ";
		internal static readonly string Tab_Type		 = "igS";
		internal static readonly string DynamicTabsID	 = "igR";
		internal static readonly string DisplayModeID	 = "igX";
		internal static readonly string SpaceOnRightID	 = "igG";
		internal static readonly string FixedLayoutID    = "igJ";
		internal static readonly string Section508CompliantID    = "igU";
		internal static readonly string SpaceOnLeftID	 = "ig1";

		internal const string DefImageDirectory	      = "/ig_common/images/";
		internal const string DefJavaScript		      = "/ig_common/20043/scripts/ig_webtab.js";
		internal const string DefJavaScriptCommon	  = "/ig_common/20043/scripts/ig_csom.js";
		internal const string DefJavaScriptFile		  = "ig_webtab.js";
		internal const string DefDummyTargetUrl       = "dummy.htm";
		internal const int    DefSpaceOnRight		  = 2;
		
		
		internal UltraWebTab owner;			// parent object
		internal ClientMachine client;			// instance of client side detector
		internal bool       designMode;			// if design mode
		internal string     formID = string.Empty;	// form ID if present
		internal string     htmlID;				// Html element ID for identification
		internal bool       doPostBack;			// flag for setting up post
		internal string     postMethod;			// Post back method
		internal Tabs       tabs;					// collection of tabs

		// style
		private Infragistics.WebUI.Shared.Style controlStyle;
		private Infragistics.WebUI.Shared.Style defaultTabStyle;
		private Infragistics.WebUI.Shared.Style selectedTabStyle;
		private Infragistics.WebUI.Shared.Style hoverTabStyle;
		private Infragistics.WebUI.Shared.Style defaultTabSeparatorStyle;
		private Infragistics.WebUI.Shared.Style disabledTabStyle;

		// object
		internal ClientSideEvents clientSideEvents;
		internal RoundedImage roundedImage;
		internal ScrollButtons scrollButtons;
		/// <summary>
		/// -2 means not yet resolved, -1 means no selectable tab, and values of 0 or more are
		/// indexes in the tabs collection.
		/// </summary>
		private int selectedItem = -2;		// not resolved yet
		internal bool oldPane = false;
		internal bool hasScript = false;	// flag - if script was written

		//-----------------------------------------------------------------
		//	constructor
		//-----------------------------------------------------------------
		/// <summary>
		/// RenderProps constructor
		/// </summary>
		internal RenderProps(UltraWebTab owner) {
			this.owner = owner;
			this.client = new ClientMachine(); // client side info
		}

		//-----------------------------------------------------------------
		//	ControlStyle - style object
		//-----------------------------------------------------------------
		/// <summary>
		/// Gets the style of the control.
		/// </summary>
		internal Infragistics.WebUI.Shared.Style ControlStyle {
			get {
				// StyleHelper creates the style on first use, and tracking is started if the owner
				// already tracks, so later changes are saved.
				return this.controlStyle = Infragistics.WebUI.Shared.StyleHelper.GetProp(this.controlStyle, this.IsTrackingViewState);
			}
		}

		/// <summary>
		/// Gets or sets the default tab style.
		/// </summary>
		internal Infragistics.WebUI.Shared.Style DefaultTabStyle {
			get {
				// The designer owner is attached only on first creation. Later gets return the
				// same instance, possibly just restored by LoadState.
				bool create = this.defaultTabStyle == null;
				this.defaultTabStyle = Infragistics.WebUI.Shared.StyleHelper.GetProp(this.defaultTabStyle, this.IsTrackingViewState);
				if ( create ) {
					this.defaultTabStyle.SetDesignerOwner( this.owner, "DefaultTabStyle" );
				}
				return this.defaultTabStyle;
			}

			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.DefaultTabStyle, value);
			}
		}

		/// <summary>
		/// Gets or sets the tab style when a tab is selected.
		/// </summary>
		internal Infragistics.WebUI.Shared.Style SelectedTabStyle {
			get {
				bool create = this.selectedTabStyle == null;
                this.selectedTabStyle = Infragistics.WebUI.Shared.StyleHelper.GetProp(this.selectedTabStyle, this.IsTrackingViewState);
				if ( create ) {
					this.selectedTabStyle.SetDesignerOwner( this.owner, "SelectedTabStyle" );
				}
				return this.selectedTabStyle;
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.SelectedTabStyle, value);
			}
		}

		/// <summary>
		/// Gets or sets the tab style when the mouse passes over a tab.
		/// </summary>
		internal Infragistics.WebUI.Shared.Style HoverTabStyle {
			get {
				bool create = this.hoverTabStyle == null;
				this.hoverTabStyle = Infragistics.WebUI.Shared.StyleHelper.GetProp(this.hoverTabStyle, this.IsTrackingViewState);
				if ( create ) {
					this.hoverTabStyle.SetDesignerOwner( this.owner, "HoverTabStyle" );
				}
				return this.hoverTabStyle;
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.HoverTabStyle, value);
			}
		}

		/// <summary>
		/// Gets or sets the tab separator style.
		/// </summary>
		internal Infragistics.WebUI.Shared.Style DefaultTabSeparatorStyle {
			get {
				bool create = this.defaultTabSeparatorStyle == null;
				this.defaultTabSeparatorStyle = Infragistics.WebUI.Shared.StyleHelper.GetProp(this.defaultTabSeparatorStyle, this.IsTrackingViewState);
				if ( create ) {
					this.defaultTabSeparatorStyle.SetDesignerOwner( this.owner, "DefaultTabSeparatorStyle" );
				}
				return this.defaultTabSeparatorStyle;
			}

			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.DefaultTabSeparatorStyle, value);
			}
		}

		/// <summary>
		/// Gets or sets the disabled tab style.
		/// </summary>
		internal Infragistics.WebUI.Shared.Style DisabledTabStyle {
			get {
				bool create = this.disabledTabStyle == null;
				this.disabledTabStyle = Infragistics.WebUI.Shared.StyleHelper.GetProp(this.disabledTabStyle, this.IsTrackingViewState);
				if ( create ) {
					this.disabledTabStyle.SetDesignerOwner( this.owner, "DisabledTabStyle" );
				}
				return this.disabledTabStyle;
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.DisabledTabStyle, value);
			}
		}

		//-----------------------------------------------------------------
		//	ClientSideEvents - object
		//-----------------------------------------------------------------
		/// <summary>
		/// Client-side event management class.
		/// </summary>
		internal ClientSideEvents ClientSideEvents {
			get {
				if ( this.clientSideEvents == null ) {
					this.clientSideEvents = new ClientSideEvents(this.IsTrackingViewState);
				}
				return this.clientSideEvents;
			}
			set {
				// CopyFrom fills the existing instance, so the object keeps its tracking state
				// rather than being replaced.
				this.ClientSideEvents.CopyFrom(value);
			}
		}

		/// <summary>
		/// UltraWebTab RoundedImage class definition.
		/// </summary>
		internal RoundedImage RoundedImage {
			get {
				if ( this.roundedImage == null ) {
					this.roundedImage = new RoundedImage(this);
				}
				return this.roundedImage;
			}
			set {
				this.RoundedImage.CopyFrom(value);
			}
		}

		/// <summary>
		/// Scroll Arrows behavior class.
		/// </summary>
		internal ScrollButtons ScrollButtons {
			get {
				if ( this.scrollButtons == null ) {
					this.scrollButtons = new ScrollButtons(this);
				}
				return this.scrollButtons;
			}
		}

		/// <summary>
		/// Image directory
		/// </summary>
		internal string ImageDirectory {
			get {
				// Values are trimmed, so surrounding spaces saved in state never reach the
				// rendered path.
				return Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, Image_Directory, DefImageDirectory).Trim();
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, Image_Directory, value, DefImageDirectory);
			}
		}

		internal string JavaScript {
			get {
				return Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, Java_Script, DefJavaScript).Trim();
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, Java_Script, value, DefJavaScript);
			}
		}
		/// <summary>
		/// Indicates 3D effect of the tabs.
		/// </summary>
		internal bool ThreeDEffect {
			get {
				return Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, ThreeD_Effect, true);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, ThreeD_Effect, value, true);
			}
		}

		/// <summary>
		/// Indicates if all target urls will be loaded. The default is true
		/// </summary>
		internal bool LoadAllTargetUrls {
			get {
				return Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, LoadAll_TargetUrls, true);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, LoadAll_TargetUrls, value, true);
			}
		}

		/// <summary>
		/// Indicates if clients are allowed to manipulate tabs at run time. The default is true
		/// </summary>
		internal bool DynamicTabs {
			get {
				return Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, DynamicTabsID, true);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, DynamicTabsID, value, true);
			}
		}
		/// <summary>
		/// Indicates if Tabs should size to fit the the total width of the control.
		/// For this property to work, the Control.Width or /// Control.StyleSetName.Width = value is needed
		/// </summary>
		internal bool FixedLayout {
			get {
				return Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, FixedLayoutID, false);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, FixedLayoutID, value, false);
			}
		}

		/// <summary>
		/// Indicates if custom tab markers should used to indicate the display of the
		/// scroll tabs, rather than relying on the scroll button images being avaialable.
		/// </summary>
		internal bool Section508Compliant {
			get {
				return Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, Section508CompliantID, false);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, Section508CompliantID, value, false);
			}
		}

		/// <summary>
		/// Height of the tab bar.
		/// </summary>
		internal int BarHeight {
			get {
				return Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, Bar_Height, 3);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, Bar_Height, value, 3);
			}
		}

		/// <summary>
		/// Space on right of the last page for activation
		/// </summary>
        ///<remarks>This property will not be implemented as an enum as the actual values can
        /// range from 0 to 20
        ///</remarks>
		internal int SpaceOnRight {
			get {
				return Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, SpaceOnRightID, DefSpaceOnRight);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, SpaceOnRightID, value, DefSpaceOnRight);
			}
		}

		/// <summary>
		/// Space on left of the last page for activation
		/// </summary>
        ///<remarks>This property will not be implemented as an enum as the actual values can
        /// range from 0 to 20
        ///</remarks>
		internal int SpaceOnLeft {
			get {
				return Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, SpaceOnLeftID, 0);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, SpaceOnLeftID, value, 0);
			}
		}


		/// <summary>
		/// Indicates position of the tab bar - relative to the page.
		/// </summary>
		/// <see cref="TabOrientation"/>
		internal TabOrientation TabOrientation {
			get {
				return (TabOrientation)Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, Tab_Orientation, (int)TabOrientation.TopLeft);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, Tab_Orientation, (int)value, (int)TabOrientation.TopLeft);
			}
		}

		/// <summary>
		/// Text orientation. It applies only to left and right aligned tabs
		/// </summary>
		internal TextOrientation TextOrientation {
			get {
				return (TextOrientation)Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, Text_Orientation, (int)TextOrientation.Horizontal);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, Text_Orientation, (int)value, (int)TextOrientation.Horizontal);
			}
		}

		/// <summary>
		/// Target of correspondent HyperLink
		/// </summary>
		internal BrowserTarget BrowserTarget {
			get {
				return (BrowserTarget)Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, Browser_Target, (int)BrowserTarget.Auto);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, Browser_Target, (int)value, (int)BrowserTarget.Auto);
			}
		}

		/// <summary>
		/// Determines how the content of the selected tab is displayed.
		/// </summary>
		internal DisplayMode DisplayMode {
			get {
				return (DisplayMode)Infragistics.WebUI.Shared.StyleHelper.GetProp(this.ViewState, DisplayModeID, (int)DisplayMode.SingleRow);
			}
			set {
				Infragistics.WebUI.Shared.StyleHelper.SetProp(this.ViewState, DisplayModeID, (int)value, (int)DisplayMode.SingleRow);
			}
		}

		//-----------------------------------------------------------------
		//	Tabs
		//-----------------------------------------------------------------
		/// <summary>
		/// Gets the tabs.
		/// </summary>
		internal Tabs Tabs {
			get {
				if ( this.tabs == null ) {
					this.tabs = new Tabs();
					// A collection created after tracking has begun must start tracking itself, or
					// changes made now would be left out of SaveState.
					if ( this.IsTrackingViewState ) {
						((IStateManager)this.tabs).TrackViewState();
					}
				}
				return this.tabs;
			}
		}

		//-----------------------------------------------------------------
		//	SelectedIndex
		//-----------------------------------------------------------------
		private bool IsVis(Tab tab) {
			return (tab != null) && tab.Visible && tab.Enabled;
		}

		/// <summary>
		/// Internal property for setting/retrieving index of the selected tab.
		/// </summary>
		internal int SelectedIndex {
			get {
				// The stored index falls back to 0 when absent or not an int, and any negative
				// value becomes -1 (no selection).
				object o = this.ViewState[Selected_Tab];
				int selectedTabIndex = ( ( o == null ) ? 0 : (o is int ? (int)o : 0) );
				int atIndex = selectedTabIndex;
				atIndex = ( atIndex >= 0 ? atIndex : -1 );
				Tab tab = null;
				// adapt the index to the  visible and enabled tabs
				if ( this.Tabs.Count > 0 && atIndex >= 0 ) {
					// try the tabs before the selected
					for ( ; atIndex >= 0 ; atIndex-- ) {
						if ( IsVis((tab = this.Tabs.GetTab(atIndex))) ) {
							break;
						}
					}
					// find the first visible if before does not found
					if ( atIndex < 0 ) {
						atIndex = selectedTabIndex;
						while ( (tab = this.Tabs.GetTab(++atIndex)) != null ) {
							if ( IsVis(tab) ) {
								break;
							}
						}
						// The forward scan ends when GetTab returns null, so every tab was hidden
						// or disabled and the result is -1.
						if ( tab == null ) {
							// none of the tabs is visible or enabled
							atIndex = -1;
						}
					}
				}
				// This refreshes the cached collection index so that SelectedIndexAbsolute agrees
				// with the adjusted index just computed.
				this.selectedItem = (tab == null ? -1 : this.Tabs.IndexOf(tab));
				return atIndex;
			}
			set {
				this.ViewState[Selected_Tab] = value;
				int selectedItem = this.Tabs.ConvertTabIndexToCollectionIndex(value);
				// The cache is overwritten only by a valid converted index or while it is still
				// unresolved (-2). An unconvertible value leaves the previous selection cached.
				if ( selectedItem >= 0 || this.selectedItem < -1 ) {
					this.selectedItem = selectedItem;
				}
			}
		}

		/// <summary>
		/// Gets the absolute index of the selected tab.
		/// The absolute index reflects the position of the tab in the internal tabs collection.
		/// </summary>
		internal int SelectedIndexAbsolute {	// depends on internal index and current index caching map
			get {
				// -2 means the cache has not been resolved yet. Reading SelectedIndex fills it
				// with -1 or a real collection index.
				if ( this.selectedItem < -1 ) {
					// the property 'SelectedIndex' ensures there is a valid value of the 'selectedItem'
					int dummy = this.SelectedIndex;
				}
				return this.selectedItem;
			}
		}

		/// <summary>
		/// Gets a reference to the selected tab.
		/// </summary>
		internal Tab SelectedTabReference {
			get {
				int idx = this.SelectedIndexAbsolute;
				// The range check covers both -1 (nothing selectable) and a cached index that
				// outlived removed tabs.
				object o = ( idx < 0 || idx >= this.Tabs.Count ? null : this.Tabs[idx] );
				return ( o is Tab ? (Tab)o : null );
			}
		}

		//-----------------------------------------------------------------
		//	accessors
		//-----------------------------------------------------------------
		// Returns the view state for a RenderProps.
		/// <summary>
		/// Returns the view state for a UltraWebTab.
		/// </summary>
		internal System.Web.UI.StateBag ViewState {
			get {
				return owner.GetBag();
			}
		}

		// Property indicating it tracking its viewstate. Needed for AddStyle
		/// <summary>
		/// Indicates if the control is tracking its viewstate.
		/// </summary>
		internal bool IsTrackingViewState {
			get {
				return owner.GetTrack();
			}
		}

		//-----------------------------------------------------------------
		//	state
		//-----------------------------------------------------------------
		/// <summary>
		/// Saves the current state of the control's members.
		/// </summary>
		internal object SaveState(object baseState) {
			object[] state = null;
			// Slot 10 is reserved. It carries the Second part of an incoming base Pair, so
			// LoadState can detect an 11-slot array and hand that part back to the next level.
			object[] childStates = new object[11];
			int childStateCount = 0;

			childStates[childStateCount++] = (this.tabs == null ? null : ((IStateManager)this.tabs).SaveViewState());
			childStates[childStateCount++] = (this.controlStyle == null ? null : ((IStateManager)this.controlStyle).SaveViewState());
			childStates[childStateCount++] = (this.defaultTabStyle == null ? null : ((IStateManager)this.defaultTabStyle).SaveViewState());
			childStates[childStateCount++] = (this.selectedTabStyle == null ? null : ((IStateManager)this.selectedTabStyle).SaveViewState());
			childStates[childStateCount++] = (this.hoverTabStyle == null ? null : ((IStateManager)this.hoverTabStyle).SaveViewState());
			childStates[childStateCount++] = (this.defaultTabSeparatorStyle == null ? null : ((IStateManager)this.defaultTabSeparatorStyle).SaveViewState());
			childStates[childStateCount++] = (this.disabledTabStyle == null ? null : ((IStateManager)this.disabledTabStyle).SaveViewState());
			childStates[childStateCount++] = (this.clientSideEvents == null ? null : ((IStateManager)this.clientSideEvents).SaveViewState());
			childStates[childStateCount++] = (this.roundedImage == null ? null : ((IStateManager)this.roundedImage).SaveViewState());
			childStates[childStateCount++] = (this.scrollButtons == null ? null : ((IStateManager)this.scrollButtons).SaveViewState());

			// remove null entries at the end of the array
			for ( ; childStateCount > 0 ; childStateCount-- ) {
				if ( childStates[childStateCount-1] != null ) {
					break;
				}
			}
			if ( childStateCount > 0 ) {
				state = new object[childStateCount];
				while ( childStateCount-- > 0 ) {
					state[childStateCount] = childStates[childStateCount];
				}
			}

			if ( baseState == null ) {
				if ( state == null ) {
					return null;
				}
				return new Pair(null, state);
			} else {
				if ( baseState is Pair ) {
					if ( ((Pair)baseState).Second != null ) {
						// The full 11-slot array is stored here, not the trimmed one, because
						// LoadState uses Length == 11 to tell that slot 10 holds the base level's
						// own data.
						childStates[10] = ((Pair)baseState).Second;
						((Pair)baseState).Second = childStates;
					} else {
						((Pair)baseState).Second = state;
					}
					return baseState;
				} else {
					return new object[] { baseState, state };
				}
			}
		}

		/// <summary>
		/// Returns the view state of extra (used by next level) saved state.
		/// </summary>
		internal object LoadState(object savedState) {
			if ( savedState == null ) {
				return null;
			}
			object[] state = null;
			object s;

			if ( savedState is Pair ) {
				s = ((Pair)savedState).Second;
				if ( s != null && s is object[] ) {
					state = (object[])s;
					// Only an 11-slot array carries nested base data. Slot 10 is cleared and
					// returned through the Pair, so the index loop below never treats it as a
					// child state.
					if ( state.Length == 11 ) {
						s = state[10];
						state[10] = null;
					} else {
						s = null;
					}
					((Pair)savedState).Second = s;
				}
				// If nothing is left for the next level, null is returned instead of an empty
				// Pair.
				if ( ((Pair)savedState).First == null && s == null ) {
					savedState = null;
				}
			} else if ( savedState is object[] ) {
				object[] stateArray = (object[])savedState;

				// This handles the two-element array SaveState builds when the base state was not
				// a Pair: element 0 is the base state and element 1 is this level's array.
				if ( stateArray.Length == 2 ) {
					if ( stateArray[1] is object[] ) {
						state = (object[])stateArray[1];
					}
					savedState = stateArray[0];
				}
			}
			if ( state == null ) {
				return savedState;
			}
			// The slot order here must match the order in SaveState exactly. A shorter array, left
			// by trailing-null trimming, simply skips the later children.
			int idx = 0;
			if ( state.Length > idx ) {
				if ( (s = state[idx]) != null ) {
					((IStateManager)this.Tabs).LoadViewState(s);
				}
			}
			++idx;
			if ( state.Length > idx ) {
				if ( (s = state[idx]) != null ) {
					((IStateManager)this.ControlStyle).LoadViewState(s);
				}
			}
			++idx;
			if ( state.Length > idx ) {
				if ( (s = state[idx]) != null ) {
					((IStateManager)this.DefaultTabStyle).LoadViewState(s);
				}
			}
			++idx;
			if ( state.Length > idx ) {
				if ( (s = state[idx]) != null ) {
					((IStateManager)this.SelectedTabStyle).LoadViewState(s);
				}
			}
			++idx;
			if ( state.Length > idx ) {
				if ( (s = state[idx]) != null ) {
					((IStateManager)this.HoverTabStyle).LoadViewState(s);
				}
			}
			++idx;
			if ( state.Length > idx ) {
				if ( (s = state[idx]) != null ) {
					((IStateManager)this.DefaultTabSeparatorStyle).LoadViewState(s);
				}
			}
			++idx;
			if ( state.Length > idx ) {
				if ( (s = state[idx]) != null ) {
					((IStateManager)this.DisabledTabStyle).LoadViewState(s);
				}
			}
			++idx;
			if ( state.Length > idx ) {
				if ( (s = state[idx]) != null ) {
					((IStateManager)this.ClientSideEvents).LoadViewState(s);
				}
			}
			++idx;
			if ( state.Length > idx ) {
				if ( (s = state[idx]) != null ) {
					((IStateManager)this.RoundedImage).LoadViewState(s);
				}
			}
			++idx;
			if ( state.Length > idx ) {
				if ( (s = state[idx]) != null ) {
					((IStateManager)this.ScrollButtons).LoadViewState(s);
				}
			}
			return savedState;
		}

		/// <summary>
		/// Activates state saving of control's members.
		/// </summary>
		internal void TrackState() {
			((IStateManager)this.Tabs).TrackViewState();
			Infragistics.WebUI.Shared.StyleHelper.TrackState(this.ControlStyle);
			Infragistics.WebUI.Shared.StyleHelper.TrackState(this.DefaultTabStyle);
			Infragistics.WebUI.Shared.StyleHelper.TrackState(this.SelectedTabStyle);
			Infragistics.WebUI.Shared.StyleHelper.TrackState(this.HoverTabStyle);
			Infragistics.WebUI.Shared.StyleHelper.TrackState(this.DefaultTabSeparatorStyle);
			Infragistics.WebUI.Shared.StyleHelper.TrackState(this.DisabledTabStyle);
			((IStateManager)this.ClientSideEvents).TrackViewState();
			((IStateManager)this.RoundedImage).TrackViewState();
			((IStateManager)this.ScrollButtons).TrackViewState();
		}

		/// <summary>
		/// Sets the designer's change flag.
		/// </summary>
		/// <param name="propName">Name of the changed property</param>
		internal void UpdateDesigner(string propName) {
			// Designer notifications are sent only at design time and only when an owner exists.
			if (this.owner == null || !this.designMode) {
				return;
			}
			Infragistics.WebUI.Shared.Style.UpdateDesigner(this.owner, propName);
		}
    } // class RenderProps
}
