<%@ Page Language="C#" AutoEventWireup="false" Inherits="alveDor.Tree.SelectKmTypeRight" %>
<html><head><title>选择文档类型权限</title>
<script language="javascript">
function move(a,b){var f=document.getElementById(a),t=document.getElementById(b);for(var i=f.options.length-1;i>=0;i--)if(f.options[i].selected)t.appendChild(f.options[i]);}
function ok(){var s=document.getElementById('list1').options,v=[],n=[];for(var i=0;i<s.length;i++){v.push(s[i].value);n.push(s[i].text);}var f=opener.document.forms[0];f.app_right_no.value=v.join('|');f.app_right_nameshow.value=n.join('|');opener.document.getElementById('rightshow').innerHTML=n.join('<br>');self.close();}
</script></head>
<body>
<select id="list1" multiple size="15"><%= list1 %></select>
<input type="button" value="&lt;" onclick="move('list2','list1')" /> <input type="button" value="&gt;" onclick="move('list1','list2')" />
<select id="list2" multiple size="15"><%= list2 %></select><br />
<input type="button" value="确定" onclick="ok()" /> <input type="button" value="取消" onclick="self.close()" />
</body></html>
