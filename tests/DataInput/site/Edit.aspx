<%@ Page Language="C#" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI.WebDataInput.v4.3" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
			return;
		plain.Text = "a\"b<c";
		plain.SpinButtons.Delta = 5;
		plain.SpinButtons.UpperButtonTooltip = "Up";
		plain.ClientSideEvents.ValueChange = "changed(oEdit, oldValue), ";
	}

	void Page_PreRender(object sender, EventArgs e)
	{
		received.Text = Server.HtmlEncode(string.Join("|", new string[] { plain.Text, secret.Text, fixedText.Text,
			plain.SpinButtons.Delta.ToString(), plain.SpinButtons.UpperButtonTooltip, plain.ClientSideEvents.ValueChange }));
	}
</script>
<html><body><form runat="server">
<igtxt:WebTextEdit id="plain" runat="server" ToolTip="tip &amp; more" TabIndex="3" />
<igtxt:WebTextEdit id="secret" runat="server" PasswordMode="true" />
<igtxt:WebTextEdit id="fixedText" runat="server" Text="fixed" ReadOnly="true" Enabled="false" Section508Compliant="true" />
<asp:Button id="send" runat="server" Text="Send" />
<p>Received: <asp:Literal id="received" runat="server" /></p>
</form></body></html>
