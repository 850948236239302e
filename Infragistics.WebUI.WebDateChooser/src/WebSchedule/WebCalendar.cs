using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.Shared.Util;
using Infragistics.WebUI.WebDropDown;
using Infragistics.WebUI.WebSchedule.Util;

namespace Infragistics.WebUI.WebSchedule
{
	/// <summary>
	/// The month calendar of a WebDateChooser: it renders one month as a grid inside the
	/// drop-down panel, and the client script (ig_calendar.js) turns it into the calendar object.
	/// </summary>
	/// <remarks>
	/// <para>Markup (id = htmlID, the ClientID): a table id=htmlID whose first row holds the cells
	/// id=htmlID_prev (previous month), id=htmlID_title (month name and year) and id=htmlID_next
	/// (next month); the second row the abbreviated day names; then six week rows of seven day
	/// cells, each with the attribute igdate="year,month,day" (month 1-based) and the class
	/// igcal_day, plus igcal_other for days of the neighbouring months and igcal_selected for the
	/// selected date; the days of the visible month also carry igday="day". After the table comes the hidden field id=htmlID_hidden, name=UniqueID,
	/// value "year,month" of the visible month, and the init script
	/// <c>igcal_initCalendar(htmlID, props)</c>.</para>
	/// <para>props: [0] UniqueID (postback target), [1] selected date [y,m,d], [2] visible month
	/// [y,m], [3] first day of the week (0 = Sunday), [4] the 12 month names, [5] the handler
	/// names of ClientSideEvents in the order InitializeCalendar, DateClicked, MonthChanged,
	/// MonthChanging, ValueChanged, ValueChanging, RenderDay, [6] the postback flags
	/// [VisibleMonthChanged, ValueChanged] as 0/1.</para>
	/// <para>The client keeps the hidden field at the visible month and, when the month changes
	/// with flag [6][0] set, posts back with __doPostBack(UniqueID, ''). On the server a posted
	/// month other than VisibleMonth raises VisibleMonthChanged. <c>igcal_getCalendarById(htmlID)</c>
	/// returns the client object, which the date chooser uses: element, setSelectedDate(date),
	/// MinDate, MaxDate and the onValueChanged(calendar, date) callback it assigns.</para>
	/// </remarks>
	[ToolboxItem(false)]
	public class WebCalendar : CalendarBase, IPostBackDataHandler
	{
		#region Members

		internal const string DefImageDirectory = "/ig_common/images/";

		private CalendarAutoPostBack		autoPostBack;
		private CalendarClientSideEvents	clientSideEvents;
		private DateTime					oldVisibleMonth;

		#endregion

		#region Constructor

