<%@ Page Language="C#" ClientTarget="ie5" Culture="en-US" %>
<%@ Import Namespace="Infragistics.WebUI.WebSchedule" %>
<script runat="server">
	// An up-level date chooser showing 15 March 2024, posting back when its value changes; with
	// custom=1 its drop-down holds a label of its own instead of the calendar.
	void Page_Init(object sender, EventArgs e)
	{
		WebDateChooser dc = new WebDateChooser();
		dc.ID = "dc";
		dc.Value = new DateTime(2024, 3, 15);
		dc.AutoPostBack.ValueChanged = true;
		if (Request.QueryString["custom"] == "1")
			dc.CustomCalendar = new Label { Text = "own" };
		form.Controls.Add(dc);
	}
</script>
<html><head></head><body><form id="form" runat="server"></form></body></html>
