<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_info_upload" %>
<html><head><title>上传附件</title></head>
<body>
<form id="mainform" runat="server" enctype="multipart/form-data">
<input type="file" name="file1" /> <input type="submit" value="上传" />
</form>
</body></html>
