/*
 * Builds the HTML and browser script for a search form placed above a paged data grid.
 * page_search_advanced reads the values posted by the last submit, lays out label and text-box
 * pairs from a list of field descriptors in rows of four, and adds the hidden fields the script
 * fills in. It then parses the previous search text and appends a readable summary to the
 * searchText field. JavaScript returns VBScript and JavaScript functions that check a page number,
 * turn the form's inputs into where-clause text inside hidden fields, and open picker dialogs.
 * Both outputs rely on the same form and field names (form_search, s_field, search_con, issubmit,
 * orders, flag_date, and myDataGrid.curpage), so they must be written into the same page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace priroren
{
    /// <summary>
    /// Holds no state besides searchText, so an instance can build several forms, but the summary
    /// keeps growing across calls.
    /// </summary>
    public class DataGridPager
    {
        /// <summary>
        /// Receives "&amp;nbsp&amp;nbsp" followed by label=value pairs from page_search_advanced.
        /// Nothing here resets it, so each call appends to what earlier calls on the same instance
        /// left behind.
        /// </summary>
        private string searchText = "";
        public DataGridPager() { }

        private void showAttFile(string _strSQL)
        {
        }

        #region JavaScript
        /// <summary>
        /// Returns three script blocks as one string. _TotalPage is pasted into checkpage as a
        /// numeric literal and becomes its upper page bound. _webPath is pasted into f_goback and
        /// f_back as a navigation target. The VBScript functions refer to form_search from
        /// page_search_advanced and to a separate form named myDataGrid with curpage and search_con
        /// fields, so both forms must exist on the page.
        /// </summary>
        private String JavaScript(string _TotalPage, string _webPath)
        {
            System.Text.StringBuilder MyBuilder = new System.Text.StringBuilder();
            MyBuilder.Append("<SCRIPT LANGUAGE=\"VBSCRIPT\">");
            MyBuilder.Append("function check_page()");
            // check_page returns true only when curpage is not empty and checkpage also approves
            // it. In VBScript, the bare name checkpage calls that function.
            MyBuilder.Append("	if document.myDataGrid.curpage.value<>\"\" then\n");
            MyBuilder.Append("		if checkpage=true then \n");
            MyBuilder.Append("			check_page=true\n");
            MyBuilder.Append("		else\n");
            MyBuilder.Append("			check_page=false\n");
            MyBuilder.Append("		end if\n");
            MyBuilder.Append("	else\n");
            MyBuilder.Append("		check_page=false\n");
            MyBuilder.Append("	end if\n");
            MyBuilder.Append("end function\n");
            // Pads the month and day to two digits with Right("0" & n, 2). Month 3 gives "03", and
            // month 12 gives "012" cut back to "12". The result sorts and compares as yyyy-mm-dd
            // text.
            MyBuilder.Append("function formatdate(obj)\n");
            MyBuilder.Append("	formatdate = Year(obj) & \"-\" & Right(\"0\" & Month(obj), 2) & \"-\" & Right(\"0\" & Day(obj), 2) \n");
            MyBuilder.Append("end function\n");
            // An empty or blank search condition is cleared and rejected without a message.
            // Otherwise the result comes from checksearch, which also writes the where clause.
            MyBuilder.Append("function check_search()\n");
            MyBuilder.Append("	if trim(document.form_search.s_condition.value)<>\"\" then \n");
            MyBuilder.Append("		if checksearch=true then \n");
            MyBuilder.Append("			check_search=true\n");
            MyBuilder.Append("		else\n");
            MyBuilder.Append("			check_search=false\n");
            MyBuilder.Append("		end if\n");
            MyBuilder.Append("	else\n");
            MyBuilder.Append("		document.form_search.s_condition.value=\"\"\n");
            MyBuilder.Append("	'	document.form_search.s_condition.focus()\n");
            MyBuilder.Append("	'	msgbox \"请输入关键字\"\n");
            MyBuilder.Append("		check_search=false\n");
            MyBuilder.Append("	end if\n");
            MyBuilder.Append("end function\n");
            MyBuilder.Append("//----判断页码输入是否有效\n");
            // Checks only the first, second and last characters for digits. Appending "1" before
            // taking the second character lets one-digit input pass: "7" becomes "71", so
            // mid(...,2,1) is "1". After the digit check, the number must lie between 1 and the
            // total page count. On failure the function shows a message, returns focus to curpage
            // and returns false.
            MyBuilder.Append("function checkpage()\n");
            MyBuilder.Append("	pagenum=document.myDataGrid.curpage.value\n");
            MyBuilder.Append("	if pagenum<>\"\"   then\n");
            MyBuilder.Append("		if ((asc(left(pagenum,1))-asc(\"0\")<0 or asc(left(pagenum,1))-asc(\"0\")>9) or (asc(mid(pagenum&\"1\",2,1))-asc(\"0\")<0 or asc(mid(pagenum&\"1\",2,1))-asc(\"0\")>9) or (asc(right(pagenum,1))-asc(\"0\")<0 or asc(right(pagenum,1))-asc(\"0\")>9)) then\n");
            MyBuilder.Append("			msgbox \"请输入数字！\" \n");
            MyBuilder.Append("			document.myDataGrid.curpage.focus()\n");
            MyBuilder.Append("			checkpage=false\n");
            MyBuilder.Append("			exit function\n");
            MyBuilder.Append("		end if \n");
            // With _TotalPage "12", input "5" passes and input "13" gets the invalid-page message.
            // _TotalPage must be numeric text, or this line stops being a valid comparison.
            MyBuilder.Append("		IF pagenum>0 and pagenum<=" + _TotalPage.ToString() + " THEN              \n");
            MyBuilder.Append("			checkpage=true\n");
            MyBuilder.Append("		ELSE   \n");
            MyBuilder.Append("			msgbox \"请输入有效的页号！\" \n");
            MyBuilder.Append("			document.myDataGrid.curpage.focus()\n");
            MyBuilder.Append("			checkpage=false\n");
            MyBuilder.Append("			exit function\n");
            MyBuilder.Append("		END IF	            \n");
            MyBuilder.Append("	ELSE\n");
            MyBuilder.Append("		msgbox \"请输入页号！\"\n");
            MyBuilder.Append("		document.myDataGrid.curpage.focus()\n");
            MyBuilder.Append("		checkpage=false\n");
            MyBuilder.Append("		exit function\n");
            MyBuilder.Append("	END IF	\n");
            MyBuilder.Append("end function\n");
            MyBuilder.Append("//----根据用户选择及输入的条件组成查询条件\n");
            // Builds " where <field> like '%text%'" from the selected s_field option and the
            // trimmed condition. When ons has set flag_date to "date", the field is wrapped in
            // convert(varchar(10), field, 120), which turns it into yyyy-mm-dd text, so the like
            // test matches a typed date fragment. The same clause is copied into search_con on
            // both forms.
            MyBuilder.Append("function checksearch()\n");
            MyBuilder.Append("	if search_chk()=true and document.form_search.s_field.options.value<>\"\" then\n");
            MyBuilder.Append("		search_con1=\" where \"\n");
            MyBuilder.Append("		if document.form_search.flag_date.value=\"date\" then\n");
            MyBuilder.Append("			search_con1=search_con1 & \" convert(varchar(10), \" & document.form_search.s_field.options.value & \" ,120) \"\n");
            MyBuilder.Append("		else\n");
            MyBuilder.Append("			search_con1=search_con1 &document.form_search.s_field.options.value&\" \"\n");
            MyBuilder.Append("		end if\n");
            // A blank condition empties the clause, but checksearch still returns true, so the
            // search runs with no filter.
            MyBuilder.Append("		if trim(document.form_search.s_condition.value)=\"\" then\n");
            MyBuilder.Append("			search_con1=\"\"\n");
            MyBuilder.Append("		else\n");
            MyBuilder.Append("			search_con1=search_con1 &\" like '\"&\"%\"& trim(document.form_search.s_condition.value) &\"%\"&\"'\"\n");
            MyBuilder.Append("		end if\n");
            MyBuilder.Append("		document.form_search.search_con.value=search_con1		\n");
            MyBuilder.Append("		document.myDataGrid.search_con.value=search_con1		\n");
            MyBuilder.Append("		checksearch=true\n");
            MyBuilder.Append("	else		\n");
            MyBuilder.Append("		checksearch=false\n");
            MyBuilder.Append("	end if\n");
            MyBuilder.Append("	\n");
            MyBuilder.Append("end function\n");
            // Rejects any condition containing #, &, a double quote (chr 34) or a single quote
            // (chr 39). It shows a message, refocuses the box and returns false, which makes
            // checksearch fail too.
            MyBuilder.Append("function search_chk()\n");
            MyBuilder.Append("	'if document.form_search.s_field.value=\"\" then\n");
            MyBuilder.Append("	'	msgbox \"请选择查询字段！\"\n");
            MyBuilder.Append("	'	search_chk=false\n");
            MyBuilder.Append("	'	document.form_search.s_field.focus()\n");
            MyBuilder.Append("	'	exit function\n");
            MyBuilder.Append("	'end if\n");
            MyBuilder.Append("	if (instr(document.form_search.s_condition.value,\"#\")>0 or instr(document.form_search.s_condition.value,\"&\")>0 	or instr(document.form_search.s_condition.value,chr(34))>0 or instr(document.form_search.s_condition.value,chr(39)) >0) then\n");
            MyBuilder.Append("		msgbox \"输入中含有特殊字符\"+chr(35)+\",\"+chr(38)+\"或引号！\"+\"请重新输入正确字符！\"\n");
            MyBuilder.Append("		document.form_search.s_condition.focus()\n");
            MyBuilder.Append("		search_chk=false\n");
            MyBuilder.Append("	else\n");
            MyBuilder.Append("		search_chk=true\n");
            MyBuilder.Append("	end if\n");
            MyBuilder.Append("end function\n");
            // s_date is a comma-separated list of field names that hold dates. A comma is added in
            // front, and the search is for ",field,", so only whole names match, and the last name
            // in the list must itself end with a comma. Example: for "a,b," the text becomes
            // ",a,b,", and field b matches. A match puts a yyyy-mm-dd placeholder in the box and
            // sets flag_date. Otherwise the placeholder is removed only if it is still untouched,
            // and flag_date is cleared.
            MyBuilder.Append("function ons(s_date)\n");
            MyBuilder.Append("	s_date=\",\"&s_date\n");
            MyBuilder.Append("	if instr(s_date,\",\"&document.form_search.s_field.value&\",\")>0  then \n");
            MyBuilder.Append("		dayt1=\"yyyy-mm-dd\"\n");
            MyBuilder.Append("		document.form_search.s_condition.value=dayt1\n");
            MyBuilder.Append("		document.form_search.flag_date.value=\"date\"\n");
            MyBuilder.Append("		'img_calendar(1)\n");
            MyBuilder.Append("	else \n");
            MyBuilder.Append("		if trim(document.form_search.s_condition.value)=\"yyyy-mm-dd\" then\n");
            MyBuilder.Append("			document.form_search.s_condition.value=\"\"\n");
            MyBuilder.Append("		end if\n");
            MyBuilder.Append("		document.form_search.flag_date.value=\"\"\n");
            MyBuilder.Append("		'img_calendar(0)\n");
            MyBuilder.Append("	end if\n");
            MyBuilder.Append("	document.form_search.s_condition.focus()\n");
            MyBuilder.Append("end function\n");
            // Leaves the search results by loading _webPath again, which drops the posted search
            // values.
            MyBuilder.Append("function f_goback()\n");
            MyBuilder.Append("	document.location.href=\"" + _webPath.ToString() + "\"\n");
            MyBuilder.Append("	//document.location.history.go(-1)\n");
            MyBuilder.Append("	//document.form_search.but_back.style.display=\"none\"\n");
            MyBuilder.Append("end function\n");
            MyBuilder.Append("</script>\n");

            // Second block: JavaScript helpers used by the generated form and by the picker
            // buttons.
            MyBuilder.Append("<script language=\"Javascript\">\n");
            // Removes leading and then trailing space characters only; tabs and other whitespace
            // stay. Empty or all-space input returns "". Example: "  ab " first becomes "ab "
            // after the forward scan, then "ab" after the backward scan.
            MyBuilder.Append("function trim(strSource){\n");
            MyBuilder.Append("	var i;\n");
            MyBuilder.Append("	var sTemp;\n");
            MyBuilder.Append("	var iIndex;\n");
            MyBuilder.Append("	i=strSource.length;\n");
            MyBuilder.Append("	if (i==0) return \"\";\n");
            MyBuilder.Append("	sTemp=strSource;\n");
            MyBuilder.Append("	for (iIndex=0;iIndex<i;iIndex++){\n");
            MyBuilder.Append("		if (strSource.substring(iIndex,iIndex+1)==\" \"){\n");
            MyBuilder.Append("		}else{\n");
            MyBuilder.Append("			sTemp=strSource.substring(iIndex,i);\n");
            MyBuilder.Append("			break;\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("	}\n");
            MyBuilder.Append("	if(iIndex==i) return \"\";\n");
            MyBuilder.Append("	for (iIndex=sTemp.length;iIndex>0;iIndex--){\n");
            MyBuilder.Append("		if (sTemp.substring(iIndex-1,iIndex)==\" \"){\n");
            MyBuilder.Append("		}else{\n");
            MyBuilder.Append("			sTemp=sTemp.substring(0,iIndex);\n");
            MyBuilder.Append("		break;\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("	}\n");
            MyBuilder.Append("	return sTemp;\n");
            MyBuilder.Append("}\n");
            // Runs on form submit. It walks every input of form_search, hidden ones included,
            // through IE's tags() collection, and adds one clause ending in " and " for each
            // non-empty value. Text inputs give "name like '%value%'". Select lists give "name =
            // 'value'". A pair of inputs marked myType="datetime" gives a range: the first gives
            // "first >= 'date'", and the second gives "first <= 'date'", using the first input's
            // name for both bounds. The combined text goes to s_field, and issubmit is set to
            // "submit".
            MyBuilder.Append("function checkSubmit()\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("	var i = 0;\n");
            MyBuilder.Append("	var tmpSQL = \"\";\n");
            MyBuilder.Append("	var vdate=\"\";\n");
            MyBuilder.Append("	var j=0;\n");
            // Clears search_con before the loop, so the previous clause it carries is not itself
            // turned into a like condition.
            MyBuilder.Append("document.form_search.search_con.value=\"\";");
            MyBuilder.Append("	for (i = 0; i < document.form_search.tags(\"input\").length; i ++)\n");
            MyBuilder.Append("	{\n");
            MyBuilder.Append("		if (document.form_search.tags(\"input\")[i].value != \"\" )\n");
            MyBuilder.Append("		{\n");
            // vdate remembers the name of the last filled datetime input. If the start box is
            // empty and the end box is filled, the start box is skipped, so the i-1 branch uses
            // the preceding input's name for the upper bound.
            MyBuilder.Append("			if(document.form_search.tags(\"input\")[i].myType==\"datetime\")\n");
            MyBuilder.Append("			{\n");
            MyBuilder.Append("				if (vdate!=\"\")\n");
            MyBuilder.Append("				{			      \n");
            MyBuilder.Append("					tmpSQL =tmpSQL + vdate + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
            MyBuilder.Append("				}\n");
            MyBuilder.Append("				else\n");
            MyBuilder.Append("				{\n");
            MyBuilder.Append("					if(document.form_search.tags(\"input\")[i-1].myType==\"datetime\")\n");
            MyBuilder.Append("					{\n");
            MyBuilder.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i-1].name + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
            MyBuilder.Append("					}\n");
            MyBuilder.Append("					else\n");
            MyBuilder.Append("					{\n");
            MyBuilder.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" >= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
            MyBuilder.Append("					}\n");
            MyBuilder.Append("				}\n");
            MyBuilder.Append("				vdate=document.form_search.tags(\"input\")[i].name\n");
            MyBuilder.Append("			}\n");
            MyBuilder.Append("			else\n");
            MyBuilder.Append("			{\n");
            // orders and issubmit are excluded because they carry control values, not search
            // terms. flag_date, s_field and search_con fall through to the like branch only when
            // they are non-empty at this point.
            MyBuilder.Append("				if(document.form_search.tags(\"input\")[i].name!=\"orders\" && document.form_search.tags(\"input\")[i].name!=\"issubmit\" ){\n");
            MyBuilder.Append("				tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" like '%\"+trim(document.form_search.tags(\"input\")[i].value)+\"%' and \";\n");
            MyBuilder.Append("				}\n");
            MyBuilder.Append("			}\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("	}\n");
            // Select lists are compared with "=", not like, so the option value must match the
            // column exactly.
            MyBuilder.Append("	for (i = 0; i < document.form_search.tags(\"select\").length; i ++)\n");
            MyBuilder.Append("	{\n");
            MyBuilder.Append("		if (document.form_search.tags(\"select\")[i].value != \"\" )\n");
            MyBuilder.Append("		{\n");
            MyBuilder.Append("			tmpSQL =tmpSQL + document.form_search.tags(\"select\")[i].name + \" = '\"+document.form_search.tags(\"select\")[i].value+\"' and \";\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("	}\n");
            // The trailing " and " stays on the clause; the server removes its last four
            // characters when it reads s_field back.
            MyBuilder.Append(" 	document.form_search.s_field.value = tmpSQL;\n");
            MyBuilder.Append(" 	document.form_search.issubmit.value = \"submit\";\n");
            MyBuilder.Append("     return true;	\n");
            MyBuilder.Append("}\n");
            // Opens js/Calendar.htm as a modal dialog 20 pixels right of and below the cursor,
            // passing the box's current value. The box is overwritten only when the dialog returns
            // a non-empty string, so cancelling keeps the old value.
            MyBuilder.Append("function showCalendar(obj)\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("if(obj!=null)\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("var cursorX = event.x;\n");
            MyBuilder.Append("	var cursorY = event.y;\n");
            MyBuilder.Append("		var sResult = window.showModalDialog('js/Calendar.htm',obj.value,'dialogWidth:220px;dialogHeight:250px;dialogLeft:' + (cursorX + 20) + 'px; dialogTop:' + (cursorY + 20) + 'px;status:no;help:no')\n");
            MyBuilder.Append("		if(sResult!=null && sResult!='') obj.value = sResult;\n");
            MyBuilder.Append("	}\n");
            MyBuilder.Append("}\n");

            // Math.random in the query string gives each open a different URL, so a cached copy of
            // the page is not reused. The dialog's return value is split on ";", and its second
            // part (index 1) goes into the target box.
            MyBuilder.Append("function showCustomer(actorName)\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("	var sOpener 		= new Object();\n");
            MyBuilder.Append("	var Result = window.showModalDialog('select_customer_tmp.aspx?s='+Math.random() ,sOpener,'dialogWidth:890px;dialogHeight:500px;status:no');\n");
            MyBuilder.Append("	if (Result + \"\" != \"undefined\") {\n");
            MyBuilder.Append("		if (Result.length>0)\n");
            MyBuilder.Append("		{\n");
            MyBuilder.Append("			var v	= Result.split(\";\");\n");
            MyBuilder.Append("			actorName.value=v[1];\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("	}\n");
            MyBuilder.Append("}\n");

            // Makes sure the target has a StringValue before the dialog opens. The selection is
            // not taken from the return value; it is read from sOpener.Result, an array of
            // Text/Value objects that the dialog is expected to fill. The Text entries are joined
            // with ";" into the box.
            MyBuilder.Append("function showCustomerarea(actorName)\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("	if(!actorName.StringValue)\n");
            MyBuilder.Append("	{\n");
            MyBuilder.Append("		actorName.StringValue	= \"\";\n");
            MyBuilder.Append("	}\n");
            MyBuilder.Append("	var sOpener 		= new Object();\n");
            MyBuilder.Append("	\n");
            MyBuilder.Append("	var Result = window.showModalDialog('Tree/SelectOneArea.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            MyBuilder.Append("	if (Result + \"\" != \"undefined\") {\n");
            MyBuilder.Append("		var strText=new Array();\n");
            MyBuilder.Append("		\n");
            MyBuilder.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            MyBuilder.Append("		{  \n");
            MyBuilder.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            MyBuilder.Append("			strText.push(sOpener.Result[i].Text);		\n");
            MyBuilder.Append("							\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("		actorName.value			= strText.join(\";\");		\n");
            MyBuilder.Append("	}	\n");
            MyBuilder.Append("}\n");

            // Same pattern as showCustomerarea, with the person picker page: the selected Text
            // values are joined with ";".
            MyBuilder.Append("function showPerson(actorName)\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("	var sOpener 		= new Object();\n");
            MyBuilder.Append("	var Result = window.showModalDialog('Tree/SelectPerson.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            MyBuilder.Append("	if (Result + \"\" != \"undefined\") {\n");
            MyBuilder.Append("		var strText=new Array();\n");
            MyBuilder.Append("		\n");
            MyBuilder.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            MyBuilder.Append("		{  \n");
            MyBuilder.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            MyBuilder.Append("			strText.push(sOpener.Result[i].Text);	\n");
            MyBuilder.Append("								\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("		actorName.value	= strText.join(\";\");\n");
            MyBuilder.Append("	}\n");
            MyBuilder.Append("}\n");

            // Same pattern with the department picker page; the return value only decides whether
            // sOpener.Result is read.
            MyBuilder.Append("function showDepartment(actorName)\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("	var sOpener 		= new Object();\n");
            MyBuilder.Append("	var Result = window.showModalDialog('Tree/SelectDepartment.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            MyBuilder.Append("	if (Result + \"\" != \"undefined\") \n");
            MyBuilder.Append("	{\n");
            MyBuilder.Append("		var strText=new Array();		\n");
            MyBuilder.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            MyBuilder.Append("		{  \n");
            MyBuilder.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            MyBuilder.Append("			strText.push(sOpener.Result[i].Text);		\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("		actorName.value			= strText.join(\";\");	\n");
            MyBuilder.Append("	}\n");
            MyBuilder.Append("}\n");

            // Same pattern with the product-type picker page.
            MyBuilder.Append("function showProductType(actorName)\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("	var sOpener 		= new Object();\n");
            MyBuilder.Append("	var Result = window.showModalDialog('Tree/SelectProductType.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            MyBuilder.Append("	if (Result + \"\" != \"undefined\") {\n");
            MyBuilder.Append("		var strText=new Array();\n");
            MyBuilder.Append("		\n");
            MyBuilder.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            MyBuilder.Append("		{  \n");
            MyBuilder.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            MyBuilder.Append("			strText.push(sOpener.Result[i].Text);		\n");
            MyBuilder.Append("			\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("		actorName.value	= strText.join(\";\");\n");
            MyBuilder.Append("	}\n");
            MyBuilder.Append("}\n");


            // Same pattern with the single-product picker page; any number of returned entries is
            // still joined with ";".
            MyBuilder.Append("function showProduct(actorName)\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("	var sOpener 		= new Object();\n");
            MyBuilder.Append("	var Result = window.showModalDialog('Tree/SelectOneProduct.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            MyBuilder.Append("	\n");
            MyBuilder.Append("	if (Result + \"\" != \"undefined\") \n");
            MyBuilder.Append("	{\n");
            MyBuilder.Append("		var strText=new Array();\n");
            MyBuilder.Append("\n");
            MyBuilder.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            MyBuilder.Append("		{  \n");
            MyBuilder.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            MyBuilder.Append("			strText.push(sOpener.Result[i].Text);		\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("		actorName.value			= strText.join(\";\");			\n");
            MyBuilder.Append("	}\n");
            MyBuilder.Append("}\n");

            // Same pattern with the fee-type picker page.
            MyBuilder.Append("function showFeename(actorName)\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("	var sOpener 		= new Object();	\n");
            MyBuilder.Append("	var Result = window.showModalDialog('Tree/SelectFeeTypeOne.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            MyBuilder.Append("	\n");
            MyBuilder.Append("	if (Result + \"\" != \"undefined\") \n");
            MyBuilder.Append("	{\n");
            MyBuilder.Append("		var strText=new Array();\n");
            MyBuilder.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            MyBuilder.Append("		{  \n");
            MyBuilder.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            MyBuilder.Append("			strText.push(sOpener.Result[i].Text);	\n");
            MyBuilder.Append("		}\n");
            MyBuilder.Append("		actorName.value			= strText.join(\";\");\n");
            MyBuilder.Append("	}	\n");
            MyBuilder.Append("}\n");
            // Shows or hides the element with id calendar0: 0 hides it, and any other value clears
            // display so it shows.
            MyBuilder.Append("function img_calendar(flag)\n");
            MyBuilder.Append("{\n");
            MyBuilder.Append("	if (flag==0)\n");
            MyBuilder.Append("		document.all(\"calendar0\").style.display=\"none\";\n");
            MyBuilder.Append("	else	\n");
            MyBuilder.Append("		document.all(\"calendar0\").style.display=\"\";\n");
            MyBuilder.Append("}\n");
            MyBuilder.Append("</script>\n");

            // JavaScript twin of the VBScript f_goback, so handlers in either language can go back
            // to _webPath.
            MyBuilder.Append("<script>");
            MyBuilder.Append("function f_back()\n");
            MyBuilder.Append("{	document.location.href=\"" + _webPath.ToString() + "\";\n");
            MyBuilder.Append("	//document.form_search.but_back.style.display=\"none\";\n");
            MyBuilder.Append("	//document.location.history.go(-1);\n");
            MyBuilder.Append("}\n");
            MyBuilder.Append("</script>\n");

            return MyBuilder.ToString();
        }
        #endregion

        #region 模糊查询
        /// <summary>
        /// _htItems is a list of Hashtables with the keys showFieldName (label text),
        /// showFieldValue (input name and id, also looked for in the previous search text) and
        /// DateTime. _htRequestItems holds the posted key/value pairs. The method returns the form
        /// markup and appends a summary of the last search to searchText as a side effect.
        /// Descriptors missing showFieldName or showFieldValue leave null entries that are
        /// dereferenced when rendered.
        /// </summary>
        public string page_search_advanced(string _webPath, System.Collections.ArrayList _htItems, System.Collections.Hashtable _htRequestItems, string _tableWidth)
        {

            System.Text.StringBuilder MyBuilder = new System.Text.StringBuilder();
            // onsubmit runs checkSubmit from the JavaScript block, which fills s_field before the
            // post, so that script must be on the same page.
            MyBuilder.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
            MyBuilder.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
            
            // _jj indexes the next descriptor to render. It advances on every pass except i == 4,
            // where the search-button cell is emitted instead. So when there are more than four
            // descriptors, _jj ends at Count - 1 and the last one is rendered after the loop.
            int _jj = 0;

            string[] _showFieldName = new string[_htItems.Count];
            string[] _showFieldValue = new string[_htItems.Count];
            string[] _showDateTime = new string[_htItems.Count];
            string searchCon = "";
            string search = "";
            string searchCondition = "";
            string curPage = "";
            string orders = "";
            string TempsearchText = "";

            // Copies the posted control values into locals. Keys not listed are ignored, and the
            // later keys win if a key occurs twice.
            foreach (System.Collections.DictionaryEntry id in _htRequestItems)
            {
                string get_key = id.Key.ToString();                
                switch (get_key)
                {
                    case "search_con":
                        searchCon = id.Value.ToString();
                        break;
                    case "s_field":
                        if (id.Value.ToString().Length > 0)
                        {
                            // Removes the last four characters, "and " of the final " and " that
                            // checkSubmit appends, and leaves a trailing space. Example: "a like
                            // '%x%' and " becomes "a like '%x%' ".
                            TempsearchText = id.Value.ToString().Substring(0, id.Value.ToString().Length - 4);
                        }
                        break;
                    case "s_condition":
                        searchCondition = id.Value.ToString();
                        break;
                    case "search":
                        search = id.Value.ToString();
                        break;
                    case "curpage":
                        curPage = id.Value.ToString();
                        break;
                    case "orders":
                        orders = id.Value.ToString();
                        break;
                }
            }
            for (int i = 0; i < _htItems.Count; i++)
            {
                // Reads descriptor _jj, not i. On the i == 4 pass the same descriptor is parsed
                // again and then rendered on the next pass.
                System.Collections.Hashtable tmpHastble = _htItems[_jj] as System.Collections.Hashtable;
                foreach (System.Collections.DictionaryEntry _id in tmpHastble)
                {
                    string _get_key = _id.Key.ToString();
                    switch (_get_key)
                    {
                        case "DateTime":
                            {
                                _showDateTime[_jj] = _id.Value.ToString();
                            }
                            break;
                        case "showFieldName":
                            {
                                _showFieldName[_jj] = _id.Value.ToString();
                            }
                            break;
                        case "showFieldValue":
                            {
                                _showFieldValue[_jj] = _id.Value.ToString();
                            }
                            break;
                    }
                }
                // The first field opens the first table row.
                if (i == 0)
                {
                    MyBuilder.Append("<tr>");
                    MyBuilder.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + _showFieldName[_jj].ToString() + "：</div></td>");
                    MyBuilder.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + _showFieldValue[_jj].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + _showFieldValue[_jj].ToString() + "\" size=\"14\"></td>");
                    _jj = _jj + 1;
                }
                else
                {
                    // After four fields the fifth cell of row one holds the search and back
                    // buttons. Its rowspan is the number of rows, Count / 4 rounded up. Six fields
                    // give 6 / 4 + 1 = 2, eight give 8 / 4 = 2, and nine give 9 / 4 + 1 = 3.
                    if (i == 4)
                    {
                        int _endFieldNum = 0;
                        if (_htItems.Count % 4 == 0)
                        {
                            _endFieldNum = _htItems.Count / 4;
                        }
                        else
                        {
                            _endFieldNum = _htItems.Count / 4 + 1;
                        }
                        MyBuilder.Append("<td rowspan=\"" + _endFieldNum.ToString() + "\"  valign=\"center\"><div align=\"center\">");
                        MyBuilder.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
                        string stSearchText = "";
                        // The back button shows only when the last post carried a search clause in
                        // s_field or search_con; otherwise it is hidden with display:none.
                        if (TempsearchText.ToString() != "" || searchCon.ToString() != "")
                        {
                            stSearchText = "";
                        }
                        else
                        {
                            stSearchText = "none";
                        }
                        MyBuilder.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + stSearchText + "\" onclick=\"f_goback()\">");
                        MyBuilder.Append("</div></td></tr>");
                    }
                    else
                    {
                        // Past the first row, i being a multiple of four marks the fourth field of
                        // a row, so the row is closed after it. With nine fields, i == 8 renders
                        // descriptor 7 and closes row two.
                        if (i % 4 == 0)
                        {
                            MyBuilder.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + _showFieldName[_jj].ToString() + "：</div></td>");
                            MyBuilder.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + _showFieldValue[_jj].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + _showFieldValue[_jj].ToString() + "\" size=\"14\" ></td>");
                            MyBuilder.Append("</tr>");
                        }
                        else
                        {
                            MyBuilder.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + _showFieldName[_jj].ToString() + "：</div></td>");
                            MyBuilder.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + _showFieldValue[_jj].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + _showFieldValue[_jj].ToString() + "\" size=\"14\"></td>");
                        }
                        _jj = _jj + 1;
                    }
                }
            }
            // Renders the descriptor left over because the i == 4 pass drew buttons instead.
            // Example: six fields render 0 to 3, then buttons, then 4 in the loop and 5 here.
            if (_htItems.Count > _jj)
            {
                System.Collections.Hashtable tmpHastble = _htItems[_jj] as System.Collections.Hashtable;
                foreach (System.Collections.DictionaryEntry _id in tmpHastble)
                {
                    string _get_key = _id.Key.ToString();
                    switch (_get_key)
                    {
                        case "DateTime":
                            {
                                _showDateTime[_jj] = _id.Value.ToString();
                            }
                            break;
                        case "showFieldName":
                            {
                                _showFieldName[_jj] = _id.Value.ToString();
                            }
                            break;
                        case "showFieldValue":
                            {
                                _showFieldValue[_jj] = _id.Value.ToString();
                            }
                            break;
                    }
                }
                MyBuilder.Append("<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + _showFieldName[_jj].ToString() + "：</div></td>");
                MyBuilder.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + _showFieldValue[_jj].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + _showFieldValue[_jj].ToString() + "\" size=\"14\"></td>");
            }

            // With one to three fields the loop never reaches i == 4, so the buttons go at the end
            // of the single row and close it.
            if (_htItems.Count % 4 != 0)
            {
                if (_htItems.Count < 4)
                {
                    MyBuilder.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
                    MyBuilder.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
                    string stSearchText = "";
                    if (TempsearchText.ToString() != "" || searchCon.ToString() != "")
                    {
                        stSearchText = "";
                    }
                    else
                    {
                        stSearchText = "none";
                    }
                    MyBuilder.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + stSearchText + "\" onclick=\"f_goback()\">");
                    MyBuilder.Append("</div></td></tr>");
                }
            }


            // Hidden fields for the script: ons sets flag_date, and checkSubmit writes s_field and
            // issubmit. search_con and orders carry the posted values forward, HTML-encoded so
            // quotes in them stay inside the value attribute.
            MyBuilder.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            MyBuilder.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
            MyBuilder.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlEncode(searchCon.ToString()) + "\">");
            MyBuilder.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
            MyBuilder.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlEncode(orders.ToString()) + "\">");
            MyBuilder.Append("</table></form> ");

            //取得用户查询字段
            if (TempsearchText != "")
            {
                // Runs only after a search. For each descriptor it looks through the posted clause
                // text for that field and appends "label=value" to searchText.
                for (int iii = 0; iii < _htItems.Count; iii++)
                {
                    // The capturing group makes Regex.Split also return each " and " as its own
                    // element; those pieces pass through the check below like any other element.
                    System.Text.RegularExpressions.Regex myReg = new System.Text.RegularExpressions.Regex(@"( and )");
                    string[] arrayTempsearchText = myReg.Split(" " + TempsearchText.ToString());
                    string strWhere = _showFieldValue[iii].ToString();
                    for (int ii = 0; ii <= arrayTempsearchText.Length - 1; ii++)
                    {
                        // A space is prefixed, so index 0 can never be a match and any occurrence
                        // yields ret > 0. This is a substring test: a field name inside another
                        // column's name also matches.
                        int ret = (" " + arrayTempsearchText[ii]).IndexOf(strWhere);
                        if (ret > 0)
                        {
                            string strTemp = arrayTempsearchText[ii];
                            // A like clause has " '%" before the value and "%'" after it. Example:
                            // " a like '%x%'" has " '%" at index 7, so the value starts at 10 with
                            // length 13 - 7 - 5 = 1, giving "x".
                            int iWhere = strTemp.IndexOf(" '%");
                            if (iWhere > 0)
                            {
                                searchText = searchText + "&nbsp&nbsp" + _showFieldName[iii] + "=" + HttpUtility.HtmlEncode(strTemp.Substring(iWhere + 3, strTemp.Length - iWhere - 5));
                            }
                            else
                            {
                                // Other clauses (= and the date bounds) are cut at " '" instead.
                                // Example: the final element "b = 'y' " has " '" at index 3, so
                                // the value starts at 5 with length 8 - 3 - 4 = 1, giving "y".
                                searchText = searchText + "&nbsp&nbsp" + _showFieldName[iii] + "=" + HttpUtility.HtmlEncode(strTemp.Substring(strTemp.IndexOf(" '") + 2, strTemp.Length - strTemp.IndexOf(" '") - 4));
                            }
                        }
                    }
                }
            }
            // Only the form markup is returned; the search summary stays in searchText.
            return MyBuilder.ToString();
        }
        #endregion
    }
}
