<%@ Page Language="C#" AutoEventWireup="true" Inherits="ixrefen.index_head" %>
<html><body>
<a href="index.aspx?navtype=home" target="_top"><img src="<%=home_pic%>" alt="首页" /></a>
<a href="index.aspx?navtype=sysmanager" target="_top"><img src="<%=system_pic%>" alt="系统管理" /></a>
<a href="modify_pwd.aspx" target="_blank">修改密码</a>
<a href="help.aspx" target="_blank">帮助</a>
<a href="login_close.aspx" target="_top">注销</a>
<a href="login_out.aspx" target="_top">退出</a>
</body></html>
