/*
 * Event data for a change of a calendar's date: it holds the calendar, the old date and the new
 * one, and lets a handler replace the new date or set Cancel.
 */
#region Using directives

using System;

#endregion // Using directives

namespace Infragistics.WebUI.WebSchedule
{
	public class ValueChangedEventArgs : EventArgs
	{
		#region Private Variables

		private WebCalendar calendar;
		private DateTime oldValue;
		private DateTime value;
        /// <summary>
        /// Starts false for each new instance, since the constructor leaves it untouched.
        /// </summary>
        private bool cancel = false;

		#endregion // Private Variables

		#region Constructor

        /// <summary>
        /// The new value comes before the old one; VisibleMonthChangedEventArgs passes both through
        /// in that same order.
        /// </summary>
        internal ValueChangedEventArgs( WebCalendar calendar, DateTime value, DateTime oldValue )
		{
			this.calendar = calendar;
			this.oldValue = oldValue;
			this.value = value;
		}

		#endregion // Constructor

		#region Properties

		#region Public Properties

		public WebCalendar Calendar
		{
			get
			{
				return this.calendar;
			}
		}

        public DateTime OldValue
		{
			get
			{
				return this.oldValue;
			}
		}

        public DateTime Value
        {
            get
            {
                return this.value;
            }

            // Writable so a handler can substitute the date, while OldValue has no setter.
            set
            {
                this.value = value;
            }

        }

		#endregion // Public Properties


		#endregion // Properties
        #region Cancel
        /// <summary>
        /// Gets/Sets whether the current operation should be cancelled. This property is always false at the beginning of the event execution.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return cancel;
            }
            set
            {
                cancel = value;
            }
        }
        #endregion




	}
}
