<%@ Page Language="C#" AutoEventWireup="true" Inherits="priroren.app_delete" %>
<html><body></body></html>
