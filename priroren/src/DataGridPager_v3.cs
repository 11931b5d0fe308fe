/*
 * Builds the client-side script for a paged grid page and returns it as one HTML string.
 * JavaScript appends VBScript, JavaScript and plain script blocks to a StringBuilder, splicing in
 * the total page count and a return URL. The generated functions drive two forms, myDataGrid and
 * form_search. Page jumps run check_page and then checkpage. Keyword search runs check_search,
 * checksearch and search_chk, and writes a where clause into search_con on both forms. checkSubmit
 * instead walks every input and select of form_search and writes an and-joined condition into
 * s_field; that condition ends in "and ", which the s_field branch of datagrid_Search_Result_Show
 * trims. The show* helpers fill a field from modal picker dialogs.
 */
namespace priroren
{
    using System;
    using System.Text;

    public partial class DataGridPager_v3
    {
        String searchText = "";

        public DataGridPager_v3()
        {
        }

        private void showAttFile(String _strSQL)
        {
			
        }

        /// <summary>
        /// 用于添加客户端的JavaScript脚本.
        /// </summary>
        /// <param name="_TotalPage">页总数.</param>
        /// <param name="_webPath">web路径.</param>
        /// <returns>返回JavaScript脚本.</returns>
        private String JavaScript(String _TotalPage, String _webPath)
        {
            // The three script blocks are emitted in this order: VBScript, JavaScript, then a
            // block with no language attribute. checkSubmit in the JavaScript block calls
            // formatdate, which exists only in the VBScript block, so that function must stay in
            // the output for date bounds to work.
            StringBuilder jScript = new StringBuilder();

            jScript.Append("<SCRIPT LANGUAGE=\"VBSCRIPT\">");
            // check_page returns false silently when curpage is empty and otherwise returns
            // checkpage's result, which shows its own messages; the empty case never reaches
            // checkpage's prompt for a page number.
            jScript.Append("function check_page()\n");
            jScript.Append("	if document.myDataGrid.curpage.value<>\"\" then\n");
            jScript.Append("		if checkpage=true then \n");
            jScript.Append("			check_page=true\n");
            jScript.Append("		else\n");
            jScript.Append("			check_page=false\n");
            jScript.Append("		end if\n");
            jScript.Append("	else\n");
            jScript.Append("		check_page=false\n");
            jScript.Append("	end if\n");
            jScript.Append("end function\n");

            jScript.Append("function formatdate(obj)\n");
            // Pads month and day to two digits by prefixing "0" and keeping the last two
            // characters: month 3 gives Right("03",2) = "03", and month 11 gives Right("011",2) =
            // "11".
            jScript.Append("\tformatdate = Year(obj) & \"-\" & Right(\"0\" & Month(obj), 2) & \"-\" & Right(\"0\" & Day(obj), 2) \n");
            jScript.Append("end function\n");
            jScript.Append("function check_search()\n");
            // A blank or all-space keyword clears the box and returns false with no message,
            // because the focus and msgbox lines are emitted as VBScript comments; only a
            // non-blank keyword reaches checksearch.
            jScript.Append("	if trim(document.form_search.s_condition.value)<>\"\" then \n");
            jScript.Append("		if checksearch=true then \n");
            jScript.Append("			check_search=true\n");
            jScript.Append("		else\n");
            jScript.Append("			check_search=false\n");
            jScript.Append("		end if\n");
            jScript.Append("	else\n");
            jScript.Append("		document.form_search.s_condition.value=\"\"\n");
            jScript.Append("	'	document.form_search.s_condition.focus()\n");
            jScript.Append("	'	msgbox \"请输入关键字\"\n");
            jScript.Append("\t\tcheck_search=false\n");
            jScript.Append("	end if\n");
            jScript.Append("end function\n");


            jScript.Append("'----判断页码输入是否有效\n");
            jScript.Append("function checkpage()\n");
            jScript.Append("	pagenum=document.myDataGrid.curpage.value\n");
            jScript.Append("	if pagenum<>\"\"   then\n");
            // Only the first, second and last characters are tested for digits. Appending "1"
            // gives a one-character entry a second character to test: for "7" the checks see "7",
            // "1" and "7" and all pass, while "12a" fails on its last character.
            jScript.Append("\t\tif ((asc(left(pagenum,1))-asc(\"0\")<0 or asc(left(pagenum,1))-asc(\"0\")>9) or (asc(mid(pagenum&\"1\",2,1))-asc(\"0\")<0 or asc(mid(pagenum&\"1\",2,1))-asc(\"0\")>9) or (asc(right(pagenum,1))-asc(\"0\")<0 or asc(right(pagenum,1))-asc(\"0\")>9)) then\n");
            jScript.Append("			msgbox \"请输入数字！\" \n");
            jScript.Append("			document.myDataGrid.curpage.focus()\n");
            jScript.Append("			checkpage=false\n");
            jScript.Append("			exit function\n");
            jScript.Append("		end if \n");
            // _TotalPage is written into the script as a literal bound, so "5" yields the test
            // pagenum>0 and pagenum<=5; the bound is fixed when the page is generated.
            jScript.Append("		IF pagenum>0 and pagenum<=" + _TotalPage.ToString() + " THEN              \n");
            jScript.Append("			checkpage=true\n");
            jScript.Append("		ELSE   \n");
            jScript.Append("			msgbox \"请输入有效的页号！\" \n");
            jScript.Append("			document.myDataGrid.curpage.focus()\n");
            jScript.Append("			checkpage=false\n");
            jScript.Append("			exit function\n");
            jScript.Append("		END IF	            \n");
            jScript.Append("	ELSE\n");
            jScript.Append("		msgbox \"请输入页号！\"\n");
            jScript.Append("		document.myDataGrid.curpage.focus()\n");
            jScript.Append("		checkpage=false\n");
            jScript.Append("		exit function\n");
            jScript.Append("	END IF	\n");
            jScript.Append("end function\n");
            jScript.Append("'----根据用户选择及输入的条件组成查询条件\n");
            jScript.Append("function checksearch()\n");
            // Builds where <field> like '%keyword%' from the selected s_field option and the
            // trimmed keyword, but only when search_chk accepts the text and a field is chosen.
            // With field title and keyword abc the result is " where title  like '%abc%'". The
            // same string is copied into the search_con fields of both forms, so whichever form
            // posts carries it.
            jScript.Append("	if search_chk()=true and document.form_search.s_field.options.value<>\"\" then\n");
            jScript.Append("		search_con1=\" where \"\n");
            jScript.Append("		if document.form_search.flag_date.value=\"date\" then\n");
            // When ons has marked the field as a date, the column is wrapped in
            // convert(varchar(10), column, 120), which renders it as yyyy-mm-dd text so the like
            // test can match typed dates.
            jScript.Append("			search_con1=search_con1 & \" convert(varchar(10), \" & document.form_search.s_field.options.value & \" ,120) \"\n");
            jScript.Append("		else\n");
            jScript.Append("			search_con1=search_con1 &document.form_search.s_field.options.value&\" \"\n");
            jScript.Append("		end if\n");
            // When reached through check_search this branch does not run, because check_search
            // calls checksearch only for a non-blank keyword; a direct call with a blank keyword
            // empties the condition but still returns true.
            jScript.Append("		if trim(document.form_search.s_condition.value)=\"\" then\n");
            jScript.Append("			search_con1=\"\"\n");
            jScript.Append("		else\n");
            jScript.Append("			search_con1=search_con1 &\" like '\"&\"%\"& trim(document.form_search.s_condition.value) &\"%\"&\"'\"\n");
            jScript.Append("		end if\n");
            jScript.Append("		document.form_search.search_con.value=search_con1		\n");
            jScript.Append("		document.myDataGrid.search_con.value=search_con1		\n");
            jScript.Append("		checksearch=true\n");
            jScript.Append("	else		\n");
            jScript.Append("		checksearch=false\n");
            jScript.Append("	end if\n");
            jScript.Append("	\n");
            jScript.Append("end function\n");
            jScript.Append("function search_chk()\n");

            jScript.Append("	'if document.form_search.s_field.value=\"\" then\n");
            jScript.Append("	'	msgbox \"请选择查询字段！\"\n");
            jScript.Append("	'	search_chk=false\n");
            jScript.Append("	'	document.form_search.s_field.focus()\n");
            jScript.Append("	'	exit function\n");
            jScript.Append("	'end if\n");
            // Rejects a keyword containing #, &, a double quote (chr(34)) or a single quote
            // (chr(39)), alerting and returning focus to the box; any other text passes.
            jScript.Append("\tif (instr(document.form_search.s_condition.value,\"#\")>0 or instr(document.form_search.s_condition.value,\"&\")>0 \tor instr(document.form_search.s_condition.value,chr(34))>0 or instr(document.form_search.s_condition.value,chr(39)) >0) then\n");
            jScript.Append("		msgbox \"输入中含有特殊字符\"+chr(35)+\",\"+chr(38)+\"或引号！\"+\"请重新输入正确字符！\"\n");
            jScript.Append("		document.form_search.s_condition.focus()\n");
            jScript.Append("		search_chk=false\n");

            jScript.Append("	else\n");
            jScript.Append("		search_chk=true\n");
            jScript.Append("	end if\n");
            jScript.Append("end function\n");
            // s_date is a comma-separated list of date column names and must end with a comma.
            // Prefixing one more comma bounds every name by commas, so with "d1,d2," the test
            // looks for ",d2," inside ",d1,d2," and matches whole names only. A match puts the
            // yyyy-mm-dd placeholder in the keyword box and sets flag_date, which checksearch
            // reads; otherwise a leftover placeholder is cleared and the flag is reset.
            jScript.Append("function ons(s_date)\n");
            jScript.Append("	s_date=\",\"&s_date\n");
            jScript.Append("	if instr(s_date,\",\"&document.form_search.s_field.value&\",\")>0  then \n");
            jScript.Append("		dayt1=\"yyyy-mm-dd\"\n");
            jScript.Append("		document.form_search.s_condition.value=dayt1\n");
            jScript.Append("		document.form_search.flag_date.value=\"date\"\n");
            jScript.Append("		'img_calendar(1)\n");
            jScript.Append("	else \n");
            jScript.Append("		if trim(document.form_search.s_condition.value)=\"yyyy-mm-dd\" then\n");
            jScript.Append("			document.form_search.s_condition.value=\"\"\n");
            jScript.Append("		end if\n");
            jScript.Append("		document.form_search.flag_date.value=\"\"\n");
            jScript.Append("		'img_calendar(0)\n");
            jScript.Append("	end if\n");
            jScript.Append("	document.form_search.s_condition.focus()\n");
            jScript.Append("end function\n");
            jScript.Append("function f_goback()\n");
            // _webPath is placed inside a double-quoted script string, so f_goback here and f_back
            // below both navigate to the URL the server passed in.
            jScript.Append("	document.location.href=\"" + _webPath.ToString() + "\"\n");
            jScript.Append("\t'document.location.history.go(-1)\n");
            jScript.Append("\t'document.form_search.but_back.style.display=\"none\"\n");
            jScript.Append("end function\n");
            jScript.Append("</script>\n");

            jScript.Append("<script language=\"Javascript\">\n");
            // Strips leading and trailing space characters only, not tabs or other whitespace, and
            // returns "" for empty or all-space input. Tracing "  ab ": the first loop stops at
            // index 2, giving "ab "; the second scans back from length 3 and cuts at 2, giving
            // "ab".
            jScript.Append("function trim(strSource){\n");
            jScript.Append("	var i;\n");
            jScript.Append("	var sTemp;\n");
            jScript.Append("	var iIndex;\n");
            jScript.Append("	i=strSource.length;\n");
            jScript.Append("	if (i==0) return \"\";\n");
            jScript.Append("	sTemp=strSource;\n");
            jScript.Append("	for (iIndex=0;iIndex<i;iIndex++){\n");
            jScript.Append("		if (strSource.substring(iIndex,iIndex+1)==\" \"){\n");
            jScript.Append("		}else{\n");
            jScript.Append("			sTemp=strSource.substring(iIndex,i);\n");
            jScript.Append("			break;\n");
            jScript.Append("		}\n");
            jScript.Append("	}\n");
            jScript.Append("	if(iIndex==i) return \"\";\n");
            jScript.Append("	for (iIndex=sTemp.length;iIndex>0;iIndex--){\n");
            jScript.Append("		if (sTemp.substring(iIndex-1,iIndex)==\" \"){\n");
            jScript.Append("		}else{\n");
            jScript.Append("			sTemp=sTemp.substring(0,iIndex);\n");
            jScript.Append("		break;\n");
            jScript.Append("		}\n");
            jScript.Append("	}\n");
            jScript.Append("	return sTemp;\n");
            jScript.Append("}\n");

            jScript.Append("function checkSubmit()\n");
            jScript.Append("{\n");
            jScript.Append("	var i = 0;\n");
            jScript.Append("	var tmpSQL = \"\";\n");
            jScript.Append("	var vdate=\"\";\n");
            jScript.Append("	var j=0;\n");

            // search_con is emptied first, so a condition left by checksearch is not posted
            // alongside the one this function writes into s_field.
            jScript.Append("document.form_search.search_con.value=\"\";");

            // Every input of form_search with a non-empty value adds one clause followed by " and
            // ". Datetime inputs become date bounds and all other inputs become a like match on
            // the input's name.
            jScript.Append("	for (i = 0; i < document.form_search.tags(\"input\").length; i ++)\n");
            jScript.Append("	{\n");
            jScript.Append("		if (document.form_search.tags(\"input\")[i].value != \"\" )\n");
            jScript.Append("		{\n");
            // Datetime inputs work in pairs. The first filled one emits name >= 'x'. A later one
            // emits an upper bound against the name remembered in vdate, or against the preceding
            // input's name if vdate is still empty. With pubdate and then pubdate_end both filled,
            // the clauses are pubdate >= 'x' and pubdate <= 'y', so both bounds target the first
            // column. vdate then holds the latest name, so a third date input would bound that
            // one.
            jScript.Append("			if(document.form_search.tags(\"input\")[i].myType==\"datetime\")\n");
            jScript.Append("			{\n");
            jScript.Append("				if (vdate!=\"\")\n");
            jScript.Append("\t\t\t\t{\t\t\t      \n");
            jScript.Append("					tmpSQL =tmpSQL + vdate + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
            jScript.Append("				}\n");
            jScript.Append("				else\n");
            jScript.Append("				{\n");
            // Reached when the preceding datetime input was left empty: the filled input still
            // becomes an upper bound on the preceding input's column.
            jScript.Append("					if(document.form_search.tags(\"input\")[i-1].myType==\"datetime\")\n");
            jScript.Append("					{\n");
            jScript.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i-1].name + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
            jScript.Append("					}\n");
            jScript.Append("					else\n");
            jScript.Append("					{\n");
            jScript.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" >= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
            jScript.Append("					}\n");
            jScript.Append("				}\n");
            jScript.Append("				vdate=document.form_search.tags(\"input\")[i].name\n");
            jScript.Append("			}\n");
            jScript.Append("			else\n");
            jScript.Append("			{\n");
            // The orders and issubmit inputs are excluded from the clauses.
            jScript.Append("				if(document.form_search.tags(\"input\")[i].name!=\"orders\" && document.form_search.tags(\"input\")[i].name!=\"issubmit\" ){\n");
            jScript.Append("				tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" like '%\"+trim(document.form_search.tags(\"input\")[i].value)+\"%' and \";\n");
            jScript.Append("				}\n");
            jScript.Append("			}\n");
            jScript.Append("		}\n");
            jScript.Append("	}\n");
            jScript.Append("	for (i = 0; i < document.form_search.tags(\"select\").length; i ++)\n");
            jScript.Append("	{\n");
            jScript.Append("		if (document.form_search.tags(\"select\")[i].value != \"\" )\n");
            jScript.Append("		{\n");
            // Each select with a value adds an exact match, name = 'value', rather than a like
            // test.
            jScript.Append("			tmpSQL =tmpSQL + document.form_search.tags(\"select\")[i].name + \" = '\"+document.form_search.tags(\"select\")[i].value+\"' and \";\n");
            jScript.Append("		}\n");
            jScript.Append("	}\n");
            // The condition keeps its trailing "and " for the receiving side to drop. issubmit is
            // set to "submit", and returning true lets the form post.
            jScript.Append(" \tdocument.form_search.s_field.value = tmpSQL;\n");
            jScript.Append(" \tdocument.form_search.issubmit.value = \"submit\";\n");
            jScript.Append("     return true;\t\n");
            jScript.Append("}\n");
            jScript.Append("function showCalendar(obj)\n");
            jScript.Append("{\n");
            jScript.Append("if(obj!=null)\n");
            jScript.Append("{\n");
            jScript.Append("var cursorX = event.x;\n");
            jScript.Append("	var cursorY = event.y;\n");
            // Opens the calendar dialog 20 pixels right of and below the cursor, passing the
            // field's current value; a null or empty result, such as a cancelled dialog, leaves
            // the field unchanged.
            jScript.Append("		var sResult = window.showModalDialog('js/Calendar.htm',obj.value,'dialogWidth:220px;dialogHeight:250px;dialogLeft:' + (cursorX + 20) + 'px; dialogTop:' + (cursorY + 20) + 'px;status:no;help:no')\n");
            jScript.Append("		if(sResult!=null && sResult!='') obj.value = sResult;\n");
            jScript.Append("	}\n");
            jScript.Append("}\n");
            jScript.Append("function showCustomer(actorName)\n");
            jScript.Append("{\n");
            jScript.Append("	var sOpener \t\t= new Object();\n");
            // The Math.random query value gives every call a distinct URL. A non-empty result is
            // split on ";" and its second part is stored, so "12;abc" sets the field to "abc".
            jScript.Append("	var Result = window.showModalDialog('select_customer_tmp.aspx?s='+Math.random() ,sOpener,'dialogWidth:890px;dialogHeight:500px;status:no');\n");
            jScript.Append("	if (Result + \"\" != \"undefined\") {\n");
            jScript.Append("		if (Result.length>0)\n");
            jScript.Append("		{\n");
            jScript.Append("			var v	= Result.split(\";\");\n");
            jScript.Append("			actorName.value=v[1];\n");
            jScript.Append("		}\n");
            jScript.Append("	}\n");
            jScript.Append("}\n");
            jScript.Append("function showProvider(actorName)\n");
            jScript.Append("{\n");
            jScript.Append("	var sOpener \t\t= new Object();\n");
            // Same as showCustomer, with mod_name=provider added to the query.
            jScript.Append("	var Result = window.showModalDialog('select_customer_tmp.aspx?mod_name=provider&s='+Math.random() ,sOpener,'dialogWidth:890px;dialogHeight:500px;status:no');\n");
            jScript.Append("	if (Result + \"\" != \"undefined\") {\n");
            jScript.Append("		if (Result.length>0)\n");
            jScript.Append("		{\n");
            jScript.Append("			var v	= Result.split(\";\");\n");
            jScript.Append("			actorName.value=v[1];\n");
            jScript.Append("		}\n");
            jScript.Append("	}\n");
            jScript.Append("}\n");


            jScript.Append("function showCustomerarea(actorName)\n");
            jScript.Append("{\n");
            // Ensures actorName has a StringValue property before the dialog opens; the field's
            // own value is set only from the dialog results.
            jScript.Append("	if(!actorName.StringValue)\n");
            jScript.Append("	{\n");
            jScript.Append("		actorName.StringValue	= \"\";\n");
            jScript.Append("	}\n");
            jScript.Append("\tvar sOpener \t\t= new Object();\n");
            jScript.Append("\t\n");
            jScript.Append("	var Result = window.showModalDialog('Tree/SelectOneArea.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            jScript.Append("	if (Result + \"\" != \"undefined\") {\n");
            jScript.Append("		var strText=new Array();\n");
            jScript.Append("		\n");
            // The picker returns its selections through sOpener.Result, a list of objects with
            // Text and Value. The texts are joined with ";", so picks a and b give "a;b" and an
            // empty list gives "".
            jScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            jScript.Append("		{  \n");
            jScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            jScript.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\t\n");
            jScript.Append("\t\t\t\t\t\t\t\n");
            jScript.Append("		}\n");
            jScript.Append("\t\tactorName.value\t\t\t= strText.join(\";\");\t\t\n");
            jScript.Append("	}	\n");
            jScript.Append("}\n");

            // showPerson, showDepartment, showProductType, showProduct and showFeename follow the
            // pattern of showCustomerarea without the StringValue step: each opens a different
            // Tree page and joins the selected texts with ";".
            jScript.Append("function showPerson(actorName)\n");
            jScript.Append("{\n");
            jScript.Append("	var sOpener \t\t= new Object();\n");
            jScript.Append("	var Result = window.showModalDialog('Tree/SelectPerson.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            jScript.Append("	if (Result + \"\" != \"undefined\") {\n");
            jScript.Append("		var strText=new Array();\n");
            jScript.Append("		\n");
            jScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            jScript.Append("		{  \n");
            jScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            jScript.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\n");
            jScript.Append("\t\t\t\t\t\t\t\t\n");
            jScript.Append("		}\n");
            jScript.Append("		actorName.value	= strText.join(\";\");\n");
            jScript.Append("	}\n");
            jScript.Append("}\n");

            jScript.Append("function showDepartment(actorName)\n");
            jScript.Append("{\n");
            jScript.Append("	var sOpener \t\t= new Object();\n");
            jScript.Append("	var Result = window.showModalDialog('Tree/SelectDepartment.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            jScript.Append("	if (Result + \"\" != \"undefined\") \n");
            jScript.Append("	{\n");
            jScript.Append("\t\tvar strText=new Array();\t\t\n");
            jScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            jScript.Append("		{  \n");
            jScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            jScript.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\t\n");
            jScript.Append("		}\n");
            jScript.Append("\t\tactorName.value\t\t\t= strText.join(\";\");\t\n");
            jScript.Append("	}\n");
            jScript.Append("}\n");

            jScript.Append("function showProductType(actorName)\n");
            jScript.Append("{\n");
            jScript.Append("	var sOpener \t\t= new Object();\n");
            jScript.Append("	var Result = window.showModalDialog('Tree/SelectProductType.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            jScript.Append("	if (Result + \"\" != \"undefined\") {\n");
            jScript.Append("		var strText=new Array();\n");
            jScript.Append("		\n");
            jScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            jScript.Append("		{  \n");
            jScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            jScript.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\t\n");
            jScript.Append("\t\t\t\n");
            jScript.Append("		}\n");
            jScript.Append("		actorName.value	= strText.join(\";\");\n");
            jScript.Append("	}\n");
            jScript.Append("}\n");

            jScript.Append("function showProduct(actorName)\n");
            jScript.Append("{\n");
            jScript.Append("	var sOpener \t\t= new Object();\n");
            jScript.Append("	var Result = window.showModalDialog('Tree/SelectOneProduct.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            jScript.Append("	\n");
            jScript.Append("	if (Result + \"\" != \"undefined\") \n");
            jScript.Append("	{\n");
            jScript.Append("		var strText=new Array();\n");
            jScript.Append("\n");
            jScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            jScript.Append("		{  \n");
            jScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            jScript.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\t\n");
            jScript.Append("		}\n");
            jScript.Append("\t\tactorName.value\t\t\t= strText.join(\";\");\t\t\t\n");
            jScript.Append("	}\n");
            jScript.Append("}\n");

            jScript.Append("function showFeename(actorName)\n");
            jScript.Append("{\n");
            jScript.Append("	var sOpener \t\t= new Object();	\n");
            jScript.Append("	var Result = window.showModalDialog('Tree/SelectFeeTypeOne.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
            jScript.Append("	\n");
            jScript.Append("	if (Result + \"\" != \"undefined\") \n");
            jScript.Append("	{\n");
            jScript.Append("		var strText=new Array();\n");
            jScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
            jScript.Append("		{  \n");
            jScript.Append("			var v	= sOpener.Result[i].Value.split(\"|\");\n");
            jScript.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\n");
            jScript.Append("		}\n");
            jScript.Append("\t\tactorName.value\t\t\t= strText.join(\";\");\n");
            jScript.Append("	}	\n");
            jScript.Append("}\n");

            // Shows the element with id calendar0 for any flag other than 0 and hides it for 0;
            // the calls in ons are emitted as comments.
            jScript.Append("function img_calendar(flag)\n");
            jScript.Append("{\n");
            jScript.Append("\tif (flag==0)\n");
            jScript.Append("		document.all(\"calendar0\").style.display=\"none\";\n");
            jScript.Append("	else	\n");
            jScript.Append("		document.all(\"calendar0\").style.display=\"\";\n");
            jScript.Append("}\n");
            jScript.Append("</script>\n");

            // Plain script block: f_back is the JavaScript counterpart of f_goback and navigates
            // to the same _webPath.
            jScript.Append("<script>");
            jScript.Append("function f_back()\n");
            jScript.Append("{	document.location.href=\"" + _webPath.ToString() + "\";\n");
            jScript.Append("\t//document.form_search.but_back.style.display=\"none\";\n");
            jScript.Append("\t//document.location.history.go(-1);\n");
            jScript.Append("}\n");
            // Copies the checked state of the chkall box onto every other element of the form, so
            // toggling it sets or clears all the other boxes together.
            jScript.Append("function CheckAll(form)");
            jScript.Append("{");
            jScript.Append("for (var i=0;i<form.elements.length;i++)");
            jScript.Append("  {");
            jScript.Append("  var e = form.elements[i];");
            jScript.Append(" if (e.name != 'chkall')");
            jScript.Append("     e.checked = form.chkall.checked;");
            jScript.Append("  } ");
            jScript.Append("}");
            jScript.Append("</script>\n");

            // The appended blocks are returned as a single string for the caller to write into the
            // page.
            return jScript.ToString();
        }
    }
}
