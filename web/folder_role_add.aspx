<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.folder_role_add" %>
<html><head><title>文件夹权限</title></head>
<body>
<form id="frmArea" runat="server">
<table>
<tr><td>角色</td><td><input type="text" name="approles_name" value="<%= HttpUtility.HtmlAttributeEncode(approles_name) %>" readonly />
 <input type="button" value="选择" onclick="window.open('Tree/SelectRole.aspx')" /></td></tr>
<tr><td>文档类型权限</td><td><span id="rightshow"><%= app_right_name %></span>
 <input type="button" value="选择" onclick="window.open('Tree/SelectKmTypeRight.aspx?app_right_no=<%= HttpUtility.UrlEncode(role_no) %>')" /></td></tr>
</table>
<input type="hidden" name="approles_no" id="approles_no" value="<%= HttpUtility.HtmlAttributeEncode(approles_no) %>" />
<input type="hidden" name="app_right_no" id="app_right_no" value="<%= HttpUtility.HtmlAttributeEncode(app_right_no) %>" />
<input type="hidden" name="app_right_nameshow" id="app_right_nameshow" value="<%= HttpUtility.HtmlAttributeEncode(app_right_nameshow) %>" />
<input type="hidden" name="role_rel_no" id="role_rel_no" value="<%= HttpUtility.HtmlAttributeEncode(role_rel_no) %>" />
<input type="hidden" name="flag" id="flag" value="<%= HttpUtility.HtmlAttributeEncode(flag) %>" />
<input type="submit" value="保存" />
</form>
</body></html>
