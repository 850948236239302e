using Tests.Helpers;
using Xunit;

namespace Tests.ChartClient
{
	/// <summary>
	/// Renders the chart page of tests/Chart (behind the licence check) and runs it with the chart's client
	/// script in jsdom (tests/js/chartclient.js): hovering an area, clicking it, leaving it, scrolling.
	/// </summary>
	public class ChartClientTests
	{
		[Fact]
		public void HoverShowsTheTooltipAndClickPostsTheEventData()
		{
			string[] lines = Run("/Chart.aspx", "0_1_0");
			Assert.Equal(new[]
			{
				"tooltip visible 11.5 at 52px,42px",
				"postbacks chart:1&0&11.5&R1&Sales&0&click",
				"tooltip hidden 11.5 at 52px,42px",
			}, lines);
		}

		[Fact]
		public void TheScrollBarMovesTheScrollImageUnderTheView()
		{
			string[] lines = Run("/Chart.aspx?scroll=1&rows=30", "0_29_1", "120");
			Assert.Equal(new[]
			{
				"tooltip visible 59 at 52px,42px",
				"postbacks chart:29&1&59&R29&Costs&0&click",
				"tooltip hidden 59 at 52px,42px",
				"view 50px,5px,335px,290px",
				"image -50px,-5px",
				"image -170px,-5px",
			}, lines);
		}

		static string[] Run(string page, params string[] args)
		{
			using (var host = new PageHost("Chart/site"))
				return NodeRunner.Run("chartclient.js", host.Get(page).Body, "chart", args);
		}
	}
}
