using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.WebUI.UltraWebChart;
using Infragistics.WebUI.Util.Serialization;
using Tests.Helpers;
using Xunit;

namespace Tests.Chart
{
	public class ChartTests
	{
		static Bitmap Image(byte[] bytes)
		{
			return new Bitmap(new MemoryStream(bytes));
		}

		/// <summary>
		/// Returns the decoded src of the element with the given id, or "" when there is none.
		/// Decoding turns "&amp;amp;" back into "&amp;" so the URL can be requested as is.
		/// </summary>
		static string Src(string body, string id)
		{
			return System.Web.HttpUtility.HtmlDecode(Regex.Match(body, "id=\"" + id + "\" src=\"([^\"]*)\"").Groups[1].Value);
		}

		[Fact]
		public void ConstructingTheChartIsRefused()
		{
			// Direct construction throws. The other tests build charts through ChartKit.Create.
			Assert.Throws<LicenseException>(() => new UltraChart());
		}

		[Theory]
		[InlineData("Session", false)]
		[InlineData("Session", true)]
		[InlineData("FileSystem", false)]
		[InlineData("FileSystem", true)]
		public void RenderKeepsTheImagesWhereTheirUrlsPointAndTheMapCarriesTheData(string scenario, bool scroll)
		{
			using (var host = new PageHost("Chart/site"))
			{
				// The FileSystem scenario writes images into ChartImages, so the folder must exist
				// before the request.
				Directory.CreateDirectory(Path.Combine(host.SiteDir, "ChartImages"));
				var page = host.Get("/Chart.aspx?rows=30&scenario=" + scenario + (scroll ? "&scroll=1" : ""));
				Assert.Equal(200, page.Status);
				Assert.Contains("<script type=\"text/javascript\" src=\"/ig_common/20043/scripts/ig_webchart.js\"></script>", page.Body);
				Assert.Contains("<map id=\"RxActImg_chart\" name=\"RxActImg_chart\">", page.Body);
				// With rows=30 the last row has index 29. The map and the data arrays are keyed by
				// that index and the column.
				Assert.Contains("onclick=\"chart.Click(event,'0_29_1');\"", page.Body);
				Assert.Contains("TD[\"0_29_0\"] = \"39.5\";", page.Body);
				Assert.Contains("ED[\"0_29_1\"] = \"29&1&59&R29&Costs&0\";", page.Body);
				Assert.Contains("Initializechart();", page.Body);

				var images = new List<string> { Src(page.Body, "chart_BaseImage") };
				if (scroll)
				{
					images.Add(Src(page.Body, "chart_ScrollImage"));
					Assert.Contains("usemap=\"#RxActImg_chart\" alt=\"\" border=\"0\" style=\"position:absolute;left:0px;top:0px;\">", page.Body);
				}
				var sizes = new List<Size>();
				foreach (string url in images)
				{
					if (scenario == "Session")
					{
						Assert.StartsWith("ImagePipe.aspx?ChartID=chart_", url);
						sizes.Add(Image(host.Get("/" + url).BodyBytes).Size);
					}
					else
					{
						// The KxRx query is not part of the file name, so it is split off before
						// the file is read.
						Assert.Matches(@"^ChartImages/(Base_)?Chart_\d+\.jpg\?KxRx=0x0\d+$", url);
						sizes.Add(Image(File.ReadAllBytes(Path.Combine(host.SiteDir, url.Split('?')[0]))).Size);
					}
				}
				Assert.Equal(new Size(400, 300), sizes[0]);
				if (scroll)
					Assert.Equal(new Size(400 + 30 * 24 - 335, 300), sizes[1]);
			}
		}

