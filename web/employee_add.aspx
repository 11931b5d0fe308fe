<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.employee_add" %>
<html><head><title>员工信息</title>
<script language="javascript">function onKeydown(){} function KeyDown(){} function selectDepartment(n,i,c){} function Hide(i){}</script></head>
<body>
<form id="frmArea" runat="server">
<table>
<tr><td>登录名</td><td><input type="text" name="login_name" value="<%= HttpUtility.HtmlAttributeEncode(login_name) %>" /></td><td>姓名</td><td><input type="text" name="employee_name" value="<%= HttpUtility.HtmlAttributeEncode(employee_name) %>" /></td></tr>
<tr><td>员工编号</td><td><input type="text" name="employee_no" value="<%= HttpUtility.HtmlAttributeEncode(employee_no) %>" /></td><td>密码</td><td><input type="password" name="password" value="<%= HttpUtility.HtmlAttributeEncode(password) %>" /></td></tr>
<tr><td>部门</td><td><%= HttpUtility.HtmlEncode(dpt_name) %> <input type="text" name="dpt_id" value="<%= HttpUtility.HtmlAttributeEncode(dpt_id) %>" /></td><td>岗位</td><td><select name="employee_duty"><%= employee_duty %></select></td></tr>
<tr><td>级别</td><td><select name="employee_level"><%= employee_level %></select></td><td>员工类型</td><td><select name="employee_type_no"><%= employee_type_no %></select></td></tr>
<tr><td>邮件</td><td><input type="text" name="mail" value="<%= HttpUtility.HtmlAttributeEncode(mail) %>" /></td><td>外部邮件</td><td><input type="text" name="outter_mail" value="<%= HttpUtility.HtmlAttributeEncode(outter_mail) %>" /></td></tr>
<tr><td>手机</td><td><input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(mobile) %>" /></td><td>电话</td><td><input type="text" name="tel" value="<%= HttpUtility.HtmlAttributeEncode(tel) %>" /></td></tr>
<tr><td>传真</td><td><input type="text" name="fax" value="<%= HttpUtility.HtmlAttributeEncode(fax) %>" /></td><td>地址</td><td><input type="text" name="address" value="<%= HttpUtility.HtmlAttributeEncode(address) %>" /></td></tr>
<tr><td>籍贯</td><td><input type="text" name="native" value="<%= HttpUtility.HtmlAttributeEncode(native) %>" /></td><td>身份证号</td><td><input type="text" name="employee_id_code" value="<%= HttpUtility.HtmlAttributeEncode(employee_id_code) %>" /></td></tr>
<tr><td>排序</td><td><input type="text" name="employee_order" value="<%= HttpUtility.HtmlAttributeEncode(employee_order) %>" /></td><td>生日</td><td><input type="text" name="birthday" value="<%= HttpUtility.HtmlAttributeEncode(birthday) %>" /></td></tr>
<tr><td>入职日期</td><td><input type="text" name="employ_date" value="<%= HttpUtility.HtmlAttributeEncode(employ_date) %>" /></td><td>签约日期</td><td><input type="text" name="sign_date" value="<%= HttpUtility.HtmlAttributeEncode(sign_date) %>" /></td></tr>
<tr><td>备注</td><td colspan="3"><input type="text" name="remark" value="<%= HttpUtility.HtmlAttributeEncode(remark) %>" /></td></tr>
</table>
<% if (ListDepartment_duty != "") { %><%= ListDepartment_duty %><% } else { %>
<table><tr><td>部门</td><td><input type="text" name="dpt_id1" /></td><td>岗位</td><td><select name="employee_duty1"><%= employee_duty %></select></td></tr></table><% } %>
<input type="hidden" name="ue_id" id="ue_id" value="<%= HttpUtility.HtmlAttributeEncode(ue_id) %>" />
<input type="hidden" name="password1" id="password1" value="<%= HttpUtility.HtmlAttributeEncode(password1) %>" />
<input type="hidden" name="rowc" id="rowc" value="<%= HttpUtility.HtmlAttributeEncode(rowc) %>" />
<input type="hidden" name="flag" id="flag" value="<%= HttpUtility.HtmlAttributeEncode(flag) %>" />
<input type="submit" value="保存" />
</form>
</body></html>
