using System.Linq;
using Tests.Helpers;
using Xunit;

namespace Tests.TabClient
{
	/// <summary>
	/// Renders the up-level tab page and runs it with the client scripts of ig_common in jsdom
	/// (tests/js/tabclient.js), clicking tabs or scroll buttons; each line the script prints is the page
	/// after a click.
	/// </summary>
	public class TabClientTests
	{
		// The first line (the page as rendered) is checked only up to the content shown: the script
		// changes nothing before a click.
		const string First = "selected=0 field=0 shown=_div0";

		[Fact]
		public void ClickShowsPaneOrFrameAndWritesIndex()
		{
			string[] lines = Run("Tabs.aspx", "2", "1", "0");
			Assert.StartsWith(First, lines[0]);
			Assert.Equal(new[]
			{
				"selected=2 field=2 shown=_div2 classes=DefT|DefT|SelT postbacks=",
				"selected=1 field=1 shown=_frame1:Two.htm classes=DefT|SelT|DefT postbacks=",
				"selected=0 field=0 shown=_div0 classes=SelT|DefT|DefT postbacks=",
			}, lines.Skip(1));
		}

		[Fact]
		public void CancellingBeforeSelectedTabChangeKeepsTab()
		{
			string[] lines = Run("Tabs.aspx?cancel=1", "2");
			Assert.StartsWith(First, lines[0]);
			Assert.Equal(new[] { lines[0] }, lines.Skip(1));
		}

		[Fact]
		public void AutoPostBackPostsBackToControl()
		{
			string[] lines = Run("Tabs.aspx?postback=1", "2");
			Assert.Equal(new[] { "selected=2 field=2 shown=_div2 classes=DefT|DefT|SelT postbacks=tabs:2" }, lines.Skip(1));
		}

		[Fact]
		public void ScrollButtonsMoveTheStrip()
		{
			// jsdom lays nothing out, so the right button moves only as AllowScrollToLastTab lets it:
			// until the last tab comes first, then no further.
			string[] lines = Run("Tabs.aspx?layout=Scrollable&last=1", "b1", "b1", "b1", "b0");
			Assert.Equal(new[] { "out=0", "out=0,1", "out=0,1", "out=0" }, lines.Skip(1).Select(l => l.Substring(l.LastIndexOf(' ') + 1)));
		}

		static string[] Run(string page, params string[] clicks)
		{
			using (var host = new PageHost("TabClient/site"))
				return NodeRunner.Run("tabclient.js", host.Get(page).Body, "tabs", clicks);
		}
	}
}
