<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.login_out" %>
<html><body></body></html>
