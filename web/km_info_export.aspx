<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_info_export" %>
<html><body></body></html>
