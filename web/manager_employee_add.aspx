<%@ Page Language="C#" AutoEventWireup="false" Inherits="alveDor.manager_employee_add" %>
<html><head><title>主管下属</title></head>
<body>
<form id="frmArea" runat="server">
<table>
<tr><td>主管</td><td><input type="text" name="employee" value="<%= HttpUtility.HtmlAttributeEncode(employee) %>" /> 编号 <input type="text" name="employeeid" value="<%= HttpUtility.HtmlAttributeEncode(employeeid) %>" /></td></tr>
<tr><td>下级</td><td><input type="text" name="employeelist" value="<%= HttpUtility.HtmlAttributeEncode(employeelist) %>" /> 编号(以;分隔) <input type="text" name="employeelistid" value="<%= HttpUtility.HtmlAttributeEncode(employeelistid) %>" /></td></tr>
</table>
<input type="hidden" name="meid" id="meid" value="<%= HttpUtility.HtmlAttributeEncode(meid) %>" />
<input type="hidden" name="flag" id="flag" value="<%= meid != "" ? "update" : HttpUtility.HtmlAttributeEncode(flag) %>" />
<input type="submit" value="保存" />
</form>
</body></html>
