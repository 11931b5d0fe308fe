<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.upload" %>
<html><head><title>上传附件</title>
<script language="javascript">
var pb={UploadComplete:function(){}};
function ClearTimer(){}
function LoadProgressInfo(){}
</script></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<input type="file" id="uploadFile" runat="server" />
<asp:Button ID="btnUpload" runat="server" Text="上传" />
</form>
</body></html>
