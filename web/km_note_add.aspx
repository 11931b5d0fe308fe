<%@ Page Language="C#" AutoEventWireup="false" Inherits="ixrefen.km_note_add" ValidateRequest="false" %>
<html><head><title>通知公告</title>
<script language="javascript">
function redisplay(w){var t=setInterval(function(){if(w.closed){clearInterval(t);var f=document.getElementById('frmArea');f.skiptype.value='1';f.submit();}},500);}
function del_click(edid,id){redisplay(window.open('km_note_doc_del.aspx?edid='+edid+'&id='+id+'&mod_name=<%=HttpUtility.UrlEncode(mod_name)%>'));}
function upload_click(){redisplay(window.open('km_info_upload_frame.aspx?mod_name=<%=HttpUtility.UrlEncode(mod_name)%>&edid=&flag='));}
</script></head>
<body>
<form id="frmArea" runat="server">
<table>
<tr><td>标题</td><td><input type="text" name="subject" value="<%=subject%>" /></td></tr>
<tr><td>保密等级</td><td><select name="safe_level"><%=safe_level_list%></select></td></tr>
<tr style="display:<%=listsafe_level%>"><td>阅读人</td><td><input type="text" name="reader_listname" value="<%=HttpUtility.HtmlAttributeEncode(reader_listname)%>" />
 <input type="text" name="reader_listid" value="<%=HttpUtility.HtmlAttributeEncode(reader_listid)%>" /></td></tr>
<tr><td>内容</td><td><textarea name="content" rows="10" cols="60"><%=HttpUtility.HtmlEncode(content)%></textarea></td></tr>
<tr><td>附件</td><td><%=km_info_listdoc%><% if (edid == "") { %><input type="button" value="上传附件" onclick="upload_click()" /><% } %></td></tr>
<%=publish_info%>
</table>
<input type="hidden" name="dtfid" id="dtfid" value="<%=HttpUtility.HtmlAttributeEncode(dtfid)%>" />
<input type="hidden" name="old_ue_id" id="old_ue_id" value="<%=HttpUtility.HtmlAttributeEncode(old_ue_id)%>" />
<input type="hidden" name="checkflag" id="checkflag" value="<%=HttpUtility.HtmlAttributeEncode(checkflag)%>" />
<input type="hidden" name="news_type" id="news_type" value="<%=HttpUtility.HtmlAttributeEncode(news_type)%>" />
<input type="hidden" name="skiptype" id="skiptype" value="" />
<input type="submit" value="保存" />
</form>
</body></html>
