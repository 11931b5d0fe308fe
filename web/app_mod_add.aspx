<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.app_mod_add" %>
<html><head><title>系统模块</title></head>
<body>
<form id="frmArea" runat="server">
<table>
<tr><td>模块名称</td><td><input type="text" name="mod_name" value="<%= HttpUtility.HtmlAttributeEncode(mod_name) %>" /></td></tr>
<tr><td>关键字</td><td><input type="text" name="mod_key" value="<%= HttpUtility.HtmlAttributeEncode(mod_key) %>" /></td></tr>
<tr><td>所属系统</td><td><select name="app_name"><%= app_name %></select></td></tr>
<tr><td>排序</td><td><input type="text" name="mod_order" value="<%= HttpUtility.HtmlAttributeEncode(mod_order) %>" /></td></tr>
<tr><td>备注</td><td><input type="text" name="remark" value="<%= HttpUtility.HtmlAttributeEncode(remark) %>" /></td></tr>
</table>
<input type="hidden" name="mod_no" id="mod_no" value="<%= HttpUtility.HtmlAttributeEncode(mod_no) %>" />
<input type="hidden" name="flag" id="flag" value="<%= mod_no != "" ? "update" : HttpUtility.HtmlAttributeEncode(flag) %>" />
<input type="submit" value="保存" />
</form>
<% if (mod_no != "") { %><table><%= RoleNamelist %></table>
<a href="app_mod_role_add.aspx?mod_no=<%= HttpUtility.UrlEncode(mod_no) %>">添加权限</a><% } %>
</body></html>
