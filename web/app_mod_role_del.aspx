<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.app_mod_role_del" %>
<html><body></body></html>
