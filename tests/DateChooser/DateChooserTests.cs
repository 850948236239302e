using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using Infragistics.WebUI.WebSchedule;
using Tests.Helpers;
using Xunit;

namespace Tests.DateChooser
{
	public class DateChooserTests
	{
		/// <summary>
		/// The hidden field holds URL-escaped XML whose attribute values are escaped again ("%2C"
		/// for a comma), so the state is escaped twice.
		/// </summary>
		static string State(string xml)
		{
			return Uri.EscapeDataString(xml);
		}

		[Fact]
		public void DropDownUpLevelWritesPropsEventsAndHiddenField()
		{
			using (var host = new PageHost("DateChooser/site"))
			{
				string body = host.Get("DropUp.aspx").Body;
				Assert.Contains("<script type=text/javascript src='/ig_common/20043/scripts/ig_webdropdown.js'></script>", body);
				Assert.Contains("src='/ig_common/20043/scripts/ig_csom.js'", body);
				// The client reads Props by position, so its order is fixed. The DateChooser
				// appends entries from index 11 on.
				Assert.Contains("igdrp_dd_Props=[\"dd\",false,false,false,false,0,0,false,true,\"/img/my.gif\",\"/ig_common/images/igsch_xpbluedn.gif\"];", body);
				Assert.Contains("igdrp_dd_Events = [[\"\",0],[\"\",0],[\"\",0],[\"\",0],[\"\",0],[\"\",0],[\"\",0],[\"onDd\",0],[\"\",0],[\"\",0]];", body);
				Assert.Contains("<input type=\"hidden\" id=\"dd_hidden\" name=\"dd_hidden\" value=\"\">", body);
				Assert.Contains("<input type=text id='dd_input' name='dd' value='first' readonly onselectstart=\"igdrp_cancelSelection(event,'dd')\"", body);
				Assert.Contains(" onmousedown=\"igdrp_onmousedown(event,'dd')\"", body);
				Assert.Contains("<div id='dd_container' style='z-index:10000;position:absolute;", body);
				Assert.Contains("var odd = new igdrp_combo(ig_csom.getElementById('dd'), igdrp_dd_Props);", body);
				Assert.Contains("igdrp_initialize();", body);
			}
		}

		[Fact]
		public void DropDownDownLevelIsPlainInputWhosePostedValueComesBack()
		{
			using (var host = new PageHost("DateChooser/site"))
			{
				var first = host.Get("DropDown.aspx");
				Assert.Contains("<input type=\"text\" id=\"dd\" name=\"dd\" value=\"first\">", first.Body);
				// Down-level output has no client script at all, so no igdrp_ name appears.
				Assert.DoesNotContain("igdrp_", first.Body);

				var second = host.PostBack(first, "DropDown.aspx", "", "", new Dictionary<string, string> { { "dd", "typed \"text\"" } });
				Assert.Contains("<input type=\"text\" id=\"dd\" name=\"dd\" value=\"typed &quot;text&quot;\">", second.Body);
				Assert.EndsWith("[text=typed \"text\"]", second.Body);
			}
		}

		[Fact]
		public void DropDownSettingsMadeAfterTrackingSurviveAPostBack()
		{
			using (var host = new PageHost("DateChooser/site"))
			{
				var up = host.PostBack(host.Get("DropUp.aspx"), "DropUp.aspx", "", "");
				Assert.Contains("igdrp_dd_Props=[\"dd\",false,false,false,false,0,0,false,true,\"/img/my.gif\",", up.Body);
				Assert.Contains("[\"onDd\",0]", up.Body);
				Assert.EndsWith("[text=first]", up.Body);
			}
		}

		[Fact]
		public void DateChooserUpLevelWritesScriptsPropsEventsFormatInfoAndMarkup()
		{
			using (var host = new PageHost("DateChooser/site"))
			{
				string body = host.Get("Up.aspx").Body;
				foreach (string script in new[] { "ig_csom.js", "ig_webdropdown.js", "ig_calendar.js", "ig_datemask.js" })
					Assert.Single(Regex.Matches(body, "<script[^>]* src=[\"']/ig_common/20043/scripts/" + script + "[\"']"));
				Assert.Contains("function igdc_initDateChooser(comboId)", body);
				Assert.Contains("igdrp_dc_Props=[\"dc\",true,false,true,false,0,0,false,true,\"/ig_common/images/igsch_xpblueup.gif\",\"/ig_common/images/igsch_xpbluedn.gif\"];", body);
				// Props[11] is the value. Month and day have no leading zeros: "3", "15".
				Assert.Contains("igdrp_dc_Props[11]=[\"2024\",\"3\",\"15\"];", body);
				Assert.Contains("igdrp_dc_Props[12]=[\"2024\",\"1\",\"1\"];", body);
				Assert.Contains("igdrp_dc_Props[13]=[\"2024\",\"12\",\"31\"];", body);
				Assert.Contains("igdrp_dc_Props[14]=\"none\";", body);
				Assert.Contains("igdrp_dc_Props[15]=\"1\";", body);
				Assert.Contains("igdrp_dc_Props[16]=\"false\";", body);
				// The newline after "[" is part of the expected output.
				Assert.Contains("igdrp_dc_Events = [\n[\"\",0],[\"\",0],[\"\",0],[\"\",0],[\"\",0],[\"\",0],[\"\",0],[\"onChanged\",1],[\"\",0],[\"\",0],[\"\",0]];", body);
				var info = System.Globalization.DateTimeFormatInfo.CurrentInfo;
				// Day names and the short date pattern come from the current culture, so the test
				// holds in any culture.
				Assert.Contains("igdrp_dc_DateFormatInfo = [[\"" + info.DayNames[0] + "\",", body);
				Assert.Contains(",\"" + info.ShortDatePattern + "\",", body);

				Assert.Contains("<input type=\"hidden\" id=\"dc_hidden\" name=\"dc_hidden\" value=\"\">", body);
				Assert.Contains("style='height:22px;'", body);
				// The value attribute is single-quoted, so apostrophes in the long date are
				// written as &#39;.
				Assert.Contains("<input type=text id='dc_input' name='dc_input' value='" + new DateTime(2024, 3, 15).ToString("D").Replace("'", "&#39;") + "'", body);
				Assert.Contains(" title=\"pick\"", body);
				Assert.Contains("<img id='dc_img'", body);
				Assert.Contains("<div id='dc_container' class='dcdrop'", body);
				Assert.Contains("igcal_initCalendar('dc_DrpPnl_Calendar',[\"dc$DrpPnl$Calendar\",[2024,3,15],[2024,3],", body);
				Assert.Contains("igdate='2024,3,15' igday='15'", body);
				Assert.Contains("var odc = igdc_initDateChooser('dc');", body);
				Assert.Contains("cal=igcal_getCalendarById('dc_DrpPnl_Calendar');", body);
			}
		}

