<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.product_type_delete" %>
<html><body></body></html>
