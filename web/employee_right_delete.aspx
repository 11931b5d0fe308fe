<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.employee_right_delete" %>
<html><body></body></html>
