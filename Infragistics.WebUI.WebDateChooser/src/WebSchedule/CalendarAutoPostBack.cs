using System.Web.UI;
using System;
using System.ComponentModel;
using Infragistics.WebUI.Design;

namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// CalendarAutoPostBack exposes two properties VisibleMonthChanged and ValueChanged.  
	/// When these properties are set to true and VisibleMonthChanged or ValueChanged events occur the 
	/// page is posted to the server.
	/// </summary>
	/// 
	public class CalendarAutoPostBack
	{
		/// <summary>
		/// These keys share the owner's bag with its other settings, so they must not clash with
		/// the keys it uses.
		/// </summary>
		internal const String MonthChangedID = "MonthID";
		internal const String ValueChangedID = "ValueID";

		private WebCalendar owner;

		public CalendarAutoPostBack( WebCalendar owner )
		{
			// Every property reads the owner's bag, so a null owner is refused here rather than
			// failing on first access.
			if ( owner == null )
				throw new ArgumentException( "Null parameter in constructor of CalendarAutoPostBack is not allowed" );

			this.owner = owner;
		}

		#region ViewState

		private StateBag ViewState
		{
			get 
			{
				// Settings live in the owner's view state, not in this object, so they are saved
				// and restored with the owner.
				return owner.GetBag( );
			}
		}
		#endregion // ViewState

		#region Properties


		#region ValueChanged (bool)

		/// <summary>
		/// Gets/Sets a value that indicates whether the page should be posted back when the date value in the WebCalendar is changed.
		/// </summary>
		[ DefaultValue(false)]
		[ NotifyParentProperty( true ) ]
		[LocalizedDescription("LD_CalendarAutoPostBack_ValueChanged")]
		public bool ValueChanged
		{
			get 
			{
				object obj = this.ViewState[ ValueChangedID ];
				// An unset or non-bool entry reads as false, matching DefaultValue.
				if ((obj == null) || !(obj is bool))
					return false;

				return(bool)obj;
			}

			set 
			{ 
				this.ViewState[ ValueChangedID ] = value;
			}
		}
		#endregion // ValueChanged

		#region VisibleMonthChanged (bool)

		/// <summary>
		/// Gets/Sets a value that indicates whether the page should be posted back when the visible month in the WebCalendar is changed.
		/// </summary>
		[ DefaultValue(false)]
		[ NotifyParentProperty( true ) ]
		[LocalizedDescription("LD_CalendarAutoPostBack_VisibleMonthChanged")]
		public bool VisibleMonthChanged
		{
			get 
			{
				object obj = this.ViewState[ MonthChangedID ];
				if ((obj == null) || !(obj is bool))
					return false;

				return(bool)obj;
			}

			set 
			{ 
				this.ViewState[ MonthChangedID ] = value;
			}
		}
		#endregion // VisibleMonthChanged

		#endregion // Properties

		/// <summary>
		/// Returns a string that represents this object when displayed in a Properties window.
		/// </summary>
		/// <returns>a string that represents this object when displayed in a Properties window.</returns>
		public override string ToString()
		{
			// Builds a list of enabled options, e.g. both on gives "VisibleMonthChanged,
			// ValueChanged", neither gives an empty string.
			String autoPostbackValue = string.Empty;

			if (this.VisibleMonthChanged)
				autoPostbackValue = "VisibleMonthChanged";

			if (!this.ValueChanged)
				return autoPostbackValue;

			if (autoPostbackValue.Length > 0)
				autoPostbackValue += ", ";

			return autoPostbackValue + "ValueChanged";
		}

		/// <summary>
		/// Resets the object's properties.
		/// </summary>
		public void Reset( )
		{
			// Removing the keys rather than storing false restores the unset state, so the getters
			// fall back to their defaults.
			if ( ViewState[ MonthChangedID ] != null )
				ViewState.Remove( MonthChangedID );

			if ( ViewState[ ValueChangedID ] != null )
				ViewState.Remove( ValueChangedID );	
		}

		internal bool HasData( )
		{
			return ( this.VisibleMonthChanged || this.ValueChanged );
		}
	}
}
