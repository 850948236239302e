using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Web.UI;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.Util;
using Infragistics.UltraChart.Render;
using Infragistics.UltraChart.Render.ActiveImage;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.WebUI.UltraWebChart;
using Tests.Helpers;

namespace Tests.Chart
{
	/// <summary>Makes charts behind their licence check and the data they are bound to.</summary>
	static class ChartKit
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>The chart "id": its constructor is refused; then the statements after the check in CreateChart.</summary>
		public static UltraChart Create(string id)
		{
			UltraChart chart = Licensed.BehindCheck<UltraChart>(c =>
			{
				SetAccessor(c, "GetChartTypePreCore");
				Call(c, "CreateAppearanceObjects");
				var core = new ChartCore(c);
				Licensed.SetField(c, "chartCore", core);
				Licensed.SetField(c, "renderAI", new ActiveImageRender(c, core));
				SetAccessor(c, "GetChartTypePostCore");
				Licensed.SetField(c, "dvs", new UltraWebChartDVS());
				core.SetSize((int)Field(c, "WidthInPix"), (int)Field(c, "HeightInPix"));
				core.Environment["WEB_VERSION"] = "5.0";
				core.Environment["VERSION_TYPE"] = "RELEASE GAC_ABLE ";
				Licensed.SetField(c, "renderCS", new ChartRender(c));
				Licensed.SetField(c, "chartLayer", core.GetChartLayer());
				Licensed.SetField(c, "titleLayer", core.GetTitleLayer());
				Licensed.SetField(c, "borderLayer", core.GetBorderLayer());
				Licensed.SetField(c, "adornmentLayer", core.GetAdornmentLayer());
				Call(c, "UpdateComponentDesigner");
				((Matrix3D)Field(c, "stackXform")).unit();
				Licensed.SetField(c, "deploymentScenario", new WebDeploymentScenario(c));
				c.Axis.Y.Labels.Orientation = TextOrientation.Horizontal;
			});
			chart.ID = id;
			return chart;
		}

		/// <summary>Name (text) with Sales (double) and Costs (int) per row: row i = ("R" + i, 10 + i, 2 * i + 1).</summary>
		public static DataTable Table(int rows)
		{
			var table = new DataTable();
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Sales", typeof(double));
			table.Columns.Add("Costs", typeof(int));
			for (int i = 0; i < rows; i++)
				table.Rows.Add("R" + i, 10.5 + i, 2 * i + 1);
			return table;
		}

		public static object Field(object instance, string name)
		{
			return typeof(UltraChart).GetField(name, Any).GetValue(instance);
		}

		public static object Call(object instance, string name, params object[] args)
		{
			return typeof(UltraChart).GetMethod(name, Any).Invoke(instance, args);
		}

		static void SetAccessor(UltraChart c, string method)
		{
			Type type = typeof(UltraChart).GetField("getChartType", Any).FieldType;
			Licensed.SetField(c, "getChartType", Delegate.CreateDelegate(type, c, typeof(UltraChart).GetMethod(method, Any)));
		}
	}

	/// <summary>
	/// A form holding the chart "chart" bound to ChartKit.Table(rows) (default 3), with a ChartDataClicked handler.
	/// Query: scenario=ASPPage|Session|FileSystem, scroll=1 (EnableScrollBar), rows=N,
	/// format=F (Axis.X.Labels.ItemFormatString, set after Init on the first request only).
	/// After the form the page writes [click row col value rowLabel colLabel layer] per click and [format=...].
	/// </summary>
	public class ChartPage : Page
	{
		UltraChart chart;
		readonly StringBuilder report = new StringBuilder();

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			chart = ChartKit.Create("chart");
			string q = Request.QueryString["scenario"];
			if (q != null)
				chart.DeploymentScenario.Scenario = (ImageDeploymentScenario)Enum.Parse(typeof(ImageDeploymentScenario), q);
			chart.EnableScrollBar = Request.QueryString["scroll"] == "1";
			chart.DataSource = ChartKit.Table(int.Parse(Request.QueryString["rows"] ?? "3"));
			chart.DataBind();
			chart.ChartDataClicked += (sender, args) => report.Append("[click " + args.DataRow + " " + args.DataColumn + " " + args.DataValue + " " + args.RowLabel + " " + args.ColumnLabel + " " + args.LayerID + "]");
			FindControl("form").Controls.Add(chart);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!IsPostBack && Request.QueryString["format"] != null)
				chart.Axis.X.Labels.ItemFormatString = Request.QueryString["format"];
		}

		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(writer);
			writer.Write(report + "[format=" + chart.Axis.X.Labels.ItemFormatString + "]");
		}
	}
}
