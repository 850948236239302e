<%@ Page Language="C#" %>
<html>
<head><title>Control examples</title></head>
<body>
	<h1>Control examples</h1>
	<ul>
		<li><a href="Tab.aspx">UltraWebTab</a>: three tabs, a separator, a TargetUrl tab; a tab click posts back (refused here by the licence check)</li>
		<li><a href="WebTextEdit.aspx">WebTextEdit</a>: text, password and read-only inputs; the button posts back and shows the text received</li>
		<li><a href="WebDateChooser.aspx">WebDateChooser</a>: pick a date from the drop-down calendar; the postback shows the date received</li>
		<li><a href="Chart.aspx">UltraChart</a>: a chart bound to a small table; a click on a data point posts back (refused here by the licence check)</li>
	</ul>
</body>
</html>
