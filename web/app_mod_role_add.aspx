<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.app_mod_role_add" %>
<html><head><title>添加模块权限</title></head>
<body>
<%= HttpUtility.HtmlEncode(mod_name) %>
<asp:Literal ID="Literal1" runat="server"/>
<a href="app_mod_add.aspx?flag=update&id=<%= HttpUtility.UrlEncode(mod_no) %>">返回</a>
</body></html>
