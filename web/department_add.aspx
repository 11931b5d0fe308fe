<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.department_add" %>
<html><head><title>部门信息</title></head>
<body>
<form id="frmArea" runat="server">
<table>
<tr><td>部门名称</td><td><input type="text" name="dpt_name" value="<%= HttpUtility.HtmlAttributeEncode(dpt_name) %>" /></td></tr>
<tr><td>上级部门</td><td><%= HttpUtility.HtmlEncode(dpt_parent_name) %> <input type="text" name="dpt_parent_id" value="<%= HttpUtility.HtmlAttributeEncode(dpt_parent_id == "" ? "-1" : dpt_parent_id) %>" /></td></tr>
<tr><td>排序</td><td><input type="text" name="order" value="<%= HttpUtility.HtmlAttributeEncode(order) %>" /></td></tr>
</table>
<input type="hidden" name="dptid" id="dptid" value="<%= HttpUtility.HtmlAttributeEncode(dptid) %>" />
<input type="hidden" name="flag" id="flag" value="<%= HttpUtility.HtmlAttributeEncode(flag) %>" />
<input type="submit" value="保存" />
</form>
</body></html>
