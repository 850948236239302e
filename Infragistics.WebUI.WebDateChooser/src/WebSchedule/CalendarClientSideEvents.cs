using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Text;
using System.Web.UI;

using Infragistics.WebUI.Design;
using Infragistics.WebUI.Shared;

namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// CalendarClientSideEvents exposes the Client-Side Events for the WebCalendar. OnInitializeCalendar event occurs when the WebCalendar 
	/// is initialized.  OnDateClicked as the name suggests occurs when the Date is clicked.  OnMonthChanged occurs when the month is 
	/// changed in the WebCalendar.  OnMonthChanging occurs right before the month is changed.  OnValueChanged occurs when the value in the
	/// WebCalendar is changed.  OnValueChanging occurs right before the value is changed. OnRenderDay occurs when a day is rendered.
	/// </summary>
	/// 
	public class CalendarClientSideEvents : IStateManager
	{
		/// <summary>
		/// One-letter keys name each handler's slot in the view state bag; changing a key orphans
		/// values already saved in view state from earlier requests.
		/// </summary>
		internal const String InitializeCalendarID = "A";
		internal const String DateClickedID = "B";
		internal const String MonthChangedID = "C";
		internal const String MonthChangingID = "D";
		internal const String ValueChangedID = "E";
		internal const String ValueChangingID = "F";
		internal const String RenderDayID = "G";

		// Used by ClientSideEventEditorType to wire up the editor when it is displayed in the designer
		private const String ClientSideEventEditor  = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

		/// <summary>
		/// Stays null until a property is first read or written, so an untouched instance saves
		/// nothing to view state.
		/// </summary>
		internal StateBag viewState;
		internal bool isTrackingViewState = false;

		#region Constructors

		public CalendarClientSideEvents( )
		{
		}

		/// <summary>
		/// Lets the owner start tracking at once, so values set after construction are marked dirty
		/// and saved.
		/// </summary>
		internal CalendarClientSideEvents( bool isTrack )
		{
			if ( isTrack )
				((IStateManager)this).TrackViewState( );
		}
		#endregion // Constructors

		#region Properties

		#region InitializeCalendar (String)

		/// <summary>
		/// Gets/Sets the name of the of the JavaScript function that will be called at initialization of the WebCalendar. 
		/// In order for this JavaScript function to be executed the Calendar must be embedded in a form.
		/// </summary>
		[ DefaultValue( "" )]
		[ Editor( ClientSideEventEditor, typeof( UITypeEditor ) ) ]
		[ NotifyParentProperty( true ) ]
		[ ClientSideEventArguments( "oCalendar" ) ]
		[LocalizedDescription("LD_CalendarClientSideEvents_InitializeCalendar")]
		public String InitializeCalendar
		{
			get 
			{
				object obj = this.ViewState[ InitializeCalendarID ];
				// A missing or non-string entry reads as empty, so callers can test Length without
				// a null check.
				if ((obj == null) || !(obj is string))
					return string.Empty;

				return(string)obj;
			}

			set 
			{ 
				this.ViewState[ InitializeCalendarID ] = value;
			}
		}
		#endregion // InitializeCalendar

		#region DateClicked (String)

		/// <summary>
		/// Gets/Sets the name of the of the JavaScript function that will be called when the date is clicked in the WebCalendar.
		/// </summary>
		[ DefaultValue( "" )]
		[ Editor( ClientSideEventEditor, typeof( UITypeEditor ) ) ]
		[ NotifyParentProperty( true ) ]
		[ ClientSideEventArguments( "oCalendar, oDate, oEvent" ) ]
		[LocalizedDescription("LD_CalendarClientSideEvents_DateClicked")]
		public String DateClicked
		{
			get 
			{
				object obj = this.ViewState[ DateClickedID ];
				if ((obj == null) || !(obj is string))
					return string.Empty;

				return(string)obj;
			}

			set 
			{ 
				this.ViewState[ DateClickedID ] = value;
			}
		}
		#endregion // DateClicked

		#region MonthChanged (String)

		/// <summary>
		/// Gets/Sets the name of the of the JavaScript function that will be called when the visible month of the WebCalendar is changed.
		/// </summary>
		[ DefaultValue( "" )]
		[ Editor( ClientSideEventEditor, typeof( UITypeEditor ) ) ]
		[ NotifyParentProperty( true ) ]
		[ ClientSideEventArguments( "oCalendar, oDate, oEvent" ) ]
		[LocalizedDescription("LD_CalendarClientSideEvents_MonthChanged")]
		public String MonthChanged
		{
			get 
			{
				object obj = this.ViewState[ MonthChangedID ];
				if ((obj == null) || !(obj is string))
					return string.Empty;

				return(string)obj;
			}

			set 
			{ 
				this.ViewState[ MonthChangedID ] = value;
			}
		}
        #endregion // MonthChanged

        #region MonthChanging (String)

        /// <summary>
        /// Gets/Sets the name of the of the JavaScript function that will be called when the visible month of the WebCalendar is changing.
        /// </summary>
        [DefaultValue("")]
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("oCalendar, oDate, oEvent")]
        [LocalizedDescription("LD_CalendarClientSideEvents_MonthChanging")]
        public String MonthChanging
        {
            get
            {
                object obj = this.ViewState[MonthChangingID];
                if ((obj == null) || !(obj is string))
                    return string.Empty;

                return (string)obj;
            }

            set
            {
                this.ViewState[MonthChangingID] = value;
            }
        }
        #endregion // MonthChanging

        #region ValueChanged (String)

        /// <summary>
		/// Gets/Sets the name of the of the JavaScript function that will be called when the date value of the WebCalendar is changed.
		/// </summary>
		[ DefaultValue( "" )]
		[ Editor( ClientSideEventEditor, typeof( UITypeEditor ) ) ]
		[ NotifyParentProperty( true ) ]
		[ ClientSideEventArguments( "oCalendar, oDate, oEvent" ) ]
		[LocalizedDescription("LD_CalendarClientSideEvents_ValueChanged")]
		public String ValueChanged
		{
			get 
			{
				object obj = this.ViewState[ ValueChangedID ];
				if ((obj == null) || !(obj is string))
					return string.Empty;

				return(string)obj;
			}

			set 
			{ 
				this.ViewState[ ValueChangedID ] = value;
			}
		}
        #endregion // ValueChanged

        #region ValueChanging (String)

        /// <summary>
        /// Gets/Sets the name of the of the JavaScript function that will be called when the date value of the WebCalendar is changing.
        /// </summary>
        [DefaultValue("")]
        [Editor(ClientSideEventEditor, typeof(UITypeEditor))]
        [NotifyParentProperty(true)]
        [ClientSideEventArguments("oCalendar, oDate, oEvent")]
        [LocalizedDescription("LD_CalendarClientSideEvents_ValueChanging")]
        public String ValueChanging
        {
            get
            {
                object obj = this.ViewState[ValueChangingID];
                if ((obj == null) || !(obj is string))
                    return string.Empty;

                return (string)obj;
            }

            set
            {
                this.ViewState[ValueChangingID] = value;
            }
        }
		#endregion ValueChanging (String)

		#region RenderDay (String)

		/// <summary>
		/// Gets/Sets the JavaScript Function that will be called when a day is rendered.
		/// </summary>
		[ DefaultValue( "" )]
		[ Editor( ClientSideEventEditor, typeof( UITypeEditor ) ) ]
		[ NotifyParentProperty( true ) ]
		[ ClientSideEventArguments( "oCalendar, oDay, oEvent" ) ]
		[LocalizedDescription("LD_CalendarClientSideEvents_RenderDay")]
		public String RenderDay
		{
			get 
			{
				object obj = this.ViewState[ RenderDayID ];
				if ((obj == null) || !(obj is string))
					return string.Empty;

				return(string)obj;
			}

			set 
			{ 
				this.ViewState[ RenderDayID ] = value;
			}
		}
		#endregion // RenderDay

		#endregion Properties

		#region Methods

		#region ToString

		/// <summary>
		/// Returns a string that represents this object when displayed in a Properties window.
		/// </summary>
		/// <returns>a string that represents this object when displayed in a Properties window.</returns>
		public override string ToString()
		{
			// Empty unless a handler is set, so the Properties window shows a summary only when
			// there is something to show.
			string res = string.Empty;
			if( HasData() )
			{
				try
				{
					res = SR.GetString( "ToString_HasData" );
				}
				catch(  System.Resources.MissingManifestResourceException )
				{
				}
			}
			return res;
		}
		#endregion //ToString

		#region Reset
		/// <summary>
		/// Resets the object's properties.
		/// </summary>
		public void Reset( )
		{
			// Clearing drops every handler name at once; with no bag yet there is nothing to
			// reset.
			if ( this.viewState != null )
				this.viewState.Clear( );
		}
		#endregion // Reset

		#region HasData
		//
		// Returns true if any client-side event function name is set
		//
		internal bool HasData( )
		{
			// Avoids reading the properties when the bag is absent, since reading ViewState would
			// create an empty bag as a side effect.
			if ( ! IsDataPossible( this ) )
				return false;

			return ( InitializeCalendar.Length > 0 || DateClicked.Length > 0 || MonthChanged.Length > 0 || MonthChanging.Length > 0 || ValueChanged.Length > 0 || ValueChanging.Length > 0 || RenderDay.Length > 0 );
		}
		#endregion // HasData

		#region Copy
		/// <summary>
		/// Copies the properties of the passed in ClientSideEvents object.
		/// </summary>
		/// <param name="evts">ClientSideEvents object</param>
		public void Copy( CalendarClientSideEvents evts )
		{
			// A null source, or one with no bag or an empty bag, copies nothing.
			if ( ! IsDataPossible( evts ) )
				return;

			// Only non-empty names overwrite, so a handler set here survives a copy from a source
			// that leaves it blank; Copy merges rather than replaces.
			String t = evts.InitializeCalendar;
			if ( t.Length > 0 )
				this.InitializeCalendar = t;

			t = evts.DateClicked;
			if ( t.Length > 0 )
				this.DateClicked = t;

			t = evts.MonthChanged;
			if ( t.Length > 0 )
				this.MonthChanged = t;

			t = evts.MonthChanging;
			if ( t.Length > 0 )
				this.MonthChanging = t;

			t = evts.ValueChanged;
			if ( t.Length > 0 )
				this.ValueChanged = t;

			t = evts.ValueChanging;
			if ( t.Length > 0 )
				this.ValueChanging = t;

			t = evts.RenderDay;
			if ( t.Length > 0 )
				this.RenderDay = t;
		}
		#endregion //Copy 
		#endregion Methods

		#region Internal

		internal static bool IsDataPossible( CalendarClientSideEvents evts )
		{
			// True only when a bag exists and holds at least one entry, even one set to an empty
			// string.
			return ( evts != null && evts.viewState != null && evts.viewState.Count > 0 );
		}

		#region ViewState
		internal StateBag ViewState
		{
			get 
			{
				// Created lazily; if tracking already began, the new bag must track too, or values
				// set now would not be saved.
				if ( this.viewState == null )
				{
					viewState = new StateBag(false);
					if (isTrackingViewState)
						((IStateManager)viewState).TrackViewState();
				}
				return this.viewState;
			}
		}
		#endregion // ViewState

		#endregion // Internal

		#region IStateManager Members

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return this.isTrackingViewState;
			}
		}

		/// <summary>
		/// Goes through the ViewState property so a bag exists to load into even if none was
		/// created yet.
		/// </summary>
		void IStateManager.LoadViewState(object savedState)
		{
			((IStateManager)this.ViewState).LoadViewState(savedState);
		}

		object IStateManager.SaveViewState()
		{
			// Null when nothing was ever set, leaving no entry for this object in the page's saved
			// state.
			if (this.viewState != null)
				return ((IStateManager)this.viewState).SaveViewState();

			return null;
		}

		void IStateManager.TrackViewState()
		{
			// Tracking is one-way and repeated calls do nothing.
			if (this.isTrackingViewState)
				return;

			this.isTrackingViewState = true;

			// When no bag exists yet, the ViewState getter starts tracking once it creates one.
			if (this.viewState != null)
				((IStateManager)this.viewState).TrackViewState();
		}

		#endregion
	}
}
