<%@ Page Language="C#" AutoEventWireup="true" Inherits="ixrefen.index_left" %>
<html><body><iframe src="index_showmenu.aspx" width="100%" height="100%" frameborder="0"></iframe></body></html>
