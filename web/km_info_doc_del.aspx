<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_info_doc_del" %>
<html><body></body></html>
