<%@ Page Language="C#" AutoEventWireup="false" Inherits="alveDor.role_delete" %>
<html><body></body></html>
