<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.employee_right_add" %>
<html><head><title>人员权限</title></head>
<body>
<form id="frmArea" runat="server">
<table>
<tr><td>人员</td><td><input type="text" name="userlist" value="<%= HttpUtility.HtmlAttributeEncode(userlist) %>" /> 编号(以;分隔) <input type="text" name="userlist_id" value="<%= HttpUtility.HtmlAttributeEncode(userlist_id) %>" /></td></tr>
<tr><td>角色</td><td><input type="text" name="approles_name" value="<%= HttpUtility.HtmlAttributeEncode(approles_name) %>" readonly />
 <input type="button" value="选择" onclick="window.open('Tree/SelectRole.aspx')" /></td></tr>
</table>
<input type="hidden" name="approles_no" id="approles_no" value="<%= HttpUtility.HtmlAttributeEncode(approles_no) %>" />
<input type="hidden" name="role_rel_no" id="role_rel_no" value="<%= HttpUtility.HtmlAttributeEncode(role_rel_no) %>" />
<input type="hidden" name="flag" id="flag" value="<%= HttpUtility.HtmlAttributeEncode(flag) %>" />
<input type="submit" value="保存" />
</form>
</body></html>
