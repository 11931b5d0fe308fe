<%@ Page Language="C#" AutoEventWireup="false" Inherits="alveDor.modify_pwd" %>
<html><head><title>修改密码</title></head><body>
<form id="frmArea" runat="server">
<%=HttpUtility.HtmlEncode(employee_name)%><br />
新密码 <input type="password" name="password1" /> 确认 <input type="password" name="password2" />
<input type="submit" value="修改" />
</form>
</body></html>
