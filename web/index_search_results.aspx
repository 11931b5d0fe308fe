<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.index_search_results" %>
<html><head><title>搜索结果</title></head>
<body>
<asp:Literal ID="litSearchResult" runat="server"/>
</body></html>
