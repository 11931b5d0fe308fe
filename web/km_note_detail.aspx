<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_note_detail" %>
<html><head><title><%=subject%></title></head>
<body>
<h3><%=subject%></h3>
<table><%=publish_info%></table>
<div><%=content%></div>
<p>保密等级：<%=HttpUtility.HtmlEncode(safe_level_list)%></p>
<p style="display:<%=listsafe_level%>">阅读人：<%=HttpUtility.HtmlEncode(reader_listname)%></p>
<%=km_info_listdoc%>
<% if (showcheckbtn) { %><a href="javascript:void(0)" onclick="window.open('km_note_check.aspx?edid=<%=HttpUtility.UrlEncode(edid)%>&mod_name=<%=HttpUtility.UrlEncode(mod_name)%>&app_no=<%=HttpUtility.UrlEncode(app_no)%>&mod_no=<%=HttpUtility.UrlEncode(mod_no)%>')">审核</a><% } %>
</body></html>
