using System.Collections.Generic;
using Tests.Helpers;
using Xunit;

namespace Tests.DateChooserClient
{
	/// <summary>
	/// Renders the up-level date chooser page and runs it with the client scripts of ig_common in jsdom
	/// (tests/js/datechooser.js): the drop button opens the calendar and a click on a day picks it; the
	/// hidden field it writes is then posted back.
	/// </summary>
	public class DateChooserClientTests
	{
		[Fact]
		public void PickingDayWritesDateIntoClientState()
		{
			using (var host = new PageHost("DateChooserClient/site"))
			{
				PageResponse page = host.Get("DateChooser.aspx");
				string[] lines = NodeRunner.Run("datechooser.js", page.Body, "dc", "20");
				Assert.Equal(new[]
				{
					"shown=true",
					"input=3/20/2024",
					"state=<ClientState Value=\"2024%2C3%2C20\"/>",
					"field=%3CClientState%20Value%3D%222024%252C3%252C20%22%2F%3E",
					"closed=true",
					"postbacks=dc:ValueChanged",
					"errors=",
				}, lines);

				var fields = new Dictionary<string, string> { { "dc_hidden", lines[3].Substring("field=".Length) } };
				Assert.Contains("igdrp_dc_Props[11]=[\"2024\",\"3\",\"20\"];", host.PostBack(page, "DateChooser.aspx", "", "", fields).Body);
			}
		}

		[Fact]
		public void DropButtonOpensCustomCalendarWithoutScriptError()
		{
			using (var host = new PageHost("DateChooserClient/site"))
			{
				string[] lines = NodeRunner.Run("datechooser.js", host.Get("DateChooser.aspx?custom=1").Body, "dc", "20");
				Assert.Equal("shown=true", lines[0]);
				Assert.Equal("errors=", lines[6]);
			}
		}
	}
}
