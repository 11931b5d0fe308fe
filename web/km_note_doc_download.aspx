<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_note_doc_download" %>
