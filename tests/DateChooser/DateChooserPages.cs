using System;
using System.Text;
using System.Web.UI;
using Infragistics.WebUI.WebDropDown;
using Infragistics.WebUI.WebSchedule;

namespace Tests.DateChooser
{
	/// <summary>
	/// A form holding the date chooser "dc". On the first request (after view-state tracking) it sets
	/// Value 15 Mar 2024, MinDate 1 Jan 2024, MaxDate 31 Dec 2024, NullDateLabel "none", Format Long,
	/// AllowNull false, AutoPostBack.ValueChanged, ClientSideEvents.ValueChanged "onChanged", a ToolTip
	/// and a CSS height of 10px. Query cancel=1 cancels ValueChanged. After the form the page writes
	/// [changed old-&gt;new] per ValueChanged, [month old-&gt;new] per VisibleMonthChanged and
	/// [value=... min=...].
	/// </summary>
	public class DateChooserPage : Page
	{
		WebDateChooser dc;
		readonly StringBuilder report = new StringBuilder();

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			dc = new WebDateChooser { ID = "dc" };
			dc.ValueChanged += (sender, args) =>
			{
				report.Append("[changed " + args.OldValue.ToString("yyyy-MM-dd") + "->" + args.Value.ToString("yyyy-MM-dd") + "]");
				args.Cancel = Request.QueryString["cancel"] == "1";
			};
			dc.Calendar.VisibleMonthChanged += (sender, args) =>
				report.Append("[month " + args.OldValue.ToString("yyyy-MM") + "->" + args.Value.ToString("yyyy-MM") + "]");
			FindControl("form").Controls.Add(dc);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (IsPostBack)
				return;
			dc.Value = new DateTime(2024, 3, 15);
			dc.MinDate = new DateTime(2024, 1, 1);
			dc.MaxDate = new DateTime(2024, 12, 31);
			dc.NullDateLabel = "none";
			dc.Format = DateFormat.Long;
			dc.AllowNull = false;
			dc.AutoPostBack.ValueChanged = true;
			dc.ClientSideEvents.ValueChanged = "onChanged";
			dc.ToolTip = "pick";
			dc.Style["height"] = "10px";
		}

		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(writer);
			writer.Write(report + "[value=" + (dc.Value is DateTime ? ((DateTime)dc.Value).ToString("yyyy-MM-dd") : "null")
				+ " min=" + dc.MinDate.ToString("yyyy-MM-dd") + "]");
		}
	}

	/// <summary>
	/// A form holding a WebDropDown "dd" (its constructor is internal). On the first request (after
	/// view-state tracking) it sets Text "first", Editable false, AutoCloseUp false, the drop button's
	/// image "my.gif" and ClientSideEvents.ValueChanged "onDd". After the form it writes [text=...].
	/// </summary>
	public class DropDownPage : Page
	{
		WebDropDown dd;

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			dd = (WebDropDown)Activator.CreateInstance(typeof(WebDropDown), true);
			dd.ID = "dd";
			FindControl("form").Controls.Add(dd);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (IsPostBack)
				return;
			dd.Text = "first";
			dd.Editable = false;
			dd.AutoCloseUp = false;
			dd.DropButton.ImageUrl1 = "/img/my.gif";
			dd.ClientSideEvents.ValueChanged = "onDd";
		}

		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(writer);
			writer.Write("[text=" + dd.Text + "]");
		}
	}
}
