<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.login_close" %>
<html><body></body></html>
