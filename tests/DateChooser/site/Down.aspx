<%@ Page Language="C#" Inherits="Tests.DateChooser.DateChooserPage" %>
<html><body><form id="form" runat="server"></form></body></html>
