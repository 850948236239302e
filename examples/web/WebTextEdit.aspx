<%@ Page Language="C#" %>
<script runat="server">
	// Shows what the three editors posted back.
	void Page_PreRender(object sender, EventArgs e)
	{
		if (IsPostBack)
			received.Text = "Text: \"" + Server.HtmlEncode(text.Text) + "\", password: \"" + Server.HtmlEncode(pass.Text)
				+ "\", read-only: \"" + Server.HtmlEncode(fixedText.Text) + "\"";
	}
</script>
<!DOCTYPE html>
<html>
<head><title>WebTextEdit</title></head>
<body>
<h1>WebTextEdit</h1>
<form runat="server">
<p><label for="text">Text:</label> <igtxt:WebTextEdit id="text" runat="server" ToolTip="Type any text" /></p>
<p><label for="pass">Password:</label> <igtxt:WebTextEdit id="pass" runat="server" PasswordMode="true" /></p>
<p><label for="fixedText">Read-only:</label> <igtxt:WebTextEdit id="fixedText" runat="server" ReadOnly="true" Text="Cannot be changed" Section508Compliant="true" /></p>
<p><asp:Button id="send" runat="server" Text="Post back" /></p>
<p id="received"><asp:Literal id="received" runat="server" /></p>
</form>
</body>
</html>
