<%@ Page Language="C#" AutoEventWireup="true" Inherits="alveDor.product_add" %>
<html><head><title>产品信息</title></head>
<body>
<form id="frmArea" runat="server">
<table>
<tr><td>编码</td><td><input type="text" name="code" value="<%= HttpUtility.HtmlAttributeEncode(code) %>" /></td><td>条码</td><td><input type="text" name="barcode" value="<%= HttpUtility.HtmlAttributeEncode(barcode) %>" /></td></tr>
<tr><td>名称</td><td><input type="text" name="name" value="<%= HttpUtility.HtmlAttributeEncode(name) %>" /></td><td>类别</td><td><%= HttpUtility.HtmlEncode(product_type_name) %> <input type="text" name="ptid" value="<%= HttpUtility.HtmlAttributeEncode(ptid) %>" /></td></tr>
<tr><td>单位</td><td><input type="text" name="units" value="<%= HttpUtility.HtmlAttributeEncode(units) %>" /></td><td>规格</td><td><input type="text" name="spec" value="<%= HttpUtility.HtmlAttributeEncode(spec) %>" /></td></tr>
<tr><td>参考价</td><td><input type="text" name="ref_price" value="<%= HttpUtility.HtmlAttributeEncode(ref_price) %>" /></td><td>价格</td><td><input type="text" name="price" value="<%= HttpUtility.HtmlAttributeEncode(price) %>" /></td></tr>
<tr><td>成本</td><td><input type="text" name="cost" value="<%= HttpUtility.HtmlAttributeEncode(cost) %>" /></td><td>包装</td><td><input type="text" name="package" value="<%= HttpUtility.HtmlAttributeEncode(package) %>" /></td></tr>
<tr><td>产地</td><td><input type="text" name="productarea" value="<%= HttpUtility.HtmlAttributeEncode(productarea) %>" /></td><td>公司</td><td><input type="text" name="company" value="<%= HttpUtility.HtmlAttributeEncode(company) %>" /></td></tr>
<tr><td>日期</td><td><input type="text" name="sign_date" value="<%= HttpUtility.HtmlAttributeEncode(sign_date) %>" /></td><td>备注</td><td><input type="text" name="remark" value="<%= HttpUtility.HtmlAttributeEncode(remark) %>" /></td></tr>
</table>
<input type="hidden" name="prid" id="prid" value="<%= HttpUtility.HtmlAttributeEncode(prid) %>" />
<input type="hidden" name="companyid" id="companyid" value="<%= HttpUtility.HtmlAttributeEncode(companyid) %>" />
<input type="hidden" name="flag" id="flag" value="<%= HttpUtility.HtmlAttributeEncode(flag) %>" />
<input type="submit" value="保存" />
</form>
</body></html>
