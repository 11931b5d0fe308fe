<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.index_kmpub" %>
<html><head><title><%= modTitle %></title></head>
<body>
<asp:Literal ID="Literal1" runat="server"/>
</body></html>