		[Fact]
		public void ThePipeStreamsTheStoredImageAndTheErrorImageForAMissingKey()
		{
			using (var host = new PageHost("Chart/site"))
			{
				var page = host.Get("/Chart.aspx");
				string url = Src(page.Body, "chart_BaseImage");
				Assert.StartsWith("ImagePipe.aspx?ChartID=chart_Base&KxRx=", url);

				var image = host.Get("/" + url);
				Assert.Equal("image/png", image.Headers["Content-Type"].Split(';')[0]);
				Assert.Equal("no-cache", image.Headers["pragma"]);
				Assert.Equal(new Size(400, 300), Image(image.BodyBytes).Size);

				// An unknown key is not an error: it answers with a 100x100 PNG.
				var missing = host.Get("/ImagePipe.aspx?ChartID=chart_Base&KxRx=none");
				Assert.Equal("image/png", missing.Headers["Content-Type"].Split(';')[0]);
				Assert.Equal(new Size(100, 100), Image(missing.BodyBytes).Size);
			}
		}

		[Fact]
		public void AClickPostBackRaisesChartDataClickedWithItsValues()
		{
			using (var host = new PageHost("Chart/site"))
			{
				var page = host.Get("/Chart.aspx");
				// Fields are separated by '&'. The row label is sent URL-encoded, so "R%201"
				// arrives as "R 1".
				var clicked = host.PostBack(page, "/Chart.aspx", "chart", "1&0&11.5&R%201&Sales&0&click");
				Assert.Contains("[click 1 0 11.5 R 1 Sales 0]", clicked.Body);
			}
		}

		[Fact]
		public void APropertySetAfterInitSurvivesPostBacks()
		{
			using (var host = new PageHost("Chart/site"))
			{
				var page = host.Get("/Chart.aspx?format=Item");
				Assert.Contains("[format=Item]", page.Body);
				// An empty event target makes a plain postback. Two in a row show the setting
				// comes back from state each time, not only once.
				var back = host.PostBack(page, "/Chart.aspx", "", "");
				Assert.Contains("[format=Item]", back.Body);
				Assert.Contains("[format=Item]", host.PostBack(back, "/Chart.aspx", "", "").Body);
			}
		}

		[Fact]
		public void SaveToAStreamGivesAnImageOfTheChartsSize()
		{
			var chart = ChartKit.Create("chart");
			chart.Width = 200;
			chart.Height = 120;
			var stream = new MemoryStream();
			chart.SaveTo(stream, ImageFormat.Png);
			Assert.Equal(new Size(200, 120), Image(stream.ToArray()).Size);
		}

		[Fact]
		public void DataBindOfADataTableReachesTheDrawing()
		{
			var chart = ChartKit.Create("chart");
			chart.DataSource = ChartKit.Table(4);
			chart.DataBind();
			var stream = new MemoryStream();
			chart.SaveTo(stream, ImageFormat.Png);
			Bitmap image = Image(stream.ToArray());

			// Find the data point of row 2, column Costs (value 5) by hit-testing the drawing.
			for (int x = 0; x < image.Width; x++)
				for (int y = 0; y < image.Height; y++)
				{
					var info = ((IChartComponent)chart).GetChartInfoFromPoint(new Point(x, y));
					if (info.DataRow == 2 && info.DataColumn == 1)
					{
						Assert.Equal(5d, info.DataValue);
						Assert.Equal("R2", info.RowLabel);
						Assert.Equal("Costs", info.ColumnLabel);
						Assert.NotEqual(Color.White.ToArgb(), image.GetPixel(x + 1, y + 1).ToArgb());
						return;
					}
				}
			// Reached only when no pixel hit that data point.
			Assert.True(false, "no drawn data point for row 2, column 1");
		}

		[Fact]
		public void DataBindOfDataWithoutNumbersReportsInvalidData()
		{
			var chart = ChartKit.Create("chart");
			var reports = new List<string>();
			chart.invalidData += (sender, text) => reports.Add("invalidData " + text);
			chart.InvalidDataReceived += (sender, args) => reports.Add("InvalidDataReceived " + args.Text);
			chart.DataSource = ChartKit.Table(0);
			chart.DataBind();
			// Both the invalidData and InvalidDataReceived events fire once, in that order, with
			// the same text.
			Assert.Equal(2, reports.Count);
			Assert.Equal(reports[0].Replace("invalidData", "InvalidDataReceived"), reports[1]);
		}

