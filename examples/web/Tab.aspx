<%@ Page Language="C#" %>
<script runat="server">
	void Tabs_TabClick(object sender, Infragistics.WebUI.UltraWebTab.WebTabEvent e)
	{
		Clicked.Text = "Clicked: " + e.Tab.Text;
	}
</script>
<html>
<head><title>UltraWebTab</title></head>
<body>
	<form runat="server">
		<igtab:UltraWebTab id="Tabs" runat="server" Width="500px" Height="200px" AutoPostBack="true" OnTabClick="Tabs_TabClick">
			<Tabs>
				<igtab:Tab Text="First">
					<ContentTemplate>The first tab's pane.</ContentTemplate>
				</igtab:Tab>
				<igtab:Tab Text="Second">
					<ContentTemplate>The second tab's pane.</ContentTemplate>
				</igtab:Tab>
				<igtab:TabSeparator />
				<igtab:Tab Text="Page" TargetUrl="Default.aspx" />
			</Tabs>
		</igtab:UltraWebTab>
		<p><asp:Label id="Clicked" runat="server" /></p>
	</form>
</body>
</html>
