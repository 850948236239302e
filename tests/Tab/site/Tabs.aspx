<%@ Page Language="C#" Inherits="Tests.Tab.TabPage" %>
<html><body><form id="form" runat="server"></form></body></html>
