<%@ Page Language="C#" AutoEventWireup="true" Inherits="ixrefen.index_showmenu" %>
<html><head id="Head1" runat="server"><title>菜单</title>
<script type="text/javascript">
function menuit(lbl) {
  var d = document.getElementById(lbl.id.replace('_menu_', '_div_'));
  if (d) d.style.display = d.style.display == 'none' ? '' : 'none';
}
</script></head>
<body><asp:Literal ID="listleft" runat="server" /></body></html>
