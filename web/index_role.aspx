<%@ Page Language="C#" AutoEventWireup="false" Inherits="belvaVia.index_role" %>
<html><head><title><%= modTitle %></title>
<script language="javascript">
function checkSubmit(){} function f_goback(){} function showCalendar(o){} function showPerson(o){} function showDepartment(o){}
function showCustomer(o){} function showCustomerarea(o){} function showProduct(o){} function showProductType(o){} function showProvider(o){} function showFeename(o){}
</script></head>
<body>
<asp:Literal ID="Literal1" runat="server"/>
</body></html>
