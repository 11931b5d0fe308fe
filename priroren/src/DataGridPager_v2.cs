/*
 * Builds the server-side HTML for a list that can be searched, sorted and paged. page_search and
 * the two page_search_advanced variants render a search form named form_search. datagrid_show runs
 * the list query, renders one page of rows with sortable headers and a pager, and appends the
 * client script returned by JavaScript. The form script writes a filter into hidden fields such as
 * s_field, search_con, issubmit and orders; datagrid_show reads these back from the request
 * Hashtable, merges the filter into the caller's SQL, and repeats it in every paging and sorting
 * link. The advanced search methods also fill the instance field searchText with a readable
 * summary that datagrid_show shows above the grid, so they must run first on the same instance for
 * that summary to appear.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Collections;
using System.Configuration;
using priroren;
//*****************************************
//显示列表*****
namespace priroren
{
/// <summary>
/// The three search renderers and datagrid_show are separate public entry points. They share only
/// searchText below and the element names used by the script from JavaScript.
/// </summary>
public class DataGridPager_v2
{
	
	/// <summary>
	/// Holds the readable summary of the active filter, which datagrid_show shows in a 查询条件 row. It
	/// is only appended to or trimmed, so calling an advanced search method twice on one instance
	/// keeps both summaries.
	/// </summary>
	private string searchText = "";
	//初始化
	public DataGridPager_v2()
	{
	}
	
	/// <summary>
	/// 附件查看
	/// </summary>
	/// <param name="_strSQL"></param>
	private void showAttFile(string _strSQL)
	{
		
	}
	
	//javascript 
	private string JavaScript(string _TotalPage,string _webPath)
	{			
		// Returns the client script that the rendered forms call by name. It has a VBScript block
		// for page-number and simple-search checks, a JavaScript block for checkSubmit and the
		// picker dialogs, and a short block with f_back and CheckAll. _TotalPage sets the upper
		// bound of the page-jump check, and _webPath is the target of the cancel-search functions.
		System.Text.StringBuilder sbPage = new System.Text.StringBuilder();
		
		// VBScript runs only in Internet Explorer. checkSubmit in the JavaScript block below calls
		// formatdate from this block, so the page relies on both languages sharing one global
		// scope.
		sbPage.Append("<SCRIPT LANGUAGE=\"VBSCRIPT\">");
		
		//查询列表
		//----检查用户输入的页码是否合理
		sbPage.Append("function check_page()\n");
		// check_page is the OnSubmit guard of the myDataGrid pager form. An empty curpage box
		// cancels the submit; otherwise checkpage decides.
		sbPage.Append("	if document.myDataGrid.curpage.value<>\"\" then\n");
		sbPage.Append("		if checkpage=true then \n");
		sbPage.Append("			check_page=true\n");
		sbPage.Append("		else\n");
		sbPage.Append("			check_page=false\n");
		sbPage.Append("		end if\n");
		sbPage.Append("	else\n");
		sbPage.Append("		check_page=false\n");
		sbPage.Append("	end if\n");
		sbPage.Append("end function\n");
		
		// Formats a date as yyyy-mm-dd, padding month and day by prefixing "0" and keeping the
		// right two characters. Month 3 gives "03", and month 11 stays "11".
		sbPage.Append("function formatdate(obj)\n");
		sbPage.Append("	formatdate = Year(obj) & \"-\" & Right(\"0\" & Month(obj), 2) & \"-\" & Right(\"0\" & Day(obj), 2) \n");
		sbPage.Append("end function\n");
		
		//----检查查询提交
		sbPage.Append("function check_search()\n");
		// check_search guards the simple search form from page_search. A blank keyword clears the
		// box and cancels the submit; otherwise the result of checksearch decides.
		sbPage.Append("	if trim(document.form_search.s_condition.value)<>\"\" then \n");
		sbPage.Append("		if checksearch=true then \n");
		sbPage.Append("			check_search=true\n");
		sbPage.Append("		else\n");
		sbPage.Append("			check_search=false\n");
		sbPage.Append("		end if\n");
		sbPage.Append("	else\n");
		// Clears a keyword made only of spaces, so the box is empty again after a cancelled
		// submit.
		sbPage.Append("		document.form_search.s_condition.value=\"\"\n");
		sbPage.Append("	'	document.form_search.s_condition.focus()\n");
		sbPage.Append("	'	msgbox \"请输入关键字\"\n");
		sbPage.Append("		check_search=false\n");
		sbPage.Append("	end if\n");
		sbPage.Append("end function\n");
		
		//----判断页码输入是否有效
		sbPage.Append("'----判断页码输入是否有效\n");
		// checkpage validates the typed page number. On each failure it shows a message box, puts
		// focus back in the box and returns false.
		sbPage.Append("function checkpage()\n");
		sbPage.Append("	pagenum=document.myDataGrid.curpage.value\n");
		sbPage.Append("	if pagenum<>\"\"   then\n");
		// Only the first, second and last characters are tested for digits. Appending "1" gives a
		// one-character entry a second character to test, so "5" checks "5", "1" and "5".
		// datagrid_show renders the curpage box with maxlength 3, so these three positions cover
		// every character it can hold.
		sbPage.Append("		if ((asc(left(pagenum,1))-asc(\"0\")<0 or asc(left(pagenum,1))-asc(\"0\")>9) or (asc(mid(pagenum&\"1\",2,1))-asc(\"0\")<0 or asc(mid(pagenum&\"1\",2,1))-asc(\"0\")>9) or (asc(right(pagenum,1))-asc(\"0\")<0 or asc(right(pagenum,1))-asc(\"0\")>9)) then\n");
		sbPage.Append("			msgbox \"请输入数字！\" \n");
		sbPage.Append("			document.myDataGrid.curpage.focus()\n");
		sbPage.Append("			checkpage=false\n");
		sbPage.Append("			exit function\n");
		sbPage.Append("		end if \n");
		// The total page count from datagrid_show is written into the script as a literal. With 7
		// pages, entries of 0 or 8 get the invalid-page message.
		sbPage.Append("		IF pagenum>0 and pagenum<=" + _TotalPage.ToString() + " THEN              \n");
		sbPage.Append("			checkpage=true\n");
		sbPage.Append("		ELSE   \n");
		sbPage.Append("			msgbox \"请输入有效的页号！\" \n");
		sbPage.Append("			document.myDataGrid.curpage.focus()\n");
		sbPage.Append("			checkpage=false\n");
		sbPage.Append("			exit function\n");
		sbPage.Append("		END IF	            \n");
		sbPage.Append("	ELSE\n");
		sbPage.Append("		msgbox \"请输入页号！\"\n");
		sbPage.Append("		document.myDataGrid.curpage.focus()\n");
		sbPage.Append("		checkpage=false\n");
		sbPage.Append("		exit function\n");
		sbPage.Append("	END IF	\n");
		sbPage.Append("end function\n");
		
		//----根据用户选择及输入的条件组成查询条件
		sbPage.Append("'----根据用户选择及输入的条件组成查询条件\n");
		// checksearch turns the chosen field and keyword into a where clause and stores it in
		// search_con. It returns false when search_chk rejects the keyword or no field is
		// selected.
		sbPage.Append("function checksearch()\n");
		sbPage.Append("	if search_chk()=true and document.form_search.s_field.options.value<>\"\" then\n");
		sbPage.Append("		search_con1=\" where \"\n");
		sbPage.Append("		if document.form_search.flag_date.value=\"date\" then\n");
		// For a date field, marked by ons through flag_date, the column is compared as text.
		// convert with style 120 into varchar(10) keeps the yyyy-mm-dd part, so the keyword is
		// matched against that text.
		sbPage.Append("			search_con1=search_con1 & \" convert(varchar(10), \" & document.form_search.s_field.options.value & \" ,120) \"\n");
		sbPage.Append("		else\n");
		sbPage.Append("			search_con1=search_con1 &document.form_search.s_field.options.value&\" \"\n");
		sbPage.Append("		end if\n");
		sbPage.Append("		if trim(document.form_search.s_condition.value)=\"\" then\n");
		sbPage.Append("			search_con1=\"\"\n");
		sbPage.Append("		else\n");
		// Wraps the trimmed keyword in % wildcards. Keyword ab on field name gives " where name
		// like '%ab%'".
		sbPage.Append("			search_con1=search_con1 &\" like '\"&\"%\"& trim(document.form_search.s_condition.value) &\"%\"&\"'\"\n");
		sbPage.Append("		end if\n");
		// The same clause also goes into the grid form's hidden search_con, keeping the two forms
		// in step.
		sbPage.Append("		document.form_search.search_con.value=search_con1		\n");
		sbPage.Append("		document.myDataGrid.search_con.value=search_con1		\n");
		sbPage.Append("		checksearch=true\n");
		sbPage.Append("	else		\n");
		sbPage.Append("		checksearch=false\n");
		sbPage.Append("	end if\n");
		sbPage.Append("	\n");
		sbPage.Append("end function\n");
		
		//----察看查询条件的有效性
		sbPage.Append("function search_chk()\n");
		sbPage.Append("	'if document.form_search.s_field.value=\"\" then\n");
		sbPage.Append("	'	msgbox \"请选择查询字段！\"\n");
		sbPage.Append("	'	search_chk=false\n");
		sbPage.Append("	'	document.form_search.s_field.focus()\n");
		sbPage.Append("	'	exit function\n");
		sbPage.Append("	'end if\n");
		// Rejects any keyword containing #, &, a double quote (chr 34) or a single quote (chr 39).
		// checksearch puts the keyword between single quotes as it stands.
		sbPage.Append("\tif (instr(document.form_search.s_condition.value,\"#\")>0 or instr(document.form_search.s_condition.value,\"&\")>0 \tor instr(document.form_search.s_condition.value,chr(34))>0 or instr(document.form_search.s_condition.value,chr(39)) >0) then\n");
		sbPage.Append("\t\tmsgbox \"输入中含有特殊字符\"+chr(35)+\",\"+chr(38)+\"或引号！\"+\"请重新输入正确字符！\"\n");
		sbPage.Append("		document.form_search.s_condition.focus()\n");
		sbPage.Append("		search_chk=false\n");
		sbPage.Append("	else\n");
		sbPage.Append("		search_chk=true\n");
		sbPage.Append("	end if\n");
		sbPage.Append("end function\n");
		
		//----如果是时间查询
		sbPage.Append("function ons(s_date)\n");
		// ons is the onchange handler of page_search's field list and receives the
		// comma-terminated list of date fields. The added leading comma puts commas on both sides
		// of every name: with "a,c,", choosing c searches ",a,c," for ",c,", and a field named ca
		// cannot match.
		sbPage.Append("	s_date=\",\"&s_date\n");
		sbPage.Append("	if instr(s_date,\",\"&document.form_search.s_field.value&\",\")>0  then \n");
		sbPage.Append("		dayt1=\"yyyy-mm-dd\"\n");
		sbPage.Append("		document.form_search.s_condition.value=dayt1\n");
		// flag_date="date" makes checksearch wrap the column in convert. Choosing a non-date field
		// clears the flag and removes the yyyy-mm-dd placeholder if it is still there.
		sbPage.Append("		document.form_search.flag_date.value=\"date\"\n");
		sbPage.Append("		'img_calendar(1)\n");
		sbPage.Append("	else \n");
		// Only the untouched placeholder is removed; a keyword the user typed is kept when the
		// field changes.
		sbPage.Append("		if trim(document.form_search.s_condition.value)=\"yyyy-mm-dd\" then\n");
		sbPage.Append("			document.form_search.s_condition.value=\"\"\n");
		sbPage.Append("		end if\n");
		sbPage.Append("		document.form_search.flag_date.value=\"\"\n");
		sbPage.Append("		'img_calendar(0)\n");
		sbPage.Append("	end if\n");
		sbPage.Append("	document.form_search.s_condition.focus()\n");
		sbPage.Append("end function\n");
		
		//----取消查询状态
		sbPage.Append("function f_goback()\n");
		// f_goback loads _webPath as given, which drops the posted filter. The return button of
		// every search form calls it.
		sbPage.Append("	document.location.href=\"" + _webPath.ToString() + "\"\n");
		sbPage.Append("	'document.location.history.go(-1)\n");
		sbPage.Append("	'document.form_search.but_back.style.display=\"none\"\n");
		sbPage.Append("end function\n");
		sbPage.Append("</script>\n");
		
		// Holds the JavaScript helpers used by the advanced search forms and by the grid.
		sbPage.Append("<script language=\"Javascript\">\n");

		// Strips leading and trailing spaces only; tabs and other whitespace stay. An empty string
		// returns "".
		sbPage.Append("function trim(strSource){\n");
		sbPage.Append("	var i;\n");
		sbPage.Append("	var sTemp;\n");
		sbPage.Append("	var iIndex;\n");
		sbPage.Append("	i=strSource.length;\n");
		sbPage.Append("	if (i==0) return \"\";\n");
		sbPage.Append("	sTemp=strSource;\n");
		sbPage.Append("	for (iIndex=0;iIndex<i;iIndex++){\n");
		sbPage.Append("		if (strSource.substring(iIndex,iIndex+1)==\" \"){\n");
		sbPage.Append("		}else{\n");
		sbPage.Append("			sTemp=strSource.substring(iIndex,i);\n");
		sbPage.Append("			break;\n");
		sbPage.Append("		}\n");
		sbPage.Append("	}\n");
		// When iIndex reaches the length, every character was a space, so the result is "".
		sbPage.Append("	if(iIndex==i) return \"\";\n");
		sbPage.Append("	for (iIndex=sTemp.length;iIndex>0;iIndex--){\n");
		sbPage.Append("		if (sTemp.substring(iIndex-1,iIndex)==\" \"){\n");
		sbPage.Append("		}else{\n");
		sbPage.Append("			sTemp=sTemp.substring(0,iIndex);\n");
		sbPage.Append("		break;\n");
		sbPage.Append("		}\n");
		sbPage.Append("	}\n");
		sbPage.Append("	return sTemp;\n");
		sbPage.Append("}\n");

		// checkSubmit is the onsubmit handler of the advanced search forms. It turns every filled
		// input and select in form_search into a "column op 'value' and " piece, using each
		// control's name as the column, and posts the pieces in s_field. Every piece ends with "
		// and ", so a non-empty result does too, and the server strips that tail.
		sbPage.Append("function checkSubmit()\n");
		sbPage.Append("{\n");
		sbPage.Append("	var i = 0;\n");
		sbPage.Append("	var tmpSQL = \"\";\n");
		sbPage.Append("	var vdate=\"\";\n");
		sbPage.Append("	var j=0;\n");
		// Clearing the carried condition makes datagrid_show build the filter from s_field instead
		// of reusing search_con.
		sbPage.Append("document.form_search.search_con.value=\"\";");
		// tags("input") also returns the hidden inputs. Empty ones fail the value test, and orders
		// and issubmit are excluded by name below.
		sbPage.Append("	for (i = 0; i < document.form_search.tags(\"input\").length; i ++)\n");
		sbPage.Append("	{\n");
		sbPage.Append("		if (document.form_search.tags(\"input\")[i].value != \"\" )\n");
		sbPage.Append("		{\n");
		// Date inputs are marked myType="datetime". The first filled one becomes a lower bound
		// (>=), and a following one becomes an upper bound (<=) on the same column.
		sbPage.Append("			if(document.form_search.tags(\"input\")[i].myType==\"datetime\")\n");
		sbPage.Append("			{\n");
		// vdate holds the name of the last filled date input. With start=D1 and end=D2 the result
		// is "start >= 'D1' and start <= 'D2' and ", so both bounds name the first input's column.
		sbPage.Append("				if (vdate!=\"\")\n");
		sbPage.Append("				{			      \n");
		sbPage.Append("					tmpSQL =tmpSQL + vdate + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
		sbPage.Append("				}\n");
		sbPage.Append("				else\n");
		sbPage.Append("				{\n");
		// When the previous input is a date input left empty, this filled one becomes an upper
		// bound on that previous input's column.
		sbPage.Append("\t\t\t\t\tif(document.form_search.tags(\"input\")[i-1].myType==\"datetime\")\n");
		sbPage.Append("\t\t\t\t\t{\n");
		sbPage.Append("\t\t\t\t\t\ttmpSQL =tmpSQL + document.form_search.tags(\"input\")[i-1].name + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
		sbPage.Append("\t\t\t\t\t}\n");
		sbPage.Append("\t\t\t\t\telse\n");
		sbPage.Append("\t\t\t\t\t{\n");
		// A date input with no earlier date input becomes a lower bound on its own column, after
		// formatdate pads the value to yyyy-mm-dd.
		sbPage.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" >= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
		sbPage.Append("\t\t\t\t\t}\n");
		sbPage.Append("				}\n");
		// vdate is recorded only after a filled date input, because the enclosing test skips empty
		// values.
		sbPage.Append("				vdate=document.form_search.tags(\"input\")[i].name\n");
		sbPage.Append("			}\n");
		sbPage.Append("			else\n");
		sbPage.Append("			{\n");
		// Other filled text inputs become substring matches on the trimmed value. orders and
		// issubmit hold paging state, not criteria.
		sbPage.Append("				if(document.form_search.tags(\"input\")[i].name!=\"orders\" && document.form_search.tags(\"input\")[i].name!=\"issubmit\" ){\n");
		sbPage.Append("				tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" like '%\"+trim(document.form_search.tags(\"input\")[i].value)+\"%' and \";\n");
		sbPage.Append("				}\n");
		sbPage.Append("			}\n");
		sbPage.Append("		}\n");
		sbPage.Append("	}\n");
		// Each chosen drop-down value is matched exactly. The blank first option that
		// page_search_advanced_ adds produces no condition.
		sbPage.Append("	for (i = 0; i < document.form_search.tags(\"select\").length; i ++)\n");
		sbPage.Append("	{\n");
		sbPage.Append("		if (document.form_search.tags(\"select\")[i].value != \"\" )\n");
		sbPage.Append("		{\n");
		sbPage.Append("			tmpSQL =tmpSQL + document.form_search.tags(\"select\")[i].name + \" = '\"+document.form_search.tags(\"select\")[i].value+\"' and \";\n");
		sbPage.Append("		}\n");
		sbPage.Append("	}\n");
		// The combined pieces go to the server in s_field. issubmit="submit" tells datagrid_show
		// that the filter came from this form rather than from a paging or sort link.
		sbPage.Append(" 	document.form_search.s_field.value = tmpSQL;\n");
		sbPage.Append(" 	document.form_search.issubmit.value = \"submit\";\n");
		sbPage.Append("     return true;	\n");
		
		sbPage.Append("}\n");

		
		// Opens js/Calendar.htm as a modal dialog offset 20 pixels from the event's x and y,
		// passing the field's current value. Only a non-empty result is written back.
		sbPage.Append("function showCalendar(obj)\n");
		sbPage.Append("{\n");
		sbPage.Append("if(obj!=null)\n");
		sbPage.Append("{\n");
		sbPage.Append("var cursorX = event.x;\n");
		sbPage.Append("	var cursorY = event.y;\n");
		sbPage.Append("		var sResult = window.showModalDialog('js/Calendar.htm',obj.value,'dialogWidth:220px;dialogHeight:250px;dialogLeft:' + (cursorX + 20) + 'px; dialogTop:' + (cursorY + 20) + 'px;status:no;help:no')\n");
		sbPage.Append("		if(sResult!=null && sResult!='') obj.value = sResult;\n");
		sbPage.Append("	}\n");
		sbPage.Append("}\n");
		
		// Opens the customer picker. The Math.random() query value makes each URL different, so a
		// cached copy of the dialog page is not reused.
		sbPage.Append("function showCustomer(actorName)\n");
		sbPage.Append("{\n");
		sbPage.Append("	var sOpener 		= new Object();\n");
		sbPage.Append("	var Result = window.showModalDialog('select_customer_tmp.aspx?s='+Math.random() ,sOpener,'dialogWidth:890px;dialogHeight:500px;status:no');\n");
		sbPage.Append("	if (Result + \"\" != \"undefined\") {\n");
		sbPage.Append("		if (Result.length>0)\n");
		sbPage.Append("		{\n");
		// The picker returns a ;-separated string, and the field receives its second part, so
		// "a;b" fills in b.
		sbPage.Append("			var v	= Result.split(\";\");\n");
		sbPage.Append("			actorName.value=v[1];\n");
		sbPage.Append("		}\n");
		sbPage.Append("	}\n");
		sbPage.Append("}\n");
		
		// showCustomerarea and the similar show* pickers below pass the dialog an empty object.
		// They then read an array from sOpener.Result, with entries having Text and Value, and
		// fill the field with all Texts joined by ";".
		sbPage.Append("function showCustomerarea(actorName)\n");
		sbPage.Append("{\n");
		// Gives the target field an empty StringValue property when it has none.
		sbPage.Append("	if(!actorName.StringValue)\n");
		sbPage.Append("	{\n");
		sbPage.Append("		actorName.StringValue	= \"\";\n");
		sbPage.Append("	}\n");
		sbPage.Append("	var sOpener 		= new Object();\n");
		sbPage.Append("\t\n");
		sbPage.Append("	var Result = window.showModalDialog('Tree/SelectOneArea.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
		// Adding "" turns a missing return value into the text "undefined", which is how a dialog
		// that returned nothing is detected.
		sbPage.Append("	if (Result + \"\" != \"undefined\") {\n");
		sbPage.Append("		var strText=new Array();\n");
		sbPage.Append("\t\t\n");
		sbPage.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
		sbPage.Append("		{  \n");
		sbPage.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
		sbPage.Append("			strText.push(sOpener.Result[i].Text);		\n");
		sbPage.Append("\t\t\t\t\t\t\t\n");
		sbPage.Append("		}\n");
		// Two chosen entries with texts X and Y fill the field with "X;Y".
		sbPage.Append("		actorName.value			= strText.join(\";\");		\n");
		sbPage.Append("	}	\n");
		sbPage.Append("}\n");
		
		// Same pattern as showCustomerarea, using the person picker page.
		sbPage.Append("function showPerson(actorName)\n");
		sbPage.Append("{\n");
		sbPage.Append("	var sOpener 		= new Object();\n");
		sbPage.Append("	var Result = window.showModalDialog('Tree/SelectPerson.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
		sbPage.Append("	if (Result + \"\" != \"undefined\") {\n");
		sbPage.Append("		var strText=new Array();\n");
		sbPage.Append("\t\t\n");
		sbPage.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
		sbPage.Append("		{  \n");
		sbPage.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
		sbPage.Append("			strText.push(sOpener.Result[i].Text);	\n");
		sbPage.Append("\t\t\t\t\t\t\t\t\n");
		sbPage.Append("		}\n");
		sbPage.Append("\t\tactorName.value\t= strText.join(\";\");\n");
		sbPage.Append("	}\n");
		sbPage.Append("}\n");
		
		// Same pattern as showCustomerarea, using the department picker page.
		sbPage.Append("function showDepartment(actorName)\n");
		sbPage.Append("{\n");
		sbPage.Append("	var sOpener 		= new Object();\n");
		sbPage.Append("	var Result = window.showModalDialog('Tree/SelectDepartment.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
		sbPage.Append("	if (Result + \"\" != \"undefined\") \n");
		sbPage.Append("	{\n");
		sbPage.Append("		var strText=new Array();		\n");
		sbPage.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
		sbPage.Append("		{  \n");
		sbPage.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
		sbPage.Append("			strText.push(sOpener.Result[i].Text);		\n");
		sbPage.Append("		}\n");
		sbPage.Append("		actorName.value			= strText.join(\";\");	\n");
		sbPage.Append("	}\n");
		sbPage.Append("}\n");
		
		// Same pattern as showCustomerarea, using the product-type picker page.
		sbPage.Append("function showProductType(actorName)\n");
		sbPage.Append("{\n");
		sbPage.Append("	var sOpener 		= new Object();\n");
		sbPage.Append("	var Result = window.showModalDialog('Tree/SelectProductType.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
		sbPage.Append("	if (Result + \"\" != \"undefined\") {\n");
		sbPage.Append("		var strText=new Array();\n");
		sbPage.Append("\t\t\n");
		sbPage.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
		sbPage.Append("		{  \n");
		sbPage.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
		sbPage.Append("			strText.push(sOpener.Result[i].Text);		\n");
		sbPage.Append("\t\t\t\n");
		sbPage.Append("		}\n");
		sbPage.Append("\t\tactorName.value\t= strText.join(\";\");\n");
		sbPage.Append("	}\n");
		sbPage.Append("}\n");
		
		// Same pattern as showCustomerarea, using the product picker page.
		sbPage.Append("function showProduct(actorName)\n");
		sbPage.Append("{\n");
		sbPage.Append("	var sOpener 		= new Object();\n");
		sbPage.Append("	var Result = window.showModalDialog('Tree/SelectOneProduct.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
		sbPage.Append("	\n");
		sbPage.Append("	if (Result + \"\" != \"undefined\") \n");
		sbPage.Append("	{\n");
		sbPage.Append("		var strText=new Array();\n");
		sbPage.Append("\n");
		sbPage.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
		sbPage.Append("		{  \n");
		sbPage.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
		sbPage.Append("			strText.push(sOpener.Result[i].Text);		\n");
		sbPage.Append("		}\n");
		sbPage.Append("\t\tactorName.value\t\t\t= strText.join(\";\");\t\t\t\n");
		sbPage.Append("	}\n");
		sbPage.Append("}\n");
		
		// Same pattern as showCustomerarea, using the fee-type picker page.
		sbPage.Append("function showFeename(actorName)\n");
		sbPage.Append("{\n");
		sbPage.Append("	var sOpener 		= new Object();	\n");
		sbPage.Append("	var Result = window.showModalDialog('Tree/SelectFeeTypeOne.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
		sbPage.Append("	\n");		
		sbPage.Append("	if (Result + \"\" != \"undefined\") \n");
		sbPage.Append("	{\n");
		sbPage.Append("		var strText=new Array();\n");
		sbPage.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
		sbPage.Append("		{  \n");
		sbPage.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
		sbPage.Append("			strText.push(sOpener.Result[i].Text);	\n");
		sbPage.Append("		}\n");
		sbPage.Append("		actorName.value			= strText.join(\";\");\n");
		sbPage.Append("	}	\n");
		sbPage.Append("}\n");
		
		// Shows or hides the element calendar0: flag 0 hides it, and any other value shows it.
		sbPage.Append("function img_calendar(flag)\n");
		sbPage.Append("{\n");
		sbPage.Append("	if (flag==0)\n");
		sbPage.Append("		document.all(\"calendar0\").style.display=\"none\";\n");
		sbPage.Append("	else	\n");
		sbPage.Append("		document.all(\"calendar0\").style.display=\"\";\n");
		sbPage.Append("}\n");
		sbPage.Append("</script>\n");
		
		sbPage.Append("<script>");

		// JavaScript twin of the VBScript f_goback; it also returns to _webPath.
		sbPage.Append("function f_back()\n");
		sbPage.Append("{	document.location.href=\"" + _webPath.ToString() + "\";\n");
		sbPage.Append("	//document.form_search.but_back.style.display=\"none\";\n");
		sbPage.Append("	//document.location.history.go(-1);\n");
		sbPage.Append("}\n");

		// Select-all handler for the chkall checkbox that datagrid_show puts in the last header
		// cell. Every other element of the form takes chkall's checked state.
		sbPage.Append("function CheckAll(form)");
		sbPage.Append("{");
		sbPage.Append("for (var i=0;i<form.elements.length;i++)");
		sbPage.Append("  {");
		sbPage.Append("  var e = form.elements[i];");
		sbPage.Append(" if (e.name != 'chkall')");
		sbPage.Append("     e.checked = form.chkall.checked;");
		sbPage.Append("  } ");
		sbPage.Append("}");
		sbPage.Append("</script>\n");
		
		return sbPage.ToString();
		
	}

	
	//***********显示查询框******分高级***********
	public string page_search_advanced(string _webPath,ArrayList _htItems,Hashtable _htRequestItems,string _tableWidth)
	{
		
		// Renders form_search with one text box per item, three items to a row, and the search and
		// return buttons in a cell that spans the rows. It then adds the hidden fields that
		// checkSubmit fills, and finally turns the posted s_field into the searchText summary.
		// Each Hashtable in _htItems must hold showFieldName and showFieldValue: the label, and
		// the input name that checkSubmit writes into the filter as the column.
		System.Text.StringBuilder str_search=new System.Text.StringBuilder();
		
		
		// onsubmit calls checkSubmit without returning its value, so the form always posts
		// whatever checkSubmit leaves in s_field.
		str_search.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
		str_search.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
		
		// These arrays are filled by position t as each item is rendered, so entries beyond the
		// items read so far stay null.
		string[] showFieldName=new string[_htItems.Count];
		string[] showFieldValue=new string[_htItems.Count];
		string[] showFieldValueFormat=new string[_htItems.Count];
		string strSearch_con="";
		string strSearch="";
		string strS_condition="";
		string strOrders="";
		string str_s_field="";
		string strCurpage="";
		
		//始化类的属性
		foreach (DictionaryEntry de in _htRequestItems)
		{
			string key =de.Key.ToString();
			switch (key)  
			{
				case "search_con":       
					strSearch_con=de.Value.ToString();
					break;
				case "s_field":
					// Drops the trailing "and " that checkSubmit leaves, so "name like '%ab%' and
					// " becomes "name like '%ab%' ". Values shorter than 4 characters leave
					// str_s_field empty.
					if (de.Value.ToString().Length>=4)
					{
						str_s_field=de.Value.ToString().Substring(0,de.Value.ToString().Length-4);
					}
					break;
				//预设search查询字串
				case "s_condition":
					strS_condition=de.Value.ToString();
					break;       
				case "search":
					strSearch=de.Value.ToString();
					break;
				case "curpage":
					strCurpage=de.Value.ToString();
					break;   
				case "orders":
					strOrders=de.Value.ToString();
					break;
			}
		}
		
		
		//按照htItems循环
		int t=0;
		// i counts layout slots and t counts items. Slot 3 holds the button cell and uses no item,
		// so after it t runs one behind i, and the loop renders Count-1 items when Count exceeds
		// 3.
		for(int i=0;i<_htItems.Count;i++)
		{
			// Items are read by t, not i, so the item shown in slot i (for i > 3) is item i-1.
			Hashtable hsItem = _htItems[t] as Hashtable;
			foreach (DictionaryEntry de in hsItem)
			{
				string key =de.Key.ToString();
				switch (key)  
				{
					case "DateTime":  
						showFieldValueFormat[t]=de.Value.ToString();
						break;
					//页面显示项目
					case "showFieldName":
						showFieldName[t]=de.Value.ToString();
						break;

					//需要查询的字段
					case "showFieldValue":
						showFieldValue[t]=de.Value.ToString();
						break;
				}
			}
		
		
			// Slot 0 opens the first table row.
			if (i==0)
			{
				//*****************   1  ***********
				str_search.Append("<tr>");
				str_search.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[t].ToString()+"：</div></td>");
				str_search.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\"></td>");
				t++;
				
				
			}else
			{
				//*****************   搜索按钮  和结束 换行  前面内容样式***********
				if (i==3)
				{
					// The number of field rows, item count divided by three and rounded up,
					// becomes the button cell's rowspan. 7 items give 7/3+1 = 3.
					int t_count=0;
					if(_htItems.Count%3==0)
						t_count=_htItems.Count/3;
					else
						t_count=_htItems.Count/3+1;
					
					str_search.Append("<td rowspan=\""+t_count.ToString()+"\"  valign=\"center\"><div align=\"center\">");
					str_search.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
					string str12="";
					// The return button is visible only while a filter is active, that is when
					// s_field or search_con arrived non-empty; otherwise display:none hides it.
					if(str_s_field.ToString()!="" || strSearch_con.ToString()!="")
					{
						str12="";
					}else
					{
						str12="none";
					}
					
					str_search.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+str12.ToString()+"\" onclick=\"f_goback()\">");
					str_search.Append("</div></td></tr>");
				
				}else
				{
					// Slots at multiples of three after slot 3 render their field and then close
					// the row.
					if (i%3==0)
					{
						
						str_search.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[t].ToString()+"：</div></td>");
						str_search.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" ></td>");
						str_search.Append("</tr>");
						//**************同上***********
					}else		
					{
						str_search.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[t].ToString()+"：</div></td>");
						str_search.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\"></td>");
					}
					t++;
				}
			}
			
		}
		// Renders the item the slot loop left over. With 5 items, slots 0 to 2 show items 0 to 2,
		// slot 3 holds the buttons, slot 4 shows item 3, and this block shows item 4. With 3 or
		// fewer items t already equals Count, so nothing is added.
		if (_htItems.Count >t)	
		{
			Hashtable hsItem = _htItems[t] as Hashtable;
			foreach (DictionaryEntry de in hsItem)
			{
				string key =de.Key.ToString();
				switch (key)  
				{
					case "DateTime":  
						showFieldValueFormat[t]=de.Value.ToString();
						break;
					//页面显示项目
					case "showFieldName":
						showFieldName[t]=de.Value.ToString();
						break;
					//需要查询的字段
					case "showFieldValue":
						showFieldValue[t]=de.Value.ToString();
						break;
				}
			}
			str_search.Append("<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[t].ToString()+"：</div></td>");
			str_search.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\"></td>");
		}
		// With 1 to 3 items there is no slot 3, so the buttons go here in a cell that closes the
		// single row. Larger counts placed them at slot 3.
		if (_htItems.Count%3!=0 || _htItems.Count==3)
		{
			//**条件没有少于3条的*********
			if (_htItems.Count<=3)
			{
				str_search.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
				str_search.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
				string str1="";
				if(str_s_field.ToString()!="" || strSearch_con.ToString()!="")
				{
					str1="";
				}else
				{
					str1="none";
				}
				str_search.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+str1.ToString()+"\" onclick=\"f_goback()\">");
				str_search.Append("</div></td></tr>");
			}
		}
		/*********进行查询参数变量显示开始******=============*/
		str_search.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
		// Rendered empty; checkSubmit fills it at submit time.
		str_search.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
		// Echoes the posted condition, encoded for an HTML attribute. checkSubmit clears it before
		// each search submit.
		str_search.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(strSearch_con.ToString()) + "\">");
		str_search.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
		str_search.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlAttributeEncode(strOrders.ToString()) + "\">");
		str_search.Append("</table></form> ");
		
		//使查询字符串变成中文选择的名称
		if (str_s_field!="")
		{
			//将查询参数值变成汉字意思显示
			for(int i=0;i<_htItems.Count;i++)
			{
				// Because of the capturing group, Regex.Split also returns the " and " separators
				// as items between the condition pieces.
				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"( and )");
				// The leading space, plus the one added in the test below, puts a field name at
				// the start of a piece at an index above 0, which the test requires.
				string[] strs_s_field = regex.Split(" "+str_s_field.ToString());
				string str_searchtxt=showFieldValue[i].ToString() ;
				for(int ix=0;ix<=strs_s_field.Length-1;ix++)
				{
					// Any occurrence of the name counts, including inside a longer column name,
					// such as code inside zipcode.
					int iy=(" "+strs_s_field[ix]).IndexOf(str_searchtxt);
					if (iy>0)
					{
						string tmp_str_s_field=strs_s_field[ix];
						// A like piece keeps its value between '% and %: for "name like '%ab%'",
						// iz is 9 and Substring(12, 16-9-5) gives "ab". Other pieces are cut after
						// the opening quote, so "type = 'A' " with its trailing space gives
						// Substring(8, 1) = "A".
						int iz=tmp_str_s_field.IndexOf(" '%");
						if (iz>0)//   ' 
							searchText+="&nbsp&nbsp"+showFieldName[i] +"="+ tmp_str_s_field.Substring(iz+3,tmp_str_s_field.Length -iz-5);
						else
							searchText+="&nbsp&nbsp"+showFieldName[i] +"=" + tmp_str_s_field.Substring(tmp_str_s_field.IndexOf(" '")+2,tmp_str_s_field.Length -tmp_str_s_field.IndexOf(" '")-4);
					}
				}
				
			}
		}
		return  str_search.ToString();
	}
	
		//显示查询高级查询
	public string page_search_advanced_(string _webPath,ArrayList _htItems,Hashtable _htRequestItems,string _tableWidth)
	{
		
		// Same layout and request handling as page_search_advanced, but each item's linkType picks
		// the editor. The choices are a text box with a calendar or picker button, a drop-down
		// filled by SQL for "select", or a plain text box. Every item must carry linkType,
		// showFieldName and showFieldValue, because a missing entry stays null and its ToString
		// call throws. The summary uses comma-separated entries and has special wording for a 开始日期
		// range.
		System.Text.StringBuilder str_search=new System.Text.StringBuilder();
		// searchT collects one item's label cell and editor cell before they are appended. Slot 0
		// starts from this empty value, and later slots reset it.
		string searchT="";
		
		str_search.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
		str_search.Append("<table><tr><td height=3></td></table>");
		str_search.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
		
		string[] showFieldName=new string[_htItems.Count];
		string[] showFieldValue=new string[_htItems.Count];
		string[] showFieldValueFormat=new string[_htItems.Count];
		//下拉值(如果是string类型有值)
		string[] showFieldLinkUrl=new string[_htItems.Count];
		// Holds each item's linkType. For "select", linkUrl holds a SQL query rather than a URL.
		string[] showFieldLinkType=new string[_htItems.Count];
		
		string strSearch_con="";
		string strSearch="";
		string strS_condition="";
		string strOrders="";
		string str_s_field="";
		string strCurpage="";
		
		//始化类的属性
		foreach (DictionaryEntry de in _htRequestItems)
		{
			string key =de.Key.ToString();
			switch (key)  
			{
				case "search_con":       
					strSearch_con=de.Value.ToString();
					break;
				case "s_field":
					if (de.Value.ToString().Length>=4)
					{
						str_s_field=de.Value.ToString().Substring(0,de.Value.ToString().Length-4);
					}
					break;
				//预设search查询字串
				case "s_condition":
					strS_condition=de.Value.ToString();
					break;       
				case "search":
					strSearch=de.Value.ToString();
					break;
				case "curpage":
					strCurpage=de.Value.ToString();
					break;   
				case "orders":
					strOrders=de.Value.ToString();
					break;
			}
		}
		
		
		//按照htItems循环
		int t=0;
		// Uses the same slot-versus-item counting as page_search_advanced: slot 3 holds the
		// buttons, so items are read by t.
		for(int i=0;i<_htItems.Count;i++)
		{
			Hashtable hsItem = _htItems[t] as Hashtable;
			foreach (DictionaryEntry de in hsItem)
			{
				string key =de.Key.ToString();
				switch (key)  
				{
					case "linkUrl":       
						showFieldLinkUrl[t]=de.Value.ToString();
						break;
					case "linkType":       
						showFieldLinkType[t]=de.Value.ToString();
						break;
					case "DateTime":  
						showFieldValueFormat[t]=de.Value.ToString();
						break;
					//页面显示项目
					case "showFieldName":
						showFieldName[t]=de.Value.ToString();
						break;

					//需要查询的字段
					case "showFieldValue":
						showFieldValue[t]=de.Value.ToString();
						break;
				}
			}
		
			string showFieldValue_strs="";
			// For a select item, the query in linkUrl runs on every render. It uses a connection
			// built from the ConnectionString app setting, which the finally block closes.
			if(showFieldLinkType[t].ToString()=="select")
			{
				SqlConnection conn=new SqlConnection();
				string connStr=System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
				conn.ConnectionString=connStr;
				conn.Open();	
				try
				{
				//得到显示列表
				string querystrs="";
				querystrs=showFieldLinkUrl[t].ToString();
				if (querystrs!="")
				{
					//定义数据集
					SqlCommand adpCmd = new SqlCommand(querystrs, conn);
					// The query must return a column named name. Each value becomes both the
					// option value and its text, encoded for HTML.
					SqlDataReader myreader = adpCmd.ExecuteReader();		
					//***********得到select的名称list示例***********************
					showFieldValue_strs="<select id=\""+showFieldValue[t].ToString()+"\" name=\""+showFieldValue[t].ToString()+"\"  style=\"font:9pt;width:100%\" >";
					// The empty first option lets the user leave the field unset, and checkSubmit
					// skips selects whose value is empty.
					showFieldValue_strs+="<option value=\"\"></option>";
					while (myreader.Read())
					{
						showFieldValue_strs=showFieldValue_strs+"<option value=\""+ HttpUtility.HtmlAttributeEncode(myreader["name"].ToString()) +"\">"+ HttpUtility.HtmlEncode(myreader["name"].ToString()) +"</option>";
					}		
					showFieldValue_strs+="</select>";
					
					myreader.Close();myreader=null;
					adpCmd.Dispose();adpCmd=null;
				}
				}
				finally
				{
				conn.Close();
				conn.Dispose();
				}
				conn=null;
			}
		
			if (i==0)
			{
				searchT=searchT+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[t].ToString()+"：</div></td>";
				searchT=searchT+"<td width=\"16%\" valign=\"baseline\">";
				//*****************   1  ***********
				str_search.Append("<tr>");
				// Every editor is a text input marked myType="string". datetime adds a calendar
				// button, and each select* type adds a link that opens the matching picker from
				// the JavaScript method. The input is passed by its name written as a script
				// identifier.
				switch(showFieldLinkType[t].ToString())
				{
					case "datetime":
						searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
						searchT=searchT+"<label onclick=\"showCalendar("+showFieldValue[t].ToString()+")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
						break;
					case "selectperson":
						searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
						searchT=searchT+"<A onclick=\"showPerson("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectdepartment":
						searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
						searchT=searchT+"<A onclick=\"showDepartment("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectcustomer":
						searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
						searchT=searchT+"<A onclick=\"showCustomer("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectcustomerarea":
						searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
						searchT=searchT+"<A onclick=\"showCustomerarea("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectfeename":
						searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
						searchT=searchT+"<A onclick=\"showFeename("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectproduct":
						searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
						searchT=searchT+"<A onclick=\"showProduct("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectproducttype":
						searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
						searchT=searchT+"<A onclick=\"showProductType("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					// Uses the drop-down built above, which stays empty when linkUrl was empty.
					case "select":
						searchT=searchT+showFieldValue_strs;
						break;
					// Any other linkType value gets a plain text box.
					default:
						searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
						break;
				}
				searchT+="</td>";
				str_search.Append(searchT);
				t++;
				
			}else
			{
				//*****************   搜索按钮  和结束 换行  前面内容样式***********
				if (i==3)
				{
					// Button cell rowspan is the item count over three, rounded up, as in
					// page_search_advanced.
					int t_count=0;
					if(_htItems.Count%3==0)
						t_count=_htItems.Count/3;
					else
						t_count=_htItems.Count/3+1;
					
					str_search.Append("<td rowspan=\""+t_count.ToString()+"\"  valign=\"center\"><div align=\"center\">");
					str_search.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
					string str12="";
					if(str_s_field.ToString()!="" || strSearch_con.ToString()!="")
					{
						str12="";
					}else
					{
						str12="none";
					}
					
					str_search.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+str12.ToString()+"\" onclick=\"f_goback()\">");
					str_search.Append("</div></td></tr>");
				
				}else
				{
					// Uses the same per-type editors as slot 0; slots at multiples of three after
					// 3 then close the row.
					if (i%3==0)
					{
						searchT="";
						searchT=searchT+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[t].ToString()+"：</div></td>";
						searchT=searchT+"<td width=\"16%\" valign=\"baseline\">";
						switch(showFieldLinkType[t].ToString())
						{
							case "datetime":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<label onclick=\"showCalendar("+showFieldValue[t].ToString()+")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
								break;
							case "selectperson":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showPerson("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectdepartment":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showDepartment("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectcustomer":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showCustomer("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectcustomerarea":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showCustomerarea("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectfeename":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showFeename("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectproduct":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showProduct("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectproducttype":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showProductType("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "select":
								searchT=searchT+showFieldValue_strs;
								break;
							default:
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								break;
						}
						searchT+="</td>";
						str_search.Append(searchT);
						//**************同上***********
						str_search.Append("</tr>");
					}else		
					{
						searchT="";
						searchT=searchT+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[t].ToString()+"：</div></td>";
						searchT=searchT+"<td width=\"16%\" valign=\"baseline\">";
						switch(showFieldLinkType[t].ToString())
						{
							case "datetime":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<label onclick=\"showCalendar("+showFieldValue[t].ToString()+")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
								break;
							case "selectperson":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showPerson("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectdepartment":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showDepartment("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectcustomer":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showCustomer("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectcustomerarea":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showCustomerarea("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectfeename":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showFeename("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectproduct":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showProduct("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "selectproducttype":
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								searchT=searchT+"<A onclick=\"showProductType("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
								break;
							case "select":
								searchT=searchT+showFieldValue_strs;
								break;
							default:
								searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
								break;
						}
						searchT+="</td>";
						str_search.Append(searchT);
					}
					t++;
				}
			}
		}
		// Renders the item the slot loop left over with the same type switch, including its own
		// drop-down query.
		if (_htItems.Count >t)	
		{
			Hashtable hsItem = _htItems[t] as Hashtable;
			foreach (DictionaryEntry de in hsItem)
			{
				string key =de.Key.ToString();
				switch (key)  
				{
					case "linkUrl":       
						showFieldLinkUrl[t]=de.Value.ToString();
						break;
					case "linkType":       
						showFieldLinkType[t]=de.Value.ToString();
						break;
					case "DateTime":  
						showFieldValueFormat[t]=de.Value.ToString();
						break;
					//页面显示项目
					case "showFieldName":
						showFieldName[t]=de.Value.ToString();
						break;
					//需要查询的字段
					case "showFieldValue":
						showFieldValue[t]=de.Value.ToString();
						break;
				}
			}
			string showFieldValue_strs="";
			if(showFieldLinkType[t].ToString()=="select")
			{
				SqlConnection conn=new SqlConnection();
				string connStr=System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
				conn.ConnectionString=connStr;
				conn.Open();	
				try
				{
				//得到显示列表
				string querystrs="";
				querystrs=showFieldLinkUrl[t].ToString();
				if (querystrs!="")
				{
					//定义数据集
					SqlCommand adpCmd = new SqlCommand(querystrs, conn);
					SqlDataReader myreader = adpCmd.ExecuteReader();		
					//***********得到select的名称list示例***********************
					showFieldValue_strs="<select id=\""+showFieldValue[t].ToString()+"\" name=\""+showFieldValue[t].ToString()+"\"  style=\"font:9pt;width:100%\" >";
					showFieldValue_strs+="<option value=\"\"></option>";
					while (myreader.Read())
					{
						showFieldValue_strs=showFieldValue_strs+"<option value=\""+ HttpUtility.HtmlAttributeEncode(myreader["name"].ToString()) +"\">"+ HttpUtility.HtmlEncode(myreader["name"].ToString()) +"</option>";
					}		
					showFieldValue_strs+="</select>";
					
					myreader.Close();myreader=null;
					adpCmd.Dispose();adpCmd=null;
				}
				}
				finally
				{
				conn.Close();
				conn.Dispose();
				}
				conn=null;
			}
			
			searchT="";
			searchT=searchT+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[t].ToString()+"：</div></td>";
			searchT=searchT+"<td width=\"16%\" valign=\"baseline\">";
			switch(showFieldLinkType[t].ToString())
			{
				case "datetime":
					searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
					searchT=searchT+"<label onclick=\"showCalendar("+showFieldValue[t].ToString()+")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
					break;
				case "selectperson":
					searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
					searchT=searchT+"<A onclick=\"showPerson("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
					break;
				case "selectdepartment":
					searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
					searchT=searchT+"<A onclick=\"showDepartment("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
					break;
				case "selectcustomer":
					searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
					searchT=searchT+"<A onclick=\"showCustomer("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
					break;
				case "selectcustomerarea":
					searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
					searchT=searchT+"<A onclick=\"showCustomerarea("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
					break;
				case "selectfeename":
					searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
					searchT=searchT+"<A onclick=\"showFeename("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
					break;
				case "selectproduct":
					searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
					searchT=searchT+"<A onclick=\"showProduct("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
					break;
				case "selectproducttype":
					searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
					searchT=searchT+"<A onclick=\"showProductType("+showFieldValue[t].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
					break;
				case "select":
					searchT=searchT+showFieldValue_strs;
					break;
				default:
					searchT=searchT+"<input name=\"" + showFieldValue[t].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[t].ToString() +"\" size=\"14\" myType=\"string\">";
					break;
			}
			searchT+="</td>";
			str_search.Append(searchT);
		}
		// Places the buttons for 1 to 3 items, as in page_search_advanced.
		if (_htItems.Count%3!=0 || _htItems.Count==3)
		{
			//**条件没有少于3条的*********
			if (_htItems.Count<=3)
			{
				str_search.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
				str_search.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
				string str1="";
				if(str_s_field.ToString()!="" || strSearch_con.ToString()!="")
				{
					str1="";
				}else
				{
					str1="none";
				}
				str_search.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+str1.ToString()+"\" onclick=\"f_goback()\">");
				str_search.Append("</div></td></tr>");
			}
		}
		/*********进行查询参数变量显示开始******=============*/
		str_search.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
		// Rendered empty; checkSubmit fills it at submit time.
		str_search.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
		str_search.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(strSearch_con.ToString()) + "\">");
		str_search.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
		str_search.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlAttributeEncode(strOrders.ToString()) + "\">");
		str_search.Append("</table></form> ");
		
		//使查询字符串变成中文选择的名称
		if (str_s_field!="")
		{
			//将查询参数值变成汉字意思显示
			for(int i=0;i<_htItems.Count;i++)
			{
				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"( and )");
				string[] strs_s_field = regex.Split(" "+str_s_field.ToString());
				// Unlike page_search_advanced, the name must follow a space: " "+name is searched
				// in "  "+piece. Field code therefore no longer matches a piece about zipcode.
				string str_searchtxt=" "+showFieldValue[i].ToString() ;
				for(int ix=0;ix<=strs_s_field.Length-1;ix++)
				{
					int iy=("  "+strs_s_field[ix]).IndexOf(str_searchtxt);
					if (iy>0)
					{
						string tmp_str_s_field=strs_s_field[ix];
						// Each entry is prefixed with ",&nbsp&nbsp". A like value is cut out the
						// same way as in page_search_advanced, since Length-(iz+3)-2 equals
						// Length-iz-5.
						int iz=tmp_str_s_field.IndexOf(" '%");
						if (iz>0)//   ' 
							searchText+=",&nbsp&nbsp"+showFieldName[i] +"="+ tmp_str_s_field.Substring(iz+3,tmp_str_s_field.Length -(iz+3)-2 );
						else
						{
							// A field labelled 开始日期 can match two pieces, because a checkSubmit
							// date range puts both bounds on one column. The first match prints as
							// 开始日期, and once that text is in searchText the second prints as 结束日期.
							int iz11=searchText.IndexOf("开始日期");
							if(iz11>0 && showFieldName[i]=="开始日期")
							{
								if(showFieldName[i]=="开始日期")
								{
									searchText+=",&nbsp&nbsp结束日期=" + tmp_str_s_field.Substring(tmp_str_s_field.IndexOf(" '")+2,tmp_str_s_field.Length -tmp_str_s_field.IndexOf(" '")-3);
								}
							}
							else
							{
							if(showFieldName[i]=="开始日期")
								{
									// Date values drop one character less from the end than other
									// values: a middle piece "start >= 'D'" gives D.
									searchText+=",&nbsp&nbsp" +showFieldName[i] +"="+ tmp_str_s_field.Substring(tmp_str_s_field.IndexOf(" '")+2,tmp_str_s_field.Length -tmp_str_s_field.IndexOf(" '")-3);
								}
								else
								{
									searchText+=",&nbsp&nbsp" +showFieldName[i] +"=" + tmp_str_s_field.Substring(tmp_str_s_field.IndexOf(" '")+2,tmp_str_s_field.Length -tmp_str_s_field.IndexOf(" '")-4);
								}
							}
						}
					}
				}
				
			}
		}
		if(searchText!="")
		{
			// When a ' or % appears after the first character, one more character is dropped from
			// the end. A final piece "code like '%x%' " is first cut to "x%", and this step leaves
			// "x".
			if(searchText.IndexOf("'")>0 || searchText.IndexOf("%")>0)
			{
				// Substring(1, ...) removes the comma that leads the first entry.
				searchText=searchText.Substring(1,searchText.Length -2);
			}
			else
			{
				searchText=searchText.Substring(1,searchText.Length -1);
			}
		}

		return  str_search.ToString();
	}
	//***********显示查询框***********
	public string page_search(string _webPath,ArrayList _htItems,Hashtable _htRequestItems,string _tableWidth)
	{
		// Renders the simple search in a single right-aligned cell: a drop-down of the items'
		// fields, a keyword box, and the search and return buttons. The VBScript check_search and
		// checksearch pair builds the where clause in the browser and posts it in search_con.
		// Unlike the advanced forms, this method never touches searchText.
		System.Text.StringBuilder str_search=new System.Text.StringBuilder();
		
		
		// onsubmit returns check_search's result, so a blank or rejected keyword stops the post.
		str_search.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" id=\"form_search\" onsubmit=\"javascript:return check_search();\">");
		str_search.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
		//*******************************
		str_search.Append("<tr align=right>");
		str_search.Append("<td height=\"9\" align=right>");
		//****当时间类型时(分界格查询﹥20040805﹤)******
		
		
		
		
		string t_value="";
		// ss collects one option per item in _htItems order, with the column name as value and the
		// label as text.
		string ss="";


		string[] showFieldName=new string[_htItems.Count];
		string[] showFieldValue=new string[_htItems.Count];
		string[] showFieldValueFormat=new string[_htItems.Count];
		
		string strSearch_con="";
		string strSearch="";
		string strS_condition="";
		string strOrders="";
		string str_s_field="";
		string strCurpage="";
		
		//始化类的属性
		foreach (DictionaryEntry de in _htRequestItems)
		{
			string key =de.Key.ToString();
			switch (key)  
			{
				case "search_con":       
					strSearch_con=de.Value.ToString();
					break;
				case "s_field":
					// s_field is kept whole here, because in this form it is the drop-down itself
					// rather than a checkSubmit condition.
					str_s_field=de.Value.ToString();
					break;
				//预设search查询字串
				case "s_condition":
					strS_condition=de.Value.ToString();
					break;       
				case "search":
					strSearch=de.Value.ToString();
					break;
				case "curpage":
					strCurpage=de.Value.ToString();
					break;   
				case "orders":
					strOrders=de.Value.ToString();
					break;
			}
		}
		
		
		//按照htItems循环
		for(int i=0;i<_htItems.Count;i++)
		{
			// Reads items by i, since every position in this form is a field.
			Hashtable hsItem = _htItems[i] as Hashtable;
			foreach (DictionaryEntry de in hsItem)
			{
				string key =de.Key.ToString();
				switch (key)  
				{
					case "DateTime":  
						showFieldValueFormat[i]=de.Value.ToString();
						break;
					//页面显示项目
					case "showFieldName":
						showFieldName[i]=de.Value.ToString();
						break;
					//需要查询的字段
					case "showFieldValue":
						showFieldValue[i]=de.Value.ToString();
						break;
				}
			}
	
			//标签在类show里显示
			ss =ss+"<option value='"+ showFieldValue[i].ToString() + "'>" + showFieldName[i].ToString() + "</option>";
			// Items whose DateTime entry is "t" are date fields. With date items a and c, t_value
			// becomes "a,c,", which ons receives.
			if (showFieldValueFormat[i] =="t")
			{
				t_value=t_value+showFieldValue[i].ToString()+",";
			}
		}
		
		// The field list's onchange passes t_value to ons, which switches the keyword box to date
		// mode for date fields.
		str_search.Append("<select name=\"s_field\"  onchange=\"ons('" + t_value + "')\">");
		str_search.Append(ss);
		str_search.Append("</select>");
		str_search.Append(" ═ <input type=\"text\" name=\"s_condition\">");
		str_search.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
		
		
		/**********取消查询按钮 显示或隐藏*******/
		
		string str12="";
		// The return button shows only when a previous condition was posted in search_con.
		if(strSearch_con.ToString()!="")
		{
			str12="";
		}else
		{
			str12="none";
		}
		str_search.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+str12.ToString()+"\" onclick=\"javascript:f_goback();\">");
		
		/*********进行查询参数变量显示开始******=============*/
		str_search.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
		// Carries the current condition and sort, encoded for an HTML attribute, so the next post
		// keeps them.
		str_search.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(strSearch_con.ToString()) + "\">");
		str_search.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlAttributeEncode(strOrders.ToString()) + "\">");
		str_search.Append("</td> </tr> </table> </form> ");
		/*********查询参数变量显示结束******=============*/
		return  str_search.ToString();
	}
	/* 显示数据列表 */
	public string datagrid_show(string _titleName,string _mySql,int _pageSize,string _webPath ,string _btnText,ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest)
	{
		// Renders one page of the list. It checks registration, derives the filter from the posted
		// values, splices it into _mySql, loads page curpage of size _pageSize, and emits the
		// caption rows, sortable headers, data rows, pager and client script inside the myDataGrid
		// form. Each Hashtable in _htItems describes one result column by position: tableWidth,
		// showFieldName, showFieldValue (the column name), linkType, linkUrl and order. Any
		// exception is logged, and whatever HTML was built so far is returned.
		larkReg.enCodeClass ec=new larkReg.enCodeClass();
		larkLic.LicClass licClass=new larkLic.LicClass();
		bool bb=false;
		string ssn=ec.DriveSerial();
		object ssno=ssn;
		ssn=ec.enCodeValue(ref ssno);
		bb=licClass.IsReg();
		licClass = null;
		ec = null;
		
		// When licClass.IsReg() reports no registration, the method returns only a notice holding
		// the encoded value of ec.DriveSerial(), and no query runs.
		if (bb==false)
		{
			return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>" +ssn.ToString()+ "</font><br>联系人：张先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!";
		}
				
		// Per-column settings, indexed like _htItems and set to "" before the headers read them.
		string[] showFieldWidth=new string[_htItems.Count];
		string[] showFieldName=new string[_htItems.Count];
		string[] showFieldValue=new string[_htItems.Count];
		string[] showFieldLinkType=new string[_htItems.Count];
		string[] showFieldLinkUrl=new string[_htItems.Count];
		string[] showFieldOrder=new string[_htItems.Count];
		
		int pageNumberCurrent=1;
		string strOrderBy="";
		string mySql="";
		string strSearch_con="";
		string strSearch="";
		string strS_condition="";
		string strOrders="";
		string str_s_field="";
		string strCurpage="";
		
		// str_webPath only records that issubmitlink was present, meaning the request came from a
		// link this method generated while a filter was in force. Its value is not used as a path.
		string str_webPath="";
		string issubmit="";
		
		foreach (DictionaryEntry de in _htItemsRequest)
		{
			string key =de.Key.ToString();
			
			switch (key)  
			{
				case "issubmitlink":
					str_webPath=de.Value.ToString();
					break;
				// issubmit is set only by checkSubmit, which distinguishes a fresh advanced search
				// from a carried filter.
				case "issubmit":
					issubmit=de.Value.ToString();
					break;
				case "search_con":
					//baseSql
					strSearch_con=de.Value.ToString();
					break;
				case "s_field":
					// The last four characters are removed only when s_field ends with " and ", as
					// checkSubmit's output does. "name like '%ab%' and " loses "and ", while "a
					// and b" is kept, because the text after its last " and" is "and b".
					if (de.Value.ToString().Length>0)
					{
						string tmp=de.Value.ToString();
						int t_values=tmp.IndexOf(" and");
						if (t_values >0 && tmp.Substring(tmp.LastIndexOf(" and")).Trim() == "and")
						{
							//如果没有字动生成查询条件的sql
							str_s_field=de.Value.ToString().Substring(0,de.Value.ToString().Length-4);
						}else
						{
							str_s_field=de.Value.ToString();
						}
					}
					break;
				//预设search查询字串
				case "s_condition":
					strS_condition=de.Value.ToString();
					break;       
				case "search":
					strSearch=de.Value.ToString();
					break;
				case "curpage":
					strCurpage=de.Value.ToString();
					break;   
				case "orders":
					strOrders=de.Value.ToString();
					break;
			}
		}
		
		//如果是用户输入查询条件的sql
		if (strSearch_con.ToString()=="")
		{
			// mySql is chosen from search_con (a whole where clause from check_search or from a
			// link), s_field (a checkSubmit condition) and search. With no search_con, a non-empty
			// s_field becomes "  Where (s_field)".
			if (str_s_field.ToString()!="")
			{
				mySql="  Where ("+str_s_field.ToString()+")";
			}else
			{
				mySql="";
			}
		}else
		{
			// When a search value is posted as well, s_field is and-ed onto the carried clause;
			// without s_field the filter is dropped.
			if (strSearch.ToString()!="")
			{
				if (str_s_field.ToString()!="")
				{
					mySql=strSearch_con + "   and ("+str_s_field.ToString()+")";
				}else
				{
					mySql="";
				}
			}else
			{
				// issubmit is empty for the simple form and for paging or sort links, which reuse
				// search_con as it is. A checkSubmit post replaces it with its own s_field.
				if (issubmit=="")  //点击查询按钮
				{
					mySql=strSearch_con.ToString();
				}else
				{
					if (str_s_field.ToString()!="")
					{
						mySql="   where ("+str_s_field.ToString()+")";
					}else
					{
						mySql="";
					}
				}
			}
		}
		// A filter that DataGridPager.IsSearchCondition does not accept is discarded, and the list
		// shows unfiltered.
		if (mySql!="" && !DataGridPager.IsSearchCondition(mySql))
		{
			mySql="";
		}
		
		//当前位置
		if (strCurpage.ToString()=="")
		{
			pageNumberCurrent=1;
		}else
		{
			// A blank or non-numeric curpage falls back to page 1.
			if (!int.TryParse(strCurpage.ToString(), out pageNumberCurrent)) pageNumberCurrent=1;
		}
		
		//排序字段
		if (strOrders.ToString()=="")
		{
			strOrderBy="";
		}else
		{
			strOrderBy=strOrders.ToString();
		}
		int iord=0;
		//取得处理SQL
		iord=_mySql.ToLower().IndexOf("group by ");
		string baseSql_group="";
		string orderSql="";
		if (iord>0)
		{
			orderSql=_mySql.ToLower().Substring(0,iord);
			// orderSql is the lower-cased text before group by, and baseSql_group is the
			// original-case text from group by to the end.
			baseSql_group=_mySql.Substring(iord,_mySql.Length-iord);
		}
			
		iord=_mySql.ToLower().IndexOf("order by ");
		string baseSql="";
		// baseSql becomes the original-case text from order by onward.
		if (iord>0)
		{
			if (orderSql.ToString()=="")
				orderSql=_mySql.ToLower().Substring(0,iord);
			
			// If group by did not already set orderSql, it becomes the lower-cased text before
			// order by, or the whole lower-cased query when neither clause exists.
			baseSql=_mySql.Substring(iord,_mySql.Length-iord);
		}else
		{
			if (orderSql.ToString()=="")
				orderSql=_mySql.ToLower().ToString();
		}
		//重写order by的语句
		if (strOrderBy.ToString()!="" && DataGridPager.IsOrderBy(strOrderBy))
		{
			// A posted orders value accepted by DataGridPager.IsOrderBy replaces the query's own
			// order by. This method's sort links send values such as " order by col desc".
			baseSql=strOrderBy.ToString();
		}
		// The head is split at its first "where ": tmpSql_table keeps the select and from part,
		// and tmpSql_where keeps the caller's own condition plus a space.
		iord=orderSql.IndexOf("where ");
		string tmpSql_table="";
		string tmpSql_where="";
		if (iord>0)
		{
			tmpSql_table=orderSql.Substring(0,iord);
			tmpSql_where=orderSql.Substring(iord+6,orderSql.Length-iord - 6)+" ";
		}else
		{
			tmpSql_table=orderSql.ToString();
		}
		
		string newSql="";
		if (tmpSql_where!="")
		{
			// A mySql from the "Where (...)" branches contains "where " past index 0, so it goes
			// first and is and-ed with the caller's condition. For _mySql "select a from t where
			// x=1 order by a" and mySql "  Where (name like '%q%' )" the result is, spacing aside,
			// "select a from t Where (name like '%q%' ) and x=1 order by a".
			if(mySql.ToLower().IndexOf("where ")>0)
				newSql=tmpSql_table+mySql.ToString()+" and "+tmpSql_where+" "+baseSql_group+" "+baseSql;
			else
				newSql=tmpSql_table+" where "+tmpSql_where+mySql.ToString()+"  "+baseSql_group+" "+baseSql;
		}else
		{	
			// Without a caller condition the filter follows the table part directly, so it must
			// supply its own where keyword.
			newSql = tmpSql_table +mySql.ToString() +"  "+ baseSql_group+" "+ baseSql;
		}
		
		//初始化类的属性
		int t=0;
		for(t=0;t<_htItems.Count;t++)
		{
			showFieldWidth[t]="";
			showFieldName[t]="";
			showFieldValue[t]="";
			showFieldLinkType[t]="";
			showFieldLinkUrl[t]="";
			showFieldOrder[t]="";
		}
		// circParam is reused, first as each header's sort link and later as each data cell's link
		// URL.
		string circParam="";
		StringBuilder strTmp=new StringBuilder();
		try
		{
			//打开数据库连接对象***
			larkADB mydb=new larkADB();
			//数据库操作
			SqlCommand adpCmd = new SqlCommand(newSql,mydb.Connection) ;
			//定义数据适配器
			adpCmd.Connection=mydb.Connection;
			adpCmd.CommandText = newSql;
			//定义数据适配器
			SqlDataAdapter dsCmd = new SqlDataAdapter(adpCmd);			
			//定义数据集
			DataSet dsPlus = new DataSet();
			// DataAdapter.Fill with a start record and a count keeps only this page's rows. Page 3
			// of size 20 starts at record 40 and keeps up to 20 rows.
			dsCmd.Fill(dsPlus,(pageNumberCurrent-1)*_pageSize,_pageSize,"ListTable");		
			//定义数据视图
			DataView DataView_Pagelist = dsPlus.Tables[0].DefaultView;
			//***********取得记录条数
			int record_number=mydb.GetRecordCount(newSql);			
			//***********计算总页数
			int PageNumberCount = 0;
			// Page count is the record count divided by _pageSize, rounded up. 45 records at 20
			// per page give 2+1 = 3 pages, 40 give 2, and none gives 0.
			if (record_number%_pageSize>0) 
				PageNumberCount = record_number/_pageSize+1;
			else
				PageNumberCount = record_number/_pageSize;
			
			//***********取系统路径
				//---------得到页面http路径(在sql语句的重写)
			string tmpRequestUrl="";//
			// tmpRequestUrl is where the page-jump form posts. While a filter is carried, by
			// issubmitlink or issubmit, it is rebuilt from _webPath.
			tmpRequestUrl=_webPath;//
			if (str_webPath!="" || issubmit!="")
			{
				// Everything from curpage on is cut, starting one character earlier to drop the
				// joining & or ?. "list.aspx?type=1&curpage=2" becomes "list.aspx?type=1".
				int iorders =_webPath.IndexOf("curpage");
				if (int.Parse(iorders.ToString())>0)
				{
					iorders =_webPath.IndexOf("curpage");
					int iorders2=int.Parse(iorders.ToString())-1;
					tmpRequestUrl=_webPath.Substring(0,iorders2);
				}
				// A search_con already in the URL is cut off along with everything after it;
				// otherwise the current filter is appended, URL-encoded.
				iorders =tmpRequestUrl.IndexOf("search_con");
				if (int.Parse(iorders.ToString())>0)
				{
					iorders =tmpRequestUrl.IndexOf("search_con");
					int iorders2=int.Parse(iorders.ToString())-1;
					tmpRequestUrl=tmpRequestUrl.Substring(0,iorders2);
				}else
				{
					tmpRequestUrl=tmpRequestUrl+"&search_con=" + HttpUtility.UrlEncode(mySql.ToString());
				}
				
				// Any orders parameter and what follows it is replaced by the current sort order,
				// so a page jump keeps the sort.
				iorders =tmpRequestUrl.IndexOf("orders");
				if (int.Parse(iorders.ToString())>0)
				{
					iorders =tmpRequestUrl.IndexOf("orders");
					int iorders2=int.Parse(iorders.ToString())-1;
					tmpRequestUrl=tmpRequestUrl.Substring(0,iorders2);
					tmpRequestUrl=tmpRequestUrl+"&orders="+ HttpUtility.UrlEncode(strOrderBy.ToString());
					
				}else
				{
					tmpRequestUrl=tmpRequestUrl+"&orders="+ HttpUtility.UrlEncode(strOrderBy.ToString());
				}
				// issubmitlink=submit marks the next request as coming from a filtered link.
				iorders =tmpRequestUrl.IndexOf("issubmitlink");
				if (int.Parse(iorders.ToString())>0)
				{
				}else
				{
					tmpRequestUrl=tmpRequestUrl+"&issubmitlink=submit";
				}
			}
			//***********形成页码显示表格
			strTmp.Append("<form action=\""+ tmpRequestUrl + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
			strTmp.Append("<table><tr><td height=5></td></tr></table>");
			//标题输出
			strTmp.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
			// searchText is set only by the advanced search methods, so this caption row appears
			// only if one of them ran on this instance before this call.
			if(searchText!="")
			{
				strTmp.Append(" <tr>");
				strTmp.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;查询条件：&nbsp;" +searchText+"</div></td>"  );
				strTmp.Append("\t<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
				strTmp.Append(" </tr>");
			}
			strTmp.Append(" <tr>");
			// Shows the total from GetRecordCount, not the number of rows on this page.
			strTmp.Append("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;[共有" +record_number.ToString()+"条信息]</div></td>"  );
			strTmp.Append("\t<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">" +_btnText +"    </p></TD>");
			strTmp.Append(" </tr>");
			strTmp.Append("</table>");
			
			//显示表头栏目名
			strTmp.Append("<table width=\"" + _tableWidth.ToString() + "\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
			strTmp.Append("<tr valign=\"middle\" class=\"body_content_subject_detail\" height=27 >");
			//栏目名称
			for(t=0;t<_htItems.Count;t++)
			{
				// Settings are read column by column here, so later columns still hold "" while
				// earlier headers render.
				Hashtable hsItem = _htItems[t] as Hashtable;
				foreach (DictionaryEntry de in hsItem)
				{
					string key =de.Key.ToString();
					switch (key)  
					{
						case "tableWidth":       
							showFieldWidth[t]=de.Value.ToString();
							break;
						//页面显示项目
						case "showFieldName":
							showFieldName[t]=de.Value.ToString();
							break;
						case "showFieldValue":
							showFieldValue[t]=de.Value.ToString();
							break;
						case "linkType":
							showFieldLinkType[t]=de.Value.ToString();
							break;
						case "linkUrl":       
							showFieldLinkUrl[t]=de.Value.ToString();
							break;
						case "order":       
							showFieldOrder[t]=de.Value.ToString();
							break;
					}
				}
				
				circParam="";
				int tt=0;
				string webPath=_webPath.ToString();
				// circParam starts as _webPath, prepared for another parameter. With a query
				// string it is cut before curpage and ends with &; otherwise "?" is added, so
				// "list.aspx" becomes "list.aspx?".
				tt=webPath.IndexOf("?");
				if (int.Parse(tt.ToString())>0)
				{
					tt=webPath.IndexOf("curpage");
					if(int.Parse(tt.ToString())>0)
					{
						tt=webPath.IndexOf("curpage");
						int t2=int.Parse(tt.ToString())-1;
						circParam=webPath.Substring(0,t2)+"&";
					}else
					{
						circParam=webPath.ToString()+"&";
					}
				}else
				{
					circParam=webPath.ToString()+"?";
				}
				// An order entry of "f" makes the header plain text. Any other value, including
				// none, makes it a sort link.
				if (showFieldOrder[t].ToString()!="f")
				{					
					// The column counts as the current sort column when " "+name occurs in the
					// posted orders text, for example " order by price desc" for price.
					tt=strOrderBy.IndexOf(" "+showFieldValue[t].ToString());
					if (int.Parse(tt.ToString())>0)
					{
						// The first "asc" anywhere in orders decides. An ascending column gets a
						// link that sorts descending.
						tt=strOrderBy.IndexOf("asc");
						if (int.Parse(tt.ToString())>0)
						{
							// Every sort link returns to page 1 and carries the current filter in
							// search_con.
							circParam=circParam+"&curpage=1";
							// While a filter is carried, the link also gets issubmitlink=submit.
							// In both branches orders is added only when the URL does not already
							// contain it.
							if (str_webPath!="" || issubmit!="")
							{
								tt=circParam.IndexOf("search_con");
								if (int.Parse(tt.ToString())>0)
								{
									tt=circParam.IndexOf("search_con");
									int tp_t2=int.Parse(tt.ToString())-1;
									circParam=circParam.Substring(0,tp_t2);
									// The current filter replaces any search_con already in the
									// URL.
									circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
									tt=circParam.IndexOf("orders");
									if (int.Parse(tt.ToString())>0)
									{
									}else
									{
										circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" desc");
									}
								}else
								{
									circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
								}	
								
								tt=circParam.IndexOf("orders");
								if (int.Parse(tt.ToString())>0)
								{
								}else
								{
									circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" desc");
								}	
								tt=circParam.IndexOf("issubmitlink");
								if (int.Parse(tt.ToString())>0)
								{
								}else
								{
									circParam=circParam+"&issubmitlink=submit";
								}
							}else {
								tt=circParam.IndexOf("search_con");
								if (int.Parse(tt.ToString())>0)
								{
									tt=circParam.IndexOf("search_con");
									int tp_t2=int.Parse(tt.ToString())-1;
									circParam=circParam.Substring(0,tp_t2);
									circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
									tt=circParam.IndexOf("orders");
									if (int.Parse(tt.ToString())>0)
									{
									}else
									{
										circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" desc");
									}
								}else
								{
									circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
								}	
								tt=circParam.IndexOf("orders");
								if (int.Parse(tt.ToString())>0)
								{
								}else
								{
									circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" desc");
								}	
							}
							// The up icon marks the column as currently ascending; its label links
							// to the descending sort.
							circParam="<a  class=backlink href=\""+circParam+"\">"+showFieldName[t]+"</a><img src='images/up.gif' border=0  width='8' height='4' align='absmiddle' title='升序' >";
						}else
						{
							// A descending column gets a link that sorts ascending, with the down
							// icon.
							tt=strOrderBy.IndexOf("desc");
							if (int.Parse(tt.ToString())>0)
							{
								circParam=circParam+"&curpage=1";
								if (str_webPath!="" || issubmit!="")
								{
									tt=circParam.IndexOf("search_con");
									if (int.Parse(tt.ToString())>0)
									{
										tt=circParam.IndexOf("search_con");
										int tp_t2=int.Parse(tt.ToString())-1;
										circParam=circParam.Substring(0,tp_t2);
										circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
										tt=circParam.IndexOf("orders");
										if (int.Parse(tt.ToString())>0)
										{
										}else
										{
											circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" asc");
										}
									}else
									{
										circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
									}	
									
									tt=circParam.IndexOf("orders");
									if (int.Parse(tt.ToString())>0)
									{
									}else
									{
										circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" asc");
									}
									
	
									tt=circParam.IndexOf("issubmitlink");
									if (int.Parse(tt.ToString())>0)
									{
					
									}else
									{
										circParam=circParam+"&issubmitlink=submit";
									}
								}else
								{
									tt=circParam.IndexOf("search_con");
									if (int.Parse(tt.ToString())>0)
									{
										tt=circParam.IndexOf("search_con");
										int tp_t2=int.Parse(tt.ToString())-1;
										circParam=circParam.Substring(0,tp_t2);
										circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
										tt=circParam.IndexOf("orders");
										if (int.Parse(tt.ToString())>0)
										{
										}else
										{
											circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" asc");
										}
									}else
									{
										circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
									}	
									tt=circParam.IndexOf("orders");
									if (int.Parse(tt.ToString())>0)
									{
									}else
									{
										circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" asc");
									}
								}
								
								circParam="<a   class=backlink href=\""+circParam+"\">"+showFieldName[t]+"</a><img src='images/down.gif' border=0  width='8' height='4' align='absmiddle' title='降序' >";
							}
						}
					}else
					{
						// A column that is not the current sort column links to an ascending sort
						// on itself.
						circParam=circParam+"&curpage=1";
								if (str_webPath!="" || issubmit!="")
								{
									tt=circParam.IndexOf("search_con");
									if (int.Parse(tt.ToString())>0)
									{
										tt=circParam.IndexOf("search_con");
										int tp_t2=int.Parse(tt.ToString())-1;
										circParam=circParam.Substring(0,tp_t2);
										circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
										tt=circParam.IndexOf("orders");
										if (int.Parse(tt.ToString())>0)
										{
										}else
										{
											circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" asc");
										}
									}else
									{
										circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
									}	
									
									tt=circParam.IndexOf("orders");
									if (int.Parse(tt.ToString())>0)
									{
									}else
									{
										circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" asc");
									}
									tt=circParam.IndexOf("issubmitlink");
									if (int.Parse(tt.ToString())>0)
									{
									}else
									{
										circParam=circParam+"&issubmitlink=submit";
									}
								}else
								{
									tt=circParam.IndexOf("search_con");
									if (int.Parse(tt.ToString())>0)
									{
										tt=circParam.IndexOf("search_con");
										int tp_t2=int.Parse(tt.ToString())-1;
										circParam=circParam.Substring(0,tp_t2);
										circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
										tt=circParam.IndexOf("orders");
										if (int.Parse(tt.ToString())>0)
										{
										}else
										{
											circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" asc");
										}
									}else
									{
										circParam=circParam+"&search_con="+HttpUtility.UrlEncode(mySql.ToString());
									}	
									tt=circParam.IndexOf("orders");
									if (int.Parse(tt.ToString())>0)
									{
									}else
									{
										circParam=circParam+"&orders="+ HttpUtility.UrlEncode(" order by "+showFieldValue[t].ToString()+" asc");
									}
								}
						// Non-sorted columns get a plain link with no icon.
						circParam="<a class=backlink href=\""+circParam+"\">"+showFieldName[t].ToString()+"</a>";
					}
				}else
				{
					circParam=showFieldName[t];
				}
				// The first header cell is centred. Every header takes its width from the item's
				// tableWidth.
				if (t==0)
					strTmp.Append("<td  class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\"" + showFieldWidth[t] + "\" height=27 align=center>");
				else
					strTmp.Append("<td   class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\"" + showFieldWidth[t] + "\" height=27 >");
				// A divider image goes before every header except the first and the last; with 4
				// columns, headers 1 and 2 get it.
				if (t<=_htItems.Count-2 && t!=0)
				{
					strTmp.Append("<img src=\"images/vline.gif\" width=\"1\" height=\"16\" align=\"absmiddle\">&nbsp;");
				}
				if (t==_htItems.Count-1)
				{
					// The last header gets the select-all checkbox, wired to CheckAll.
					strTmp.Append("<input type=checkbox name='chkall'  onclick='CheckAll(this.form)'>");
				}
				strTmp.Append(circParam.ToString()+"");
				strTmp.Append("</td>");
				
			}
			
			strTmp.Append("</tr>");
			//当有数据时输出信息
			if (record_number>0)
			{
				// Rows come from the page loaded by Fill. The j-th result column uses the j-th
				// item's width and linkType, while values are read by the item's showFieldValue
				// name, so the select list must not have more columns than _htItems has entries.
				for( int i=0;i<DataView_Pagelist.Table.Rows.Count;i++)
				{
					strTmp.Append("<tr class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">"); 
					for( int j=0;j<DataView_Pagelist.Table.Columns.Count;j++)
					{
						
						// The four branches emit identical cells; only the width changes per
						// column.
						if (i==DataView_Pagelist.Table.Rows.Count-1)
						{
							if (j==DataView_Pagelist.Table.Columns.Count-1)
							{
								//最后一格无后格阴影
								strTmp.Append("<td width=\"" + showFieldWidth[j].ToString() + "\"   align='left' height='25' >");
							}else
							{	
								//末行有底部阴影
								strTmp.Append("<td width=\"" + showFieldWidth[j].ToString() + "\"   align='left' height='25' >");
							}
						}else
						{	//其它行有后格阴影但没有底部阴影
							if (j==DataView_Pagelist.Table.Columns.Count-1)
							{
								//最后一格无后格阴影
								strTmp.Append("<td width=\"" + showFieldWidth[j].ToString() + "\"  align='left' height='25' >");
							}else
							{	
								//有后格阴影
								strTmp.Append("<td width=\"" + showFieldWidth[j].ToString() + "\"   align='left' height='25' >");
							}
						}
						// The first column gets a bullet image before its content; the others get
						// a single space.
						if (j==0)
							strTmp.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;");
							else
								strTmp.Append("&nbsp;");
						// linkType decides how the value is shown. A type not listed leaves the
						// cell with only its leading spacing.
						switch(showFieldLinkType[j].ToString())
						{
							//**封面链接***
							case "href":
								// A linkUrl of the form "base|name*column|..." builds the link
								// from row values; a | after the first character marks that form,
								// and the last character is not searched. Otherwise linkUrl is
								// used as it stands.
								if (showFieldLinkUrl[j].ToString().IndexOf("|",0, showFieldLinkUrl[j].ToString().Length-1)>0)
								{
									string[] links=showFieldLinkUrl[j].Split('|');
									for (int l=1;l<links.Length;l++)
									{
										// Each part after the base is "parameter*column".
										string[] keys=links[l].Split('*');
										// The first parameter joins with ? unless the base already
										// has one; later parameters join with &.
										// "view.aspx|id*ID|t*Type" for a row with ID 5 and Type A
										// gives "view.aspx?id=5&t=A", with values URL-encoded.
										if (l > 1 || links[0].IndexOf("?",0, links[0].Length-1)>0)
										{
											circParam = (l > 1 ? circParam : links[0].ToString()) + "&" + keys[0].ToString()+"="+HttpUtility.UrlEncode(DataView_Pagelist.Table.Rows[i][keys[1]].ToString());
										}else
										{
											circParam = links[0].ToString() + "?" + keys[0].ToString()+"="+HttpUtility.UrlEncode(DataView_Pagelist.Table.Rows[i][keys[1]].ToString());
										}
									}
								}else{
									circParam=showFieldLinkUrl[j].ToString();
								}
								// The link text is the row's showFieldValue value, inserted as it
								// is.
								strTmp.Append(" <A   class=backlink href='"+circParam.ToString() +"'>"+DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()]+"</A>&nbsp;");
								break;
							//**查询看明细***
							case "href1":
								// href1 builds the same URL as href but opens it in a new window.
								if (showFieldLinkUrl[j].ToString().IndexOf("|",0, showFieldLinkUrl[j].ToString().Length-1)>0)
								{
									string[] links=showFieldLinkUrl[j].Split('|');
									for (int l=1;l<links.Length;l++)
									{
										string[] keys=links[l].Split('*');
										if (l > 1 || links[0].IndexOf("?",0, links[0].Length-1)>0)
										{
											circParam = (l > 1 ? circParam : links[0].ToString()) + "&" + keys[0].ToString()+"="+HttpUtility.UrlEncode(DataView_Pagelist.Table.Rows[i][keys[1]].ToString());
										}else
										{
											circParam = links[0].ToString() + "?" + keys[0].ToString()+"="+HttpUtility.UrlEncode(DataView_Pagelist.Table.Rows[i][keys[1]].ToString());
										}
									}
								}else{
									circParam=showFieldLinkUrl[j].ToString();
								}
								strTmp.Append(" <A   class=backlink href='"+circParam.ToString() +"' target='_blank' >"+DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()	+"</A>&nbsp;");
								break;
							//**邮箱账户***
							case "href3": 
									// href3 treats the value as a comma-separated list. Each entry
									// gets its own popup link on linkUrl plus the entry, and
									// entries are joined by ",<br>".
									circParam=showFieldLinkUrl[j].ToString();
									string emailFieldValue=DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString();
									// The appended comma guarantees a trailing empty item, which
									// the loop skips by stopping at Length-1. "a,b" splits into a,
									// b and "".
									string[] emailValue=(emailFieldValue+",").Split(',');
									if (emailValue.Length<1)
									{
										System.Random random = new System.Random();
										string tmpLink="window.open('"+circParam.ToString()+ emailFieldValue +"','showx"+random.Next(10) +"','width=516,height=400,scrollbars=yes,top=0,left=0');" ;
										random=null;
										strTmp.Append("&nbsp;<label style='cursor:hand' onclick=\""+tmpLink +"\" class=\"linkdetail\" >"+DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"</label>&nbsp;");
									}else
									{
										for(int ib=0;ib<emailValue.Length-1 ;ib++)
										{
											System.Random random = new System.Random();
											// The window name is showx plus a random digit from 0
											// to 9, so two popups can share one window.
											string tmpLink="window.open('"+circParam.ToString()+ emailValue[ib].ToString() +"','showx"+random.Next(10) +"','width=516,height=400,scrollbars=yes,top=0,left=0');" ;
											random=null;	
											
											if (ib==0)
												strTmp.Append("&nbsp;<label style='cursor:hand' onclick=\""+tmpLink +"\" class=\"linkdetail\" >"+emailValue[ib].ToString()+"</label>&nbsp;");
											else
												strTmp.Append(",<br>&nbsp;<label style='cursor:hand' onclick=\""+tmpLink +"\" class=\"linkdetail\" >"+emailValue[ib].ToString()+"</label>&nbsp;");
										}				
									}
								break;
							//**查询(弹出窗口)***
							case "href2": 
								// href2 builds the URL like href and opens it in a 516 by 400
								// popup from a clickable label.
								if (showFieldLinkUrl[j].ToString().IndexOf("|",0, showFieldLinkUrl[j].ToString().Length-1)>0)
								{
									string[] links=showFieldLinkUrl[j].Split('|');
									for (int l=1;l<links.Length;l++)
									{
										string[] keys=links[l].Split('*');
										if (l > 1 || links[0].IndexOf("?",0, links[0].Length-1)>0)
										{
											circParam = (l > 1 ? circParam : links[0].ToString()) + "&" + keys[0].ToString()+"="+HttpUtility.UrlEncode(DataView_Pagelist.Table.Rows[i][keys[1]].ToString());
										}else
										{
											circParam = links[0].ToString() + "?" + keys[0].ToString()+"="+HttpUtility.UrlEncode(DataView_Pagelist.Table.Rows[i][keys[1]].ToString());
										}
									}
								}else{
									circParam=showFieldLinkUrl[j].ToString();
								}
								System.Random popRandom = new System.Random();
								string popLink="window.open('"+circParam.ToString()+ "','showx"+popRandom.Next(10) +"','width=516,height=400,scrollbars=yes,top=0,left=0');" ;
								popRandom=null;
								strTmp.Append(" <label style='cursor:hand'  onclick=\""+popLink +"\" class=\"linkdetail\" >"+DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"</label>&nbsp;");
								break;
							//**日期时间,主要用会议日期***
							case "datetime":
									// datetime and date reformat the value through DateTime.Parse.
									// A value it cannot parse throws, and the catch at the end
									// logs it and returns the HTML built up to that cell.
									circParam=System.DateTime.Parse(DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
									strTmp.Append(circParam.ToString()+"&nbsp;");
									break;
							//**日期,主要用会议日期***
							case "date":
									circParam=System.DateTime.Parse(DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd");
									strTmp.Append(circParam.ToString()+"&nbsp;");
									break;
							//**多选框,主要用会议删除***
							case "checkbox":
								// The checkbox is named "checkbox" plus the value, and carries the
								// value itself.
								circParam="<input type=checkbox name='checkbox"+DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"' value=\""+DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"\">" ;
								strTmp.Append(circParam.ToString()+"&nbsp;");
								break;
							case "file":
								//****附件是否含有文件(指导任务需要回馈文件)********
								showAttFile("");
								break;
							// new adds the new_1 icon when the column named by item
							// Columns.Count-2 reads 未读, then shows its own value or a blank.
							case "new":
								//**邮件未读,显示new_1图片*****
								if (DataView_Pagelist.Table.Rows[i][showFieldValue[DataView_Pagelist.Table.Columns.Count - 2].ToString()].ToString()=="未读")
								{
									strTmp.Append("<img border=0 src=\"images/new_1.gif\">");
								}
								if (DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()!="")
								{
									strTmp.Append(DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"&nbsp;" );
								}else
								{
									strTmp.Append("&nbsp;");
								}
								break;
							// attach shows a fixed icon and does not print the value.
							case "attach":
								//**邮件附件,显示attach图片*****
								strTmp.Append("<img border=0 src=\"images/mail.gif\">");
								break;
							//**标题,主要用工作计划、会议、指导***
							case "status":
								strTmp.Append(DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"&nbsp;" );
								break;
							//**其它信息***
							case "":
								// An empty linkType shows the value, or &nbsp; when the value is
								// empty.
								if (DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()!="")
								{
									strTmp.Append(DataView_Pagelist.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"&nbsp;" );
								}else
								{
									strTmp.Append("&nbsp;");
								}
								break;
						}
						strTmp.Append("</td>");
					}
					strTmp.Append("</tr>");
					strTmp.Append("<tr>");
					// After each data row, a one-pixel separator row spans all result columns.
					strTmp.Append("  <td height=\"1\" colspan=\"" + DataView_Pagelist.Table.Columns.Count + "\" background=\"images/line.gif\"></td>");
					strTmp.Append("</tr>");
				}
				strTmp.Append("</table>");
				// The pager renders whenever there are records, because then the page count is at
				// least 1.
				if (PageNumberCount>0) 
				{
					strTmp.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >");
					strTmp.Append("<tr> <td>");
					string str_fs="";
					string str_pre="";
					string str_next="";
					string str_ls="";
					string sts_first="";
					string sts_pre="";
					string sts_next="";
					string sts_last="";
					string pageUrl="";

					// pageUrl is built from _webPath the same way as the header links: cut before
					// curpage, then ended with & or ?.
					int dd=9;
					dd=_webPath.IndexOf("?");
					if (int.Parse(dd.ToString())>0)
					{
						dd=_webPath.IndexOf("curpage");
						if (int.Parse(dd.ToString())>0)
						{
							dd=_webPath.IndexOf("curpage");
							int t2=int.Parse(dd.ToString())-1;
							pageUrl=_webPath.Substring(0,t2)+"&";
						}else
						{
							pageUrl=_webPath.ToString()+"&";
						}
					}else
					{
						pageUrl=_webPath.ToString()+"?";
					}
					// With a carried filter, each of the four links gets
					// "&curpage=N&search_con=<filter>&". orders and issubmitlink=submit are added
					// unless already present, and the trailing & leaves room for the next
					// parameter.
					if (str_webPath!="" || issubmit!="")
					{
						dd=pageUrl.IndexOf("search_con");
						if (int.Parse(dd.ToString())>0)
						{
							dd=pageUrl.IndexOf("search_con");
							int t2=int.Parse(dd.ToString())-1;
							pageUrl=pageUrl.Substring(0,t2);

						}
						str_fs = pageUrl.ToString()+"&curpage=1&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&";
						// Previous and next are the current page minus one and plus one, so page 2
						// of 5 gives 1 and 3. The parse round trip leaves the numbers unchanged.
						str_pre= pageUrl.ToString()+"&curpage="+int.Parse((pageNumberCurrent - 1).ToString())+"&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&";
						str_next= pageUrl.ToString()+"&curpage="+int.Parse((pageNumberCurrent + 1).ToString())+"&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&";
						str_ls = pageUrl.ToString()+"&curpage="+PageNumberCount.ToString()+"&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&";
						
						dd=pageUrl.IndexOf("orders");
						if (int.Parse(dd.ToString())>0)
						{
						}else
						{
							str_fs=str_fs+"&orders="+HttpUtility.UrlEncode(strOrders.ToString())+"&";
							str_pre=str_pre+"&orders="+HttpUtility.UrlEncode(strOrders.ToString())+"&";
							str_next=str_next+"&orders="+HttpUtility.UrlEncode(strOrders.ToString())+"&";
							str_ls=str_ls+"&orders="+HttpUtility.UrlEncode(strOrders.ToString())+"&";
						}
						
						dd=str_fs.IndexOf("issubmitlink");
						if (int.Parse(dd.ToString())>0)
						{
						}else
						{
							str_fs=str_fs+"issubmitlink=submit&";
							str_pre=str_pre+"issubmitlink=submit&";
							str_next=str_next+"issubmitlink=submit&";
							str_ls=str_ls+"issubmitlink=submit&";
						}
						
					}else
					{
						// Without a carried filter, the links rebuild curpage, search_con and
						// orders from pageUrl.
						dd=pageUrl.IndexOf("search_con");
						if (int.Parse(dd.ToString())>0)
						{
							dd=pageUrl.IndexOf("search_con");
							int t2=int.Parse(dd.ToString())-1;
							pageUrl=pageUrl.Substring(0,t2);
							str_fs=pageUrl.ToString()+"curpage=1"+"&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&";
							str_pre=pageUrl.ToString()+"curpage="+int.Parse((pageNumberCurrent - 1).ToString())+"&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&";
							str_next=pageUrl.ToString()+"curpage="+int.Parse((pageNumberCurrent + 1).ToString())+"&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&";
							str_ls=pageUrl.ToString()+"curpage="+PageNumberCount.ToString()+"&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&";
						}else
						{
							// pageUrl ends in & or ? here, so curpage follows directly:
							// "list.aspx?" gives "list.aspx?curpage=1&search_con=...&".
							str_fs = pageUrl.ToString() + "curpage=1"+"&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&" ;
							str_pre= pageUrl.ToString()+"curpage="+ int.Parse((pageNumberCurrent - 1).ToString())+ "&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&" ;
							str_next= pageUrl.ToString() +"curpage="+ int.Parse((pageNumberCurrent + 1).ToString()) + "&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&" ;
							str_ls = pageUrl.ToString() +"curpage="+ PageNumberCount.ToString()+ "&search_con="+HttpUtility.UrlEncode(mySql.ToString())+"&" ;
						}
						// The current orders value is added only when pageUrl has none of its own.
						dd=pageUrl.IndexOf("orders");
						if (int.Parse(dd.ToString())>0)
						{
						}else
						{
							str_fs=str_fs+"orders="+HttpUtility.UrlEncode(strOrders.ToString())+"&";
							str_pre=str_pre+"orders="+HttpUtility.UrlEncode(strOrders.ToString())+"&";
							str_next=str_next+"orders="+HttpUtility.UrlEncode(strOrders.ToString())+"&";
							str_ls=str_ls+"orders="+HttpUtility.UrlEncode(strOrders.ToString())+"&";
						}
					}
					
					// By default every bar entry is a link; the checks below turn some into plain
					// text.
					sts_first="<a class=pagelink href=\""+str_fs.ToString()+"\">首页</a>&nbsp;";
					sts_pre = "<a class=pagelink href=\""+str_pre.ToString() + "\">上一页</a>&nbsp;";
					sts_next= "<a class=pagelink href=\""+str_next.ToString()+ "\">下一页</a>&nbsp;";
					sts_last= "<a class=pagelink href=\""+str_ls.ToString()+ "\">末页</a>&nbsp;";
					
					// On page 1, first and previous are plain text; on the last page, next and
					// last are. With a single page, all four are plain text.
					if (pageNumberCurrent==1)
					{
						sts_first= "首页&nbsp;";
						sts_pre= "上一页&nbsp;";
					}
					
					if (PageNumberCount==pageNumberCurrent)
					{
						sts_next= "下一页&nbsp;";
						sts_last= "末页&nbsp;";
					}
					
					// The bar reads [first | previous | next | last], then the current page
					// number, then a jump box that posts curpage through the myDataGrid form.
					strTmp.Append("<div style=\"height:5px\"> </div><div align=\"right\" class=\"body_content_subject_detail\" style=\"height:25px\">[&nbsp;" + sts_first.ToString() +"&nbsp;|&nbsp;"+sts_pre.ToString()+"&nbsp;|&nbsp;"+sts_next.ToString()+"&nbsp;|&nbsp;"+sts_last.ToString()+"&nbsp;] &nbsp;&nbsp;&nbsp;");
					strTmp.Append("第&nbsp;"+ pageNumberCurrent.ToString() +"&nbsp;页&nbsp;转");
					// maxlength 3 limits jumps to page 999, matching the three character positions
					// that checkpage tests.
					strTmp.Append("<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">" );
					strTmp.Append("/"+ PageNumberCount.ToString() +"页&nbsp; </div>");
					strTmp.Append("<div style=\"height:5px\"> </div>");
					strTmp.Append("</table>");
					strTmp.Append("");
				}
			}else
			{
				// With no records, only a notice is shown, with no pager.
				strTmp.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
				strTmp.Append("<tr class = \"body_content_subject_detail\" height=400px> ");
				strTmp.Append("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>");
				strTmp.Append("</tr>");
				strTmp.Append("</table> ");
			}
			
			
			//记录下次查询条件
			strTmp.Append("<input type=\"hidden\" name=\"search_con\" value=\""+HttpUtility.HtmlAttributeEncode(mySql.ToString())+"\">");
			strTmp.Append("</form>");
			//javascript输出
			strTmp.Append(JavaScript(PageNumberCount.ToString(),_webPath.ToString()));
			
			//释放资源
			if (DataView_Pagelist!=null) DataView_Pagelist.Dispose();
			// Releases the page's data objects and closes the larkADB connection.
			if (dsPlus!=null) {dsPlus.Clear();dsPlus.Dispose();}
			if (dsCmd!=null) dsCmd.Dispose();
			if (adpCmd!=null) adpCmd.Dispose();
			mydb.closeDB();mydb=null;
		}catch(Exception ex)
		{
			string Source="显示数据列表";
			// Errors go to Log.addErrLog with the exception source, its message and the caller's
			// _mySql. The returned HTML is whatever strTmp held when the error occurred.
			Log.addErrLog(Source,"显示数据列表出错![" + ex.Source + "][" + ex.Message +"]sql语句:" + _mySql + "");
		}
		return strTmp.ToString();
	}
}
}
