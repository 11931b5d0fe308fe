<%@ Page Language="C#" AutoEventWireup="true" Inherits="priroren.Tree.LoadTreeNode" %>
