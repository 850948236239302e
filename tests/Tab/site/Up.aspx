<%@ Page Language="C#" Inherits="Tests.Tab.TabPage" ClientTarget="ie5" %>
<html><body><form id="form" runat="server"></form></body></html>
