<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_note_check" %>
<html><body></body></html>
