using System.Collections.Generic;
using Tests.Helpers;
using Xunit;

namespace Tests.DataInput
{
	public class WebTextEditTests
	{
		[Fact]
		public void RendersInputsWithEncodedValueTitleAndStates()
		{
			using (var host = new PageHost("DataInput/site"))
			{
				string body = host.Get("Edit.aspx").Body;
				// Value and title are HTML-encoded: the quote becomes &quot; and < becomes &lt;.
				Assert.Contains("<input type=\"text\" value=\"a&quot;b&lt;c\" title=\"tip &amp; more\" id=\"plain\" name=\"plain\" tabindex=\"3\">", body);
				Assert.Contains("<input type=\"password\" id=\"secret\" name=\"secret\">", body);
				// Section 508: no ToolTip, so the title is the text.
				Assert.Contains("<input type=\"text\" value=\"fixed\" title=\"fixed\" id=\"fixedText\" name=\"fixedText\" readonly disabled>", body);
			}
		}

		[Fact]
		public void PostBackReadsTextAndKeepsSpinButtonsAndClientEvents()
		{
			using (var host = new PageHost("DataInput/site"))
			{
				PageResponse first = host.Get("Edit.aspx");
				var fields = new Dictionary<string, string> { { "plain", "typed \"x\" & y" }, { "secret", "pw" }, { "send", "Send" } };
				// The posted fields override the hidden inputs of the first response. "send" posts
				// as the clicked button.
				PageResponse second = host.PostBack(first, "Edit.aspx", "", "", fields);
				// The disabled input posts nothing and keeps its text; the event script loses only its trailing ", ".
				Assert.Contains("Received: typed &quot;x&quot; &amp; y|pw|fixed|5|Up|changed(oEdit, oldValue)<", second.Body);
				// Posted text is written back encoded, as on first render.
				Assert.Contains("value=\"typed &quot;x&quot; &amp; y\"", second.Body);
			}
		}
	}
}