		[Theory]
		[InlineData("Up.aspx", "2024-04-02")]
		[InlineData("Up.aspx?cancel=1", "2024-03-15")]
		public void PostedClientStateSetsValueAndRaisesValueChangedOnce(string page, string value)
		{
			using (var host = new PageHost("DateChooser/site"))
			{
				var first = host.Get(page);
				// Sets Value to 2024-04-02 and MinDate to null, which resets the minimum to
				// 1900-01-01.
				var state = new Dictionary<string, string> { { "dc_hidden", State("<dc Value=\"2024%2C4%2C2\" MinDate=\"null\"/>") } };
				string body = host.PostBack(first, page, "dc", "", state).Body;
				Assert.Single(Regex.Matches(body, Regex.Escape("[changed")));
				// ValueChanged fires once in both cases. With cancel=1 the value stays 2024-03-15.
				Assert.EndsWith("[changed 2024-03-15->2024-04-02][value=" + value + " min=1900-01-01]", body);
				// "2024-04-02" gives month 4 and day 2, printed without leading zeros.
				Assert.Contains("igdrp_dc_Props[11]=[\"2024\",\"" + int.Parse(value.Substring(5, 2)) + "\",\"" + int.Parse(value.Substring(8)) + "\"];", body);
			}
		}

		[Fact]
		public void PostedNullDateLabelIsWrittenAsScriptString()
		{
			using (var host = new PageHost("DateChooser/site"))
			{
				var state = new Dictionary<string, string> { { "dc_hidden", State("<dc NullDateLabel=\"say%20%22none%22\"/>") } };
				string body = host.PostBack(host.Get("Up.aspx"), "Up.aspx", "", "", state).Body;
				// "%20" and "%22" decode to a space and a quote. The quote is then escaped as \"
				// inside the script string.
				Assert.Contains("igdrp_dc_Props[14]=\"say \\\"none\\\"\";", body);
			}
		}

		[Fact]
		public void PostedMonthRaisesVisibleMonthChangedAndSettingsStay()
		{
			using (var host = new PageHost("DateChooser/site"))
			{
				var first = host.Get("Up.aspx");
				// Posting "2024,5" to the calendar moves the visible month from March to May. The
				// value and the 2024-01-01 minimum stay.
				string body = host.PostBack(first, "Up.aspx", "dc$DrpPnl$Calendar", "", new Dictionary<string, string> { { "dc$DrpPnl$Calendar", "2024,5" } }).Body;
				Assert.EndsWith("[month 2024-03->2024-05][value=2024-03-15 min=2024-01-01]", body);
				Assert.Contains("[2024,3,15],[2024,5],", body);
				Assert.Contains("igdrp_dc_Props[14]=\"none\";", body);
				Assert.Contains("[\"onChanged\",1]", body);
			}
		}

		[Fact]
		public void DropButtonStyleChangedAfterMarkupSurvivesAPostBack()
		{
			using (var host = new PageHost("DateChooser/site"))
			{
				string body = host.PostBack(host.Get("Button.aspx"), "Button.aspx", "", "").Body;
				Assert.Contains("<img id='dc_img'", body);
				Assert.Contains("class='btn'>", body);
			}
		}

		[Fact]
		public void CalendarMonthChangedOfAutoPostBackWithoutOwnerIsFalse()
		{
			// With no owning chooser there is no month change to report.
			Assert.False(new WebDateChooserAutoPostBack().CalendarMonthChanged);
		}

		[Fact]
		public void DateChooserDownLevelReadsTheTypedDate()
		{
			using (var host = new PageHost("DateChooser/site"))
			{
				var first = host.Get("Down.aspx");
				Assert.Contains("<input type=\"text\" id=\"dc\" name=\"dc\" value=\"" + new DateTime(2024, 3, 15).ToString("D") + "\">", first.Body);
				// The date is typed in the culture's short pattern but rendered in its long
				// pattern.
				string body = host.PostBack(first, "Down.aspx", "", "", new Dictionary<string, string> { { "dc", new DateTime(2024, 4, 2).ToString("d") } }).Body;
				Assert.EndsWith("[changed 2024-03-15->2024-04-02][value=2024-04-02 min=2024-01-01]", body);
			}
		}
	}
}
