<%@ Page Language="C#" AutoEventWireup="false" Inherits="priroren.area_add" %>
<html><head><title>地区信息</title></head>
<body>
<form id="frmArea" runat="server">
<table>
<tr><td>地区编号</td><td><input type="text" name="area_code" value="<%= HttpUtility.HtmlAttributeEncode(area_code) %>" /></td></tr>
<tr><td>地区名称</td><td><input type="text" name="area_name" value="<%= HttpUtility.HtmlAttributeEncode(area_name) %>" /></td></tr>
<tr><td>上级地区</td><td><%= HttpUtility.HtmlEncode(parent_area_name) %> <input type="text" name="parent_area_code" value="<%= HttpUtility.HtmlAttributeEncode(parent_area_code) %>" /></td></tr>
</table>
<input type="hidden" name="aid" id="aid" value="<%= aid %>" />
<input type="hidden" name="flag" id="flag" value="<%= HttpUtility.HtmlAttributeEncode(flag) %>" />
<input type="submit" value="保存" />
</form>
</body></html>
