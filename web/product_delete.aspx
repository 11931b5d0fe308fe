<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.product_delete" %>
<html><body></body></html>
