<%@ Page Language="C#" Inherits="Tests.DateChooser.DropDownPage" ClientTarget="ie5" %>
<html><body><form id="form" runat="server"></form></body></html>
