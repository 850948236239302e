<%@ Page Language="C#" ClientTarget="ie5" %>
<script runat="server">
	// Mono's page compiler can't write DateTime attributes into code, so the range is set here.
	void Page_Init(object sender, EventArgs e)
	{
		dc.MinDate = new DateTime(2020, 1, 1);
		dc.MaxDate = new DateTime(2030, 12, 31);
	}

	// The chooser posts back when its value changes (AutoPostBack-ValueChanged); this shows the date received.
	void dc_ValueChanged(object sender, Infragistics.WebUI.WebSchedule.ValueChangedEventArgs e)
	{
		received.Text = "Date received: " + (dc.Value == null ? "(none)" : e.Value.ToString("yyyy-MM-dd"));
	}
</script>
<!DOCTYPE html>
<html>
<head><title>WebDateChooser</title></head>
<body>
<h1>WebDateChooser</h1>
<form runat="server">
<p>Pick a date in 2020&ndash;2030 (open the calendar with the button):</p>
<igsch:WebDateChooser id="dc" runat="server" NullDateLabel="(no date)"
	AutoPostBack-ValueChanged="true" OnValueChanged="dc_ValueChanged" />
<p id="received"><asp:Literal id="received" runat="server" /></p>
</form>
</body>
</html>
