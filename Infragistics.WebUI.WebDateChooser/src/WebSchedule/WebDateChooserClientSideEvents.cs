using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Infragistics.WebUI;	
using Infragistics.WebUI.WebSchedule;
using Infragistics.WebUI.Design;



namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// Client side events for <see cref="P:Infragistics.WebUI.WebSchedule.WebDateChooser.ClientSideEvents"/>.
	/// </summary>
	
	public class WebDateChooserClientSideEvents : Infragistics.WebUI.WebDropDown.ClientSideEvents
	{
		/// <summary>
		/// The editor is named by assembly-qualified string so this runtime assembly needs no
		/// compile-time reference to the design assembly; the type is resolved only when a designer
		/// opens the property.
		/// </summary>
		private const string ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, Infragistics.WebUI.Design.v4.3, Version=4.3.20043.27, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
		private WebDateChooser dateChooser = null; 

		/// <summary>
		/// Constructs an instance of <see cref="T:Infragistics.WebUI.WebSchedule.WebDateChooserClientSideEvents"/>.
		/// </summary>
		/// <param name="dateChooser">The <see cref="T:Infragistics.WebUI.WebSchedule.WebDateChooser"/> that owns this instance.</param>
		
		public WebDateChooserClientSideEvents( WebDateChooser dateChooser)
		{
			this.dateChooser = dateChooser;
		}

		

		/// <summary>
		/// Calendar events live on the calendar's own client-side events object, so the Calendar*
		/// properties below read and write that object rather than this view state.
		/// </summary>
		private CalendarClientSideEvents CalendarEvents
		{

			// Requires a non-null owner; a chooser built with null makes every Calendar* property
			// throw here.
			get { return dateChooser.Calendar.ClientSideEvents; }

		}

		#region Properties

		
		
		/// <summary>
		/// Not used by this control; always returns an empty string.
		/// </summary>
		/// 

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string InitializeCombo
		{
			// Always empty and hidden from designers and serialization, so no script is ever
			// emitted for it from here.
			get {return "";}
		}

		
		/// <summary>
		///  Client-side event that is raised when the date chooser is initialized
		///  </summary>
		
		///  Name of JScript function or function body to be called when the InitializeDateChooser is raised.
        
		[LocalizedDescription("LD_WebDateChooserClientSideEvents_P_InitializeDateChooser")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oDropDown, oEvent")]
		public string InitializeDateChooser
		{
			
			get 
			{ 
				// An unset key reads as an empty string, matching the DefaultValue so nothing is
				// persisted for unset handlers.
				object result = ViewState["InitializeDateChooser"];
				if (result == null)
					return "";
				else
					return (string) result;
			}
			
			set 
			{ 
				// Stored in this object's view state, so the value survives postbacks only once
				// tracking has begun.
				ViewState["InitializeDateChooser"] = value; 
			}
		}


		/// <summary>
		/// Event that is raised when control looses focus 
		/// </summary>
		
		///  Name of JScript function or function body to be called when the OnBlur is raised.
        
		[LocalizedDescription("LD_WebDateChooserClientSideEvents_P_OnBlur")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oDropDown, oEvent")]
		public string OnBlur
		{
			
			get 
			{ 
				object result = ViewState["OnBlur"];
				if (result == null)
					return "";
				else
					return (string) result;
			}
			
			set 
			{ 
				ViewState["OnBlur"] = value; 
			}
		}

		
		/// <summary>
		/// Possible client-side (JScript) event that is raised when an invalid date is entered
		/// </summary>
		
		///  Name of JScript function or function body to be called when the InvalidDateEntered is raised
		
		[LocalizedDescription("LD_WebDateChooserClientSideEvents_P_InvalidDateEntered")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oDropDown,oInvalidEventArgs,oEvent")]
		public string InvalidDateEntered
		{
			
			get 
			{ 
				object result = ViewState["InvalidDateEntered"];
				if (result == null)
					return "";
				else
					return (string) result;
			}
			
			set 
			{ 
				ViewState["InvalidDateEntered"] = value; 
			}
		}
 


		/// <summary>
		/// Client-side event that is raised when the user clicks on a date in the calendar.
		/// </summary>
		
		///  Name of JScript function or function body to be called when the CalendarDateClicked is raised.
        
		[LocalizedDescription("LD_WebDateChooserClientSideEvents_P_CalendarDateClicked")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, dateClicked, oEvent")]
		public string CalendarDateClicked
		{
			
			// Reads straight from the calendar, so this value round-trips through the calendar's
			// state slot in SaveViewState, not the base slot.
			get { return CalendarEvents.DateClicked; }
			
			set { CalendarEvents.DateClicked = value; }
		}



		/// <summary>
		/// Client-side event that is raised when the user changes the month in the calendar.
		/// </summary>
		
		///  Name of JScript function or function body to be called when the CalendarMonthChanged is raised.
		
		[LocalizedDescription("LD_WebDateChooserClientSideEvents_P_CalendarMonthChanged")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, month, oEvent")]
		public string CalendarMonthChanged
		{
			
			get { return CalendarEvents.MonthChanged; }
			
			set { CalendarEvents.MonthChanged = value; }
		}


		/// <summary>
		/// Client-side event that is raised before the user changes the visible month in the calendar.
		/// </summary>
		
		///  Name of JScript function or function body to be called when the CalendarMonthChanging is raised.
        
		[LocalizedDescription("LD_WebDateChooserClientSideEvents_P_CalendarMonthChanging")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, month, oEvent")]
		public string CalendarMonthChanging
		{
			
			get { return CalendarEvents.MonthChanging; }
			
			set { CalendarEvents.MonthChanging = value; }
		}



		/// <summary>
		/// Client-side event that is raised when the user changes the selected date in the calendar.
		/// </summary>
		
		///  Name of JScript function or function body to be called when the CalendarValueChanged is raised.
        
		[LocalizedDescription("LD_WebDateChooserClientSideEvents_P_CalendarValueChanged")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, newValue, oEvent")]
		public string CalendarValueChanged
		{
			
			get { return CalendarEvents.ValueChanged; }
			
			set { CalendarEvents.ValueChanged = value; }
		}


		/// <summary>
		/// Client-side event that is raised before the user changes the selected date in the calendar.
		/// </summary>
		
		///  Name of JScript function or function body to be called when the CalendarValueChanging is raised, where newValue is the selected event
        
		[LocalizedDescription("LD_WebDateChooserClientSideEvents_P_CalendarValueChanging")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, newValue, oEvent")]
		public string CalendarValueChanging
		{
			
			get { return CalendarEvents.ValueChanging; }
			
			set { CalendarEvents.ValueChanging = value; }
		}



		/// <summary>
		/// Client-side event that is raised when the date is painted in the calendar.
		/// </summary>
		
		///  Name of JScript function or function body to be called when the CalendarRenderDay is raised.
        
		[LocalizedDescription("LD_WebDateChooserClientSideEvents_P_CalendarRenderDay")]
		[Editor(ClientSideEventEditor, typeof(UITypeEditor))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[ClientSideEventArguments("oCalendar, day, oEvent")]
		public string CalendarRenderDay
		{
			
			get { return CalendarEvents.RenderDay; }
			
			set { CalendarEvents.RenderDay = value; }
		}


		

		#endregion //Properties

		#region Methods



		#region Base Class Overrides



		#region Save/Load ViewState

		/// <summary>
		/// Par of the state management contract - primarily not for public consumption
		/// </summary>
		
		/// <param name="savedState"></param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void LoadViewState(object savedState)
		{
			// Anything other than an object array, including null, is ignored and leaves both this
			// and the calendar events at their defaults.
			if (savedState is object[])
			{
				object[] states = savedState as object[];

				if (states.Length > 0)
				{
					// Slot 0 always belongs to the base class and must be restored before the
					// calendar slot, mirroring the order in SaveViewState.
					base.LoadViewState(states[0]);

					// A one-element array restores only the base state and leaves calendar events
					// untouched.
					if (states.Length > 1)
					{
						((IStateManager)CalendarEvents).LoadViewState(states[1]);
					}
				}
			}
		}

		/// <summary>
		/// Par of the state management contract - primarily not for public consumption
		/// </summary>
        
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override object SaveViewState()
		{
			// The layout is fixed at two slots: index 0 is base state, index 1 is calendar event
			// state; LoadViewState depends on this order.
			object[] states = new object[2];
			states[0] = base.SaveViewState();

			// Null in slot 1 means the calendar had no event data; when loaded back, the calendar
			// receives that null.
			states[1] = (this.dateChooser != null && dateChooser.calendar != null && dateChooser.calendar.ClientSideEvents.HasData() ) ? ((IStateManager)CalendarEvents).SaveViewState() : null; 



			return states;
		}

		/// <summary>
		/// Par of the state management contract - primarily not for public consumption
		/// </summary>
        
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void TrackViewState()
		{
			base.TrackViewState();

			// Calendar events start tracking only if they already hold data, so handlers set later
			// on this request are not tracked from here.
			if (this.dateChooser != null && dateChooser.calendar != null && dateChooser.calendar.ClientSideEvents.HasData() )
			{
				((IStateManager)CalendarEvents).TrackViewState();
			}
		}

		#endregion //Save/Load ViewState

		#endregion //Base Class Overrides
	
		#endregion //Methods
	}
}
