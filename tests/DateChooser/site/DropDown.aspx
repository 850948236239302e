<%@ Page Language="C#" Inherits="Tests.DateChooser.DropDownPage" %>
<html><body><form id="form" runat="server"></form></body></html>
