using System;

namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// VisibleMonthChangedEventArgs carries the new and the old visible month of the WebCalendar.
	/// </summary>
	public class VisibleMonthChangedEventArgs : ValueChangedEventArgs
	{
		/// <summary>
		/// Same data as a value change; Value and OldValue hold the new and old visible month.
		/// </summary>
		internal VisibleMonthChangedEventArgs( WebCalendar calendar, DateTime value, DateTime oldValue ) : base( calendar, value, oldValue )
		{
		}
	}
}
