/*
 * Builds the search form shown above a paged data grid, and the browser scripts that turn the
 * form's inputs into SQL filter text. It also checks such filter and ordering text when it comes
 * back to the server. page_search_advanced lays out labelled text boxes named after the physical
 * columns, four to a row, in a form called form_search with hidden fields flag_date, s_field,
 * search_con, issubmit and orders. On submit, the generated checkSubmit script writes an
 * "and"-joined condition into s_field. On the next request page_search_advanced reads s_field back
 * from the request items to decide whether to show the back button and to build the label=value
 * summary kept in searchText. IsSearchCondition and IsOrderBy are static regex tests for condition
 * and order strings, and JavaScript returns the client script with the total page count and return
 * path written into it.
 */
namespace priroren{
	using System;
	using System.Collections;
	using System.Text;
	using System.Web;


	#region DataGridPager 分页及查询控制
	/// <summary>
	/// DataGrid分页及查询控制类
	/// </summary>
	public partial class DataGridPager{
		/// <summary>
		/// HTML summary of the submitted search that page_search_advanced builds, one
		/// "&amp;nbsp&amp;nbsp" label "=" value piece per matched column; that method only appends
		/// to it and never clears it.
		/// </summary>
		string searchText="";
		#region 默认构造函数
		/// <summary>
		/// DataGridPager的构造函数
		/// </summary>
		public DataGridPager(){
			
		}
		#endregion
		#region 查询条件与排序的检查
		// 一个条件项：字段 比较符 '值'（单引号写成两个）或数字，可带括号；字段不以数字开头
		const string ConditionTerm=@"[\s(]*[^\W\d][\w\.\[\]]*\s*(=|<>|<=|>=|<|>|(not\s+)?like)\s*('([^']|'')*'|-?\d+(\.\d+)?)[\s)]*";
		/// <summary>
		/// 查询表单和翻页链接带来的查询条件是否只由条件项以 and 连成（前面可有 where 或 and），连不出 or 与基础条件相并
		/// </summary>
		public static bool IsSearchCondition(string _condition){
			// Accepts only one or more terms joined by "and", optionally led by "where" or "and",
			// matched over the whole string in any case. Each term is a column name not starting
			// with a digit (word characters, dots, square brackets), then =, <>, <=, >=, <, >,
			// like or not like, then either a single-quoted text with inner quotes doubled or a
			// signed number; spaces and parentheses may surround it. " where name like '%ab%' and
			// qty>=3" passes; "a=1 or b=2" fails on "or"; an empty string fails because a term
			// needs a column name.
			return System.Text.RegularExpressions.Regex.IsMatch(_condition,@"^\s*(where\b|and\b)?"+ConditionTerm+@"(\band\b"+ConditionTerm+@")*$",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}
		/// <summary>
		/// 排序链接带来的排序是否为 order by 字段 [asc|desc] 的列表
		/// </summary>
		public static bool IsOrderBy(string _orders){
			// Requires the whole text to be "order by" and then comma-separated column names made
			// only of word characters, dots and square brackets, each with an optional asc or
			// desc, in any case. "order by t.a desc, [b]" passes; any extra text after the list
			// makes it fail.
			return System.Text.RegularExpressions.Regex.IsMatch(_orders,@"^\s*order\s+by\s+[\w\.\[\]]+(\s+(asc|desc))?(\s*,\s*[\w\.\[\]]+(\s+(asc|desc))?)*\s*$",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}
		#endregion
		#region 相关文件
		private void showAttFile( string _strSQL){

		}
		#endregion
		#region Javascript脚本
		/// <summary>
		/// 生成Javascript脚本
		/// </summary>
		/// <param name="_TotalPage">总页数</param>
		/// <param name="_webPath">浏览页的相对路径，使用动态参数</param>
		/// <returns>Javascript脚本</returns>
		private string JavaScript(string _TotalPage,string _webPath){
			// Emits one VBScript block, one JavaScript block and a short final script, in that
			// order. The two arguments are pasted in as they are: _TotalPage as the upper bound of
			// the page check, and _webPath as the target of f_goback and f_back.
			StringBuilder bldJavaScript=new StringBuilder();

			// Everything up to the closing tag below is VBScript and runs only where the browser
			// executes VBScript; functions here and in the JavaScript blocks call each other by
			// name.
			bldJavaScript.Append("<SCRIPT LANGUAGE=\"VBSCRIPT\">");
			//---------------检查页码是否为空
			bldJavaScript.Append("function check_page()\n");
			// The page checks read document.myDataGrid.curpage, so the grid's form must be named
			// myDataGrid with a curpage box; the search checks read document.form_search, the form
			// name page_search_advanced emits.
			bldJavaScript.Append("	if document.myDataGrid.curpage.value<>\"\" then\n");
			//根据选页检查函数返回值返回check_page值
			bldJavaScript.Append("		if checkpage=true then \n"); 
			bldJavaScript.Append("			check_page=true\n");
			bldJavaScript.Append("		else\n");
			bldJavaScript.Append("			check_page=false\n");
			bldJavaScript.Append("		end if\n");
			bldJavaScript.Append("	else\n");
			bldJavaScript.Append("		check_page=false\n");
			bldJavaScript.Append("	end if\n");
			bldJavaScript.Append("end function\n");
			// formatdate gives yyyy-mm-dd, padding month and day with Right("0" & n, 2), so month
			// 3 becomes "03" and 11 stays "11"; checkSubmit in the JavaScript block calls it.
			bldJavaScript.Append("function formatdate(obj)\n");
			bldJavaScript.Append("	formatdate = Year(obj) & \"-\" & Right(\"0\" & Month(obj), 2) & \"-\" & Right(\"0\" & Day(obj), 2) \n");
			bldJavaScript.Append("end function\n");
			
			// check_search returns false for a blank keyword without a message (the box is emptied
			// of its spaces), otherwise whatever checksearch returns.
			bldJavaScript.Append("function check_search()\n");
			bldJavaScript.Append("	if trim(document.form_search.s_condition.value)<>\"\" then \n");
			//根据关键字检查函数返回值赋给check_search
			bldJavaScript.Append("		if checksearch=true then \n");
			bldJavaScript.Append("			check_search=true\n");
			bldJavaScript.Append("		else\n");
			bldJavaScript.Append("			check_search=false\n");
			bldJavaScript.Append("		end if\n");
			bldJavaScript.Append("	else\n");
			bldJavaScript.Append("		document.form_search.s_condition.value=\"\"\n");
			bldJavaScript.Append("	'	document.form_search.s_condition.focus()\n");
			bldJavaScript.Append("	'	msgbox \"请输入关键字\"\n");
			bldJavaScript.Append("		check_search=false\n");
			bldJavaScript.Append("	end if\n");
			bldJavaScript.Append("end function\n");
			
			bldJavaScript.Append("'----判断页码输入是否有效\n");
			bldJavaScript.Append("function checkpage()\n");
			bldJavaScript.Append("	pagenum=document.myDataGrid.curpage.value\n");
			bldJavaScript.Append("	if pagenum<>\"\"   then\n");
			//页码是否为数字
			bldJavaScript.Append("		if ((asc(left(pagenum,1))-asc(\"0\")<0 or asc(left(pagenum,1))-asc(\"0\")>9) or (asc(mid(pagenum&\"1\",2,1))-asc(\"0\")<0 or asc(mid(pagenum&\"1\",2,1))-asc(\"0\")>9) or (asc(right(pagenum,1))-asc(\"0\")<0 or asc(right(pagenum,1))-asc(\"0\")>9)) then\n");
			bldJavaScript.Append("			msgbox \"请输入数字！\" \n");
			bldJavaScript.Append("			document.myDataGrid.curpage.focus()\n");
			bldJavaScript.Append("			checkpage=false\n");
			bldJavaScript.Append("			exit function\n");
			bldJavaScript.Append("		end if \n");
			
			// With _TotalPage written as 5, an entry of "6" or "0" shows the invalid-page message,
			// refocuses the box and returns false.
			bldJavaScript.Append("		IF pagenum>0 and pagenum<="+_TotalPage.ToString()+" THEN              \n") ;
			bldJavaScript.Append("			checkpage=true\n");
			bldJavaScript.Append("		ELSE   \n");
			bldJavaScript.Append("			msgbox \"请输入有效的页号！\" \n");
			bldJavaScript.Append("			document.myDataGrid.curpage.focus()\n");
			bldJavaScript.Append("			checkpage=false\n");
			bldJavaScript.Append("			exit function\n");
			bldJavaScript.Append("		END IF\t            \n");
			bldJavaScript.Append("	ELSE\n");
			bldJavaScript.Append("		msgbox \"请输入页号！\"\n");
			bldJavaScript.Append("		document.myDataGrid.curpage.focus()\n");
			bldJavaScript.Append("		checkpage=false\n");
			bldJavaScript.Append("		exit function\n");
			bldJavaScript.Append("	END IF\t\n");
			bldJavaScript.Append("end function\n");

			bldJavaScript.Append("'----根据用户选择及输入的条件组成查询条件\n");
			// Runs search_chk first, then, when a field is chosen, builds " where <field> like
			// '%<keyword>%'" from s_field and s_condition and copies it into search_con of both
			// form_search and myDataGrid; a blank keyword gives an empty condition.
			bldJavaScript.Append("function checksearch()\n");
			bldJavaScript.Append("	if search_chk()=true and document.form_search.s_field.options.value<>\"\" then\n");
			bldJavaScript.Append("		search_con1=\" where \"\n");
			bldJavaScript.Append("		if document.form_search.flag_date.value=\"date\" then\n");
			// For date fields the column is wrapped in convert(varchar(10), field, 120); style 120
			// gives yyyy-mm-dd hh:mi:ss and the length 10 keeps only yyyy-mm-dd, so a typed
			// yyyy-mm-dd text can match with like.
			bldJavaScript.Append("			search_con1=search_con1 & \" convert(varchar(10), \" & document.form_search.s_field.options.value & \" ,120) \"\n");
			bldJavaScript.Append("		else\n");
			bldJavaScript.Append("			search_con1=search_con1 &document.form_search.s_field.options.value&\" \"\n");
			bldJavaScript.Append("		end if\n");
			bldJavaScript.Append("		if trim(document.form_search.s_condition.value)=\"\" then\n");
			bldJavaScript.Append("			search_con1=\"\"\n");
			bldJavaScript.Append("		else\n");
			bldJavaScript.Append("			search_con1=search_con1 &\" like '\"&\"%\"& trim(document.form_search.s_condition.value) &\"%\"&\"'\"\n");
			bldJavaScript.Append("		end if\n");
			bldJavaScript.Append("		document.form_search.search_con.value=search_con1\t\t\n");
			bldJavaScript.Append("		document.myDataGrid.search_con.value=search_con1\t\t\n");
			bldJavaScript.Append("		checksearch=true\n");	
			bldJavaScript.Append("	else\t\t\n");
			bldJavaScript.Append("		checksearch=false\n");
			bldJavaScript.Append("	end if\n");
			bldJavaScript.Append("	\n");
			bldJavaScript.Append("end function\n");
			bldJavaScript.Append("function search_chk()\n");
			bldJavaScript.Append("	'if document.form_search.s_field.value=\"\" then\n");
			bldJavaScript.Append("	'	msgbox \"请选择查询字段！\"\n");
			bldJavaScript.Append("	'	search_chk=false\n");
			bldJavaScript.Append("	'	document.form_search.s_field.focus()\n");
			bldJavaScript.Append("	'	exit function\n");
			bldJavaScript.Append("	'end if\n");
			// Rejects a keyword holding #, &, a double quote (chr(34)) or a single quote
			// (chr(39)), showing a message and returning focus to the box.
			bldJavaScript.Append("	if (instr(document.form_search.s_condition.value,\"#\")>0 or instr(document.form_search.s_condition.value,\"&\")>0 \tor instr(document.form_search.s_condition.value,chr(34))>0 or instr(document.form_search.s_condition.value,chr(39)) >0) then\n");
			bldJavaScript.Append("		msgbox \"输入中含有特殊字符\"+chr(35)+\",\"+chr(38)+\"或引号！\"+\"请重新输入正确字符！\"\n");
			bldJavaScript.Append("		document.form_search.s_condition.focus()\n");
			bldJavaScript.Append("		search_chk=false\n");
			bldJavaScript.Append("	else\n");
			bldJavaScript.Append("		search_chk=true\n");
			bldJavaScript.Append("	end if\n");
			bldJavaScript.Append("end function\n");
			// s_date is a comma-separated list of date column names; a comma is put in front and
			// ","+field+"," is searched, so every name, the last included, must be followed by a
			// comma. With "adddate,enddate," and field "enddate" the box gets the "yyyy-mm-dd"
			// hint and flag_date becomes "date"; for other fields the hint is removed and
			// flag_date cleared.
			bldJavaScript.Append("function ons(s_date)\n");
			bldJavaScript.Append("	s_date=\",\"&s_date\n");
			bldJavaScript.Append("	if instr(s_date,\",\"&document.form_search.s_field.value&\",\")>0  then \n");
			bldJavaScript.Append("		dayt1=\"yyyy-mm-dd\"\n");
			bldJavaScript.Append("		document.form_search.s_condition.value=dayt1\n");
			bldJavaScript.Append("		document.form_search.flag_date.value=\"date\"\n");
			bldJavaScript.Append("		'img_calendar(1)\n");
			bldJavaScript.Append("	else \n");
			bldJavaScript.Append("		if trim(document.form_search.s_condition.value)=\"yyyy-mm-dd\" then\n");
			bldJavaScript.Append("			document.form_search.s_condition.value=\"\"\n");
			bldJavaScript.Append("		end if\n");
			bldJavaScript.Append("		document.form_search.flag_date.value=\"\"\n");
			bldJavaScript.Append("		'img_calendar(0)\n");
			bldJavaScript.Append("	end if\n");
			bldJavaScript.Append("	document.form_search.s_condition.focus()\n");
			bldJavaScript.Append("end function\n");
			
			bldJavaScript.Append("function f_goback()\n");
			// f_goback here and f_back below both leave the page by loading _webPath as written
			// into the script.
			bldJavaScript.Append("	document.location.href=\""+_webPath.ToString()+"\"\n");
			bldJavaScript.Append("	'document.location.history.go(-1)\n");
			bldJavaScript.Append("	'document.form_search.but_back.style.display=\"none\"\n");
			bldJavaScript.Append("end function\n");
			bldJavaScript.Append("</script>\n");
			bldJavaScript.Append("<script language=\"Javascript\">\n");
			// Strips leading and trailing space characters only, not tabs; an empty or all-space
			// string gives "", and "  ab " gives "ab".
			bldJavaScript.Append("function trim(strSource){\n");
			bldJavaScript.Append("	var i;\n");
			bldJavaScript.Append("	var sTemp;\n");
			bldJavaScript.Append("	var iIndex;\n");
			bldJavaScript.Append("	i=strSource.length;\n");
			bldJavaScript.Append("	if (i==0) return \"\";\n");
			bldJavaScript.Append("	sTemp=strSource;\n");
			bldJavaScript.Append("	for (iIndex=0;iIndex<i;iIndex++){\n");
			bldJavaScript.Append("		if (strSource.substring(iIndex,iIndex+1)==\" \"){\n");
			bldJavaScript.Append("		}else{\n");
			bldJavaScript.Append("			sTemp=strSource.substring(iIndex,i);\n");
			bldJavaScript.Append("			break;\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("	}\n");
			bldJavaScript.Append("	if(iIndex==i) return \"\";\n");
			bldJavaScript.Append("	for (iIndex=sTemp.length;iIndex>0;iIndex--){\n");
			bldJavaScript.Append("		if (sTemp.substring(iIndex-1,iIndex)==\" \"){\n");
			bldJavaScript.Append("		}else{\n");
			bldJavaScript.Append("			sTemp=sTemp.substring(0,iIndex);\n");
			bldJavaScript.Append("		break;\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("	}\n");
			bldJavaScript.Append("	return sTemp;\n");
			bldJavaScript.Append("}\n");
	
			// Runs on submit of form_search and turns each non-empty input and select into a term
			// ending in " and ", using the element's name as the column name; this is why
			// page_search_advanced names each box after its physical field. The result goes into
			// s_field and issubmit is set to "submit".
			bldJavaScript.Append("function checkSubmit()\n");
			bldJavaScript.Append("{\n");
			bldJavaScript.Append("	var i = 0;\n");
			bldJavaScript.Append("	var tmpSQL = \"\";\n");
			//下述用于处理时间条件关系
			bldJavaScript.Append("	var vdate=\"\";\n");
			bldJavaScript.Append("	var j=0;\n");
			// search_con is emptied so the condition from the previous request is not posted again
			// alongside the new one.
			bldJavaScript.Append("document.form_search.search_con.value=\"\";");
			bldJavaScript.Append("	for (i = 0; i < document.form_search.tags(\"input\").length; i ++)\n");
			bldJavaScript.Append("	{\n");
			bldJavaScript.Append("		if (document.form_search.tags(\"input\")[i].value != \"\" )\n");
			bldJavaScript.Append("		{\n");
			// Inputs with the custom attribute myType="datetime" form ranges. With values d1 and
			// d2 in two such inputs named a and b, the first gives "a >= 'd1' and "; since vdate
			// then holds "a", the second gives "a <= 'd2' and ". If only the second is filled, the
			// empty input at i-1 supplies the name for the <= term.
			bldJavaScript.Append("			if(document.form_search.tags(\"input\")[i].myType==\"datetime\")\n");
			bldJavaScript.Append("			{\n");
			bldJavaScript.Append("				if (vdate!=\"\")\n");
			bldJavaScript.Append("\t\t\t\t{\t\t\t      \n");
			bldJavaScript.Append("					tmpSQL =tmpSQL + vdate + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			bldJavaScript.Append("				}\n");
			bldJavaScript.Append("				else\n");
			bldJavaScript.Append("				{\n");
			bldJavaScript.Append("					if(document.form_search.tags(\"input\")[i-1].myType==\"datetime\")\n");
			bldJavaScript.Append("					{\n");
			bldJavaScript.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i-1].name + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			bldJavaScript.Append("					}\n");
			bldJavaScript.Append("					else\n");
			bldJavaScript.Append("					{\n");
			bldJavaScript.Append("						tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" >= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			bldJavaScript.Append("					}\n");
			bldJavaScript.Append("				}\n");
			// vdate keeps the name of the last filled datetime input, which later datetime inputs
			// use as their column.
			bldJavaScript.Append("				vdate=document.form_search.tags(\"input\")[i].name\n");
			bldJavaScript.Append("			}\n");
			bldJavaScript.Append("			else\n");
			bldJavaScript.Append("			{\n");
			// The hidden orders and issubmit inputs are skipped; any other non-empty text input
			// becomes "name like '%value%' and " with the value trimmed.
			bldJavaScript.Append("				if(document.form_search.tags(\"input\")[i].name!=\"orders\" && document.form_search.tags(\"input\")[i].name!=\"issubmit\" ){\n");
			bldJavaScript.Append("				tmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" like '%\"+trim(document.form_search.tags(\"input\")[i].value)+\"%' and \";\n");
			bldJavaScript.Append("				}\n");
			bldJavaScript.Append("			}\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("	}\n");
						//上述对date字段进行了区别
			//--------------for select
			bldJavaScript.Append("	for (i = 0; i < document.form_search.tags(\"select\").length; i ++)\n");
			bldJavaScript.Append("	{\n");
			bldJavaScript.Append("		if (document.form_search.tags(\"select\")[i].value != \"\" )\n");
			bldJavaScript.Append("		{\n");
			// Selects compare exactly and untrimmed: "name = 'value' and ".
			bldJavaScript.Append("			tmpSQL =tmpSQL + document.form_search.tags(\"select\")[i].name + \" = '\"+document.form_search.tags(\"select\")[i].value+\"' and \";\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("	}\n");
			// A box "name" holding "ab" and a select "kind" set to "x" give "name like '%ab%' and
			// kind = 'x' and "; page_search_advanced later cuts the last four characters of this
			// text.
			bldJavaScript.Append(" 	document.form_search.s_field.value = tmpSQL;\n");
			bldJavaScript.Append(" 	document.form_search.issubmit.value = \"submit\";\n");
			bldJavaScript.Append("     return true;\t\n");
			bldJavaScript.Append("}\n");
			//-------------------其他Javascript函数
			bldJavaScript.Append("function showCalendar(obj)\n");
			bldJavaScript.Append("{\n");
			bldJavaScript.Append("if(obj!=null)\n");
			bldJavaScript.Append("{\n");
			bldJavaScript.Append("var cursorX = event.x;\n");
			bldJavaScript.Append("	var cursorY = event.y;\n");
			bldJavaScript.Append("		var sResult = window.showModalDialog('js/Calendar.htm',obj.value,'dialogWidth:220px;dialogHeight:250px;dialogLeft:' + (cursorX + 20) + 'px; dialogTop:' + (cursorY + 20) + 'px;status:no;help:no')\n");
			bldJavaScript.Append("		if(sResult!=null && sResult!='') obj.value = sResult;\n");
			bldJavaScript.Append("	}\n");
			bldJavaScript.Append("}\n");


			bldJavaScript.Append("function showCustomer(actorName)\n");
			bldJavaScript.Append("{\n");
			bldJavaScript.Append("	var sOpener \t\t= new Object();\n");
			// Each picker adds s=Math.random() to the URL, so every dialog URL differs.
			// showCustomer splits the returned value on ";" and writes its second item into the
			// target box.
			bldJavaScript.Append("	var Result = window.showModalDialog('select_customer_tmp.aspx?s='+Math.random() ,sOpener,'dialogWidth:890px;dialogHeight:500px;status:no');\n");
			bldJavaScript.Append("	if (Result + \"\" != \"undefined\") {\n");
			bldJavaScript.Append("		if (Result.length>0)\n");
			bldJavaScript.Append("		{\n");
			bldJavaScript.Append("			var v\t= Result.split(\";\");\n");
			bldJavaScript.Append("			actorName.value=v[1];\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("	}\n");
			bldJavaScript.Append("}\n");
			
			// The remaining pickers follow one pattern: the dialog receives sOpener, and once it
			// returns something other than undefined, the Text of each entry in sOpener.Result is
			// joined with ";" into the target box.
			bldJavaScript.Append("function showCustomerarea(actorName)\n");
			bldJavaScript.Append("{\n");
			// Gives the target a StringValue of "" when it has none.
			bldJavaScript.Append("	if(!actorName.StringValue)\n");
			bldJavaScript.Append("	{\n");
			bldJavaScript.Append("		actorName.StringValue\t= \"\";\n");
			bldJavaScript.Append("	}\n");
			bldJavaScript.Append("	var sOpener \t\t= new Object();\n");
			bldJavaScript.Append("	\n");
			bldJavaScript.Append("	var Result = window.showModalDialog('Tree/SelectOneArea.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			bldJavaScript.Append("	if (Result + \"\" != \"undefined\") {\n");
			bldJavaScript.Append("		var strText=new Array();\n");
			bldJavaScript.Append("		\n");
			bldJavaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			bldJavaScript.Append("		{  \n");
			bldJavaScript.Append("			var v\t= sOpener.Result[i].Value.split(\"|\");\n");
			bldJavaScript.Append("			strText.push(sOpener.Result[i].Text);\t\t\n");
			bldJavaScript.Append("\t\t\t\t\t\t\t\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("		actorName.value\t\t\t= strText.join(\";\");\t\t\n");
			bldJavaScript.Append("	}\t\n");
			bldJavaScript.Append("}\n");
			
			bldJavaScript.Append("function showPerson(actorName)\n");
			bldJavaScript.Append("{\n");
			bldJavaScript.Append("	var sOpener \t\t= new Object();\n");
			bldJavaScript.Append("	var Result = window.showModalDialog('Tree/SelectPerson.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			bldJavaScript.Append("	if (Result + \"\" != \"undefined\") {\n");
			bldJavaScript.Append("		var strText=new Array();\n");
			bldJavaScript.Append("		\n");
			bldJavaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			bldJavaScript.Append("		{  \n");
			bldJavaScript.Append("			var v\t= sOpener.Result[i].Value.split(\"|\");\n");
			bldJavaScript.Append("			strText.push(sOpener.Result[i].Text);\t\n");
			bldJavaScript.Append("\t\t\t\t\t\t\t\t\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("		actorName.value\t= strText.join(\";\");\n");
			bldJavaScript.Append("	}\n");
			bldJavaScript.Append("}\n");
			
			bldJavaScript.Append("function showDepartment(actorName)\n");
			bldJavaScript.Append("{\n");
			bldJavaScript.Append("	var sOpener \t\t= new Object();\n");
			bldJavaScript.Append("	var Result = window.showModalDialog('Tree/SelectDepartment.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			bldJavaScript.Append("	if (Result + \"\" != \"undefined\") \n");
			bldJavaScript.Append("	{\n");
			bldJavaScript.Append("		var strText=new Array();\t\t\n");
			bldJavaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			bldJavaScript.Append("		{  \n");
			bldJavaScript.Append("			var v\t= sOpener.Result[i].Value.split(\"|\");\n");
			bldJavaScript.Append("			strText.push(sOpener.Result[i].Text);\t\t\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("		actorName.value\t\t\t= strText.join(\";\");\t\n");
			bldJavaScript.Append("	}\n");
			bldJavaScript.Append("}\n");
			
			bldJavaScript.Append("function showProductType(actorName)\n");
			bldJavaScript.Append("{\n");
			bldJavaScript.Append("	var sOpener \t\t= new Object();\n");
			bldJavaScript.Append("	var Result = window.showModalDialog('Tree/SelectProductType.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			bldJavaScript.Append("	if (Result + \"\" != \"undefined\") {\n");
			bldJavaScript.Append("		var strText=new Array();\n");
			bldJavaScript.Append("		\n");
			bldJavaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			bldJavaScript.Append("		{  \n");
			bldJavaScript.Append("			var v\t= sOpener.Result[i].Value.split(\"|\");\n");
			bldJavaScript.Append("			strText.push(sOpener.Result[i].Text);\t\t\n");
			bldJavaScript.Append("\t\t\t\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("		actorName.value\t= strText.join(\";\");\n");
			bldJavaScript.Append("	}\n");
			bldJavaScript.Append("}\n");
			
			bldJavaScript.Append("function showProduct(actorName)\n");
			bldJavaScript.Append("{\n");
			bldJavaScript.Append("	var sOpener \t\t= new Object();\n");
			bldJavaScript.Append("	var Result = window.showModalDialog('Tree/SelectOneProduct.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			bldJavaScript.Append("	\n");
			bldJavaScript.Append("	if (Result + \"\" != \"undefined\") \n");
			bldJavaScript.Append("	{\n");
			bldJavaScript.Append("		var strText=new Array();\n");
			bldJavaScript.Append("\n");
			bldJavaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			bldJavaScript.Append("		{  \n");
			bldJavaScript.Append("			var v\t= sOpener.Result[i].Value.split(\"|\");\n");
			bldJavaScript.Append("			strText.push(sOpener.Result[i].Text);\t\t\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("		actorName.value\t\t\t= strText.join(\";\");\t\t\t\n");
			bldJavaScript.Append("	}\n");
			bldJavaScript.Append("}\n");
			
			bldJavaScript.Append("function showFeename(actorName)\n");
			bldJavaScript.Append("{\n");
			bldJavaScript.Append("	var sOpener \t\t= new Object();\t\n");
			bldJavaScript.Append("	var Result = window.showModalDialog('Tree/SelectFeeTypeOne.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			bldJavaScript.Append("	\n");
			bldJavaScript.Append("	if (Result + \"\" != \"undefined\") \n");
			bldJavaScript.Append("	{\n");
			bldJavaScript.Append("		var strText=new Array();\n");
			bldJavaScript.Append("		for(var i=0; i<sOpener.Result.length; i++)\n");
			bldJavaScript.Append("		{  \n");
			bldJavaScript.Append("			var v\t= sOpener.Result[i].Value.split(\"|\");\n");
			bldJavaScript.Append("			strText.push(sOpener.Result[i].Text);\t\n");
			bldJavaScript.Append("		}\n");
			bldJavaScript.Append("		actorName.value\t\t\t= strText.join(\";\");\n");
			bldJavaScript.Append("	}\t\n");
			bldJavaScript.Append("}\n");
			
			// Shows or hides the element calendar0: 0 hides it, any other value shows it.
			bldJavaScript.Append("function img_calendar(flag)\n");
			bldJavaScript.Append("{\n");
			bldJavaScript.Append("	if (flag==0)\n");
			bldJavaScript.Append("		document.all(\"calendar0\").style.display=\"none\";\n");
			bldJavaScript.Append("	else	\n");
			bldJavaScript.Append("		document.all(\"calendar0\").style.display=\"\";\n");
			bldJavaScript.Append("}\n");
			bldJavaScript.Append("</script>\n");
			bldJavaScript.Append("<script>");
			bldJavaScript.Append("function f_back()\n");
			bldJavaScript.Append("{	document.location.href=\""+_webPath.ToString()+"\";\n");
			bldJavaScript.Append("	//document.form_search.but_back.style.display=\"none\";\n");
			bldJavaScript.Append("	//document.location.history.go(-1);\n");
			bldJavaScript.Append("}\n");
			bldJavaScript.Append("</script>\n");
			return bldJavaScript.ToString();

		}
		#endregion

		#region 显示Server.Control.DataGrid的搜索页面
		/// <summary>
		/// 	显示Server.Control.DataGrid的搜索页面
		/// </summary>
		/// <param name="_webPath">浏览页的相对路径</param>
		/// <param name="_htItems">数据网格所需显示的搜索字段的集合。ArrayList的每一个元素都是一个Hashtable。索引0所对应的元素为Key=showFieldName value='搜索字段的别名';Key=showFieldValue value='搜索字段的物理名'。索引1所对应的元素为Key=DateTime value='物理名字段'。使用示例：ArrayList ht=new ArrayList();Hashtable ht1=new Hashtable();ht1.Add('showFieldName','')</param>
		/// <param name="_htRequestItems">Request对象的集合，在DataGrid的属性加载后可以使用_dg.htRequestItems取得。因为DataGrid是从User控件继承，所以_htRequestItems未能被访问。</param>
		/// <param name="_tableWidth">搜索表的长度</param>
		/// <returns>搜索页面</returns>
		public string page_search_advanced(string _webPath,ArrayList _htItems,Hashtable _htRequestItems,string _tableWidth){
			// The form posts back to _webPath and runs checkSubmit on submit, so the server
			// receives the built condition in s_field.
			StringBuilder bldPage=new StringBuilder();
			bldPage.Append("<form action=\""+_webPath.ToString()+"\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
			bldPage.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
			// Parallel arrays indexed like _htItems: label (showFieldName), column name
			// (showFieldValue) and DateTime value for each item.
			string[] strShowField=new string[_htItems.Count];
			string[] strShowValue=new string[_htItems.Count];
			string[] strDateTime=new string[_htItems.Count];
			string strSearchSQL="";
			string strSearch="";
			string strSelectValue="";
			string strOrder="";
			string strOrderValue="";
			string strSubmit="";
			
			// Takes the request values this form uses: search_con for the current condition,
			// s_field for the text checkSubmit built, and orders to carry in a hidden field.
			foreach(DictionaryEntry obj in _htRequestItems){
				string strKey=obj.Key.ToString();
				switch (strKey)
				{
					case "search_con":
						strSearchSQL=obj.Value.ToString();
						break;
					case "s_field":
						// Cuts the last four characters, the "and " of the trailing " and " that
						// checkSubmit appends, leaving a trailing space; a value shorter than four
						// characters leaves strOrderValue empty.
						if(obj.Value.ToString().Length>=4)
						{
							strOrderValue=obj.Value.ToString().Substring(0,obj.Value.ToString().Length-4);
						}
						break;
					case "s_condition":
						strSelectValue=obj.Value.ToString();
						break;
					case "search":
						strSearch=obj.Value.ToString();
						break;
					case "curpage":
						strSubmit=obj.Value.ToString();
						break;			
					case "orders":
						strOrder=obj.Value.ToString();
						break;
					default:
						break;
				}
			}


			// i is the item being drawn and j counts steps. Step 0 opens the first row, and step 4
			// draws no field but adds the button cell and closes the row. From step 5 on, i trails
			// j by one, so with more than four items the last item is still undrawn when the loop
			// ends.
			int i=0;
			for(int j=0; j<_htItems.Count; j++){
				Hashtable htItem1=_htItems[i] as Hashtable;
				foreach(DictionaryEntry oKeyValue in htItem1){
					string strKey=oKeyValue.Key.ToString();
					switch(strKey){
						case "DateTime":
							strDateTime[i]=oKeyValue.Value.ToString();
							break;
						case "showFieldName":
							strShowField[i]=oKeyValue.Value.ToString();
							break;
						case "showFieldValue":
							strShowValue[i]=oKeyValue.Value.ToString();
							break;
						default:
							break;
					}
				}
				if(j==0){
					bldPage.Append("<tr>");
					bldPage.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+strShowField[i].ToString()+"：</div></td>");
					bldPage.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+strShowValue[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+strShowValue[i].ToString()+"\" size=\"14\"></td>");

					i=i+1;
				}else if (j==4){
					// The button cell spans one row per started group of four: 6 items give 6/4+1
					// = 2 rows, 8 items give 8/4 = 2.
					int intTr=0;
					if(_htItems.Count%4==0){
						intTr=_htItems.Count/4;
					}else{
						intTr=_htItems.Count/4+1;
					}
					bldPage.Append("<td rowspan=\""+intTr.ToString()+"\"  valign=\"center\"><div align=\"center\">");
					bldPage.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
					string strDisplay="";
					// The back button shows only when the request carried a built condition in
					// s_field or a search_con value; otherwise it gets display:none.
					if(strOrderValue.ToString()!="" || strSearchSQL.ToString()!=""){
						strDisplay="";
					}else{
						strDisplay="none";
					}
					bldPage.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+strDisplay+"\" onclick=\"f_goback()\">");
					bldPage.Append("</div></td></tr>");
				}else{
					// At steps 8, 12 and so on, the field pair is followed by a closing </tr>.
					if(j%4==0){
						bldPage.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+strShowField[i].ToString()+"：</div></td>");
						bldPage.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+strShowValue[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+strShowValue[i].ToString()+"\" size=\"14\" ></td>");
						bldPage.Append("</tr>");
					}else{
						bldPage.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+strShowField[i].ToString()+"：</div></td>");
						bldPage.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+strShowValue[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+strShowValue[i].ToString()+"\" size=\"14\"></td>");
					}
					i=i+1;
				}
			}
			// With more than four items i ends at Count-1, so this draws the last item with a 13%
			// label cell. With Count 5, steps 0-3 draw items 0-3, step 4 adds the buttons, the
			// loop stops with i=4, and item 4 is drawn here; with four or fewer, i equals Count
			// and this is skipped.
			if(_htItems.Count>i){
				Hashtable htItem1=_htItems[i] as Hashtable;
				foreach(DictionaryEntry oKeyValue in htItem1){
					string strKey=oKeyValue.Key.ToString();
					switch(strKey){
						case "DateTime":
							strDateTime[i]=oKeyValue.Value.ToString();
							break;
						case "showFieldName":
							strShowField[i]=oKeyValue.Value.ToString();
							break;
						case "showFieldValue":
							strShowValue[i]=oKeyValue.Value.ToString();
							break;
						default:
							break;
					}
				}
				
				bldPage.Append("<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+strShowField[i].ToString()+"：</div></td>");
				bldPage.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+strShowValue[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+strShowValue[i].ToString()+"\" size=\"14\"></td>");
			}
			// True only for 1 to 4 items, when no step 4 occurred; the buttons then go at the end
			// of the single row, which is closed here. With zero items no row and no buttons are
			// written.
			if((_htItems.Count%4)!=0 || _htItems.Count==4){
				if(_htItems.Count<=4){
					bldPage.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
					bldPage.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
					string strDisplay="";
					if(strOrderValue.ToString()!="" || strSearchSQL.ToString()!=""){
						strDisplay="";
					}else{
						strDisplay="none";
					}
					bldPage.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+strDisplay+"\" onclick=\"f_goback()\">");
					bldPage.Append("</div></td></tr>");
				}
			}
			//****搜索相关的表单  
			bldPage.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
			bldPage.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
			// The condition and order texts are attribute-encoded so quotes inside them stay
			// within the value attribute when echoed into the page.
			bldPage.Append("<input type=\"hidden\" name=\"search_con\" value=\""+HttpUtility.HtmlAttributeEncode(strSearchSQL.ToString())+"\">");
			bldPage.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
			bldPage.Append("<input type=\"hidden\" name=\"orders\" value=\""+HttpUtility.HtmlAttributeEncode(strOrder.ToString())+"\">");
			bldPage.Append("</table></form> ");
			// Builds searchText from the cut checkSubmit text, pairing each configured column name
			// with its label.
			if(strOrderValue!=""){
				for(int j=0;j<_htItems.Count;j++)
				{
					System.Text.RegularExpressions.Regex r=new System.Text.RegularExpressions.Regex("( and )");
					// Because the pattern has a capture group, Regex.Split also returns each " and
					// " separator as an element, and these are scanned with the terms.
					string[] sl=r.Split(" "+strOrderValue.ToString());
					string strLitem=strShowValue[j].ToString();
					for(int k=0;k<=sl.Length-1;k++)
					{
						// The term gets another leading space, so a column name at its very start
						// is found at index 1 or later; m>0 thus means the name occurs somewhere
						// in the term.
						int m=(" "+sl[k]).IndexOf(strLitem);
						if(m>0)
						{
							string s=sl[k];
							// Text-box terms contain " '%". For "name like '%abc%'" (length 17), n
							// is 9, the value starts at 12 and its length is 17-9-5 = 3, giving
							// "abc" without the closing %'.
							int n=s.IndexOf(" '%");
							if(n>0)
							{
								searchText+="&nbsp&nbsp"+strShowField[j]+"="+HttpUtility.HtmlEncode(s.Substring(n+3,s.Length-n-5));
							}
							else
							{
								// Other terms come from selects. For the final term "kind = 'x' ",
								// IndexOf(" '") is 6, the value starts at 8, and its length is
								// 11-6-4 = 1, giving "x".
								searchText+="&nbsp&nbsp"+strShowField[j]+"="+HttpUtility.HtmlEncode(s.Substring(s.IndexOf(" '")+2,s.Length-s.IndexOf(" '")-4));							
							}
						}
					}
				}
			}
			
			return bldPage.ToString();	
		}
		#endregion
	}
	#endregion
}
