<%@ Page Language="C#" Inherits="Tests.WebTab.TabPage" ClientTarget="ie5" %>
<script runat="server">
	// The tab page of tests/Tab, up-level; ?postback=1 sets AutoPostBack, ?cancel=1 a
	// BeforeSelectedTabChange handler that cancels, ?last=1 lets the strip scroll to the last tab.
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		var tabs = (Infragistics.WebUI.UltraWebTab.UltraWebTab)FindControl("form").FindControl("tabs");
		tabs.AutoPostBack = Request.QueryString["postback"] == "1";
		if (Request.QueryString["cancel"] == "1")
			tabs.ClientSideEvents.BeforeSelectedTabChange = "keepTab";
		tabs.ScrollButtons.AllowScrollToLastTab = Request.QueryString["last"] == "1";
	}
</script>
<html><head>
<script type="text/javascript">function keepTab(oWebTab, oTab, oEvent) { oEvent.cancel = true; }</script>
</head><body><form id="form" runat="server"></form></body></html>
