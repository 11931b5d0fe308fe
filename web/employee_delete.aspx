<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.employee_delete" %>
<html><body></body></html>
