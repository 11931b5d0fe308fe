<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.index_right" %>
<html><body>
<h3><%=newsTitle%></h3>
<%=InfoContent%>
<%=newsContentHref%>
<asp:Literal ID="litNewList" runat="server" />
<asp:Literal ID="litNewDoc" runat="server" />
</body></html>
