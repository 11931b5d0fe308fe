<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_note_doc_del" %>
<html><body></body></html>
