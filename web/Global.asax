<%@ Application Inherits="priroren.Tree.Global" Language="C#" %>
