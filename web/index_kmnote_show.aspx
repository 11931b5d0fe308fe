<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.index_kmnote_show" %>
<html><body>
<%=content%>
<p><%=HttpUtility.HtmlEncode(publisher)%> <%=HttpUtility.HtmlEncode(pubdate)%></p>
</body></html>
