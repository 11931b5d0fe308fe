<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.index_kmmap" %>
<html><head><title>技术知识库</title></head>
<body>
<asp:Literal ID="Literal1" runat="server"/>
</body></html>
