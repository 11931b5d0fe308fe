<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.UploadImage.UploadToDatabase" %>
