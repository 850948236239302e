<%@ Page Language="C#" ClientTarget="ie5" %>
<%@ Register TagPrefix="igsch" Namespace="Infragistics.WebUI.WebSchedule" Assembly="Infragistics.WebUI.WebDateChooser.v4.3" %>
<script runat="server">
	// The drop button's style is set in the markup (its images keep their defaults); its class is set
	// on the first request only, after view-state tracking.
	void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
			dc.DropButton.Style.CssClass = "btn";
	}
</script>
<html><body><form id="form" runat="server">
<igsch:WebDateChooser id="dc" runat="server" DropButton-Style-BorderWidth="1px" />
</form></body></html>
