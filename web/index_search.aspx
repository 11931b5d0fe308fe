<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.index_search" %>
<html><head><title>知识搜索</title></head>
<body>
<form name="searchForm" method="get" action="index_search_results.aspx">
关键字 <input type="text" name="search_text" />
<select name="KeyMatch"><option value="1">包含全部关键字</option><option value="2">包含任意关键字</option><option value="3">包含完整短语</option></select>
<select name="keyInclude"><option value="1">标题</option><option value="2">摘要和主题词</option><option value="3">全部内容</option></select><br />
不包含 <input type="text" name="notInclude" />
发布日期 <select name="pubdate"><option value="">不限</option><option value="7">一周内</option><option value="30">一月内</option><option value="365">一年内</option><option value="731">两年前</option></select>
<input type="hidden" name="app_no" value="<%=HttpUtility.HtmlAttributeEncode(app_no)%>" />
<input type="hidden" name="mod_no" value="<%=HttpUtility.HtmlAttributeEncode(mod_no)%>" />
<input type="hidden" name="mod_name" value="<%=HttpUtility.HtmlAttributeEncode(mod_name)%>" />
<input type="submit" value="搜索" />
</form>
</body></html>
