<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_detail_readlog" %>
<html><head><title><%= modTitle %></title></head>
<body>
<asp:Literal ID="Literal1" runat="server"/>
</body></html>
