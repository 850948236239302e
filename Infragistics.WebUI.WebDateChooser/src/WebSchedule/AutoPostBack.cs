using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

using System.Web.UI;
using System.Web.UI.WebControls;


using Infragistics.WebUI.WebSchedule;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// Automatic Post Back class for <see cref="T:Infragistics.WebUI.WebSchedule.WebDateChooser"/>.
	/// </summary>
        
	public class WebDateChooserAutoPostBack : IStateManager
	{
        #region Private Variables
		private bool isTrackingViewState = false;
		
		private StateBag _viewState;

        WebDateChooser dateChooser = null;

		#endregion

		#region Constructor(s)
		/// <summary>
		/// Construct an instance of WebDateChooserAutoPostBack.
		/// </summary>
		
		public WebDateChooserAutoPostBack()
		{}
		
		/// <summary>
		/// Construct an instance of WebDateChooserAutoPostBack.
		/// </summary>

		public WebDateChooserAutoPostBack(WebDateChooser dateChooser)
		{
            this.dateChooser = dateChooser;
		}
		
		#endregion

		#region Properties

		/// <summary>
		/// Specifies whether a change in the selected date requires a post to the server.
		/// </summary>
		
		[DefaultValue(false)]	
		[LocalizedDescription("LD_WebDateChooserAutoPostBack_P_ValueChanged")]
		[NotifyParentProperty(true)]
		public bool ValueChanged
		{
			get 
			{
				// Absent means false, so an untouched property adds nothing to saved state.
				if (this.ViewState["ValueChanged"] == null)
					return false;
				else
					return (bool)this.ViewState["ValueChanged"];
			}
			set { this.ViewState["ValueChanged"] = value; }
		}
		
		/// <summary>
		/// Specifies whether a change in the visible month requires a post to the server.
		/// </summary>

		[DefaultValue(false)]	
		[LocalizedDescription("LD_WebDateChooserAutoPostBack_P_CalendarMonthChanged")]
		[NotifyParentProperty(true)]
		public bool CalendarMonthChanged
		{
			get 
			{
				// When unset, falls back to the calendar's own visible-month setting so both agree
				// without an explicit value; false without an owner.
				if (this.ViewState["CalendarMonthChanged"] == null)
                    return dateChooser != null && dateChooser.Calendar.AutoPostBack.VisibleMonthChanged; 
				else
					return (bool)this.ViewState["CalendarMonthChanged"];
			}
			// The assignment writes the calendar's flag and this view state together, keeping the
			// two in step; it requires a non-null owner.
			set { this.ViewState["CalendarMonthChanged"] = dateChooser.Calendar.AutoPostBack.VisibleMonthChanged = value; }
		}

		#endregion

		#region Methods

        #region State Management
		#region Flags
		
		/// <summary>
		/// Returns true if the control is tracking view-state changes.
		/// </summary>
		protected bool IsTrackingViewState
		{
			get { return this.isTrackingViewState; }
			set { this.isTrackingViewState = value; }
		}
		
		#endregion
        
		#region ViewState

		/// <summary>
		/// Holds the view state info.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected StateBag ViewState
		{
			get
			{
				if (_viewState == null)
				{
					// Created lazily; if tracking already began, the new bag must start tracking
					// at once or later changes would not be saved.
					_viewState = new StateBag(false);
					if (this.IsTrackingViewState)
					{
						((IStateManager)_viewState).TrackViewState();
					}
				}
				return _viewState;
			}
		}

		
		bool IStateManager.IsTrackingViewState { get { return IsTrackingViewState; } }

		void IStateManager.LoadViewState(object savedState)
		{
			if (savedState != null)
				((IStateManager)ViewState).LoadViewState(savedState);
		}

		object IStateManager.SaveViewState()
		{
			object stateObj = null;
			// Returns null when no property was ever touched, so nothing is stored for an
			// untouched instance.
			if (_viewState != null)
			{
				stateObj = ((IStateManager)ViewState).SaveViewState();
				
			}
			return stateObj;
		}

		void IStateManager.TrackViewState()
		{
			// A second call is a no-op, so the bag is never told to track twice.
			if (this.IsTrackingViewState)
				return;
			this.IsTrackingViewState = true;

			if (_viewState != null)
				((IStateManager)_viewState).TrackViewState();
		}
		#endregion
      #endregion
		#endregion
	}
}
