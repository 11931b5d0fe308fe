<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.department_delete" %>
<html><body></body></html>
