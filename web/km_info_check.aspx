<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_info_check" %>
<html><body></body></html>
