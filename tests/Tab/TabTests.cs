using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Infragistics.WebUI.UltraWebTab;
using Tests.Helpers;
using Xunit;

namespace Tests.WebTab
{
	/// <summary>
	/// The tab control in pages hosted in-process (site/Tabs.aspx: a current browser, down-level;
	/// site/Up.aspx: ClientTarget ie5, up-level); see TabPage for the tabs and what the page reports.
	/// </summary>
	public class TabTests
	{
		static Dictionary<string, string> Fields(params string[] pairs)
		{
			var fields = new Dictionary<string, string>();
			for (int i = 0; i < pairs.Length; i += 2)
				fields[pairs[i]] = pairs[i + 1];
			return fields;
		}

		/// <summary>Every table, tr, td and div is closed in the order opened.</summary>
		static void AssertWellFormed(string body)
		{
			var open = new Stack<string>();
			foreach (Match tag in Regex.Matches(body, @"<(/?)(table|tr|td|div)\b", RegexOptions.IgnoreCase))
			{
				string name = tag.Groups[2].Value.ToLowerInvariant();
				if (tag.Groups[1].Value.Length == 0)
					open.Push(name);
				else
					Assert.Equal(name, open.Count > 0 ? open.Pop() : "(nothing open)");
			}
			Assert.Empty(open);
		}

		[Fact]
		public void ConstructingTheControlIsRefused()
		{
			Assert.Throws<LicenseException>(() => new UltraWebTab());
		}

		[Fact]
		public void DownLevelRendersTabTableSelectedPaneAndHiddenField()
		{
			using (var host = new PageHost("Tab/site"))
			{
				string body = host.Get("/Tabs.aspx").Body;
				Assert.Contains("id=\"igtabtabs\"", body);
				Assert.Matches("<td nowrap id=\"tabstd2\" align=\"center\" onclick=\"javascript:document.forms\\['form'\\]\\.tabs\\.value='2';__doPostBack\\('tabs','2'\\);\"[^>]*>Three</td>", body);
				Assert.Matches("<div id=\"tabs_div0\" width=\"100%\" style=\"height:100%;\"><input type=\"text\" name=\"tabs\\$[^\"]*\\$box\"", body);
				Assert.Contains("<input type=\"hidden\" name=\"tabs\" id=\"tabs\" value=\"0\"/>", body);
				Assert.DoesNotContain("igtab_init", body);
				AssertWellFormed(body);
			}
		}

		[Theory]
		[InlineData("/Up.aspx")]
		[InlineData("/Tabs.aspx?uplevel=1")]
		public void UpLevelRendersStyleBlockScriptsAndInit(string page)
		{
			using (var host = new PageHost("Tab/site"))
			{
				string body = host.Get(page).Body;
				Assert.Contains("<style type=text/css>", body);
				Assert.Contains(".tabsSelT{", body);
				Assert.Contains("<script src=\"/ig_common/20043/scripts/ig_webtab.js\" type=\"text/javascript\"></script>", body);
				Assert.Contains("<script src=\"/ig_common/20043/scripts/ig_csom.js\" type=\"text/javascript\"></script>", body);
				Assert.Contains("try{igtab_init(\"tabs\", 0, ", body);
				Assert.Contains("class=\"tabsSelT\">One</td>", body);
				AssertWellFormed(body);
			}
		}

		[Fact]
		public void TabClickRaisesEventOnceAndSelectionSurvivesPostBack()
		{
			using (var host = new PageHost("Tab/site"))
			{
				var first = host.Get("/Tabs.aspx");
				var clicked = host.PostBack(first, "/Tabs.aspx", "tabs", "2", Fields("tabs", "2"));
				Assert.Single(Regex.Matches(clicked.Body, @"\[click="));
				Assert.Contains("[click=Three prev=One]", clicked.Body);

				var again = host.PostBack(clicked, "/Tabs.aspx", "", "");
				Assert.DoesNotContain("[click=", again.Body);
				Assert.Contains("[selected=Three]", again.Body);
				Assert.Equal("2", again.HiddenFields()["tabs"]);

				var silent = host.PostBack(again, "/Tabs.aspx", "", "", Fields("tabs", "10001"));
				Assert.DoesNotContain("[click=", silent.Body);
				Assert.Contains("[selected=Two]", silent.Body);
			}
		}

