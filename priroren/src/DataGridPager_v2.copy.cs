/*
 * Generates the HTML, VBScript and JavaScript for a paged list page: a search form, a table of
 * query results with sortable headings and page links, and the client functions those controls
 * call. A page first builds a search form with page_search or one of the two advanced builders.
 * These read posted values from a Hashtable, and the advanced ones also append a readable filter
 * summary to the searchText field. It then calls datagrid_show on the same instance, which shows
 * that summary, runs the paged query and appends the script from JavaScript. Field and column
 * settings arrive as an ArrayList of Hashtables keyed by names such as showFieldName,
 * showFieldValue, linkType and linkUrl. Filters travel between round trips as SQL text in the
 * hidden fields s_field and search_con, built in the browser and spliced into the base query on
 * the server.
 */
namespace priroren
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Configuration;
	using System.Web;

	/// <summary>
	/// Summary description for DataGridPager.
	/// </summary>
	public class DataGridPager_v2
	{
		/// <summary>
		/// Readable summary of the active filter. page_search_advanced and page_search_advanced_
		/// append to it with +=, and datagrid_show shows it above the table. It is only ever
		/// appended to or trimmed, so it matches the current search only when one advanced builder
		/// runs once on an instance before datagrid_show. With page_search alone it stays empty and
		/// the summary row is left out.
		/// </summary>
		string searchText="";
		public DataGridPager_v2()
		{
		}
		
		
		//显示附件
		private void showAttFile(string _strSQL)
		{
				
		}
		
		#region 产生页面代码
		/// <summary>
		/// Returns three script blocks placed after the grid: VBScript validators and search
		/// helpers; JavaScript for trimming, advanced-search submission and picker dialogs; and a
		/// short block with f_back and CheckAll. _TotalPage is written into checkpage as its upper
		/// bound, and _webPath into f_goback and f_back as the return address. The functions reach
		/// the forms by name (myDataGrid, form_search), so they work only on a page that also holds
		/// the markup from datagrid_show and one of the search builders.
		/// </summary>
		private string JavaScript(string _TotalPage,string _webPath)		
		{			
			System.Text.StringBuilder _javaScript=new System.Text.StringBuilder();
			//==================================================			
			_javaScript.Append("<SCRIPT LANGUAGE=\"VBSCRIPT\">");
			//返回判断页码是否有效的函数
			_javaScript.Append("function check_page()");
			// check_page guards the myDataGrid form's onsubmit. An empty jump box returns false
			// without calling checkpage, so pressing Enter with no page number does not post;
			// otherwise checkpage's result decides.
			_javaScript.Append("	if document.myDataGrid.curpage.value<>\"\" then\n");
			_javaScript.Append("		if checkpage=true then \n");
			_javaScript.Append("			check_page=true\n");
			_javaScript.Append("		else\n");
			_javaScript.Append("			check_page=false\n");
			_javaScript.Append("		end if\n");
			_javaScript.Append("	else\n");
			_javaScript.Append("		check_page=false\n");
			_javaScript.Append("	end if\n");
			_javaScript.Append("end function\n");
			//按日期查询时将日期由数据库格式转成界面格式
			_javaScript.Append("function formatdate(obj)\n");
			// formatdate renders a date as year-month-day with a two-digit month and day:
			// Right("0" & 3, 2) gives "03" and Right("0" & 12, 2) gives "12". checkSubmit calls it
			// on each date input before quoting the value into a clause.
			_javaScript.Append("	formatdate = Year(obj) & \"-\" & Right(\"0\" & Month(obj), 2) & \"-\" & Right(\"0\" & Day(obj), 2) \n");
			_javaScript.Append("end function\n");
			//返回判断查找条件是否有效的函数
			_javaScript.Append("function check_search()\n");
			// check_search is the onsubmit handler of the page_search form. A blank or
			// whitespace-only condition is cleared and returns false, which cancels the post.
			// Otherwise checksearch must both validate and compose the condition before the post
			// goes ahead.
			_javaScript.Append("	if trim(document.form_search.s_condition.value)<>\"\" then \n");
			_javaScript.Append("		if checksearch=true then \n");
			_javaScript.Append("			check_search=true\n");
			_javaScript.Append("		else\n");
			_javaScript.Append("			check_search=false\n");
			_javaScript.Append("		end if\n");
			_javaScript.Append("	else\n");
			_javaScript.Append("		document.form_search.s_condition.value=\"\"\n");
			_javaScript.Append("	'	document.form_search.s_condition.focus()\n");
			_javaScript.Append("	'	msgbox \"请输入关键字\"\n");
			_javaScript.Append("		check_search=false\n");
			_javaScript.Append("	end if\n");
			_javaScript.Append("end function\n");
			//----判断页码输入是否有效
			_javaScript.Append("//----判断页码输入是否有效\n");
			// checkpage validates the jump-box value and shows a message and refocuses the box on
			// each failure. The value must be non-empty, made of digits, and between 1 and the
			// total page count.
			_javaScript.Append("function checkpage()\n");
			_javaScript.Append("	pagenum=document.myDataGrid.curpage.value\n");
			_javaScript.Append("	if pagenum<>\"\"   then\n");
			// Only the first, second and last characters are tested for digits; the jump box has
			// maxlength 3, so these three cover every character. Appending "1" before mid(...,2,1)
			// gives a one-character entry a second character to test: "5" becomes "51" and the "1"
			// passes, while "1a" fails on its second character.
			_javaScript.Append("		if ((asc(left(pagenum,1))-asc(\"0\")<0 or asc(left(pagenum,1))-asc(\"0\")>9) or (asc(mid(pagenum&\"1\",2,1))-asc(\"0\")<0 or asc(mid(pagenum&\"1\",2,1))-asc(\"0\")>9) or (asc(right(pagenum,1))-asc(\"0\")<0 or asc(right(pagenum,1))-asc(\"0\")>9)) then\n");
			_javaScript.Append("			msgbox \"请输入数字！\" \n");
			_javaScript.Append("			document.myDataGrid.curpage.focus()\n");
			_javaScript.Append("			checkpage=false\n");
			_javaScript.Append("			exit function\n");
			_javaScript.Append("		end if \n");
			// The server-side page total is written in here, so with 7 pages the emitted test is
			// pagenum<=7. Entering 0 or 8 shows the invalid-page message and returns false.
			_javaScript.Append("		IF pagenum>0 and pagenum<=" + _TotalPage.ToString() + " THEN              \n");
			_javaScript.Append("			checkpage=true\n");
			_javaScript.Append("		ELSE   \n");
			_javaScript.Append("			msgbox \"请输入有效的页号！\" \n");
			_javaScript.Append("			document.myDataGrid.curpage.focus()\n");
			_javaScript.Append("			checkpage=false\n");
			_javaScript.Append("			exit function\n");
			_javaScript.Append("		END IF	            \n");
			_javaScript.Append("	ELSE\n");
			_javaScript.Append("		msgbox \"请输入页号！\"\n");
			_javaScript.Append("		document.myDataGrid.curpage.focus()\n");
			_javaScript.Append("		checkpage=false\n");
			_javaScript.Append("		exit function\n");
			_javaScript.Append("	END IF	\n");
			_javaScript.Append("end function\n");
			//----根据用户选择及输入的条件组成查询条件
			_javaScript.Append("//----根据用户选择及输入的条件组成查询条件\n");
			// checksearch composes the simple-search condition. It needs search_chk to pass and a
			// field to be selected, then builds " where <field> like '%<text>%'". When flag_date
			// is "date" it wraps the field in convert(varchar(10), field, 120), so a yyyy-mm-dd
			// entry is compared as text. A blank condition yields an empty string instead.
			_javaScript.Append("function checksearch()\n");
			_javaScript.Append("	if search_chk()=true and document.form_search.s_field.options.value<>\"\" then\n");
			_javaScript.Append("		search_con1=\" where \"\n");
			_javaScript.Append("		if document.form_search.flag_date.value=\"date\" then\n");
			_javaScript.Append("			search_con1=search_con1 & \" convert(varchar(10), \" & document.form_search.s_field.options.value & \" ,120) \"\n");
			_javaScript.Append("		else\n");
			_javaScript.Append("			search_con1=search_con1 &document.form_search.s_field.options.value&\" \"\n");
			_javaScript.Append("		end if\n");
			_javaScript.Append("		if trim(document.form_search.s_condition.value)=\"\" then\n");
			_javaScript.Append("			search_con1=\"\"\n");
			_javaScript.Append("		else\n");
			_javaScript.Append("			search_con1=search_con1 &\" like '\"&\"%\"& trim(document.form_search.s_condition.value) &\"%\"&\"'\"\n");
			_javaScript.Append("		end if\n");
			// The condition goes into the search_con fields of both forms. The search post and
			// later page-jump posts from the grid form therefore carry the same condition back to
			// datagrid_show.
			_javaScript.Append("		document.form_search.search_con.value=search_con1\t\t\n");
			_javaScript.Append("		document.myDataGrid.search_con.value=search_con1\t\t\n");
			_javaScript.Append("		checksearch=true\n");
			_javaScript.Append("	else\t\t\n");
			_javaScript.Append("		checksearch=false\n");
			_javaScript.Append("	end if\n");
			_javaScript.Append("	\n");
			_javaScript.Append("end function\n");
			//----查询条件不能含有特殊字符
			_javaScript.Append("function search_chk()\n");
			_javaScript.Append("	'if document.form_search.s_field.value=\"\" then\n");
			_javaScript.Append("	'	msgbox \"请选择查询字段！\"\n");
			_javaScript.Append("	'	search_chk=false\n");
			_javaScript.Append("	'	document.form_search.s_field.focus()\n");
			_javaScript.Append("	'	exit function\n");
			_javaScript.Append("	'end if\n");
			// search_chk rejects a condition that contains #, &, a double quote (chr(34)) or a
			// single quote (chr(39)), and puts the focus back in the condition box.
			_javaScript.Append("	if (instr(document.form_search.s_condition.value,\"#\")>0 or instr(document.form_search.s_condition.value,\"&\")>0 \tor instr(document.form_search.s_condition.value,chr(34))>0 or instr(document.form_search.s_condition.value,chr(39)) >0) then\n");
			_javaScript.Append("		msgbox \"输入中含有特殊字符\"+chr(35)+\",\"+chr(38)+\"或引号！\"+\"请重新输入正确字符！\"\n");
			_javaScript.Append("		document.form_search.s_condition.focus()\n");
			_javaScript.Append("		search_chk=false\n");
			_javaScript.Append("	else\n");
			_javaScript.Append("		search_chk=true\n");
			_javaScript.Append("	end if\n");
			_javaScript.Append("end function\n");
			//----如果查询字段不能为空，对字段声明为“时间”类型的字段，将其置为日期格式
			_javaScript.Append("function ons(s_date)\n");
			// ons runs when the field drop-down changes; s_date is the comma-terminated list of
			// date fields built by page_search. Prefixing a comma makes the test match whole names
			// only. With the list "a,bdate," the string becomes ",a,bdate,": choosing field "date"
			// looks for ",date,", which is absent, while "a" finds ",a,".
			_javaScript.Append("	s_date=\",\"&s_date\n");
			_javaScript.Append("	if instr(s_date,\",\"&document.form_search.s_field.value&\",\")>0  then \n");
			_javaScript.Append("		dayt1=\"yyyy-mm-dd\"\n");
			// For a date field the box is preset to the yyyy-mm-dd pattern, and flag_date is set
			// to "date", which checksearch reads to wrap the column in convert.
			_javaScript.Append("		document.form_search.s_condition.value=dayt1\n");
			_javaScript.Append("		document.form_search.flag_date.value=\"date\"\n");
			_javaScript.Append("		'img_calendar(1)\n");
			_javaScript.Append("	else \n");
			// Switching to a non-date field removes the pattern text only if it is still
			// untouched, keeping anything the user typed, and clears flag_date.
			_javaScript.Append("		if trim(document.form_search.s_condition.value)=\"yyyy-mm-dd\" then\n");
			_javaScript.Append("			document.form_search.s_condition.value=\"\"\n");
			_javaScript.Append("		end if\n");
			_javaScript.Append("		document.form_search.flag_date.value=\"\"\n");
			_javaScript.Append("		'img_calendar(0)\n");
			_javaScript.Append("	end if\n");
			_javaScript.Append("	document.form_search.s_condition.focus()\n");
			_javaScript.Append("end function\n");
			// f_goback reloads the page at the plain _webPath address, which drops the posted
			// search state; the but_back buttons from the search builders call it.
			_javaScript.Append("function f_goback()\n");
			_javaScript.Append("	document.location.href=\"" + _webPath.ToString() + "\"\n");
			_javaScript.Append("	//document.location.history.go(-1)\n");
			_javaScript.Append("	//document.form_search.but_back.style.display=\"none\"\n");
			_javaScript.Append("end function\n");
			_javaScript.Append("</script>\n");
			
			_javaScript.Append("<script language=\"Javascript\">\n");
			// trim strips only space characters from both ends, not tabs or other whitespace; an
			// empty or all-space string returns "". The first loop finds the first non-space
			// character, and the second scans back from the end of that remainder.
			_javaScript.Append("function trim(strSource){\n");
			_javaScript.Append("	var i;\n");
			_javaScript.Append("	var sTemp;\n");
			_javaScript.Append("	var iIndex;\n");
			_javaScript.Append("	i=strSource.length;\n");
			_javaScript.Append("	if (i==0) return \"\";\n");
			_javaScript.Append("	sTemp=strSource;\n");
			_javaScript.Append("	for (iIndex=0;iIndex<i;iIndex++){\n");
			_javaScript.Append("		if (strSource.substring(iIndex,iIndex+1)==\" \"){\n");
			_javaScript.Append("		}else{\n");
			_javaScript.Append("			sTemp=strSource.substring(iIndex,i);\n");
			_javaScript.Append("			break;\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("	}\n");
			// iIndex equals the length only when the forward scan found no non-space character.
			_javaScript.Append("	if(iIndex==i) return \"\";\n");
			_javaScript.Append("	for (iIndex=sTemp.length;iIndex>0;iIndex--){\n");
			_javaScript.Append("		if (sTemp.substring(iIndex-1,iIndex)==\" \"){\n");
			_javaScript.Append("		}else{\n");
			_javaScript.Append("			sTemp=sTemp.substring(0,iIndex);\n");
			_javaScript.Append("		break;\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("	}\n");
			_javaScript.Append("	return sTemp;\n");
			_javaScript.Append("}\n");
			// checkSubmit is the onsubmit handler of both advanced search forms. It walks every
			// input and select of form_search and turns each non-empty value into a clause ending
			// in " and ". The joined clauses go into the hidden s_field, e.g. "name like '%ab%'
			// and type = 'x' and ". The server strips the trailing "and " before use. The function
			// returns true.
			_javaScript.Append("function checkSubmit()\n");
			_javaScript.Append("{\n");
			_javaScript.Append("	var i = 0;\n");
			_javaScript.Append("	var tmpSQL = \"\";\n");
			_javaScript.Append("	var vdate=\"\";\n");
			_javaScript.Append("	var j=0;\n");
			// Emptying search_con before the scan keeps the previous condition out of the clause
			// list. It also sends datagrid_show down its fresh-condition path, which builds the
			// WHERE from s_field.
			_javaScript.Append("document.form_search.search_con.value=\"\";");
			_javaScript.Append("	for (i = 0; i < document.form_search.tags(\"input\").length; i ++)\n");
			_javaScript.Append("	{\n");
			_javaScript.Append("		if (document.form_search.tags(\"input\")[i].value != \"\" )\n");
			_javaScript.Append("		{\n");
			// Inputs marked myType="datetime" form ranges. A date input that follows a non-date
			// one gives "<name> >= 'date' and " and stores its name in vdate; a later date input
			// reuses that name with <=. Trace: inputs from=A and to=B, both datetime, give "from
			// >= 'A' and from <= 'B' and ", so both bounds apply to the first column.
			_javaScript.Append("			if(document.form_search.tags(\"input\")[i].myType==\"datetime\")\n");
			_javaScript.Append("			{\n");
			_javaScript.Append("				if (vdate!=\"\")\n");
			_javaScript.Append("				{						      \n");
			_javaScript.Append("					tmpSQL =tmpSQL + vdate + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			_javaScript.Append("				}\n");
			_javaScript.Append("				else\n");
			_javaScript.Append("				{\n");
			_javaScript.Append("					if(document.form_search.tags(\"input\")[i-1].myType==\"datetime\")\n");
			_javaScript.Append("					{\n");
			_javaScript.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i-1].name + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			_javaScript.Append("					}\n");
			_javaScript.Append("					else\n");
			_javaScript.Append("					{\n");
			_javaScript.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" >= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			_javaScript.Append("					}\n");
			_javaScript.Append("				}\n");
			_javaScript.Append("				vdate=document.form_search.tags(\"input\")[i].name\n");
			_javaScript.Append("			}\n");
			_javaScript.Append("			else\n");
			_javaScript.Append("			{\n");
			// Other non-empty inputs become substring matches on their name. The hidden orders and
			// issubmit fields are excluded, and the other hidden fields are empty at this point,
			// so the value test skips them.
			_javaScript.Append("				if(document.form_search.tags(\"input\")[i].name!=\"orders\" && document.form_search.tags(\"input\")[i].name!=\"issubmit\" ){\n");
			_javaScript.Append("				tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" like '%\"+trim(document.form_search.tags(\"input\")[i].value)+\"%' and \";\n");
			_javaScript.Append("				}\n");
			_javaScript.Append("			}\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("	}\n");
			_javaScript.Append("	for (i = 0; i < document.form_search.tags(\"select\").length; i ++)\n");
			_javaScript.Append("	{\n");
			_javaScript.Append("		if (document.form_search.tags(\"select\")[i].value != \"\" )\n");
			_javaScript.Append("		{\n");
			// Each non-empty select, such as those built for linkType "select", adds an
			// exact-match clause.
			_javaScript.Append("			tmpSQL =tmpSQL + document.form_search.tags(\"select\")[i].name + \" = '\"+document.form_search.tags(\"select\")[i].value+\"' and \";\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("	}\n");
			_javaScript.Append(" 	document.form_search.s_field.value = tmpSQL;\n");
			// datagrid_show reads issubmit. A non-empty value sends both its condition and the
			// link addresses it builds down the submitted-search paths.
			_javaScript.Append(" 	document.form_search.issubmit.value = \"submit\";\n");
			_javaScript.Append("     return true;\t\n");
			_javaScript.Append("}\n");
						
			// showCalendar opens a modal date picker 20 pixels to the right of and below the click
			// point, passing in the current value. The field changes only when the dialog returns
			// a non-empty result.
			_javaScript.Append("function showCalendar(obj)\n");
			_javaScript.Append("{\n");
			_javaScript.Append("if(obj!=null)\n");
			_javaScript.Append("{\n");
			_javaScript.Append("var cursorX = event.x;\n");
			_javaScript.Append("	var cursorY = event.y;\n");
			_javaScript.Append("		var sResult = window.showModalDialog('js/Calendar.htm',obj.value,'dialogWidth:220px;dialogHeight:250px;dialogLeft:' + (cursorX + 20) + 'px; dialogTop:' + (cursorY + 20) + 'px;status:no;help:no')\n");
			_javaScript.Append("		if(sResult!=null && sResult!='') obj.value = sResult;\n");
			_javaScript.Append("	}\n");
			_javaScript.Append("}\n");
			
			// showCustomer opens a customer picker; the random query value makes each dialog
			// address distinct. The result is a ;-separated string, and the element at index 1 is
			// written into the target input.
			_javaScript.Append("function showCustomer(actorName)\n");
			_javaScript.Append("{\n");
			_javaScript.Append("	var sOpener 		= new Object();\n");
			_javaScript.Append("	var Result = window.showModalDialog('select_customer_tmp.aspx?s='+Math.random() ,sOpener,'dialogWidth:890px;dialogHeight:500px;status:no');\n");
			_javaScript.Append("	if (Result + \"\" != \"undefined\") {\n");
			_javaScript.Append("		if (Result.length>0)\n");
			_javaScript.Append("		{\n");
			_javaScript.Append("			var v	= Result.split(\";\");\n");
			_javaScript.Append("			actorName.value=v[1];\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("	}\n");
			_javaScript.Append("}\n");
			
		
		
			// showCustomerarea and the pickers after it share one pattern. The dialog reports its
			// choices through sOpener.Result, an array of items with Text and Value, and the Text
			// parts are joined with ";" into the target input. The returned Result only decides
			// whether anything was chosen.
			_javaScript.Append("function showCustomerarea(actorName)\n");
			_javaScript.Append("{\n");
			_javaScript.Append("	if(!actorName.StringValue)\n");
			_javaScript.Append("	{\n");
			_javaScript.Append("		actorName.StringValue	= \"\";\n");
			_javaScript.Append("	}\n");
			_javaScript.Append("	var sOpener 		= new Object();\n");
			_javaScript.Append("	\n");
			_javaScript.Append("	var Result = window.showModalDialog('Tree/SelectOneArea.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			_javaScript.Append("	if (Result + \"\" != \"undefined\") {\n");
			_javaScript.Append("		var strText=new Array();\n");
			_javaScript.Append("		\n");
			_javaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			_javaScript.Append("		{  \n");
			_javaScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			_javaScript.Append("			strText.push(sOpener.Result[i].Text);		\n");
			_javaScript.Append("							\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("		actorName.value			= strText.join(\";\");		\n");
			_javaScript.Append("	}	\n");
			_javaScript.Append("}\n");
			
			// Same pattern as showCustomerarea for the person, department, product-type, product
			// and fee pickers below; only the dialog page differs.
			_javaScript.Append("function showPerson(actorName)\n");
			_javaScript.Append("{\n");
			_javaScript.Append("	var sOpener 		= new Object();\n");
			_javaScript.Append("	var Result = window.showModalDialog('Tree/SelectPerson.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			_javaScript.Append("	if (Result + \"\" != \"undefined\") {\n");
			_javaScript.Append("		var strText=new Array();\n");
			_javaScript.Append("		\n");
			_javaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			_javaScript.Append("		{  \n");
			_javaScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			_javaScript.Append("			strText.push(sOpener.Result[i].Text);	\n");
			_javaScript.Append("								\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("		actorName.value	= strText.join(\";\");\n");
			_javaScript.Append("	}\n");
			_javaScript.Append("}\n");
			
			_javaScript.Append("function showDepartment(actorName)\n");
			_javaScript.Append("{\n");
			_javaScript.Append("	var sOpener 		= new Object();\n");
			_javaScript.Append("	var Result = window.showModalDialog('Tree/SelectDepartment.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			_javaScript.Append("	if (Result + \"\" != \"undefined\") \n");
			_javaScript.Append("	{\n");
			_javaScript.Append("		var strText=new Array();		\n");
			_javaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			_javaScript.Append("		{  \n");
			_javaScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			_javaScript.Append("			strText.push(sOpener.Result[i].Text);		\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("		actorName.value			= strText.join(\";\");	\n");
			_javaScript.Append("	}\n");
			_javaScript.Append("}\n");
			
			_javaScript.Append("function showProductType(actorName)\n");
			_javaScript.Append("{\n");
			_javaScript.Append("	var sOpener 		= new Object();\n");
			_javaScript.Append("	var Result = window.showModalDialog('Tree/SelectProductType.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			_javaScript.Append("	if (Result + \"\" != \"undefined\") {\n");
			_javaScript.Append("		var strText=new Array();\n");
			_javaScript.Append("		\n");
			_javaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			_javaScript.Append("		{  \n");
			_javaScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			_javaScript.Append("			strText.push(sOpener.Result[i].Text);		\n");
			_javaScript.Append("			\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("		actorName.value	= strText.join(\";\");\n");
			_javaScript.Append("	}\n");
			_javaScript.Append("}\n");

			_javaScript.Append("function showProduct(actorName)\n");
			_javaScript.Append("{\n");
			_javaScript.Append("	var sOpener 		= new Object();\n");
			_javaScript.Append("	var Result = window.showModalDialog('Tree/SelectOneProduct.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			_javaScript.Append("	\n");
			_javaScript.Append("	if (Result + \"\" != \"undefined\") \n");
			_javaScript.Append("	{\n");
			_javaScript.Append("		var strText=new Array();\n");
			_javaScript.Append("\n");
			_javaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			_javaScript.Append("		{  \n");
			_javaScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			_javaScript.Append("			strText.push(sOpener.Result[i].Text);		\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("		actorName.value			= strText.join(\";\");			\n");
			_javaScript.Append("	}\n");
			_javaScript.Append("}\n");
			
			_javaScript.Append("function showFeename(actorName)\n");
			_javaScript.Append("{\n");
			_javaScript.Append("	var sOpener 		= new Object();	\n");
			_javaScript.Append("	var Result = window.showModalDialog('Tree/SelectFeeTypeOne.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			_javaScript.Append("	\n");
			_javaScript.Append("	if (Result + \"\" != \"undefined\") \n");
			_javaScript.Append("	{\n");
			_javaScript.Append("		var strText=new Array();\n");
			_javaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			_javaScript.Append("		{  \n");
			_javaScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
			_javaScript.Append("			strText.push(sOpener.Result[i].Text);	\n");
			_javaScript.Append("		}\n");
			_javaScript.Append("		actorName.value			= strText.join(\";\");\n");
			_javaScript.Append("	}	\n");
			_javaScript.Append("}\n");
		
			// img_calendar shows or hides the element with id calendar0: a flag of 0 hides it, and
			// any other value shows it.
			_javaScript.Append("function img_calendar(flag)\n");
			_javaScript.Append("{\n");
			_javaScript.Append("	if (flag==0)\n");
			_javaScript.Append("		document.all(\"calendar0\").style.display=\"none\";\n");
			_javaScript.Append("	else	\n");
			_javaScript.Append("		document.all(\"calendar0\").style.display=\"\";\n");
			_javaScript.Append("}\n");
			_javaScript.Append("</script>\n");
			
			_javaScript.Append("<script>");
			//----返回列表页面
			_javaScript.Append("function f_back()\n");
			// f_back, the JavaScript counterpart of f_goback, sends the browser to the plain
			// _webPath address.
			_javaScript.Append("{	document.location.href=\"" + _webPath.ToString() +"\";\n");
			_javaScript.Append("	//document.form_search.but_back.style.display=\"none\";\n");
			_javaScript.Append("	//document.location.history.go(-1);\n");
			_javaScript.Append("}\n");

			// CheckAll copies the checked state of the chkall box to every other element of the
			// same form; datagrid_show puts chkall in the last header cell. This ticks or clears
			// all row checkboxes at once.
			_javaScript.Append("function CheckAll(form)");
			_javaScript.Append("{");
			_javaScript.Append("for (var i=0;i<form.elements.length;i++)");
			_javaScript.Append("  {");
			_javaScript.Append("  var e = form.elements[i];");
			_javaScript.Append(" if (e.name != 'chkall')");
			_javaScript.Append("     e.checked = form.chkall.checked;");
			_javaScript.Append("  } ");
			_javaScript.Append("}");

			_javaScript.Append("</script>\n");
			return _javaScript.ToString();
		}
		#endregion
		// -----------------
		public  string page_search_advanced(string _webPath,System.Collections.ArrayList _htItems,System.Collections.Hashtable _htRequestItems,string _tableWidth)
		{
		
			// Builds the advanced search form: one labelled text box per configured item, three
			// label/box pairs to a row, and a search button cell beside the first row. It reads
			// the previous post from _htRequestItems to decide whether to show the return button.
			// When s_field held clauses, it appends a readable summary of them to searchText. The
			// returned HTML holds no scripts; datagrid_show appends them.
			System.Text.StringBuilder _search_htm=new System.Text.StringBuilder();
			// The onsubmit handler runs checkSubmit, which fills s_field; its result is not
			// returned to the form, so it does not cancel the post.
			_search_htm.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
			_search_htm.Append("<table width=\"" + _tableWidth.ToString()  + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
			
			// Settings are copied into these arrays by position as each item is reached. Every
			// item must supply showFieldName and showFieldValue, because their slots are
			// dereferenced with ToString().
			string[] _showFieldName=new string[_htItems.Count];
			string[] _showFieldValue=new string[_htItems.Count];
			string[] _DateType=new string[_htItems.Count];
			
			string _search_con="";
			string _search="";
			string _s_fields="";
			string _s_con="";
						
			string curpage="";
			
			string orders="";
			
			// The mapping is crossed: the posted s_field value (the clause list from checkSubmit)
			// lands in curpage, and the posted curpage lands in _s_con. A non-empty curpage
			// therefore means a search was just submitted.
			foreach(System.Collections.DictionaryEntry _htRequestItem in _htRequestItems)
			{
				switch (_htRequestItem.Key.ToString())
				{	
					case "search_con":					
						_search_con=_htRequestItem.Value.ToString();		
						break;
					case "s_field":
						if(_htRequestItem.Value.ToString().Length >0)
						   curpage=_htRequestItem.Value.ToString().Substring(0,_htRequestItem.Value.ToString().Length-4);
						break;
					case "s_condition":		
			   			_s_fields=_htRequestItem.Value.ToString();
						break;
					case "search":					
					 	_search=_htRequestItem.Value.ToString();		
						break;
					case "curpage":		
						_s_con=_htRequestItem.Value.ToString();
						break;	
					case "orders":		
						orders=_htRequestItem.Value.ToString();
						break;			
				}
			}
			
			int _itemIndex=0;
			// i counts loop passes while _itemIndex counts rendered items; they part at i==3,
			// which emits the button cell instead of an item. Trace for 7 items: passes 0-2 render
			// items 0-2, pass 3 the button, passes 4-6 items 3-5, and the block after the loop
			// renders item 6. With three items or fewer, every item is rendered here.
			for(int i=0;i<_htItems.Count;i++)
			{
				// The item is looked up by _itemIndex. After the button pass, the same Hashtable
				// is therefore read again on the next pass before it is rendered.
				System.Collections.Hashtable _htItem=_htItems[_itemIndex] as System.Collections.Hashtable;
				foreach(System.Collections.DictionaryEntry _htItem1 in _htItem)
				{
					switch (_htItem1.Key.ToString())
					{
						case "DateTime":		
							_DateType[_itemIndex]=_htItem1.Value.ToString();
							break;		
						case "showFieldName":		
							_showFieldName[_itemIndex]=_htItem1.Value.ToString();
							break;	
						case "showFieldValue":	
							_showFieldValue[_itemIndex]=_htItem1.Value.ToString();
							break;													
					}
				}
				
				if(i==0)
				{
					_search_htm.Append("<tr>");				
					_search_htm.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+_showFieldName[_itemIndex].ToString()+"：</div></td>");
					_search_htm.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\"></td>");
					_itemIndex++;
				}
				else {
					if(i==3)
					{										
					  int _trrowspan=0;
					  // rowspan is the number of rows, the item count divided by three and rounded
					  // up: 7 items give 7/3+1 = 3, and 6 items give 2.
					  if(_htItems.Count % 3==0)
					  {
						  _trrowspan=_htItems.Count/3;
					  }
					  else
					  {
						  _trrowspan=(_htItems.Count/3)+1 ;
					  }
					  _search_htm.Append("<td rowspan=\""+_trrowspan.ToString()+"\"  valign=\"center\"><div align=\"center\">");                    
					  _search_htm.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");					
					  string display="";
					  // The return button is visible only after a search, when either the clause
					  // list or a carried search_con is present; otherwise it is rendered hidden.
					  if(curpage.ToString() !="" || _search_con.ToString() !="")
					  {
						display="";
					  }
					  else
						display="none";
					  
					  _search_htm.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"  + display + "\" onclick=\"f_goback()\">");
					  _search_htm.Append("</div></td></tr>");
					}
					else
					{
					   // A pass at a multiple of three renders the last pair of a row and closes
					   // that row.
					   if(i%3==0)
					   {
						   _search_htm.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+_showFieldName[_itemIndex].ToString()+"：</div></td>");
						   _search_htm.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" ></td>");
					       _search_htm.Append("</tr>");
					   }
					   else
					   {
						   _search_htm.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+_showFieldName[_itemIndex].ToString()+"：</div></td>");
						   _search_htm.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\"></td>");
					   }
					   _itemIndex++;
				   }
			   }
			  
			}
			
		  	// Renders the item the button pass skipped over, which exists only when there are more
		  	// than three items. With three or fewer, _itemIndex already equals the count.
		  	if(_htItems.Count>_itemIndex)
			{
				System.Collections.Hashtable _htItem=_htItems[_itemIndex] as System.Collections.Hashtable;
				foreach(System.Collections.DictionaryEntry _htItem1 in _htItem)
				{
					switch (_htItem1.Key.ToString())
					{
						case "DateTime":		
							_DateType[_itemIndex]=_htItem1.Value.ToString();
							break;		
						case "showFieldName":		
							_showFieldName[_itemIndex]=_htItem1.Value.ToString();
							break;	
						case "showFieldValue":	
							_showFieldValue[_itemIndex]=_htItem1.Value.ToString();
							break;													
					}
				}
				_search_htm.Append("<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+_showFieldName[_itemIndex].ToString()+"：</div></td>");
				_search_htm.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\"></td>");
			}
			
			// With one or two items no button pass happened, so the search and return buttons go
			// into a cell at the end of the single row. With more than three items the button cell
			// was emitted in the loop at i==3.
			if(_htItems.Count%3!=0)
			{
				if(_htItems.Count<3)
				{
					_search_htm.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
					_search_htm.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");	
					string display="";
					if(curpage.ToString() !="" || _search_con.ToString() !="")
						{
							display="";
						}
						else
							display="none";
					_search_htm.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + display +"\" onclick=\"f_goback()\">");
					_search_htm.Append("</div></td></tr>");
				}
			}			
			
			
			// Hidden fields carry state between posts. s_field starts empty for checkSubmit to
			// fill, search_con echoes the condition from the previous post, and orders keeps the
			// current sort for datagrid_show.
			_search_htm.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
			_search_htm.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
			_search_htm.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + _search_con.ToString() +"\">");
			_search_htm.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
			_search_htm.Append("<input type=\"hidden\" name=\"orders\" value=\"" + orders.ToString() +"\">");
			_search_htm.Append("</table></form> ");
			

			// After a submitted search, each configured item is matched against the clauses to
			// list "label=value" pairs in searchText.
			if(curpage !="")
			{
				for(int i=0;i<_htItems.Count;i++)
				{
					System.Text.RegularExpressions.Regex search2=new System.Text.RegularExpressions.Regex("( and )");
					// Splitting on " and " gives one clause per element. The pattern's capture
					// group makes Regex.Split also return each " and " separator as its own
					// element, and those are tested like clauses.
					string[] _arraysearch=search2.Split(" "+curpage.ToString());
					string _word=_showFieldValue[i].ToString() ;
					for(int j=0;j<=_arraysearch.Length-1;j++)
					{
						// The leading space makes a match at the very start of a clause give 1
						// instead of 0, so the > 0 test accepts it; -1 means the field name is
						// absent.
						int _wordLength =(" " + _arraysearch[j]).IndexOf(_word);
						if(_wordLength>0)
						{
							string str1=_arraysearch[j];
							//========================
							int attr=str1.IndexOf (" '%");
					
							// A like clause is recognised by " '%". For the clause "name like
							// '%abc%'" (length 17), attr is 9, and Substring(12, 17-9-5) gives
							// "abc", cutting the " '%" in front and the "%'" behind. Any other
							// clause is read as the "= 'value'" form that a select produces.
							if(attr>0)
							{
								//sql代码 like 'Blues%'
								searchText+="&nbsp&nbsp" + _showFieldName[i] + "="+str1.Substring(attr+3,str1.Length-attr-5);
							}
							else
							{
								//sql代码 = '中国'
								searchText+="&nbsp&nbsp" + _showFieldName[i] + "="+str1.Substring(str1.IndexOf (" '")+2,str1.Length-str1.IndexOf (" '")-4);
							}
						}
					}
				}
			}
			
			
			return _search_htm.ToString();
		}
		//=============================================
		public  string page_search_advanced_(string _webPath,System.Collections.ArrayList _htItems,System.Collections.Hashtable _htRequestItems,string _tableWidth)
		{
		
			// Builds the advanced search form like page_search_advanced, but each item's linkType
			// picks its control. Datetime gets a calendar button, the select* types a picker link,
			// select a drop-down filled from the database, and anything else a plain text box. It
			// reads the previous post the same way. Its summary uses comma separators, pairs start
			// and end dates, and is trimmed at the end.
			System.Text.StringBuilder _search_htm=new System.Text.StringBuilder();
			// Scratch buffer for one label cell and control cell, rebuilt for each item.
			string td="";
			_search_htm.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
			// A small spacer table comes before the layout table.
			_search_htm.Append("<table><tr><td height=3></td></table><table width=\"" + _tableWidth.ToString()  + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
			
			string[] _showFieldName=new string[_htItems.Count];
			string[] _showFieldValue=new string[_htItems.Count];
			string[] _DateType=new string[_htItems.Count];
			// Filled from linkType and linkUrl; for a select item, linkUrl holds the SQL whose
			// name column supplies the options. Every item must provide linkType as well as the
			// two showField keys, because all three slots are dereferenced with ToString().
			string[] _showFieldType=new string[_htItems.Count];
			string[] _showFieldSQL=new string[_htItems.Count];
			string _strSelect="";
			
			string _search_con="";
			string _search="";
			string _s_fields="";
			string _s_con="";
						
			string curpage="";
			
			string orders="";
			
			// Same crossed mapping as page_search_advanced: the posted s_field clause list goes to
			// curpage, minus its trailing "and ".
			foreach(System.Collections.DictionaryEntry _htRequestItem in _htRequestItems)
			{
				switch (_htRequestItem.Key.ToString())
				{	
					case "search_con":					
						_search_con=_htRequestItem.Value.ToString();		
						break;
					case "s_field":
						if(_htRequestItem.Value.ToString().Length >0)
							curpage=_htRequestItem.Value.ToString().Substring(0,_htRequestItem.Value.ToString().Length-4);
						break;
					case "s_condition":		
						_s_fields=_htRequestItem.Value.ToString();
						break;
					case "search":					
						_search=_htRequestItem.Value.ToString();		
						break;
					case "curpage":		
						_s_con=_htRequestItem.Value.ToString();
						break;	
					case "orders":		
						orders=_htRequestItem.Value.ToString();
						break;			
				}
			}
			
			// Same pass and index scheme as page_search_advanced: pass 3 emits the button cell,
			// and the remaining item is rendered after the loop.
			int _itemIndex=0;
			for(int i=0;i<_htItems.Count;i++)
			{
				System.Collections.Hashtable _htItem=_htItems[_itemIndex] as System.Collections.Hashtable;
				foreach(System.Collections.DictionaryEntry _htItem1 in _htItem)
				{
					switch (_htItem1.Key.ToString())
					{
						case "linkUrl":		
							_showFieldSQL[_itemIndex]=_htItem1.Value.ToString();
							break;	
						case "linkType":		
							_showFieldType[_itemIndex]=_htItem1.Value.ToString();
							break;	
						case "DateTime":		
							_DateType[_itemIndex]=_htItem1.Value.ToString();
							break;		
						case "showFieldName":		
							_showFieldName[_itemIndex]=_htItem1.Value.ToString();
							break;	
						case "showFieldValue":	
							_showFieldValue[_itemIndex]=_htItem1.Value.ToString();
							break;													
					}
				}
				//===========================
				_strSelect="";
				// For a select item the drop-down is built before its cell. A connection from the
				// ConnectionString app setting runs the item's linkUrl text, and each row's name
				// column becomes both value and label, after a leading empty option that means no
				// filter. The connection is opened even when linkUrl is empty; _strSelect then
				// stays "" and the cell gets no control.
				if(_showFieldType[_itemIndex].ToString()=="select")
				{
					System.Data.SqlClient.SqlConnection con=new SqlConnection();
					string _con_str=System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
					con.ConnectionString=_con_str;
					con.Open();
					string _strsql="";
					_strsql=_showFieldSQL[_itemIndex].ToString();
					
					if(_strsql!="")
					{
						System.Data.SqlClient.SqlCommand _Getcom=new System.Data.SqlClient.SqlCommand(_strsql,con);
						System.Data.SqlClient.SqlDataReader _GetRdr=_Getcom.ExecuteReader();
						
						_strSelect="<select id=\"" + _showFieldValue[_itemIndex].ToString()+ "\" name=\"" + _showFieldValue[_itemIndex].ToString()+ "\"  style=\"font:9pt;width:100%\" >";
						_strSelect+="<option value=\"\"></option>";
						while(_GetRdr.Read())
						{
							_strSelect+="<option value=\"" + _GetRdr["name"].ToString()+ "\">" +  _GetRdr["name"].ToString()+ "</option>";
						}
						_strSelect+="</select>";
						
						// The reader and command are released before the connection they use is
						// closed.
						_GetRdr.Close();
						_GetRdr=null;
						
						_Getcom.Dispose();
						_Getcom=null;
					}
					
					con.Close();
					con.Dispose(); 
					con=null;
				}
				//===========================
				if(i==0)
				{
					string _htmlResult = "";
					_htmlResult += "<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+_showFieldName[_itemIndex].ToString()+"：</div></td>";
					_htmlResult +="<td width=\"16%\" valign=\"baseline\">";
					_search_htm.Append("<tr>");
					// Every text box is marked myType="string", so checkSubmit turns its value
					// into a like clause. Picker links pass the bare id to their function; in the
					// browser that id names the input element, which receives the chosen text.
					// Keep this switch and its three copies below in step when adding a type.
					switch (_showFieldType[_itemIndex].ToString())
					{													
						case "datetime":		
							_htmlResult +="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
							_htmlResult +="<label onclick=\"showCalendar(" + _showFieldValue[_itemIndex].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";								
							break;																
						case "selectperson":
							_htmlResult +="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
							_htmlResult +="<A onclick=\"showPerson("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
							break;	
						case "selectdepartment":
							_htmlResult +="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
							_htmlResult +="<A onclick=\"showDepartment("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
							break;	
						case "selectcustomer":
							_htmlResult +="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
							_htmlResult +="<A onclick=\"showCustomer("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
							break;												
						case "selectcustomerarea":
							_htmlResult +="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
							_htmlResult +="<A onclick=\"showCustomerarea("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
							break;	
						case "selectfeename":
							_htmlResult +="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
							_htmlResult +="<A onclick=\"showFeename("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
							break;	
						case "selectproduct":
							_htmlResult +="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
							_htmlResult +="<A onclick=\"showProduct("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
							break;	
						case "selectproducttype":
							_htmlResult +="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
							_htmlResult +="<A onclick=\"showProductType("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
							break;		
						// _strSelect was built above for this item; for any other type it is
						// empty.
						case "select":

							_htmlResult +=_strSelect;																
							break;						
						default:
							_htmlResult +="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
							break;
					}
					
					_htmlResult +="</td>";
					_search_htm.Append(_htmlResult);
						
					_itemIndex++;
				}
				else {
					// Pass 3 emits the button cell with a rowspan equal to the row count, as in
					// page_search_advanced.
					if(i==3)
					{										
						int _trrowspan=0;
						if(_htItems.Count % 3==0)
						{
							_trrowspan=_htItems.Count/3;
						}
						else
						{
							_trrowspan=(_htItems.Count/3)+1 ;
						}
						_search_htm.Append("<td rowspan=\""+_trrowspan.ToString()+"\"  valign=\"center\"><div align=\"center\">");                    
						_search_htm.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");					
						string display="";
						if(curpage.ToString() !="" || _search_con.ToString() !="")
						{
							display="";
						}
						else
							display="none";
					  
						_search_htm.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"  + display + "\" onclick=\"f_goback()\">");
						_search_htm.Append("</div></td></tr>");
					}
					else
					{
						// Passes at multiples of three render the closing pair of a row.
						if(i%3==0)
						{		
							td="";
							td=td+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+_showFieldName[_itemIndex].ToString()+"：</div></td>";
							td=td+"<td width=\"16%\" valign=\"baseline\">";
							
							switch (_showFieldType[_itemIndex].ToString())
							{													
								case "datetime":		
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
									td+="<label onclick=\"showCalendar(" + _showFieldValue[_itemIndex].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";								
									break;																
								case "selectperson":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
									td+="<A onclick=\"showPerson("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;	
								case "selectdepartment":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showDepartment("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;	
								case "selectcustomer":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showCustomer("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;												
								case "selectcustomerarea":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showCustomerarea("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;	
								case "selectfeename":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showFeename("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;	
								case "selectproduct":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showProduct("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;	
								case "selectproducttype":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showProductType("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;		
								case "select":

									td+=_strSelect;																
									break;						
								default:
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
									break;
							}
							
							td+="</td>";
							_search_htm.Append(td);
							_search_htm.Append("</tr>");
						}
						else
						{
							td="";
							td=td+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+_showFieldName[_itemIndex].ToString()+"：</div></td>";
							td=td+"<td width=\"16%\" valign=\"baseline\">";
							
							switch (_showFieldType[_itemIndex].ToString())
							{													
								case "datetime":		
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
									td+="<label onclick=\"showCalendar(" + _showFieldValue[_itemIndex].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";								
									break;																
								case "selectperson":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
									td+="<A onclick=\"showPerson("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;	
								case "selectdepartment":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showDepartment("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;	
								case "selectcustomer":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showCustomer("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;												
								case "selectcustomerarea":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showCustomerarea("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;	
								case "selectfeename":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showFeename("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;	
								case "selectproduct":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showProduct("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;	
								case "selectproducttype":
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
									td+="<A onclick=\"showProductType("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
									break;		
								case "select":

									td+=_strSelect;																
									break;						
								default:
									td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
									break;
							}
							
							td+="</td>";
							_search_htm.Append(td);
						}

						_itemIndex++;
					}
				}
			  
			}
			
		  	// Renders the item skipped by the button pass. It repeats the settings read, the
		  	// database drop-down and the control switch from the loop.
		  	if(_htItems.Count>_itemIndex)
			{
				System.Collections.Hashtable _htItem=_htItems[_itemIndex] as System.Collections.Hashtable;
				foreach(System.Collections.DictionaryEntry _htItem1 in _htItem)
				{
					switch (_htItem1.Key.ToString())
					{
						case "linkUrl":		
							_showFieldSQL[_itemIndex]=_htItem1.Value.ToString();
							break;	
						case "linkType":		
							_showFieldType[_itemIndex]=_htItem1.Value.ToString();
							break;	
						case "DateTime":		
							_DateType[_itemIndex]=_htItem1.Value.ToString();
							break;		
						case "showFieldName":		
							_showFieldName[_itemIndex]=_htItem1.Value.ToString();
							break;	
						case "showFieldValue":	
							_showFieldValue[_itemIndex]=_htItem1.Value.ToString();
							break;													
					}
				}
				//===========================
				_strSelect="";
				if(_showFieldType[_itemIndex].ToString()=="select")
				{
					System.Data.SqlClient.SqlConnection con=new SqlConnection();
					string _con_str=System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
					con.ConnectionString=_con_str;
					con.Open();
					string _strsql="";
					_strsql=_showFieldSQL[_itemIndex].ToString();
					
					if(_strsql!="")
					{
						System.Data.SqlClient.SqlCommand _Getcom=new System.Data.SqlClient.SqlCommand(_strsql,con);
						System.Data.SqlClient.SqlDataReader _GetRdr=_Getcom.ExecuteReader();
						
						_strSelect="<select id=\"" + _showFieldValue[_itemIndex].ToString()+ "\" name=\"" + _showFieldValue[_itemIndex].ToString()+ "\"  style=\"font:9pt;width:100%\" >";
						_strSelect+="<option value=\"\"></option>";
						while(_GetRdr.Read())
						{
							_strSelect+="<option value=\"" + _GetRdr["name"].ToString()+ "\">" +  _GetRdr["name"].ToString()+ "</option>";
						}
						_strSelect+="</select>";
						
						_GetRdr.Close();
						_GetRdr=null;
						
						_Getcom.Dispose();
						_Getcom=null;
					}
					
					con.Close();
					con.Dispose(); 
					con=null;
				}
				//===========================
				td="";
				td=td+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+_showFieldName[_itemIndex].ToString()+"：</div></td>";
				td=td+"<td width=\"16%\" valign=\"baseline\">";
				
				switch (_showFieldType[_itemIndex].ToString())
				{													
					case "datetime":		
						td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
						td+="<label onclick=\"showCalendar(" + _showFieldValue[_itemIndex].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";								
						break;																
					case "selectperson":
						td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
						td+="<A onclick=\"showPerson("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
						break;	
					case "selectdepartment":
						td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
						td+="<A onclick=\"showDepartment("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
						break;	
					case "selectcustomer":
						td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
						td+="<A onclick=\"showCustomer("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
						break;												
					case "selectcustomerarea":
						td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
						td+="<A onclick=\"showCustomerarea("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
						break;	
					case "selectfeename":
						td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
						td+="<A onclick=\"showFeename("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
						break;	
					case "selectproduct":
						td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
						td+="<A onclick=\"showProduct("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
						break;	
					case "selectproducttype":
						td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";							
						td+="<A onclick=\"showProductType("+_showFieldValue[_itemIndex].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";														
						break;		
					case "select":

						td+=_strSelect;																
						break;						
					default:
						td+="<input name=\""+_showFieldValue[_itemIndex].ToString()+"\" type=\"text\" class=\"list1\" id=\""+_showFieldValue[_itemIndex].ToString()+"\" size=\"14\" myType=\"string\">";
						break;
				}
				
				td+="</td>";
				_search_htm.Append(td);
			}			
			
			// With one or two items, the buttons close the single row here.
			if(_htItems.Count%3!=0)
			{
				if(_htItems.Count<3)
				{
					_search_htm.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
					_search_htm.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");	
					string display="";
					if(curpage.ToString() !="" || _search_con.ToString() !="")
					{
						display="";
					}
					else
						display="none";
					_search_htm.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + display +"\" onclick=\"f_goback()\">");
					_search_htm.Append("</div></td></tr>");
				}
			}
			
		
			
			// Same hidden state fields as page_search_advanced; checkSubmit fills s_field and sets
			// issubmit before posting.
			_search_htm.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
			_search_htm.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
			_search_htm.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + _search_con.ToString() +"\">");
			_search_htm.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
			_search_htm.Append("<input type=\"hidden\" name=\"orders\" value=\"" + orders.ToString() +"\">");
			_search_htm.Append("</table></form> ");
			
			// Summary of the submitted clauses, built as ",&nbsp&nbsplabel=value" entries.
			if(curpage !="")
			{
				for(int i=0;i<_htItems.Count;i++)
				{
					System.Text.RegularExpressions.Regex search2=new System.Text.RegularExpressions.Regex("( and )");
					string[] _arraysearch=search2.Split(" "+curpage.ToString());
					// Both sides are padded with spaces, so a field name matches only where a
					// space comes before it. For "name", the clause "bname like '%x%'" becomes "
					// bname like...", which does not contain " name", while "name like '%x%'"
					// gives index 1.
					string _word= " " + _showFieldValue[i].ToString() ;
					for(int j=0;j<=_arraysearch.Length-1;j++)
					{
						int _wordLength =("  " + _arraysearch[j]).IndexOf(_word);
						if(_wordLength>0)
						{
							string str1=_arraysearch[j];
							//========================
							int attr=str1.IndexOf (" '%");
					
							// For a like clause, the value lies between " '%" and the closing
							// "%'": "name like '%abc%'" gives attr 9 and Substring(12, 17-12-2) =
							// "abc".
							if(attr>0)
							{
								//sql代码 like 'Blues%'
								searchText+=",&nbsp&nbsp" + _showFieldName[i] + "="+str1.Substring(attr+3,str1.Length-(attr+3)-2);
							}
							else
							{
								//sql代码 = '中国'
								int _i=0;
								// A date range arrives as two clauses on the same column. The
								// first match for the "开始日期" label is listed under that label; a
								// later match, found once searchText already holds it, is listed
								// under "结束日期". Matches for other labels are passed over while the
								// start date is present. Trace: "s >= 'A'" has " '" at 4 and
								// length 8, so Substring(6, 8-4-3) = "A".
								_i=searchText.IndexOf("开始日期");
								if (_i>0)
								{
									if(_showFieldName[i]=="开始日期")
									{
										searchText +=",&nbsp&nbsp" + "结束日期=" + str1.Substring(str1.IndexOf (" '")+2,str1.Length-str1.IndexOf (" '")-3);
									}
								}
								else
								{
									if(_showFieldName[i]=="开始日期")
									{
										searchText+=",&nbsp&nbsp" + _showFieldName[i] + "="+str1.Substring(str1.IndexOf (" '")+2,str1.Length-str1.IndexOf (" '")-3);
									}
									else
									{
										searchText+=",&nbsp&nbsp" + _showFieldName[i] + "="+str1.Substring(str1.IndexOf (" '")+2,str1.Length-str1.IndexOf (" '")-4);
									}
								}
							}
						}
					}
				}
			}
			// Removes the leading comma of the first entry. When the text contains a quote or
			// percent sign after its first character, the last character is removed as well.
			if(searchText!="")
			{
				if(searchText.IndexOf ("'")>0 || searchText.IndexOf ("%")>0)
				{
					searchText=searchText.Substring(1,searchText.Length-2);
				}
				else
				{
					searchText=searchText.Substring(1,searchText.Length-1);
				}
		
			}
			
			return _search_htm.ToString();
		}
		#region 产生datagrid显示列表
		/// <summary>
		/// Builds the simple search form: a drop-down of the configured fields, a text box, and
		/// search and return buttons. Submission goes through check_search, which writes the
		/// composed condition into search_con; the form also echoes the previous search_con and
		/// orders. Each item needs showFieldName, showFieldValue and a DateTime key, because all
		/// three slots are dereferenced with ToString().
		/// </summary>
		public string page_search(string _webPath,System.Collections.ArrayList _htItems,System.Collections.Hashtable _htRequestItems,string _tableWidth)
		{
			System.Text.StringBuilder _search_htm=new System.Text.StringBuilder();
			// Unlike the advanced forms, onsubmit returns the script result, so a failed
			// check_search cancels the post.
			_search_htm.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" id=\"form_search\" onsubmit=\"javascript:return check_search();\">");
			_search_htm.Append("<table width=\"" + _tableWidth.ToString()  + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
			_search_htm.Append("<tr align=right>");
			_search_htm.Append("<td height=\"9\" align=right>");
			string search_file="";
			string _strSearchFileShow="";
			string[] showFieldName=new string[_htItems.Count];
			string[] showFieldValue=new string[_htItems.Count];
			string[] DateType=new string[_htItems.Count];
			
			string _search_con="";
			string _search="";
			string flag_date="";
			string s_fields="";
			string s_con="";
						
			string curpage="";
			
			string orders="";
			
			foreach(System.Collections.DictionaryEntry _htRequestItem in _htRequestItems)
			{
				switch (_htRequestItem.Key.ToString())
				{	
					case "search_con":					
						_search_con=_htRequestItem.Value.ToString();		
						break;
					case "s_field":
						s_fields=_htRequestItem.Value.ToString();
						
						break;
					case "s_condition":		
			   			s_con=_htRequestItem.Value.ToString();
						break;
					case "search":					
					 	_search=_htRequestItem.Value.ToString();		
						break;
					case "curpage":		
						curpage=_htRequestItem.Value.ToString();
						break;	
					case "orders":		
						orders=_htRequestItem.Value.ToString();
						break;			
				}
			}
			
			
			for(int i=0;i<_htItems.Count;i++)
			{
				System.Collections.Hashtable _htItem=_htItems[i] as System.Collections.Hashtable;
				foreach(System.Collections.DictionaryEntry _htItem1 in _htItem)
				{
					switch (_htItem1.Key.ToString())
					{
						case "DateTime":		
							DateType[i]=_htItem1.Value.ToString();
							break;		
						case "showFieldName":		
							showFieldName[i]=_htItem1.Value.ToString();
							break;	
						case "showFieldValue":	
							showFieldValue[i]=_htItem1.Value.ToString();
							break;													
					}
				}
			   
				_strSearchFileShow+="<option value='" +showFieldValue[i].ToString()+ "'>"+showFieldName[i].ToString()+"</option>";		
				// Items whose DateTime value is "t" are collected into a comma-terminated list,
				// which ons uses to tell date fields apart. For example, date fields a and c give
				// "a,c,".
				if(DateType[i].ToString()=="t")
				{
					search_file =search_file + showFieldValue[i].ToString() + ",";
				}
			}
		
			_search_htm.Append("<select name=\"s_field\"  onchange=\"ons('" + search_file+ "')\">");
			_search_htm.Append(_strSearchFileShow);
			_search_htm.Append("</select> ═ <input type=\"text\" name=\"s_condition\">");
			
			_search_htm.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
			
			string display="";
			// The return button shows only when a condition was carried over from the previous
			// post.
			if(_search_con.ToString() !="")
			{
				display="";
			}
			else
				display="none";
			
			_search_htm.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + display + "\" onclick=\"javascript:f_goback();\">");
			// flag_date is emitted empty; ons sets it in the browser when a date field is chosen.
			_search_htm.Append("<input type=\"hidden\" name=\"flag_date\" value=\"" +flag_date.ToString() +"\"> ");
			_search_htm.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + _search_con.ToString() +"\">");
			_search_htm.Append("<input type=\"hidden\" name=\"orders\" value=\"" + orders.ToString() +"\">");
			_search_htm.Append("</td> </tr> </table> </form> ");
			
			return _search_htm.ToString();
		}
		#endregion
		#region 产生datagrid显示列表
		/// <summary>
		/// Renders the result list for _mySql: the filter summary, a record count with _btnText as
		/// raw HTML, sortable headings, one page of rows formatted per column linkType, the pager,
		/// and the scripts from JavaScript. The request's condition is spliced into _mySql before
		/// its GROUP BY/ORDER BY tail, and a posted sort replaces its ORDER BY. Query and rendering
		/// run in a try block; on an exception the error is logged and the HTML built so far is
		/// returned.
		/// </summary>
		public  string datagrid_show(string _titleName,string _mySql,int _pageSize,string _webPath,string _btnText,System.Collections.ArrayList _htItems,string _tableWidth,System.Collections.Hashtable _htItemsRequest )
		{
			 
			// Registration gate: the DriveSerial value is passed by reference through enCodeValue
			// for display, and IsReg's result decides whether anything else runs.
			larkReg.enCodeClass regCode=new larkReg.enCodeClass(); 
			larkLic.LicClass lic =new larkLic.LicClass();
			
			bool _checkLicPrivilege=false;

			string driveSerial=regCode.DriveSerial();
			object _serial=driveSerial;
			driveSerial=(regCode.enCodeValue(ref _serial));
			
			_checkLicPrivilege=lic.IsReg();
					
			lic=null ;
			regCode=null;
			if(!_checkLicPrivilege)
			{
				// When unregistered, only a notice with the encoded serial is returned, with no
				// form, table or script.
				return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+driveSerial.ToString()+"</font><br>联系人：王先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!";
			}
			//========================================
			
			string[] showFieldName=new string[_htItems.Count];
			string[] showFieldValue=new string[_htItems.Count];
			string[] tableWidth=new string[_htItems.Count];
			string[] linkType=new string[_htItems.Count];
			string[] linkUrl=new string[_htItems.Count];
			string[] order=new string[_htItems.Count];
			
			// Page number; it stays 1 unless the request carries curpage.
			int curpage=1;
			
			string search_con="";
			string search="";
			string search1="";
			string _search="";
			string s_con="";
			string _curpage="";
			string _issubmit="";
			
			string orders="";
			string _orderBy="";
			
			// Non-empty when the request came through a link built here with issubmitlink=submit.
			// Like issubmit, it selects the branches that rebuild link addresses with the
			// condition attached.
			string _issubmitlink="";
			
			
			foreach(System.Collections.DictionaryEntry _htItemsRequests in _htItemsRequest)
			{
				switch (_htItemsRequests.Key.ToString())
				{	
					case "issubmitlink":					
						_issubmitlink=_htItemsRequests.Value.ToString();		
						break;	
					case "issubmit":					
						_issubmit=_htItemsRequests.Value.ToString();		
						break;	
					case "search_con":					
						search_con=_htItemsRequests.Value.ToString();		
						break;
					case "s_field":
						//第一次加载页面时由于校条件中含有特殊字符
						if(_htItemsRequests.Value.ToString().Length >0)
						{
							// The clause list from checkSubmit ends in "and ". When it contains "
							// and", the last four characters are dropped, so "a like '%x%' and "
							// becomes "a like '%x%' ". Text without " and" is used whole.
							string _str=_htItemsRequests.Value.ToString();
							int _index=_str.IndexOf (" and");
							if(_index>0)
							{
							    search1=_htItemsRequests.Value.ToString().Substring(0,_htItemsRequests.Value.ToString().Length-4);

							}
							else
							{
								search1=_htItemsRequests.Value.ToString();

							}
						}
						break;
					case "s_condition":		
			   			s_con=_htItemsRequests.Value.ToString();
						break;
					case "search":		
						_search=_htItemsRequests.Value.ToString();		
						break;
					case "curpage":		
						_curpage=_htItemsRequests.Value.ToString();
						break;	
					case "orders":		
						orders=_htItemsRequests.Value.ToString();
						break;			
				}
			}
			
			// Chooses the condition text. With no carried search_con, fresh clauses are wrapped as
			// " Where (...)". With a carried search_con and a search value, they are wrapped as "
			// and (...)". A carried search_con on a plain page or sort link is reused unchanged.
			// With issubmit set, the carried one is replaced by "  where (...)". Empty clauses
			// give "" in the wrapping cases.
			if(search_con.ToString() == "")
			{
				if(search1.ToString() != "")
				{
					search=" " + " Where (" + search1.ToString()+ ")";
				}
				else
				{
					{
						search="";
					}
				}
				
			}
			else
			{
				if(_search.ToString()!="")
				{
					if(search1.ToString() != "")
					{
						search=" " + "  and (" + search1.ToString()+ ")";
					}
					else
					{
						{
							search="";
						}
					}
				}
				else
				{
					if(_issubmit=="")
					{
						search=search_con.ToString();
					}
					else
					{
						if(search1.ToString() != "")
						{
							search=" " + "  where (" + search1.ToString()+ ")";
						}
						else
						{
							{
								search="";
							}
						}
					}
				}
			}
			
			
			// curpage is parsed before the try block, so a non-numeric value throws out of the
			// method instead of being logged; in the browser, checkpage limits the jump box to
			// digits.
			if(_curpage.ToString()=="")
			{
				curpage=1;
			}
			else
			{
				curpage=int.Parse(_curpage.ToString());
			}
			
			if(orders.ToString()=="")
			{
				_orderBy="";
			}
			else
			{
				_orderBy=orders.ToString();
			}
			//20080527添加
			int _findGroupBy= _mySql.ToLower().IndexOf("group by ");
			// Splits _mySql so the condition can go in before its tail. _strGroupBy becomes the
			// lowercased text before "group by ", or failing that before "order by ", or else the
			// whole lowercased query. _strOther keeps the GROUP BY tail and _strOrderBy the ORDER
			// BY tail, both in their original case. Literals in the head are lowercased too, and a
			// keyword at index 0 fails the > 0 tests.
			string _strGroupBy="";
			string _strOther="";
			if(_findGroupBy>0)
			{
				_strGroupBy=_mySql.ToLower().Substring(0,_findGroupBy);
				_strOther=_mySql.Substring(_findGroupBy,_mySql.Length-_findGroupBy);
			}
			
			_findGroupBy= _mySql.ToLower().IndexOf("order by ");
			string _strOrderBy="";
			
			if(_findGroupBy>0)
			{
				if(_strGroupBy=="")
				{
					_strGroupBy=_mySql.ToLower().Substring(0,_findGroupBy);
				}
				_strOrderBy=_mySql.Substring(_findGroupBy,_mySql.Length-_findGroupBy);
			}
			else
			{
				if(_strGroupBy=="")
				{
					_strGroupBy=_mySql.ToLower().ToString();
				}
			}
			
			// A posted orders value replaces the query's own ORDER BY.
			if(orders.ToString() !="")
			{
				_strOrderBy=orders.ToString();
			}
			
			// The head is cut again at "where ". _strWhere keeps the SELECT ... FROM part and
			// _strWhere1 the base condition plus a space, so the request condition can be placed
			// before it.
			_findGroupBy=_strGroupBy.IndexOf ("where ");
			string _strWhere="";
			string _strWhere1="";
			if(_findGroupBy>0)
			{
				_strWhere=_strGroupBy.Substring(0,_findGroupBy);
				_strWhere1=_strGroupBy.Substring(_findGroupBy+6,_strGroupBy.Length-(_findGroupBy+6)) + " ";
			}
			else
			{
				_strWhere=_strGroupBy.ToString();
			}
			
			string _Sql_Orderby="";
			
			// Reassembles the query. Trace: _mySql "select a from t where x=1 order by a" with
			// search "  Where (n like '%v%' )" gives head "select a from t ", base condition "x=1
			// " and tail "order by a". The search contains "where ", so the result is "select a
			// from t   Where (n like '%v%' ) and x=1 ... order by a". With an empty search, the
			// base condition gets its own " where ".
			if(_strWhere1!="" )
			{
				if(search.ToLower().IndexOf ("where ")>0)
				{
					_Sql_Orderby=_strWhere + search.ToString() + " and " +  _strWhere1 + " " + _strOther + " "+ _strOrderBy;
				}
				else
				{
					_Sql_Orderby=_strWhere + search.ToString() + " where " +  _strWhere1 + "  " + _strOther + " " +_strOrderBy;
				}
			}
			else
			{
				_Sql_Orderby=_strWhere + search.ToString() + "  " + _strOther + " "+ _strOrderBy;
			}
			//================================
			
			for(int i=0;i<_htItems.Count;i++)
			{
				showFieldName[i]="";
				showFieldValue[i]="";
				tableWidth[i]="";
				linkType[i]="";
				linkUrl[i]="";
				order[i]="";
			}
			
			System.Text.StringBuilder _pageStr=new System.Text.StringBuilder();
			// From here on, exceptions are caught and logged below, and whatever HTML was already
			// appended is returned. A failure can therefore yield a partial page without the
			// scripts.
			try
			{
	 			#region 获取页码及页面输入内容---并组成查询字符串  
			//==============分页显示===================
			
			DataAccess db=new DataAccess();
			#region 获取记录下标、答出页面大小、查询语句等
			//=========================================
			
			SqlCommand objCmmd = new SqlCommand(_Sql_Orderby, db.Connection);
			objCmmd.Connection=db.Connection; 
			objCmmd.CommandText=_Sql_Orderby; 
			SqlDataAdapter myDataGridAdapter=new SqlDataAdapter(objCmmd);
			DataSet myDataGridView=new DataSet();
			
			// Fill skips (curpage-1)*_pageSize rows and keeps at most _pageSize rows into the
			// ListTable table. Page 3 at 20 per page gives the 41st to 60th rows. The adapter
			// still reads the skipped rows from the query results.
			myDataGridAdapter.Fill(myDataGridView,(curpage-1)*_pageSize,_pageSize,"ListTable");
			DataView myDataGridViewSource=myDataGridView.Tables[0].DefaultView;

			#endregion
			
			// GetRecordCount's result on the same composed SQL is taken as the row total; it sets
			// the page count and the count label.
			int rsCount=db.GetRecordCount(_Sql_Orderby);
			//分页计算：
			int _totalPage=0;
			// The page total is the row count divided by the page size and rounded up: 45 rows at
			// 20 per page give 45/20+1 = 3, 40 rows give 2, and 0 rows give 0. A page size of 0
			// throws here, and the catch logs it.
			if(rsCount%_pageSize>0)
			{
				_totalPage=rsCount/_pageSize+1;
			}
			else
			{
				_totalPage=rsCount/_pageSize;
			}
			
			
			string urls=_webPath;
			// On a submitted search or a followed link, the grid form's action is rebuilt from
			// _webPath. The address is cut just before "curpage" (len-1 also drops the preceding ?
			// or &); then search_con is added when absent, then orders and issubmitlink=submit.
			// Example: "page.aspx?m=1&curpage=2" becomes
			// "page.aspx?m=1&search_con=...&orders=...&issubmitlink=submit".
			if(_issubmitlink!="" || _issubmit!="")
			{
				if (int.Parse(_webPath.IndexOf ("curpage").ToString())>0)
				{
						int len = int.Parse(_webPath.IndexOf ("curpage").ToString());
						urls=_webPath.Substring (0,len-1);
				}
				
				
				if (int.Parse(urls.IndexOf ("search_con").ToString())>0)
				{
						int len1 = int.Parse(urls.IndexOf ("search_con").ToString());
				
						urls=urls.Substring (0,len1-1);
				}
				else
					//变成POST之后参数丢失  可以改成GET 但是此控件目前是在各种模块中通用 由于改的话要改其他地方 因此这里采用简单方法 加参数！！！
					urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());

				if (int.Parse(urls.IndexOf ("orders").ToString())>0)
				{
						int len1 = int.Parse(urls.IndexOf ("orders").ToString());
						urls=urls.Substring (0,len1-1);

					urls+="&orders=" + System.Web.HttpUtility.UrlEncode(orders.ToString ());
				}
				else
					urls+="&orders=" + System.Web.HttpUtility.UrlEncode(orders.ToString ());

				if (int.Parse(urls.IndexOf ("issubmitlink").ToString())>0)
				{
					
				}
				else
				{
					urls+="&issubmitlink=submit";
				}
				
				
			}

			// The grid form wraps the table, the pager's jump box and the hidden search_con, so a
			// page jump posts the current condition; check_page validates the jump first.
			_pageStr.Append("<form action=\"" + urls + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
			_pageStr.Append("<table><tr><td height=5></td></tr></table>");
			_pageStr.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
			
			
			// Summary row from the search builder run earlier on this instance; it is left out
			// when searchText is empty.
			if(searchText !="")
			{
				_pageStr.Append(" <tr>");
				_pageStr.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;查询条件：&nbsp;" + searchText + "</div></td>");
				_pageStr.Append("	<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
				_pageStr.Append(" </tr>");
			}
			_pageStr.Append(" <tr>");
			_pageStr.Append("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;[共有"+ rsCount.ToString () + "条信息]</div></td>");
			_pageStr.Append("	<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">" + _btnText + "    </p></TD>");
			_pageStr.Append(" </tr>");
			_pageStr.Append("</table>");
			
			//===============显示明细=====================

			_pageStr.Append("<table width=\"" + _tableWidth.ToString() + "\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
			_pageStr.Append("<tr valign=\"middle\" class=\"body_content_subject_detail\" height=27 >");
			//==========显示标题栏开始结束==========
			for(int i=0;i<_htItems.Count;i++)
			{
				System.Collections.Hashtable _htItem=_htItems[i] as System.Collections.Hashtable;
				foreach(System.Collections.DictionaryEntry _htItem1 in _htItem)
				{
					switch (_htItem1.Key.ToString())
					{
						case "tableWidth":		
							tableWidth[i]=_htItem1.Value.ToString();
							break;		
						case "showFieldName":		
							showFieldName[i]=_htItem1.Value.ToString();
							break;	
						case "showFieldValue":	
							showFieldValue[i]=_htItem1.Value.ToString();
							break;													
						case "linkType":	
							linkType[i]=_htItem1.Value.ToString();
							break;													
						case "linkUrl":	
							linkUrl[i]=_htItem1.Value.ToString();
							break;													
						case "order":	
							order[i]=_htItem1.Value.ToString();
							break;	
					}
				}
				
				
				urls="";
				// Base address for sort links: _webPath cut before curpage, then ending in & or ?
				// so that parameters can follow.
				if (int.Parse(_webPath.IndexOf ("?").ToString())>0)
				{
					if (int.Parse(_webPath.IndexOf ("curpage").ToString())>0)
					{
							int len = int.Parse(_webPath.IndexOf ("curpage").ToString());
							urls=_webPath.Substring (0,len-1) + "&";
					}
					else
						urls=_webPath.ToString () + "&";
				}
				else
					urls=_webPath.ToString () + "?";
				
				// order "f" makes a plain heading. Otherwise, if the current sort names this
				// column (" " + field found in _orderBy), the link flips the direction: " order by
				// price asc" gives a link with " order by price desc" and the up icon, and a desc
				// sort gives an asc link and the down icon. Other columns link to an ascending
				// sort. Each link goes back to page 1 and carries the condition as search_con.
				if(order[i].ToString() !="f")
				{
					if(int.Parse(_orderBy.IndexOf (" " + showFieldValue[i].ToString()).ToString())>0)
					{
						if(int.Parse (_orderBy.IndexOf("asc").ToString())>0)
						{
							urls+="&curpage=1";
							//变成POST之后参数丢失  可以改成GET 但是此控件目前是在各种模块中通用 由于改的话要改其他地方 因此这里采用简单方法 加参数！！！
							if(_issubmitlink!="" || _issubmit!="")
							{
								if (int.Parse (urls.IndexOf ("search_con").ToString())>0)
								{
										int len = int.Parse (urls.IndexOf ("search_con").ToString());
										urls=urls.Substring (0,len-1);
										urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
								}
								else
									urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
								if (int.Parse(urls.IndexOf ("orders").ToString())>0)
								{
								
								}
								else
									urls+="&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() +" desc");
								// issubmitlink marks the link so the next request rebuilds its
								// addresses through the submitted-search branch.
								if (int.Parse(urls.IndexOf ("issubmitlink").ToString())>0)
								{
									
								}
								else
								{
									urls+="&issubmitlink=submit";
								}
							}
							else
							{
								if (int.Parse(urls.IndexOf ("search_con").ToString())>0)
								{
										int len = int.Parse(urls.IndexOf ("search_con").ToString());
										urls=urls.Substring (0,len-1);
										urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
								}
								else
									urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
								if (int.Parse(urls.IndexOf ("orders").ToString())>0)
								{
								
								}
								else
									urls+="&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() +" desc");
							}
							
							
							urls="<a  class=backlink href=\"" + urls + "\">" + showFieldName[i].ToString() +"</a><img src='images/up.gif' border=0  width='8' height='4' align='absmiddle' title='升序' >";
							
						}
						else if(int.Parse ( _orderBy.IndexOf ("desc").ToString()) >0)
						{
							urls+="&curpage=1";
							if(_issubmitlink!="" || _issubmit!="")
							{
								if (int.Parse(urls.IndexOf ("search_con").ToString())>0)
								{
										int len = int.Parse(urls.IndexOf ("search_con").ToString());
										urls=urls.Substring (0,len-1);
										urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
								}
								else
									urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
								if (int.Parse(urls.IndexOf ("orders").ToString())>0)
								{
								
								}
								else
									urls+="&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() +" asc");
								if (int.Parse(urls.IndexOf ("issubmitlink").ToString())>0)
								{
									
								}
								else
								{
									urls+="&issubmitlink=submit";
								}
							}
							else
							{
								if (int.Parse(urls.IndexOf ("search_con").ToString())>0)
								{
										int len = int.Parse(urls.IndexOf ("search_con").ToString());
										urls=urls.Substring (0,len-1);
										urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
								}
								else
									urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
								if (int.Parse(urls.IndexOf ("orders").ToString())>0)
								{
								
								}
								else
									urls+="&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() +" asc");
							}
							urls="<a   class=backlink href=\"" + urls + "\">" + showFieldName[i].ToString() +"</a><img src='images/down.gif' border=0  width='8' height='4' align='absmiddle' title='降序' >";
							
						}
					}
					else
					{
						urls+="&curpage=1";
						//变成POST之后参数丢失  可以改成GET 但是此控件目前是在各种模块中通用 由于改的话要改其他地方 因此这里采用简单方法 加参数！！！
						if(_issubmitlink!="" || _issubmit!="")
						{
							if (int.Parse(urls.IndexOf ("search_con").ToString())>0)
							{
									int len = int.Parse(urls.IndexOf ("search_con").ToString());
									urls=urls.Substring (0,len-1);
									urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
							}
							else
								urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
							if (int.Parse(urls.IndexOf ("orders").ToString())>0)
							{
								
							}
							else
								urls+="&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() +" asc");
							if (int.Parse(urls.IndexOf ("issubmitlink").ToString())>0)
							{
								
							}
							else
							{
								urls+="&issubmitlink=submit";
							}
						}
						else
						{
							if (int.Parse(urls.IndexOf ("search_con").ToString())>0)
							{
									int len = int.Parse(urls.IndexOf ("search_con").ToString());
									urls=urls.Substring (0,len-1);
									urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
							}
							else
								urls+="&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ());
							if (int.Parse(urls.IndexOf ("orders").ToString())>0)
							{
								
							}
							else
								urls+="&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() +" asc");
						}
						urls="<a class=backlink href=\"" + urls + "\">" + showFieldName[i].ToString() + "</a>";
					}
				}
				else
				{
					urls=showFieldName[i];
				}
				//获取列的宽度结束
				if(i==0)
				{
					// The first heading is centred. A divider image goes before every heading
					// except the first and last, and the last one also carries the chkall box that
					// calls CheckAll.
					_pageStr.Append("<td  class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\"" + tableWidth[i] + "\" height=27 align=center>");
				}
				else
				{
					_pageStr.Append("<td   class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\"" + tableWidth[i] + "\" height=27 >");
				}
				
				if(i <=_htItems.Count-2 && i!=0)
				{
					_pageStr.Append("<img src=\"images/vline.gif\" width=\"1\" height=\"16\" align=\"absmiddle\">&nbsp;");		
				}	
					
				if(i==_htItems.Count-1)
				{
					_pageStr.Append("<input type=checkbox name='chkall'  onclick='CheckAll(this.form)'>");
				}
				
				_pageStr.Append(urls.ToString());
				_pageStr.Append("</td>");
			}
            
			
			//------------显示标题栏结束结束
			

			_pageStr.Append("</tr>");
			//==========显示记录==========
			if(rsCount>0)
			{
				// Row cells are matched to settings by position: result column k uses
				// tableWidth[k], linkType[k] and so on. The SELECT list must therefore follow the
				// order of _htItems and have no more columns than there are items.
				for(int j=0;j<myDataGridViewSource.Table.Rows.Count;j++)
				{
				
					_pageStr.Append("<tr class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
					for(int k=0;k<myDataGridViewSource.Table.Columns.Count;k++)
					{
						if(j==myDataGridViewSource.Table.Rows.Count-1)
						{
							if(k==myDataGridViewSource.Table.Columns.Count-1)
							{
								_pageStr.Append ("<td width=\"" + tableWidth[k].ToString() + "\"   align='left' height='25' >");
							}
							else
							{
								_pageStr.Append ("<td width=\"" + tableWidth[k].ToString() + "\"   align='left' height='25' >");
							}
						}
						else
						{
							if(k==myDataGridViewSource.Table.Columns.Count-1)
							{
								_pageStr.Append ("<td width=\"" + tableWidth[k].ToString() + "\"  align='left' height='25' >");
							}
							else
							{
								_pageStr.Append ("<td width=\"" + tableWidth[k].ToString() + "\"   align='left' height='25' >");
							}
						}
						
						if(k==0)
						{
							// The first cell of each row starts with an indent and a dot image;
							// the others start with a single space.
							_pageStr.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;");		
						}
						else
							_pageStr.Append ("&nbsp;");
						
						// linkType chooses the cell format; a type not listed here leaves the cell
						// holding only its leading space.
						switch (linkType[k].ToString())
						{
							case "href":	
								// For href, linkUrl is either a plain address or
								// "address|a*column". The segment after | is split on *, and index
								// 1 supplies both the parameter name and the column whose row
								// value is appended, after ? or & depending on whether the address
								// already has ?. Example: "view.aspx|x*ID" on a row whose ID is 7
								// gives "view.aspx?ID=7". The | search skips the last character,
								// and an empty linkUrl makes IndexOf throw.
								if (linkUrl[k].ToString().IndexOf ("|",0,linkUrl[k].ToString().Length-1)>0)
								{
									string[] arrStr=linkUrl[k].Split ('|');
									for(int l=1;l<arrStr.Length;l++)
									{
										string[] arrStr1=arrStr[l].Split ('*');
										//如果第1个链接中含有?参数
										if (arrStr[0].IndexOf ("?",0,arrStr[0].Length-1)>0)
										{
											urls=arrStr[0].ToString() + "&" + arrStr1[l].ToString() + "=" + System.Web.HttpUtility.UrlEncode(myDataGridViewSource.Table.Rows[j][arrStr1[1]].ToString());
										}
										else
											urls=arrStr[0].ToString() + "?" + arrStr1[l].ToString() + "=" + System.Web.HttpUtility.UrlEncode(myDataGridViewSource.Table.Rows[j][arrStr1[1]].ToString());
										
									}
								}
								else
									urls=linkUrl[k].ToString();
								_pageStr.Append (" <A   class=backlink href='" + urls.ToString() +"'>"+ myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()] +"</A>&nbsp;");
								break;														
							// href1 builds the address the same way and opens it in a new window.
							case "href1":
								if (linkUrl[k].ToString().IndexOf ("|",0,linkUrl[k].ToString().Length-1)>0)
								{
									string[] arrStr=linkUrl[k].Split ('|');
									for(int l=1;l<arrStr.Length;l++)
									{
										string[] arrStr1=arrStr[l].Split ('*');
										if (arrStr[0].IndexOf ("?",0,arrStr[0].Length-1)>0)
										{
											urls=arrStr[0].ToString() + "&" + arrStr1[l].ToString() + "=" + System.Web.HttpUtility.UrlEncode(myDataGridViewSource.Table.Rows[j][arrStr1[1]].ToString());
										}
										else
											urls=arrStr[0].ToString() + "?" + arrStr1[l].ToString() + "=" + System.Web.HttpUtility.UrlEncode(myDataGridViewSource.Table.Rows[j][arrStr1[1]].ToString());
									}
								}
								else
									urls=linkUrl[k].ToString();
								_pageStr.Append (" <A   class=backlink href='" + urls.ToString() + "' target='_blank' >"+ myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString() + "</A>&nbsp;");
								break;	
							// href3 splits the cell on commas and gives each piece its own
							// clickable label, which opens linkUrl plus that piece in a 516x400
							// popup. The appended comma guarantees a trailing empty element, which
							// the loop's Length-1 bound skips: "a,b" becomes ["a","b",""] and
							// yields labels a and b, the second after a line break.
							case "href3":
								urls=linkUrl[k].ToString();
								string _onclik="";
								string[] stra=(myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString() + ",").Split (',');
								if(stra.Length<1)
								{
									Random _rdExmail = new Random();
									_onclik="window.open('" + urls.ToString ()+myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString() +"','showx" + _rdExmail.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
									_rdExmail=null;
									_pageStr.Append ("&nbsp;<label style='cursor:hand' onclick=\"" + _onclik + "\" class=\"linkdetail\" >" + myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString() + "</label>&nbsp;");
								}
								else 
								{
									for(int i1=0;i1<stra.Length-1;i1++)
									{
										Random _rdExmail = new Random();
										_onclik="window.open('" + urls.ToString ()+stra[i1].ToString () +"','showx" + _rdExmail.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
										_rdExmail=null;
										if(i1==0)
										{
											_pageStr.Append ("&nbsp;<label style='cursor:hand' onclick=\"" + _onclik + "\" class=\"linkdetail\" >" + stra[i1] + "</label>&nbsp;");
										}
										else
										{
											_pageStr.Append (",<br>&nbsp;<label style='cursor:hand' onclick=\"" + _onclik + "\" class=\"linkdetail\" >" + stra[i1] + "</label>&nbsp;");
										}
									}
								}
								break;	
							// href2 builds the address as for href but opens it through
							// window.open in a popup whose name ends in a random digit from 0 to
							// 9.
							case "href2":
								if (linkUrl[k].ToString().IndexOf ("|",0,linkUrl[k].ToString().Length-1)>0)
								{
									string[] arrStr=linkUrl[k].Split ('|');
									for(int l=1;l<arrStr.Length;l++)
									{
										string[] arrStr1=arrStr[l].Split ('*');
										//如果第1个链接中含有?参数
										if (arrStr[0].IndexOf ("?",0,arrStr[0].Length-1)>0)
										{
											urls=arrStr[0].ToString() + "&" + arrStr1[l].ToString() + "=" + System.Web.HttpUtility.UrlEncode(myDataGridViewSource.Table.Rows[j][arrStr1[1]].ToString());
										}
										else
											urls=arrStr[0].ToString() + "?" + arrStr1[l].ToString() + "=" + System.Web.HttpUtility.UrlEncode(myDataGridViewSource.Table.Rows[j][arrStr1[1]].ToString());
										
									}
								}
								else
									urls=linkUrl[k].ToString();
								Random _rdWindow = new Random();
								_onclik="window.open('" + urls.ToString ()+"','showx" + _rdWindow.Next(10) +"','width=516,height=400,scrollbars=yes,top=0,left=0');";
								_rdWindow=null;
								_pageStr.Append (" <label style='cursor:hand'  onclick=\"" + _onclik + "\" class=\"linkdetail\" >" + myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString() + "</label>&nbsp;");
								break;	
							case "datetime":	
								// In the custom format "yyyy-MM-dd t", the single t is the first
								// character of the current culture's AM/PM designator. Parsing
								// uses the current culture, and an empty or unparseable value
								// throws.
								urls=System.DateTime.Parse(myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString()).ToString("yyyy-MM-dd t");
								_pageStr.Append(urls.ToString() + "&nbsp;");		
								break;		
							case "date":	
								urls=System.DateTime.Parse(myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString()).ToString("yyyy-MM-dd");
								_pageStr.Append(urls.ToString() + "&nbsp;");		
								break;		
							case "checkbox":
								// Each row gets a checkbox named "checkbox" plus the value, which
								// CheckAll toggles along with the others.
								urls="<input type=checkbox name='checkbox" +myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString() + "' value=\"" +myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString() + "\">";
								_pageStr.Append(urls.ToString() + "&nbsp;");		
								break;
							case "file":
								// showAttFile has an empty body, so file cells stay blank.
								showAttFile("");					
								break;			
							case "new":
								// The new marker tests the field configured second to last
								// (counted by the result's column count) for "未读". When it
								// matches, an image is placed before the cell's own value.
								if(myDataGridViewSource.Table.Rows[j][showFieldValue[myDataGridViewSource.Table.Columns.Count-2].ToString()].ToString()=="未读")
								{
									_pageStr.Append ("<img border=0 src=\"images/new_1.gif\"");
								}
								_pageStr.Append (myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString() + "&nbsp;");		
								break;		
							case "attach":
								_pageStr.Append ("<img border=0 src=\"images/mail.gif\"");
								break;	
							case "status":
								_pageStr.Append (myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString() + "&nbsp;");		
								break;			
							case "":
								_pageStr.Append (myDataGridViewSource.Table.Rows[j][showFieldValue[k].ToString()].ToString() + "&nbsp;");		
								break;
							default:
								break;
						}									
						_pageStr.Append("</td>");
					}
					_pageStr.Append("</tr>");
					_pageStr.Append("<tr>");
					// A 1-pixel separator row spans all result columns.
					_pageStr.Append("  <td height=\"1\" colspan=\"" + myDataGridViewSource.Table.Columns.Count + "\" background=\"images/line.gif\"></td>");
					_pageStr.Append("</tr>");
				}
				
				_pageStr.Append("</table>");
				
				// The pager appears only when rows were found; its links and jump box use the page
				// total computed above.
				if (_totalPage > 0)
				{
					_pageStr.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >");
					_pageStr.Append("<tr> <td>");
					
					string firstPage="";
					string lastPage="";
					string upPage="";
					string notPage="";
					
					string firstPage1="";
					string lastPage1="";
					string upPage1="";
					string notPage1="";
					
					
					urls="";
					if (int.Parse(_webPath.IndexOf ("?").ToString())>0)
					{
						if (int.Parse(_webPath.IndexOf ("curpage").ToString())>0)
						{
								int len = int.Parse(_webPath.IndexOf ("curpage").ToString());
				
								urls=_webPath.Substring (0,len-1) + "&";
						}
						else
							urls=_webPath.ToString () + "&";
					}
					else
						urls=_webPath.ToString () + "?";
					
					// Each pager address repeats the condition and ends in & so further parameters
					// can chain. The submitted-search branch also adds orders and
					// issubmitlink=submit; the plain branch adds only orders. An address that
					// already contains search_con is cut there first.
					if(_issubmitlink!="" || _issubmit!="")
					{
						if (int.Parse(urls.IndexOf ("search_con").ToString())>0)
						{
								int len = int.Parse(urls.IndexOf ("search_con").ToString());
								urls=urls.Substring (0,len-1);
						}
							firstPage1=urls + "&curpage=1&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ()) + "&";
							upPage1=urls + "&curpage=" + (curpage-1).ToString() + "&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ()) + "&";
							notPage1=urls + "&curpage=" + (curpage+1).ToString() + "&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ()) + "&";
							lastPage1=urls + "&curpage=" + _totalPage.ToString () + "&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ()) + "&";
						
						if (int.Parse(urls.IndexOf ("orders").ToString())>0)
						{
						}
						else
						{
							
							firstPage1+="&orders=" + System.Web.HttpUtility.UrlEncode(orders.ToString ()) + "&";
							lastPage1+="&orders=" + System.Web.HttpUtility.UrlEncode(orders.ToString ()) + "&";
							upPage1+="&orders=" + System.Web.HttpUtility.UrlEncode(orders.ToString ()) + "&";
							notPage1+="&orders=" + System.Web.HttpUtility.UrlEncode(orders.ToString ()) + "&";
						}
						
						if (int.Parse(firstPage1.IndexOf ("issubmitlink").ToString())>0)
						{
						}
						else
						{
							firstPage1+="issubmitlink=submit&";
							lastPage1+="issubmitlink=submit&";
							upPage1+="issubmitlink=submit&";
							notPage1+="issubmitlink=submit&";
						}
					}
					else
					{
						if (int.Parse(urls.IndexOf ("search_con").ToString())>0)
						{
								int len = int.Parse(urls.IndexOf ("search_con").ToString());

								urls=urls.Substring (0,len-1);
						}
							firstPage1=urls + "curpage=1&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ()) + "&";
							upPage1=urls + "curpage=" + (curpage-1).ToString() + "&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ()) + "&";
							notPage1=urls + "curpage=" + (curpage+1).ToString() + "&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ()) + "&";
							lastPage1=urls + "curpage=" + _totalPage.ToString () + "&search_con=" + System.Web.HttpUtility.UrlEncode(search.ToString ()) + "&";
						
						if (int.Parse(urls.IndexOf ("orders").ToString())>0)
						{
						}
						else
						{
							firstPage1+="orders=" + System.Web.HttpUtility.UrlEncode(orders.ToString ()) + "&";
							lastPage1+="orders=" + System.Web.HttpUtility.UrlEncode(orders.ToString ()) + "&";
							upPage1+="orders=" + System.Web.HttpUtility.UrlEncode(orders.ToString ()) + "&";
							notPage1+="orders=" + System.Web.HttpUtility.UrlEncode(orders.ToString ()) + "&";
						}
					}
					
					// The names and targets differ: lastPage holds the previous-page link, upPage
					// the next-page link and notPage the last-page link. They print in the order
					// first, previous, next, last.
					firstPage="<a class=pagelink href=\"" + firstPage1.ToString() + "\">首页</a>" +"&nbsp;";
					lastPage="<a class=pagelink href=\"" + upPage1.ToString() + "\">上一页</a>" +"&nbsp;";
					upPage="<a class=pagelink href=\"" + notPage1.ToString() + "\">下一页</a>" +"&nbsp;";
					notPage="<a class=pagelink href=\"" + lastPage1.ToString() + "\">末页</a>" +"&nbsp;";
					
					// On page 1, first and previous become plain text; on the last page, next and
					// last do; with a single page, all four are text. Trace: on page 2 of 3 the
					// links point to curpage 1, 1, 3 and 3.
					if (curpage==1)
					{
						firstPage="首页" +"&nbsp;";
						lastPage="上一页" +"&nbsp;";
					}
					
					if (_totalPage==curpage)
					{
						upPage="下一页" +"&nbsp;";
						notPage="末页" +"&nbsp;";
					}
					
					 _pageStr.Append ("<div style=\"height:5px\"> </div><div align=\"right\" class=\"body_content_subject_detail\" style=\"height:25px\">[&nbsp;" + 
						firstPage.ToString() + 
						"&nbsp;|&nbsp;" + lastPage.ToString() + 
						"&nbsp;|&nbsp;" + 
						upPage.ToString() + 
						"&nbsp;|&nbsp;" + 
						notPage.ToString() + 
						"&nbsp;] &nbsp;&nbsp;&nbsp;"	
						);						
						
					_pageStr.Append("第&nbsp;" + curpage.ToString() + "&nbsp;页&nbsp;转");
					// maxlength 3 matches the three character positions that checkpage tests.
					_pageStr.Append("<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">");
					_pageStr.Append ("/" + _totalPage.ToString () + "页&nbsp; </div>");
					_pageStr.Append("<div style=\"height:5px\"> </div>");
					
					
					
					_pageStr.Append("</table>");
					
				}
				
			}
			else
			{
				// With no rows, a message replaces the rows and no pager is drawn.
				_pageStr.Append ("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
				_pageStr.Append("<tr class = \"body_content_subject_detail\" height=400px> ");
				_pageStr.Append ("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>");
				_pageStr.Append ("</tr>");
				_pageStr.Append ("</table> ");
			}
			//============显示明细============
			
			_pageStr.Append ("<input type=\"hidden\" name=\"search_con\" value=\"" + search.ToString() +"\">");
			_pageStr.Append ("</form>");
							
			// The scripts follow the form, with the page total as checkpage's range and _webPath
			// for the return functions.
			_pageStr.Append (JavaScript(_totalPage.ToString (),_webPath.ToString ()));
			#endregion
			
			// Releases the data objects once rendering is done; being inside the try block, this
			// runs only on success.
			if (myDataGridViewSource!=null)
				myDataGridViewSource.Dispose ();
			if (myDataGridView!=null)
			{
				myDataGridView.Clear();
				myDataGridView.Dispose ();
			}
			if (myDataGridAdapter!=null)
			{
				myDataGridAdapter.Dispose ();
			}
			if (objCmmd!=null)
				objCmmd.Dispose ();
			//达梦数据库连接池问题          
			db.closeDB();
			db=null ;
			}
			catch(Exception _catchEx)
			{
				#region 调用错误日志插入程序
				// Logs under a fixed function label with the exception's source and message and
				// the _mySql passed in, not the composed query. Execution then falls through to
				// return the partial HTML.
				string strFunctionName="显示数据列表";
				string strErrorDescription="显示数据列表出错![" + _catchEx.Source + "][" + _catchEx.Message + "]sql语句:" +_mySql.ToString() +"";
				Log.addErrLog (strFunctionName,strErrorDescription);
				#endregion
			}
			return _pageStr.ToString();
		}
		#endregion
	}
}
