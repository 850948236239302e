<%@ Page Language="C#" %>
<%@ Import Namespace="System.Reflection" %>
<%@ Import Namespace="Infragistics.WebUI.UltraWebTab" %>
<script runat="server">
	// A tab control made behind its licence check with two tabs and the run-time StylePreset ?preset=.
	void Page_Init(object sender, EventArgs e)
	{
		UltraWebTab tabs = Tests.Helpers.Licensed.BehindCheck<UltraWebTab>(t =>
		{
			Type renderProps = typeof(UltraWebTab).Assembly.GetType("Infragistics.WebUI.UltraWebTab.RenderProps");
			Tests.Helpers.Licensed.SetField(t, "rp", Activator.CreateInstance(renderProps,
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { t }, null));
		});
		tabs.ID = "tabs";
		tabs.Tabs.Add(new Tab("One"));
		tabs.Tabs.Add(new Tab("Two"));
		tabs.StylePreset = (StylePreset)Enum.Parse(typeof(StylePreset), Request.QueryString["preset"]);
		form.Controls.Add(tabs);
	}
</script>
<html><body><form id="form" runat="server"></form></body></html>
