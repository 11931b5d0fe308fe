<%@ Page Language="C#" AutoEventWireup="false" Inherits="alveDor.product_type_add" %>
<html><head><title>知识分类</title></head>
<body>
<form id="frmArea" runat="server">
<table>
<tr><td>名称</td><td><input type="text" name="name" value="<%= HttpUtility.HtmlAttributeEncode(name) %>" /></td></tr>
<tr><td>上级分类</td><td><%= HttpUtility.HtmlEncode(parent_name) %> <input type="text" name="parent_code" value="<%= HttpUtility.HtmlAttributeEncode(parent_code) %>" /></td></tr>
<tr><td>备注</td><td><input type="text" name="remark" value="<%= HttpUtility.HtmlAttributeEncode(remark) %>" /></td></tr>
</table>
<input type="hidden" name="ptid" id="ptid" value="<%= HttpUtility.HtmlAttributeEncode(ptid) %>" />
<input type="hidden" name="flag" id="flag" value="<%= HttpUtility.HtmlAttributeEncode(flag) %>" />
<input type="submit" value="保存" />
</form>
</body></html>
