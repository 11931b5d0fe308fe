<%@ Page Language="C#" AutoEventWireup="true" Inherits="ixrefen.help" %>
<html><head><title>帮助</title></head><body>
<p>企业信息门户：左侧菜单列出你有权使用的模块，右侧显示最新的通知公告和知识文档。</p>
</body></html>
