/*
 * Generates the HTML and client script for a search form that sits above a paged data grid.
 * page_search_advanced lays out one labelled text box per entry of _htItems, four to a row, with a
 * search button and a back button. It reads the posted request values to decide whether the back
 * button shows, and rebuilds a readable summary of the posted conditions into searchText. The
 * scripts returned by JavaScript do the browser side: checkSubmit joins the filled inputs and
 * selects into an " and "-separated condition string, which is posted back as s_field and parsed
 * on the next call. The form's onsubmit calls checkSubmit and the back button calls f_goback, and
 * both are defined only in JavaScript's output, so the two strings have to end up on the same
 * page.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Collections;
namespace priroren
{
    public partial class DataGridPagerCopy
	{		
		/// <summary>
		/// Accumulates "&amp;nbsp&amp;nbsp" + label + "=" + value pairs for each posted condition
		/// that page_search_advanced can match to a field. It is appended to on each call and never
		/// reset here, so a reused instance keeps earlier pairs.
		/// </summary>
		private string searchText="";
		#region Constructors

		public DataGridPagerCopy()
		{
		}
		#endregion	

		#region 
		private	void showAttFile(string _strSQL)
		{
			

		}
		#endregion

		#region JavaScript
		/// <summary>
		/// Returns three script blocks as one string. _TotalPage is written literally into the
		/// upper bound of checkpage, and _webPath into f_goback and f_back, so both must be values
		/// that stay valid inside script text.
		/// </summary>
		private string JavaScript(string _TotalPage,string _webPath)
		{
			StringBuilder strResult=new StringBuilder();
			// The VBScript block handles the page-number box of the myDataGrid form and the
			// single-field search of form_search. Its functions call one another: check_page goes
			// through checkpage, and check_search goes through checksearch and then search_chk.
			strResult.Append("<SCRIPT LANGUAGE=\"VBSCRIPT\">");
			// Returns false without calling checkpage when the page box is empty, so an empty box
			// gives no message from this function.
			strResult.Append("function check_page()\n");		
			strResult.Append("	if document.myDataGrid.curpage.value<>\"\" then\n");
			strResult.Append("		if checkpage=true then \n");
			strResult.Append("			check_page=true\n");
			strResult.Append("		else\n");
			strResult.Append("			check_page=false\n");
			strResult.Append("		end if\n");
			strResult.Append("	else\n");
			strResult.Append("		check_page=false\n");
			strResult.Append("	end if\n");
			strResult.Append("end function\n");
			// Builds a yyyy-mm-dd string, padding month and day with "0" and keeping the last two
			// characters. Month 3 gives "03", and month 12 gives "12". checkSubmit in the
			// JavaScript block calls it for datetime inputs.
			strResult.Append("function formatdate(obj)\n");
			strResult.Append("	formatdate = Year(obj) & \"-\" & Right(\"0\" & Month(obj), 2) & \"-\" & Right(\"0\" & Day(obj), 2) \n");
			strResult.Append("end function\n");
			// When the condition box holds only blanks, it is cleared and false is returned before
			// checksearch runs, so no search_con is written.
			strResult.Append("function check_search()\n");
			strResult.Append("	if trim(document.form_search.s_condition.value)<>\"\" then \n");
			strResult.Append("		if checksearch=true then \n");
			strResult.Append("			check_search=true\n");
			strResult.Append("		else\n");
			strResult.Append("			check_search=false\n");
			strResult.Append("		end if\n");
			strResult.Append("	else\n");
			strResult.Append("		document.form_search.s_condition.value=\"\"\n");
			strResult.Append("	'	document.form_search.s_condition.focus()\n");
			strResult.Append("	'	msgbox \"请输入关键字\"\n");
			strResult.Append("		check_search=false\n");
			strResult.Append("	end if\n");
			strResult.Append("end function\n");
			strResult.Append("'----判断页码输入是否有效\n");
			strResult.Append("function checkpage()\n");
			strResult.Append("	pagenum=document.myDataGrid.curpage.value\n");
			strResult.Append("	if pagenum<>\"\"   then\n");
			// Tests only the first, second and last characters for being digits. Appending "1"
			// before mid gives a one-character entry a second character: "5" becomes "51", its
			// second character "1" passes, and "1a3" fails on "a".
			strResult.Append("		if ((asc(left(pagenum,1))-asc(\"0\")<0 or asc(left(pagenum,1))-asc(\"0\")>9) or (asc(mid(pagenum&\"1\",2,1))-asc(\"0\")<0 or asc(mid(pagenum&\"1\",2,1))-asc(\"0\")>9) or (asc(right(pagenum,1))-asc(\"0\")<0 or asc(right(pagenum,1))-asc(\"0\")>9)) then\n");
			strResult.Append("			msgbox \"请输入数字！\" \n");
			strResult.Append("			document.myDataGrid.curpage.focus()\n");
			strResult.Append("			checkpage=false\n");
			strResult.Append("			exit function\n");
			strResult.Append("		end if \n");
			// The range check uses the total page count written in on the server, so entries from
			// 1 up to that count are accepted.
			strResult.Append("		IF pagenum>0 and pagenum<="+_TotalPage.ToString()+" THEN              \n");
			strResult.Append("			checkpage=true\n");
			strResult.Append("		ELSE   \n");
			strResult.Append("			msgbox \"请输入有效的页号！\" \n");
			strResult.Append("			document.myDataGrid.curpage.focus()\n");
			strResult.Append("			checkpage=false\n");
			strResult.Append("			exit function\n");
			strResult.Append("		END IF	            \n");
			strResult.Append("	ELSE\n");
			strResult.Append("		msgbox \"请输入页号！\"\n");
			strResult.Append("		document.myDataGrid.curpage.focus()\n");
			strResult.Append("		checkpage=false\n");
			strResult.Append("		exit function\n");
			strResult.Append("	END IF	\n");
			strResult.Append("end function\n");
			strResult.Append("'----根据用户选择及输入的条件组成查询条件\n");
			strResult.Append("function checksearch()\n");
			// Produces " where <field> like '%<text>%'" from the chosen field and trimmed text.
			// When flag_date is "date", the field is wrapped in convert(varchar(10), …, 120) so it
			// is compared as yyyy-mm-dd text. The result is written to search_con of both
			// form_search and myDataGrid, so paging keeps the condition.
			strResult.Append("	if search_chk()=true and document.form_search.s_field.options.value<>\"\" then\n");
			strResult.Append("		search_con1=\" where \"\n");
			strResult.Append("		if document.form_search.flag_date.value=\"date\" then\n");
			strResult.Append("			search_con1=search_con1 & \" convert(varchar(10), \" & document.form_search.s_field.options.value & \" ,120) \"\n");
			strResult.Append("		else\n");
			strResult.Append("			search_con1=search_con1 &document.form_search.s_field.options.value&\" \"\n");
			strResult.Append("		end if\n");
			strResult.Append("		if trim(document.form_search.s_condition.value)=\"\" then\n");
			strResult.Append("			search_con1=\"\"\n");
			strResult.Append("		else\n");
			strResult.Append("			search_con1=search_con1 &\" like '\"&\"%\"& trim(document.form_search.s_condition.value) &\"%\"&\"'\"\n");
			strResult.Append("		end if\n");
			strResult.Append("		document.form_search.search_con.value=search_con1		\n");
			strResult.Append("		document.myDataGrid.search_con.value=search_con1		\n");
			strResult.Append("		checksearch=true\n");
			strResult.Append("	else		\n");
			strResult.Append("		checksearch=false\n");
			strResult.Append("	end if\n");
			strResult.Append("	\n");
			strResult.Append("end function\n");
			strResult.Append("function search_chk()\n");
			strResult.Append("	'if document.form_search.s_field.value=\"\" then\n");
			strResult.Append("	'	msgbox \"请选择查询字段！\"\n");
			strResult.Append("	'	search_chk=false\n");
			strResult.Append("	'	document.form_search.s_field.focus()\n");
			strResult.Append("	'	exit function\n");
			strResult.Append("	'end if\n");
			// Rejects the condition when it contains "#", "&", a double quote (chr 34) or a single
			// quote (chr 39). It shows a message and returns focus to the box.
			strResult.Append("	if (instr(document.form_search.s_condition.value,\"#\")>0 or instr(document.form_search.s_condition.value,\"&\")>0 \tor instr(document.form_search.s_condition.value,chr(34))>0 or instr(document.form_search.s_condition.value,chr(39)) >0) then\n");
			strResult.Append("		msgbox \"输入中含有特殊字符\"+chr(35)+\",\"+chr(38)+\"或引号！\"+\"请重新输入正确字符！\"\n");
			strResult.Append("		document.form_search.s_condition.focus()\n");
			strResult.Append("		search_chk=false\n");
			strResult.Append("	else\n");
			strResult.Append("		search_chk=true\n");
			strResult.Append("	end if\n");
			strResult.Append("end function\n");
			// s_date is a comma-separated list of date field names. A comma is added in front so
			// that ",name," only matches whole names. With s_date "a,b," and the selected field b,
			// ",a,b," contains ",b,", so the box is preset to the yyyy-mm-dd mask and flag_date
			// becomes "date". Otherwise the mask is cleared and flag_date is emptied.
			strResult.Append("function ons(s_date)\n");
			strResult.Append("	s_date=\",\"&s_date\n");
			strResult.Append("	if instr(s_date,\",\"&document.form_search.s_field.value&\",\")>0  then \n");
			strResult.Append("		dayt1=\"yyyy-mm-dd\"\n");
			strResult.Append("		document.form_search.s_condition.value=dayt1\n");
			strResult.Append("		document.form_search.flag_date.value=\"date\"\n");
			strResult.Append("		'img_calendar(1)\n");
			strResult.Append("	else \n");
			strResult.Append("		if trim(document.form_search.s_condition.value)=\"yyyy-mm-dd\" then\n");
			strResult.Append("			document.form_search.s_condition.value=\"\"\n");
			strResult.Append("		end if\n");
			strResult.Append("		document.form_search.flag_date.value=\"\"\n");
			strResult.Append("		'img_calendar(0)\n");
			strResult.Append("	end if\n");
			strResult.Append("	document.form_search.s_condition.focus()\n");
			strResult.Append("end function\n");
			// Navigates to the server-supplied _webPath. The advanced form's back button calls
			// this through onclick.
			strResult.Append("function f_goback()\n");
			strResult.Append("	document.location.href=\""+_webPath.ToString()+"\"\n");
			strResult.Append("	'document.location.history.go(-1)\n");
			strResult.Append("	'document.form_search.but_back.style.display=\"none\"\n");
			strResult.Append("end function\n");
			strResult.Append("</script>\n");	

			// The JavaScript block holds the advanced form's submit handler and the pickers that
			// open modal dialogs and fill a text box.
			strResult.Append("<script language=\"Javascript\">\n");
			// Strips only space characters from both ends. An empty or all-space string returns
			// "", and tabs are kept. For example, "  ab " gives "ab".
			strResult.Append("function trim(strSource){\n");
			strResult.Append("	var i;\n");
			strResult.Append("	var sTemp;\n");
			strResult.Append("	var iIndex;\n");
			strResult.Append("	i=strSource.length;\n");
			strResult.Append("	if (i==0) return \"\";\n");
			strResult.Append("	sTemp=strSource;\n");
			strResult.Append("	for (iIndex=0;iIndex<i;iIndex++){\n");
			strResult.Append("		if (strSource.substring(iIndex,iIndex+1)==\" \"){\n");
			strResult.Append("		}else{\n");
			strResult.Append("			sTemp=strSource.substring(iIndex,i);\n");
			strResult.Append("			break;\n");	
			strResult.Append("		}\n");
			strResult.Append("	}\n");
			strResult.Append("	if(iIndex==i) return \"\";\n");
			strResult.Append("	for (iIndex=sTemp.length;iIndex>0;iIndex--){\n");
			strResult.Append("		if (sTemp.substring(iIndex-1,iIndex)==\" \"){\n");
			strResult.Append("		}else{\n");
			strResult.Append("			sTemp=sTemp.substring(0,iIndex);\n");
			strResult.Append("		break;\n");	
			strResult.Append("		}\n");
			strResult.Append("	}\n");
			strResult.Append("	return sTemp;\n");
			strResult.Append("}\n");
			// Builds the condition string that the server reads back as s_field. Every clause ends
			// in " and ", which is why page_search_advanced removes the last four characters
			// before parsing. It always returns true, so submission goes ahead.
			strResult.Append("function checkSubmit()\n");
			strResult.Append("{\n");
			strResult.Append("	var i = 0;\n");
			strResult.Append("	var tmpSQL = \"\";\n");
			strResult.Append("	var vdate=\"\";\n");
			strResult.Append("	var j=0;\n");
			// Clears search_con so the single-field condition from check_search is not posted
			// together with the advanced one.
			strResult.Append("document.form_search.search_con.value=\"\";");
			strResult.Append("	for (i = 0; i < document.form_search.tags(\"input\").length; i ++)\n");
			strResult.Append("	{\n");
			strResult.Append("		if (document.form_search.tags(\"input\")[i].value != \"\" )\n");
			strResult.Append("		{\n");
			// vdate remembers the name of the last filled datetime input. The first filled one
			// becomes "name >= 'date'", and a following filled one becomes "<=" on that same
			// remembered name, which gives a from/to pair on one column. If the first of a pair is
			// empty, the second still uses the preceding input's name with "<=".
			strResult.Append("			if(document.form_search.tags(\"input\")[i].myType==\"datetime\")\n");
			strResult.Append("			{\n");
			strResult.Append("				if (vdate!=\"\")\n");
			strResult.Append("				{			      \n");
			strResult.Append("					tmpSQL =tmpSQL + vdate + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			strResult.Append("				}\n");
			strResult.Append("				else\n");
			strResult.Append("				{\n");
			strResult.Append("					if(document.form_search.tags(\"input\")[i-1].myType==\"datetime\")\n");
			strResult.Append("					{\n");
			strResult.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i-1].name + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			strResult.Append("					}\n");
			strResult.Append("					else\n");
			strResult.Append("					{\n");
			strResult.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" >= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			strResult.Append("					}\n");
			strResult.Append("				}\n");
			strResult.Append("				vdate=document.form_search.tags(\"input\")[i].name\n");
			strResult.Append("			}\n");
			strResult.Append("			else\n");
			strResult.Append("			{\n");
			// orders and issubmit are hidden control fields, so they are kept out of the
			// condition. Every other filled text input becomes "name like '%value%'".
			strResult.Append("				if(document.form_search.tags(\"input\")[i].name!=\"orders\" && document.form_search.tags(\"input\")[i].name!=\"issubmit\" ){\n");
			strResult.Append("				tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" like '%\"+trim(document.form_search.tags(\"input\")[i].value)+\"%' and \";\n");
			strResult.Append("				}\n");
			strResult.Append("			}\n");
			strResult.Append("		}\n");
			strResult.Append("	}\n");
			// Each select with a value becomes an exact "name = 'value'" clause.
			strResult.Append("	for (i = 0; i < document.form_search.tags(\"select\").length; i ++)\n");
			strResult.Append("	{\n");
			strResult.Append("		if (document.form_search.tags(\"select\")[i].value != \"\" )\n");
			strResult.Append("		{\n");
			strResult.Append("			tmpSQL =tmpSQL + document.form_search.tags(\"select\")[i].name + \" = '\"+document.form_search.tags(\"select\")[i].value+\"' and \";\n");
			strResult.Append("		}\n");
			strResult.Append("	}\n");
			// Puts the condition into the hidden s_field input, and sets issubmit to "submit" to
			// mark the post as coming from this form.
			strResult.Append(" 	document.form_search.s_field.value = tmpSQL;\n");
			strResult.Append(" 	document.form_search.issubmit.value = \"submit\";\n");
			strResult.Append("     return true;	\n");
			strResult.Append("}\n");
			// Opens the calendar dialog about 20px below and to the right of the mouse, with the
			// box's value as the argument. The box only changes when the dialog returns a
			// non-empty result.
			strResult.Append("function showCalendar(obj)\n");
			strResult.Append("{\n");
			strResult.Append("if(obj!=null)\n");
			strResult.Append("{\n");
			strResult.Append("var cursorX = event.x;\n");
			strResult.Append("	var cursorY = event.y;\n");
			strResult.Append("		var sResult = window.showModalDialog('js/Calendar.htm',obj.value,'dialogWidth:220px;dialogHeight:250px;dialogLeft:' + (cursorX + 20) + 'px; dialogTop:' + (cursorY + 20) + 'px;status:no;help:no')\n");
			strResult.Append("		if(sResult!=null && sResult!='') obj.value = sResult;\n");
			strResult.Append("	}\n");
			strResult.Append("}\n");
			// The dialog returns a ";"-separated string, and its second element is put into the
			// box. The random query value keeps each dialog URL distinct.
			strResult.Append("function showCustomer(actorName)\n");
			strResult.Append("{\n");
			strResult.Append("	var sOpener \t\t= new Object();\n");
			strResult.Append("	var Result = window.showModalDialog('select_customer_tmp.aspx?s='+Math.random() ,sOpener,'dialogWidth:890px;dialogHeight:500px;status:no');\n");
			strResult.Append("	if (Result + \"\" != \"undefined\") {\n");
			strResult.Append("		if (Result.length>0)\n");
			strResult.Append("		{\n");
			strResult.Append("			var v	= Result.split(\";\");\n");
			strResult.Append("			actorName.value=v[1];\n");
			strResult.Append("		}\n");
			strResult.Append("	}\n");
			strResult.Append("}\n");
			// The tree pickers below all use the same pattern. The dialog writes its selections
			// into sOpener.Result, and each item's Text is joined with ";" into the box. The split
			// Value is computed but not written anywhere.
			strResult.Append("function showCustomerarea(actorName)\n");
			strResult.Append("{\n");
			strResult.Append("	if(!actorName.StringValue)\n");
			strResult.Append("	{\n");
			strResult.Append("		actorName.StringValue	= \"\";\n");
			strResult.Append("	}\n");
			strResult.Append("	var sOpener \t\t= new Object();\n");
			strResult.Append("	\n");
			strResult.Append("	var Result = window.showModalDialog('Tree/SelectOneArea.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			strResult.Append("	if (Result + \"\" != \"undefined\") {\n");
			strResult.Append("		var strText=new Array();\n");
			strResult.Append("		\n");
			strResult.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			strResult.Append("		{  \n");
			strResult.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			strResult.Append("			strText.push(sOpener.Result[i].Text);		\n");
			strResult.Append("\t\t\t\t\t\t\t\n");
			strResult.Append("		}\n");
			strResult.Append("		actorName.value			= strText.join(\";\");		\n");
			strResult.Append("	}	\n");
			strResult.Append("}\n");
			strResult.Append("function showPerson(actorName)\n");
			strResult.Append("{\n");
			strResult.Append("	var sOpener \t\t= new Object();\n");
			strResult.Append("	var Result = window.showModalDialog('Tree/SelectPerson.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			strResult.Append("	if (Result + \"\" != \"undefined\") {\n");
			strResult.Append("		var strText=new Array();\n");
			strResult.Append("		\n");
			strResult.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			strResult.Append("		{  \n");
			strResult.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			strResult.Append("			strText.push(sOpener.Result[i].Text);	\n");
			strResult.Append("\t\t\t\t\t\t\t\t\n");
			strResult.Append("		}\n");
			strResult.Append("		actorName.value	= strText.join(\";\");\n");
			strResult.Append("	}\n");
			strResult.Append("}\n");
			strResult.Append("function showDepartment(actorName)\n");
			strResult.Append("{\n");
			strResult.Append("	var sOpener \t\t= new Object();\n");
			strResult.Append("	var Result = window.showModalDialog('Tree/SelectDepartment.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			strResult.Append("	if (Result + \"\" != \"undefined\") \n");
			strResult.Append("	{\n");
			strResult.Append("		var strText=new Array();		\n");
			strResult.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			strResult.Append("		{  \n");
			strResult.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			strResult.Append("			strText.push(sOpener.Result[i].Text);		\n");
			strResult.Append("		}\n");
			strResult.Append("		actorName.value			= strText.join(\";\");	\n");
			strResult.Append("	}\n");
			strResult.Append("}\n");
			strResult.Append("function showProductType(actorName)\n");
			strResult.Append("{\n");
			strResult.Append("	var sOpener \t\t= new Object();\n");
			strResult.Append("	var Result = window.showModalDialog('Tree/SelectProductType.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			strResult.Append("	if (Result + \"\" != \"undefined\") {\n");
			strResult.Append("		var strText=new Array();\n");
			strResult.Append("		\n");
			strResult.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			strResult.Append("		{  \n");
			strResult.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			strResult.Append("			strText.push(sOpener.Result[i].Text);		\n");
			strResult.Append("			\n");
			strResult.Append("		}\n");
			strResult.Append("		actorName.value	= strText.join(\";\");\n");
			strResult.Append("	}\n");
			strResult.Append("}\n");
			strResult.Append("function showProduct(actorName)\n");
			strResult.Append("{\n");
			strResult.Append("	var sOpener \t\t= new Object();\n");
			strResult.Append("	var Result = window.showModalDialog('Tree/SelectOneProduct.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			strResult.Append("	\n");
			strResult.Append("	if (Result + \"\" != \"undefined\") \n");
			strResult.Append("	{\n");
			strResult.Append("		var strText=new Array();\n");
			strResult.Append("\n");
			strResult.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			strResult.Append("		{  \n");
			strResult.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			strResult.Append("			strText.push(sOpener.Result[i].Text);		\n");
			strResult.Append("		}\n");
			strResult.Append("		actorName.value			= strText.join(\";\");\t\t\t\n");
			strResult.Append("	}\n");
			strResult.Append("}\n");
			strResult.Append("function showFeename(actorName)\n");
			strResult.Append("{\n");
			strResult.Append("	var sOpener \t\t= new Object();	\n");
			strResult.Append("	var Result = window.showModalDialog('Tree/SelectFeeTypeOne.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			strResult.Append("	\n");
			strResult.Append("	if (Result + \"\" != \"undefined\") \n");
			strResult.Append("	{\n");
			strResult.Append("		var strText=new Array();\n");
			strResult.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			strResult.Append("		{  \n");
			strResult.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			strResult.Append("			strText.push(sOpener.Result[i].Text);	\n");
			strResult.Append("		}\n");
			strResult.Append("		actorName.value			= strText.join(\";\");\n");
			strResult.Append("	}	\n");
			strResult.Append("}\n");
			// Shows or hides the element with id calendar0. flag 0 hides it, and any other value
			// shows it.
			strResult.Append("function img_calendar(flag)\n");
			strResult.Append("{\n");
			strResult.Append("	if (flag==0)\n");
			strResult.Append("		document.all(\"calendar0\").style.display=\"none\";\n");
			strResult.Append("	else	\n");
			strResult.Append("		document.all(\"calendar0\").style.display=\"\";\n");
			strResult.Append("}\n");
			strResult.Append("</script>\n");


			// Same navigation as f_goback, placed in a plain script block.
			strResult.Append("<script>");
			strResult.Append("function f_back()\n");
			strResult.Append("{	document.location.href=\"" + _webPath.ToString()  + "\";\n");
			strResult.Append("	//document.form_search.but_back.style.display=\"none\";\n");
			strResult.Append("	//document.location.history.go(-1);\n");
			strResult.Append("}\n");
			strResult.Append("</script>\n");
			return strResult.ToString();

		}
		#endregion
		/// <summary>
		/// _htItems holds one Hashtable per search field, with the keys showFieldName (label),
		/// showFieldValue (input name and id, which checkSubmit uses as the column name) and
		/// DateTime. _htRequestItems holds the posted values. The result is the form HTML only;
		/// searchText is filled as a side effect.
		/// </summary>
		public string page_search_advanced(string _webPath, ArrayList _htItems,Hashtable _htRequestItems,string _tableWidth) 
		{
			StringBuilder strResult=new StringBuilder();			
			
			// Posting back to _webPath runs checkSubmit first, so the s_field that is read on the
			// next call holds the condition that checkSubmit built.
			strResult.Append("<form action=\"" + _webPath.ToString() +"\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
			strResult.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
			// The three arrays are indexed by item position. They are filled while the rows are
			// emitted and are read again when searchText is rebuilt.
			string[] _showFieldName=new string[_htItems.Count];
			string[] _showFieldValue=new string[_htItems.Count];
			string[] _DateTime=new string[_htItems.Count];
			string my_search_con="";
			string my_searchValue="";
			string my_searching="";
			string my_curpage="";
			string strOrders="";
		         
			string sqlWhere="";
			// Unlisted keys are ignored. A later entry with the same key cannot occur, because
			// Hashtable keys are unique.
			foreach (DictionaryEntry _html in _htRequestItems)   
			{
				string key=_html.Key.ToString();
				switch(key)
				{
					case "search_con":
						my_search_con=_html.Value.ToString();
						break;
					case "s_field":
						// Removes the last four characters, which are "and ", from the trailing "
						// and ", leaving a trailing space. "a like '%x%' and " becomes "a like
						// '%x%' ". Values shorter than four characters leave sqlWhere empty.
						if (_html.Value.ToString().Length>=4)
						{
							sqlWhere=_html.Value.ToString().Substring(0,_html.Value.ToString().Length-4);
						}

					  break;
					case "s_condition":
						my_searchValue=_html.Value.ToString();
						break;
					case "search":
					  my_searching=_html.Value.ToString();
					  break;
					case "curpage":
					  my_curpage=_html.Value.ToString();
					  break;
					case "orders":
					  strOrders=_html.Value.ToString();					 
					  break;
					default :break;
				}
			}
			// i counts the items actually emitted and k counts loop passes. The pass with k == 4
			// emits the button cell instead of an item, so from then on i trails k by one. The
			// item left over at the end is handled after the loop.
			int i=0;
			for (int k=0;k<_htItems.Count;k++)
			{
				Hashtable _htdataBing = _htItems[i] as Hashtable;
				foreach (DictionaryEntry _html in _htdataBing)  
				{
					string key=_html.Key.ToString();
					switch(key)
					{
						case "DateTime":
							_DateTime[i]=_html.Value.ToString();
							break;
						case "showFieldName":
							_showFieldName[i]=_html.Value.ToString();
							break;
						case "showFieldValue":
							_showFieldValue[i]=_html.Value.ToString();
							break;
						default :break;
					}
				}		
			
				// The first pass opens the first row and emits item 0.
				if (k==0)
				{
					strResult.Append("<tr>");
					strResult.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + _showFieldName[i].ToString() + "：</div></td>");
					strResult.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + _showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + _showFieldValue[i].ToString() + "\" size=\"14\"></td>");
					i++;
				}
				else
				{					
					// The search button cell spans all rows, computed as the ceiling of Count/4.
					// With 9 items the rowspan is 3: row one holds items 0–3 plus the button, row
					// two holds items 4–7, and row three holds item 8.
					if (k == 4)
					{
						int i1=0;
						if (_htItems.Count%4==0)
						{
							i1=_htItems.Count/4;
						}
						else
						{
							i1=_htItems.Count/4+1;
						}
						strResult.Append("<td rowspan=\""+i1.ToString()+"\"  valign=\"center\"><div align=\"center\">");
						strResult.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
						string t="";
						// The back button is shown only when a condition was posted, either an
						// advanced s_field or a single-field search_con. Otherwise it is emitted
						// with display:none.
						if (sqlWhere.ToString() != "" || my_search_con.ToString() != "")
						{
							t = "";
						}
						else
						{
							t = "none";
						}
						strResult.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+ t  +"\" onclick=\"f_goback()\">");
						strResult.Append("</div></td></tr><tr>");
						
					}	
					else
					{						
						// When k is a multiple of 4 (8, 12 and so on), the row is closed after
						// this item. Items 4–7 are emitted on the passes where k is 5–8.
						if (k % 4 == 0)
						{
							strResult.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + _showFieldName[i].ToString() + "：</div></td>");
							strResult.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + _showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + _showFieldValue[i].ToString() + "\" size=\"14\" ></td>");
							strResult.Append("</tr><tr>");
						}
						else
						{
							strResult.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + _showFieldName[i].ToString() + "：</div></td>");
							strResult.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + _showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + _showFieldValue[i].ToString() + "\" size=\"14\"></td>");
						}	
						i++;
					}				
				}		
			}
			// Emits the item that the button pass displaced. With 6 items, passes 0–5 emit items
			// 0–4, and item 5 is written here.
			if (_htItems.Count>i)
			{
					Hashtable _htdataBing = _htItems[i] as Hashtable;
					foreach (DictionaryEntry _html in _htdataBing)  
					{
						string key=_html.Key.ToString();
						switch(key)
						{
							case "DateTime":
								_DateTime[i]=_html.Value.ToString();
								break;
							case "showFieldName":
								_showFieldName[i]=_html.Value.ToString();
								break;
							case "showFieldValue":
								_showFieldValue[i]=_html.Value.ToString();
								break;
							default :
								break;
						}
					}		
					strResult.Append("<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + _showFieldName[i].ToString() + "：</div></td>");
					strResult.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + _showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + _showFieldValue[i].ToString() + "\" size=\"14\"></td>");
			}
			// When there are no more than four items, the loop never reaches k == 4. The button is
			// then placed after the fields on the single row, and the row is closed.
			if (_htItems.Count%4!=0 || _htItems.Count==4)
			{
				if (_htItems.Count<=4)
				{
					strResult.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
					strResult.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
						string t="";
						if (sqlWhere.ToString() != "" || my_search_con.ToString() != "")
						{
							t = "";
						}
						else
						{
							t = "none";
						}
						strResult.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+ t  +"\" onclick=\"f_goback()\">");
					strResult.Append("</div></td></tr>");
				}
			}
			// These hidden inputs carry state across posts. s_field starts empty and is filled by
			// checkSubmit, search_con and orders echo the posted values, and flag_date is used by
			// the VBScript date handling.
			strResult.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
			strResult.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
			// Posted text is attribute-encoded before it is written back into value="…".
			strResult.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(my_search_con.ToString()) + "\">");
			strResult.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
			strResult.Append("<input type=\"hidden\" name=\"orders\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(strOrders.ToString()) + "\">");
			strResult.Append("</table></form> ");
			
			// Rebuilds searchText only for an advanced post, by matching each field's input name
			// against the clauses of the trimmed condition.
			if (sqlWhere != "")
			{
				for (int k=0;k<_htItems.Count;k++)
				{
					// Because the pattern has a capturing group, Regex.Split also places each
					// matched " and " in the array as its own element. The leading space keeps the
					// first clause in the same " name …" shape as the others.
					System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"( and )");         
					string[] s = reg.Split(" " + sqlWhere.ToString());
					string str=_showFieldValue[k].ToString();
					for(int j = 0 ; j <= s.Length-1 ; j++) 
					{ 					
						// The clause is prefixed with a space, so a found name has an index of at
						// least 1. A result greater than 0 therefore means the name occurs
						// anywhere in the clause.
						int intString=(" " + s[j]).IndexOf(str);
						if(intString>0)
						{
							string strtemp=s[j];
							// " '%" marks a like clause from a text input. Otherwise the clause is
							// taken to be an "= '…'" clause from a select.
							int k1=strtemp.IndexOf(" '%");
							if(k1>0)
							{
								// Takes the text between "'%" and "%'". For the first clause "
								// name like '%abc%'", k1 is 10 and Substring(13, 3) yields "abc",
								// which is HTML-encoded before it is appended.
								searchText=searchText + "&nbsp&nbsp" + _showFieldName[k] + "=" + System.Web.HttpUtility.HtmlEncode(strtemp.Substring(k1+3,strtemp.Length-k1-5));
							}
							else
							{
								// Takes the text after " '" and drops the last characters. For the
								// trailing clause " type = 'x' ", the index is 7 and Substring(9,
								// 1) yields "x".
								searchText=searchText + "&nbsp&nbsp" + _showFieldName[k] + "=" +System.Web.HttpUtility.HtmlEncode(strtemp.Substring(strtemp.IndexOf(" '")+2,strtemp.Length-strtemp.IndexOf(" '")-4));
							}
						}  				
					}
					
				}
			}
			return strResult.ToString();
		
		}

	}
}
