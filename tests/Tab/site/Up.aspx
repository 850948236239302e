<%@ Page Language="C#" Inherits="Tests.WebTab.TabPage" ClientTarget="ie5" %>
<html><body><form id="form" runat="server"></form></body></html>
