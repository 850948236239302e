<%@ Page Language="C#" Inherits="Tests.DateChooser.DateChooserPage" ClientTarget="ie5" %>
<html><body><form id="form" runat="server"></form></body></html>
