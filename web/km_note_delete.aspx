<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_note_delete" %>
<html><body></body></html>
