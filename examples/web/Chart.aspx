<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		DataTable sales = new DataTable();
		sales.Columns.Add("Quarter", typeof(string));
		sales.Columns.Add("North", typeof(double));
		sales.Columns.Add("South", typeof(double));
		sales.Rows.Add("Q1", 12.5, 8);
		sales.Rows.Add("Q2", 15, 11.5);
		sales.Rows.Add("Q3", 9.5, 14);
		sales.Rows.Add("Q4", 17, 12);
		Sales.DataSource = sales;
		Sales.DataBind();
	}

	void Sales_ChartDataClicked(object sender, Infragistics.UltraChart.Shared.Events.ChartDataEventArgs e)
	{
		Clicked.Text = "Clicked: " + e.RowLabel + ", " + e.ColumnLabel + " = " + e.DataValue;
	}
</script>
<html>
<head><title>UltraChart</title></head>
<body>
	<form runat="server">
		<igchart:UltraChart id="Sales" runat="server" Width="500px" Height="300px" ChartType="ColumnChart" OnChartDataClicked="Sales_ChartDataClicked" />
		<p><asp:Label id="Clicked" runat="server" /></p>
	</form>
</body>
</html>
