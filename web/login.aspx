<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.login" %>
<html><head><title>企业信息门户</title></head>
<body>
<form id="form1" runat="server">
登录名 <input type="text" name="login_name" /> 密码 <input type="password" name="password" />
<input type="submit" value="登录" /> <%= HttpUtility.HtmlEncode(message) %>
</form>
</body></html>
