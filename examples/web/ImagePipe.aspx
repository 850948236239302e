<%@ Page Language="C#" %><igchart:SecureImagePipe id="Pipe" runat="server" />
