/*
 * Builds the drop-down panel that shows the owning date chooser's calendar, under the fixed ID
 * "DrpPnl". Each time the children are built, it adds the custom calendar if one is set, otherwise
 * the built-in one; with no owner the panel stays empty.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Infragistics.WebUI;
using Infragistics.WebUI.WebSchedule;


namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// Drop-down panel that hosts the calendar of a WebDateChooser.
	/// </summary>
	public class DateChooserPanel : Infragistics.WebUI.WebDropDown.DropDownPanel
	{
		private WebDateChooser parent;
		public DateChooserPanel(WebDateChooser parent)
		{
			this.parent = parent;
			this.ID ="DrpPnl";
		}

		protected override void CreateChildControls()
		{
			// Clearing first leaves exactly one calendar as the panel's child after each build.
			Controls.Clear();

			if(this.parent != null)
			{
				if(this.parent.CustomCalendar != null)
				{
					this.Controls.Add(this.parent.CustomCalendar);		    
				}
				else
				{
					this.Controls.Add(this.parent.Calendar);
				}
			}
		}
	}
}
