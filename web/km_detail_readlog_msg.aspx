<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_detail_readlog_msg" %>
<html><head><title>阅读日志</title></head>
<body>
<iframe width="100%" height="400" src="<%=HttpUtility.HtmlAttributeEncode(sUrl)%>"></iframe>
</body></html>
