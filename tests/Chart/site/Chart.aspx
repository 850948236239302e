<%@ Page Language="C#" Inherits="Tests.Chart.ChartPage" %>
<html><body><form id="form" runat="server"></form></body></html>
