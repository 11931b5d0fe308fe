<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_info_upload_frame" %>
<html><head><title>上传附件</title>
<script language="javascript">
var done=false;
var pb={UploadComplete:function(){done=true;}};
function ClearTimer(){}
</script></head>
<body>
<iframe name="up" width="100%" height="120" onload="if(done)window.close();" src="upload.aspx?mod_name=<%=HttpUtility.UrlEncode(mod_name)%>&edid=<%=HttpUtility.UrlEncode(edid)%>&flag=<%=HttpUtility.UrlEncode(flag)%>"></iframe>
</body></html>
