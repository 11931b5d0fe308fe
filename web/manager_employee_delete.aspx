<%@ Page Language="C#" AutoEventWireup="false" Inherits="alveDor.manager_employee_delete" %>
<html><body></body></html>
