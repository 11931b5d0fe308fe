<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.index_kmnote" %>
<html><head><title><%= modTitle %></title></head>
<body>
<asp:Literal ID="Literal1" runat="server"/>
</body></html>