		[Fact]
		public void PostedClientStateSetsSelectedTabOnly()
		{
			using (var host = new PageHost("Tab/site"))
			{
				// The client state is XML, URL-encoded into the control's field.
				string state = Uri.EscapeDataString("<UltraWebTab SelectedTab=\"2\" BrowserTarget=\"UpLevel\"/>");
				var posted = host.PostBack(host.Get("/Tabs.aspx"), "/Tabs.aspx", "", "", Fields("tabs", state));
				Assert.Contains("[click=Three prev=One]", posted.Body);
				Assert.DoesNotContain("igtab_init", posted.Body);
			}
		}

		[Fact]
		public void ContentPanesTakePostedValueAndRenderTargetUrlFrame()
		{
			using (var host = new PageHost("Tab/site"))
			{
				var first = host.Get("/Tabs.aspx");
				Assert.Contains("<iframe id=\"tabs_frame1\" src=\"Two.htm\"", first.Body);
				string box = Regex.Match(first.Body, "name=\"(tabs\\$[^\"]*\\$box)\"").Groups[1].Value;

				var posted = host.PostBack(first, "/Tabs.aspx", "", "", Fields(box, "hello"));
				Assert.Contains("[box=hello]", posted.Body);
				Assert.Contains("value=\"hello\" name=\"" + box + "\"", posted.Body);
			}
		}

		[Theory]
		[InlineData("/Up.aspx?layout=Scrollable", "class=\"tabsBut0\" id=\"tabs_b0\"")]
		[InlineData("/Up.aspx?layout=MultiRow", "<tr><td id=\"tabs_r1\"><table")]
		[InlineData("/Up.aspx?preset=Msn", "background-image:url(/ig_common/images/ig_tab_msn2.gif);}")]
		public void LayoutsAndRunTimePresetRenderWithTheirClasses(string page, string marker)
		{
			using (var host = new PageHost("Tab/site"))
			{
				var response = host.Get(page);
				Assert.Equal(200, response.Status);
				Assert.Contains(marker, response.Body);
				Assert.Contains("class=\"tabsSelT\"", response.Body);
				AssertWellFormed(response.Body);
			}
		}

		[Fact]
		public void SeparatorDoesNotShiftSelectedTab()
		{
			using (var host = new PageHost("Tab/site"))
			{
				// collection index 2 (after One and the separator) is Two
				Assert.Contains("[selected=Two]", host.Get("/Tabs.aspx?index=2").Body);
				Assert.Contains("[selected=Three]", host.Get("/Tabs.aspx?tab=Three").Body);
			}
		}

		[Fact]
		public void TabAddedAfterTrackingIsRebuiltWithItsStyleOnPostBack()
		{
			using (var host = new PageHost("Tab/site"))
			{
				var first = host.Get("/Tabs.aspx?added=1");
				var clicked = host.PostBack(first, "/Tabs.aspx?added=1", "tabs", "3", Fields("tabs", "3"));
				Assert.Contains("[click=Four prev=One]", clicked.Body);
				Assert.Matches("<td nowrap id=\"tabstd3\"[^>]*letter-spacing:2px;\">Four</td>", clicked.Body);
				Assert.Contains("name=\"tabs$", clicked.Body);
			}
		}

		[Fact]
		public void TagOfAnyTypeConvertsToText()
		{
			TypeConverter converter = TypeDescriptor.GetProperties(typeof(TabItem))["Tag"].Converter;
			Assert.Equal("42", converter.ConvertToString(42));
		}

		[Fact]
		public void ScrollButtonStretchAloneIsSerialized()
		{
			UltraWebTab tab = Tests.TabPresets.TabPresetTests.NewTab();
			tab.ScrollButtons.LeftButton.Stretch = true;
			Assert.True(TypeDescriptor.GetProperties(tab)["ScrollButtons"].ShouldSerializeValue(tab));
		}
	}
}
