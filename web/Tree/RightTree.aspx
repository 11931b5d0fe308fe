<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.Tree.RightTree" %>
