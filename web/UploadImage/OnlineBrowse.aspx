<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.UploadImage.Upload_" %>
<html><head><title>上传图片</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<input type="file" name="file1" /> <input type="submit" value="上传" />
</form>
</body></html>