		public WebCalendar()
		{
			this.autoPostBack = new CalendarAutoPostBack(this);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The id of the calendar's table and the name the client looks it up by.
		/// </summary>
		[Browsable(false)]
		public string htmlID
		{
			get { return this.ClientID; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public override DateTime SelectedDate
		{
			get
			{
				object o = ViewState["SelectedDate"];
				return o == null ? base.SelectedDate : (DateTime)o;
			}
			set { ViewState["SelectedDate"] = value.Date; }
		}

		/// <summary>
		/// The first day of the month shown; by default the month of SelectedDate.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public DateTime VisibleMonth
		{
			get
			{
				object o = ViewState["VisibleMonth"];
				DateTime d = o == null ? this.SelectedDate : (DateTime)o;
				return new DateTime(d.Year, d.Month, 1);
			}
			set { ViewState["VisibleMonth"] = new DateTime(value.Year, value.Month, 1); }
		}

		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public CalendarAutoPostBack AutoPostBack
		{
			get { return this.autoPostBack; }
		}

		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public CalendarClientSideEvents ClientSideEvents
		{
			get
			{
				if (this.clientSideEvents == null)
					this.clientSideEvents = new CalendarClientSideEvents(this.IsTrackingViewState);
				return this.clientSideEvents;
			}
		}

		/// <summary>
		/// The bag the AutoPostBack settings live in.
		/// </summary>
		internal StateBag GetBag()
		{
			return this.ViewState;
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised on a postback whose visible month differs from the one rendered; Cancel keeps
		/// the old month.
		/// </summary>
		public event VisibleMonthChangedHandler VisibleMonthChanged;

		protected virtual void OnVisibleMonthChanged(VisibleMonthChangedEventArgs e)
		{
			if (this.VisibleMonthChanged != null)
				this.VisibleMonthChanged(this, e);
		}

		#endregion

		#region ImagePath

		/// <summary>
		/// A bare image name gets the image directory in front of it; a path is resolved as it
		/// is. Null and "" stay as they are.
		/// </summary>
		public static string ImagePath(string img, WebDateChooser dateChooser)
		{
			if (img == null || img.Length == 0)
				return img;
			if (img.IndexOf('/') >= 0 || img.IndexOf(':') >= 0)
				return ClientScript.ResolveUrl(img, dateChooser);
			return ClientScript.ResolveImageDirectory(DefImageDirectory, dateChooser) + img;
		}

		#endregion

		#region IPostBackDataHandler

		/// <summary>
		/// Reads the visible month ("year,month") from the hidden field named UniqueID.
		/// </summary>
		public bool LoadPostData(string postDataKey, NameValueCollection values)
		{
			string posted = values[this.UniqueID];
			if (posted == null)
				return false;
			string[] parts = posted.Split(',');
			int year, month;
			if (parts.Length < 2 || !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out year)
				|| !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out month)
				|| year < 1 || year > 9999 || month < 1 || month > 12)
				return false;

			DateTime postedMonth = new DateTime(year, month, 1);
			if (postedMonth == this.VisibleMonth)
				return false;
			this.oldVisibleMonth = this.VisibleMonth;
			this.VisibleMonth = postedMonth;
			return true;
		}

		public void RaisePostDataChangedEvent()
		{
			VisibleMonthChangedEventArgs e = new VisibleMonthChangedEventArgs(this, this.VisibleMonth, this.oldVisibleMonth);
			this.OnVisibleMonthChanged(e);
			this.VisibleMonth = e.Cancel ? this.oldVisibleMonth : e.Value;
		}

		#endregion

		#region State

		protected override void LoadViewState(object savedState)
		{
			object[] state = savedState as object[];
			if (state == null)
			{
				base.LoadViewState(savedState);
				return;
			}
			base.LoadViewState(state[0]);
			if (state[1] != null)
				((IStateManager)this.ClientSideEvents).LoadViewState(state[1]);
		}

		protected override object SaveViewState()
		{
			object baseState = base.SaveViewState();
			object eventState = this.clientSideEvents == null ? null : ((IStateManager)this.clientSideEvents).SaveViewState();
			if (baseState == null && eventState == null)
				return null;
			return new object[] { baseState, eventState };
		}

		protected override void TrackViewState()
		{
			base.TrackViewState();
			if (this.clientSideEvents != null)
				((IStateManager)this.clientSideEvents).TrackViewState();
		}

		#endregion

		#region Render

		protected override void Render(HtmlTextWriter output)
		{
			DateTimeFormatInfo info = DateTimeFormatInfo.CurrentInfo;
			DateTime month = this.VisibleMonth;
			DateTime selected = this.SelectedDate.Date;
			int firstDay = (int)info.FirstDayOfWeek;
			string id = this.htmlID;

			StringBuilder sb = new StringBuilder(4096);
			sb.Append("<table id='" + id + "' cellspacing='0' cellpadding='2' border='0'");
			if (this.CssClass.Length > 0)
				sb.Append(" class='" + this.CssClass + "'");
			sb.Append(" style='background-color:white;'>\n");

			sb.Append("<tr><td id='" + id + "_prev' align='center' style='cursor:pointer;'>&lt;</td>");
			sb.Append("<td id='" + id + "_title' colspan='5' align='center'>" + HttpUtility.HtmlEncode(info.MonthNames[month.Month - 1] + " " + month.Year) + "</td>");
			sb.Append("<td id='" + id + "_next' align='center' style='cursor:pointer;'>&gt;</td></tr>\n<tr>");
			for (int i = 0; i < 7; i++)
				sb.Append("<td align='center'>" + HttpUtility.HtmlEncode(info.AbbreviatedDayNames[(firstDay + i) % 7]) + "</td>");
			sb.Append("</tr>\n");

			// The grid starts on the first day of the week on or before the 1st of the month.
			int lead = ((int)month.DayOfWeek - firstDay + 7) % 7;
			DateTime day = month.AddDays(-lead);
			for (int week = 0; week < 6; week++)
			{
				sb.Append("<tr>");
				for (int i = 0; i < 7; i++, day = day.AddDays(1))
				{
					string cls = "igcal_day";
					if (day.Month != month.Month)
						cls += " igcal_other";
					if (day == selected)
						cls += " igcal_selected";
					sb.Append("<td align='center' class='" + cls + "' igdate='" + string.Join(",", DateUtil.ConvertDateToStringArray(day)) + "'"
						+ (day.Month == month.Month ? " igday='" + day.Day + "'" : "") + " style='cursor:pointer;'>" + day.Day + "</td>");
				}
				sb.Append("</tr>\n");
			}
			sb.Append("</table>\n");

			sb.Append("<input type=\"hidden\" id=\"" + id + "_hidden\" name=\"" + this.UniqueID + "\" value=\"" + month.Year + "," + month.Month + "\">\n");

			CalendarClientSideEvents e = this.ClientSideEvents;
			sb.Append("<script type='text/javascript'><!--\n");
			sb.Append("igcal_initCalendar('" + id + "',[" + RenderDHTMLCombo.JsString(this.UniqueID) + ",");
			sb.Append(JsArray(DateUtil.ConvertDateToStringArray(selected), false) + ",");
			sb.Append("[" + month.Year + "," + month.Month + "]," + firstDay + ",");
			string[] monthNames = new string[12];
			Array.Copy(info.MonthNames, monthNames, 12);
			sb.Append(JsArray(monthNames, true) + ",");
			sb.Append(JsArray(new string[] { e.InitializeCalendar, e.DateClicked, e.MonthChanged, e.MonthChanging, e.ValueChanged, e.ValueChanging, e.RenderDay }, true) + ",");
			sb.Append("[" + (this.AutoPostBack.VisibleMonthChanged ? 1 : 0) + "," + (this.AutoPostBack.ValueChanged ? 1 : 0) + "]]);\n");
			sb.Append("//--></script>\n");

			output.Write(sb.ToString());
		}

		/// <summary>
		/// A script array of strings (quoted) or of numbers (not quoted).
		/// </summary>
		private static string JsArray(string[] items, bool quote)
		{
			StringBuilder sb = new StringBuilder("[");
			for (int i = 0; i < items.Length; i++)
			{
				if (i > 0)
					sb.Append(",");
				sb.Append(quote ? RenderDHTMLCombo.JsString(items[i]) : items[i]);
			}
			return sb.Append("]").ToString();
		}

		#endregion
	}
}
