using System;
using System.Reflection;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebTab;
using Tests.Helpers;

namespace Tests.WebTab
{
	/// <summary>
	/// A form holding the tab control "tabs" (made behind its licence check) with the tabs One
	/// (a template with the TextBox "box"), a separator, Two (TargetUrl Two.htm) and Three.
	/// Query: layout=Scrollable|MultiRow, preset=(StylePreset, set before the tabs exist),
	/// uplevel=1 (BrowserTarget UpLevel), index=N (SelectedTabIndex), tab=Text (SelectedTabObject),
	/// added=1 (a tab Four added after view-state tracking on the first request only).
	/// After the control the page writes [click=Text prev=Text][box=...][selected=Text].
	/// </summary>
	public class TabPage : Page
	{
		UltraWebTab tabs;
		readonly StringBuilder report = new StringBuilder();

		sealed class BoxTemplate : ITemplate
		{
			public void InstantiateIn(Control container)
			{
				container.Controls.Add(new TextBox { ID = "box" });
			}
		}

		/// <summary>
		/// The control is added before the page's Init event, as a control in markup would be.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			tabs = Licensed.BehindCheck<UltraWebTab>(t =>
				Licensed.SetField(t, "rp", Activator.CreateInstance(typeof(UltraWebTab).Assembly.GetType("Infragistics.WebUI.UltraWebTab.RenderProps"),
					BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { t }, null)));
			tabs.ID = "tabs";
			string q = Request.QueryString["preset"];
			if (q != null)
				tabs.StylePreset = (StylePreset)Enum.Parse(typeof(StylePreset), q);
			if ((q = Request.QueryString["layout"]) != null)
				tabs.DisplayMode = (DisplayMode)Enum.Parse(typeof(DisplayMode), q);
			if (Request.QueryString["uplevel"] == "1")
				tabs.BrowserTarget = BrowserTarget.UpLevel;

			var one = new Infragistics.WebUI.UltraWebTab.Tab("One") { ContentTemplate = new BoxTemplate() };
			var two = new Infragistics.WebUI.UltraWebTab.Tab("Two");
			two.ContentPane.TargetUrl = "Two.htm";
			var three = new Infragistics.WebUI.UltraWebTab.Tab("Three") { NextRow = true };
			three.ContentPane.Controls.Add(new LiteralControl("third pane"));
			tabs.Tabs.Add(one);
			tabs.Tabs.Add(new TabSeparator());
			tabs.Tabs.Add(two);
			tabs.Tabs.Add(three);
			tabs.TabClick += (sender, args) => report.Append("[click=" + args.Tab.Text + " prev=" + (args.PreviousSelectedTab == null ? "" : args.PreviousSelectedTab.Text) + "]");
			FindControl("form").Controls.Add(tabs);
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Request.QueryString["added"] == "1" && !IsPostBack)
			{
				var four = new Infragistics.WebUI.UltraWebTab.Tab("Four");
				four.Style.CustomRules = "letter-spacing:2px";
				tabs.Tabs.Add(four);
			}
			string q = Request.QueryString["index"];
			if (q != null)
				tabs.SelectedTabIndex = int.Parse(q);
			if ((q = Request.QueryString["tab"]) != null)
				foreach (TabItem item in tabs.Tabs)
					if (item.Text == q)
						tabs.SelectedTabObject = (Infragistics.WebUI.UltraWebTab.Tab)item;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			var box = (TextBox)tabs.FindControl("box");
			report.Append("[box=" + (box == null ? "none" : box.Text) + "]");
			report.Append("[selected=" + (tabs.SelectedTabObject == null ? "" : tabs.SelectedTabObject.Text) + "]");
			FindControl("form").Controls.Add(new LiteralControl(report.ToString()));
		}
	}
}
