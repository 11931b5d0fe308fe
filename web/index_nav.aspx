<%@ Page Language="C#" AutoEventWireup="true" Inherits="ixrefen.index_nav" %>
