/*
 * Provides an abstract web-control base for calendars whose SelectedDate is hidden from the
 * property grid and designer serialization.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Infragistics.WebUI.WebSchedule
{
	public abstract class CalendarBase : WebControl, ICalendar 
	{
		#region Properties

		#region SelectedDate
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public virtual DateTime SelectedDate
		{
			set
			{
			}

			get
			{
				// Each read yields today's date at midnight and the setter stores nothing, so
				// derived classes override this to keep a selection.
				return DateTime.Today;
			}
		}
		#endregion SelectedDate
		
		#endregion Properties
	}
}
