<%@ Page Language="C#" Inherits="Tests.WebTab.TabPage" %>
<html><body><form id="form" runat="server"></form></body></html>
