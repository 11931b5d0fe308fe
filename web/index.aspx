<%@ Page Language="C#" AutoEventWireup="true" Inherits="ixrefen.index" %>
<html><head><title>企业信息门户</title></head>
<frameset rows="60,*">
<frame name="topFrame" src="index_head.aspx?navtype=<%=navtype%>" />
<frameset cols="180,*">
<frame name="leftFrame" src="index_left.aspx?navtype=<%=navtype%>" />
<frame name="mainFrame_right" src="index_right.aspx" />
</frameset>
</frameset>
</html>
