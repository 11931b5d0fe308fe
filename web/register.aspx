<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.register" %>
<html><head><title>注册</title></head><body>
<form id="form1" runat="server">
硬件号码：<%=larkDriverNo%><br />
用户名 <input type="text" name="Username" /> 注册码 <input type="text" name="pwd" /><br />
<input type="radio" name="radiobutton" value="50" checked="checked" />50
<input type="radio" name="radiobutton" value="100" />100
<input type="submit" value="注册" />
</form>
</body></html>
