<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.UploadImage.Upload" %>
<html><head><title>插入图片</title></head>
<body>
<iframe src="OnlineBrowse.aspx?DType=<%= HttpUtility.UrlEncode(DType) %>" width="100%" height="200"></iframe>
</body></html>