		[Fact]
		public void PrintChartDrawsThePageIntoTheMarginsAndKeepsTheChartSize()
		{
			var chart = ChartKit.Create("chart");
			chart.DataSource = ChartKit.Table(3);
			chart.DataBind();
			// No printer here: PrintChart fails in Print; its page handler is followed on a bitmap.
			Assert.ThrowsAny<Exception>(() => chart.PrintChart());

			var page = new Bitmap(300, 200);
			using (Graphics g = Graphics.FromImage(page))
			{
				g.Clear(Color.Black);
				// The margins (20,10)-(280,190) lie inside the 300x200 page. HasMorePages starts
				// true so the handler must be seen to clear it.
				var args = new PrintPageEventArgs(g, new Rectangle(20, 10, 260, 180), new Rectangle(0, 0, 300, 200), new PageSettings());
				args.HasMorePages = true;
				ChartKit.Call(chart, "Chart_PrintPage", null, args);
				Assert.False(args.HasMorePages);
			}
			// Outside the margins the black stays; inside them the chart's white is drawn.
			Assert.Equal(Color.Black.ToArgb(), page.GetPixel(10, 5).ToArgb());
			Assert.Equal(Color.White.ToArgb(), page.GetPixel(25, 14).ToArgb());

			var stream = new MemoryStream();
			chart.SaveTo(stream, ImageFormat.Png);
			// Printing must leave the chart at its own 400x300 size.
			Assert.Equal(new Size(400, 300), Image(stream.ToArray()).Size);
		}

		[Fact]
		public void PresetsAndLayoutsAreSavedAndLoaded()
		{
			var chart = ChartKit.Create("chart");
			chart.ChartType = ChartType.PieChart;
			chart.BackColor = Color.Beige;
			chart.Axis.X.Labels.ItemFormatString = "#<ITEM_LABEL>";
			chart.Tooltips.Display = TooltipDisplay.MouseClick;

			var preset = new MemoryStream();
			chart.SavePreset(preset, "p", "d", PresetType.Appearance);
			var loaded = ChartKit.Create("other");
			// Set to Never first, so MouseClick after loading can only come from the preset.
			loaded.Tooltips.Display = TooltipDisplay.Never;
			// The preset was written to the end of the stream; rewind before reading.
			preset.Position = 0;
			loaded.LoadPreset(preset, true);
			Assert.Equal(ChartType.PieChart, loaded.ChartType);
			Assert.Equal(Color.Beige.ToArgb(), loaded.BackColor.ToArgb());
			Assert.Equal("#<ITEM_LABEL>", loaded.Axis.X.Labels.ItemFormatString);
			Assert.Equal(TooltipDisplay.MouseClick, loaded.Tooltips.Display);

			var layout = new StringWriter();
			chart.SaveLayout(chart.Tooltips, layout);
			var other = ChartKit.Create("other");
			other.LoadLayout(other.Tooltips, new XmlTextReader(new StringReader(layout.ToString())));
			Assert.Equal(TooltipDisplay.MouseClick, other.Tooltips.Display);
		}

		[Fact]
		public void AClientSideEventsSetWithOnlyTheHideCrosshairHandlerIsPersisted()
		{
			var chart = ChartKit.Create("chart");
			chart.ClientSideEvents.ClientOnHideCrosshair = "hidden";
			// That single handler is enough to make the whole ClientSideEvents property serialize.
			Assert.True(TypeDescriptor.GetProperties(chart)["ClientSideEvents"].ShouldSerializeValue(chart));
		}

		[Fact]
		public void ChartTypeRejectsAValueOutsideTheListAndReportsAChange()
		{
			var chart = ChartKit.Create("chart");
			int changes = 0;
			((IChartComponent)chart).Subscribe("+ChartTypeChanged", (sender, args) => changes++);
			chart.ChartType = ChartType.LineChart;
			// 27 is outside ChartType. The set throws, the value stays LineChart and no second
			// change is reported.
			Assert.Throws<Exception>(() => chart.ChartType = (ChartType)27);
			Assert.Equal(ChartType.LineChart, chart.ChartType);
			Assert.Equal(1, changes);
		}
	}
}
