/*
 * Builds the HTML and browser script for a search panel placed above a paged grid.
 * page_search_advanced reads the posted values from a Hashtable and lays out labelled text boxes
 * four to a row, with search and return buttons. It adds hidden fields that carry the condition
 * string from one post to the next, and appends a readable summary of the active conditions to the
 * searchText field. The private JavaScript method emits the scripts that the panel's markup calls.
 * These include checkSubmit, which runs on submit, and f_goback, which the return button calls.
 * The condition text that checkSubmit writes into the hidden s_field comes back on the next post
 * and decides whether the return button shows and what the summary says.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text.RegularExpressions;
using System.Text;


namespace priroren
{
	/// <summary>
	/// DataGridPager 的摘要说明。
	/// </summary>
	public class DataGridPagerCopy 
	{

		#region 搜索条件值
		
		/// <summary>
		/// Collects "&amp;nbsp&amp;nbsp" + label + "=" + value pieces for the active conditions.
		/// The shown code only appends to it and never clears it, so repeated calls on one instance
		/// keep adding to the same text.
		/// </summary>
		private string searchText="";


		#endregion
		#region 构造方法
		/// <summary>
		/// 构造方法
		/// </summary>
		public DataGridPagerCopy()
		{

		}
		private void showAttFile( string _strSQL)
		{
			
		


		}



		#endregion
  

		#region 客户端检验函数 ASP脚本
		/// <summary>
		/// 客户端检验函数
		/// </summary>
		/// <returns>ASP脚本</returns>
		private string JavaScript(string _TotalPage,string _webPath)
		{
			// Returns one string holding three script blocks: VBScript helpers, JavaScript
			// helpers, and a short script with f_back. _TotalPage is written in as the highest
			// page number that checkpage accepts. _webPath is written in as the target of both
			// f_goback and f_back.
			StringBuilder sb = new StringBuilder();	
			//运行条件
			sb.Append("<SCRIPT LANGUAGE=\"VBSCRIPT\">");
			//条件执行函数
			sb.Append("function check_page()");        	
			// check_page returns true only when the myDataGrid form's curpage box is not empty and
			// checkpage accepts it. Any message box comes from checkpage itself.
			sb.Append("\n\tif document.myDataGrid.curpage.value<>\"\" then\n");
			sb.Append("\t\tif checkpage=true then \n");
			sb.Append("\t\t\tcheck_page=true\n");
			sb.Append("\t\telse\n");
			sb.Append("\t\t\tcheck_page=false\n");
			sb.Append("\t\tend if\n");
			sb.Append("\telse\n");
			sb.Append("\t\tcheck_page=false\n");
			sb.Append("\tend if\n");
			sb.Append("end function\n");

			sb.Append("function formatdate(obj)\n");
			// Pads the month and day to two digits by prefixing "0" and keeping the right two
			// characters, so month 3 gives "03" and month 11 stays "11". The result reads
			// year-month-day with dashes.
			sb.Append("\tformatdate = Year(obj) & \"-\" & Right(\"0\" & Month(obj), 2) & \"-\" & Right(\"0\" & Day(obj), 2) \n");
			sb.Append("end function\n");


			//check Key Word
			sb.Append("function check_search()\n");
			// When the trimmed keyword is not empty, check_search returns whatever checksearch
			// decides. Otherwise it blanks the box and returns false, so an empty search is never
			// submitted.
			sb.Append("\tif trim(document.form_search.s_condition.value)<>\"\" then \n");
			sb.Append("\t\tif checksearch=true then \n");
			sb.Append("\t\t\tcheck_search=true\n");
			sb.Append("\t\telse\n");
			sb.Append("\t\t\tcheck_search=false\n");
			sb.Append("\t\tend if\n");
			sb.Append("\telse\n");

			sb.Append("\t\tdocument.form_search.s_condition.value=\"\"\n");
			sb.Append("\t'\tdocument.form_search.s_condition.focus()\n");
			sb.Append("\t'\tmsgbox \"请输入关键字\"\n");
			sb.Append("\t\tcheck_search=false\n");
			sb.Append("\tend if\n");
			sb.Append("end function\n");


			//页码判断及跳转
			sb.Append("'----判断页码输入是否有效\n");
			// checkpage reads the page box, shows a message box and moves focus back to the box on
			// every failure path. It returns true only when both the digit test and the range test
			// pass.
			sb.Append("function checkpage()\n");
			sb.Append("\tpagenum=document.myDataGrid.curpage.value\n");
			sb.Append("\tif pagenum<>\"\"   then\n");

			// Tests only the first character, the second character and the last character for
			// being digits. Appending "1" gives one-character input a second character to test:
			// "5" becomes "51", so mid returns "1". For "12", the characters tested are "1", "2"
			// and "2".
			sb.Append("\t\tif ((asc(left(pagenum,1))-asc(\"0\")<0 or asc(left(pagenum,1))-asc(\"0\")>9) or (asc(mid(pagenum&\"1\",2,1))-asc(\"0\")<0 or asc(mid(pagenum&\"1\",2,1))-asc(\"0\")>9) or (asc(right(pagenum,1))-asc(\"0\")<0 or asc(right(pagenum,1))-asc(\"0\")>9)) then\n");
			sb.Append("\t\t\tmsgbox \"请输入数字！\" \n");
			sb.Append("\t\t\tdocument.myDataGrid.curpage.focus()\n");
			sb.Append("\t\t\tcheckpage=false\n");
			sb.Append("\t\t\texit function\n");
			sb.Append("\t\tend if \n");


			// The accepted range is 1 through the total page count that was baked in when the
			// script was generated.
			sb.Append("\t\tIF pagenum>0 and pagenum<="+_TotalPage.ToString()+" THEN              \n");
			sb.Append("\t\t\tcheckpage=true\n");
			sb.Append("\t\tELSE   \n");
			sb.Append("\t\t\tmsgbox \"请输入有效的页号！\" \n");
			sb.Append("\t\t\tdocument.myDataGrid.curpage.focus()\n");
			sb.Append("\t\t\tcheckpage=false\n");
			sb.Append("\t\t\texit function\n");
			sb.Append("\t\tEND IF\t            \n");
			sb.Append("\tELSE\n");
			sb.Append("\t\tmsgbox \"请输入页号！\"\n");
			sb.Append("\t\tdocument.myDataGrid.curpage.focus()\n");
			sb.Append("\t\tcheckpage=false\n");
			sb.Append("\t\texit function\n");
			sb.Append("\tEND IF\t\n");
			sb.Append("end function\n");

			//输入查询条件信息
			sb.Append("'----根据用户选择及输入的条件组成查询条件\n");
			// checksearch first calls search_chk and requires a field chosen in s_field. It then
			// builds a " where <field> like '%<keyword>%'" fragment, or an empty string if the
			// keyword is blank after trimming.
			sb.Append("function checksearch()\n");
			sb.Append("\tif search_chk()=true and document.form_search.s_field.options.value<>\"\" then\n");
			sb.Append("\t\tsearch_con1=\" where \"\n");
			sb.Append("\t\tif document.form_search.flag_date.value=\"date\" then\n");
			// When flag_date holds "date", the column is wrapped in SQL Server convert style 120
			// cut to varchar(10). Only the yyyy-mm-dd part is then compared against the keyword.
			sb.Append("\t\t\tsearch_con1=search_con1 & \" convert(varchar(10), \" & document.form_search.s_field.options.value & \" ,120) \"\n");
			sb.Append("\t\telse\n");
			sb.Append("\t\t\tsearch_con1=search_con1 &document.form_search.s_field.options.value&\" \"\n");
			sb.Append("\t\tend if\n");
			sb.Append("\t\tif trim(document.form_search.s_condition.value)=\"\" then\n");
			sb.Append("\t\t\tsearch_con1=\"\"\n");
			sb.Append("\t\telse\n");
			sb.Append("\t\t\tsearch_con1=search_con1 &\" like '\"&\"%\"& trim(document.form_search.s_condition.value) &\"%\"&\"'\"\n");
			sb.Append("\t\tend if\n");
			// The same fragment goes into the search_con box of both forms, so either form carries
			// it when it submits.
			sb.Append("\t\tdocument.form_search.search_con.value=search_con1\t\t\n");
			sb.Append("\t\tdocument.myDataGrid.search_con.value=search_con1\t\t\n");
			sb.Append("\t\tchecksearch=true\n");
			sb.Append("\telse\t\t\n");
			sb.Append("\t\tchecksearch=false\n");
			sb.Append("\tend if\n");
			sb.Append("\t\n");
			sb.Append("end function\n");
			
			//判断查询信息输入的正确性
			sb.Append("function search_chk()\n");
			sb.Append("\t'if document.form_search.s_field.value=\"\" then\n");
			sb.Append("\t'\tmsgbox \"请选择查询字段！\"\n");
			sb.Append("\t'\tsearch_chk=false\n");
			sb.Append("\t'\tdocument.form_search.s_field.focus()\n");
			sb.Append("\t'\texit function\n");
			sb.Append("\t'end if\n");
			
			// Rejects a keyword containing "#", "&", a double quote (chr 34) or a single quote
			// (chr 39), then returns focus to the box. Any other text passes.
			sb.Append("\tif (instr(document.form_search.s_condition.value,\"#\")>0 or instr(document.form_search.s_condition.value,\"&\")>0 \tor instr(document.form_search.s_condition.value,chr(34))>0 or instr(document.form_search.s_condition.value,chr(39)) >0) then\n");
			sb.Append("\t\tmsgbox \"输入中含有特殊字符\"+chr(35)+\",\"+chr(38)+\"或引号！\"+\"请重新输入正确字符！\"\n");
			sb.Append("\t\tdocument.form_search.s_condition.focus()\n");
			sb.Append("\t\tsearch_chk=false\n");
			sb.Append("\telse\n");
			sb.Append("\t\tsearch_chk=true\n");
			sb.Append("\tend if\n");
			sb.Append("end function\n");
			
			// ons expects s_date to be a comma-separated list of date field names. Wrapping the
			// chosen field in commas makes the test match whole names only. With s_date "a,b," the
			// list becomes ",a,b,", which contains ",b,". The last name in the list matches only
			// if the list ends with a comma.
			sb.Append("function ons(s_date)\n");
			sb.Append("\ts_date=\",\"&s_date\n");
			
			sb.Append("\tif instr(s_date,\",\"&document.form_search.s_field.value&\",\")>0  then \n");
			sb.Append("\t\tdayt1=\"yyyy-mm-dd\"\n");
			sb.Append("\t\tdocument.form_search.s_condition.value=dayt1\n");
			sb.Append("\t\tdocument.form_search.flag_date.value=\"date\"\n");
			sb.Append("\t\t'img_calendar(1)\n");
			sb.Append("\telse \n");
			// When a non-date field is chosen, the "yyyy-mm-dd" placeholder left by a date field
			// is cleared. flag_date is reset so checksearch skips the date conversion.
			sb.Append("\t\tif trim(document.form_search.s_condition.value)=\"yyyy-mm-dd\" then\n");
			sb.Append("\t\t\tdocument.form_search.s_condition.value=\"\"\n");
			sb.Append("\t\tend if\n");
			sb.Append("\t\tdocument.form_search.flag_date.value=\"\"\n");
			sb.Append("\t\t'img_calendar(0)\n");
			sb.Append("\tend if\n");
			sb.Append("\tdocument.form_search.s_condition.focus()\n");			
			sb.Append("end function\n");

			sb.Append("function f_goback()\n");
			// _webPath is placed inside a double-quoted VBScript string, so the return button
			// reloads the panel's page with no condition.
			sb.Append("\tdocument.location.href=\"" + _webPath.ToString() + "\"\n");
			sb.Append("\t'document.location.history.go(-1)\n");
			sb.Append("\t'document.form_search.but_back.style.display=\"none\"\n");
			sb.Append("end function\n");

			sb.Append("</script>\n");

			sb.Append("<script language=\"Javascript\">\n");
			//trim字符串函数
			sb.Append("function trim(strSource){\n");
			sb.Append("\tvar i;\n");
			sb.Append("\tvar sTemp;\n");
			sb.Append("\tvar iIndex;\n");
			sb.Append("\ti=strSource.length;\n");
			sb.Append("\tif (i==0) return \"\";\n");
			sb.Append("\tsTemp=strSource;\n");
			sb.Append("\tfor (iIndex=0;iIndex<i;iIndex++){\n");
			sb.Append("\t\tif (strSource.substring(iIndex,iIndex+1)==\" \"){\n");
			sb.Append("\t\t}else{\n");
			sb.Append("\t\t\tsTemp=strSource.substring(iIndex,i);\n");
			sb.Append("\t\t\tbreak;\n");
			sb.Append("\t\t}\n");
			sb.Append("\t}\n");
			sb.Append("\tif(iIndex==i) return \"\";\n");
			sb.Append("\tfor (iIndex=sTemp.length;iIndex>0;iIndex--){\n");
			sb.Append("\t\tif (sTemp.substring(iIndex-1,iIndex)==\" \"){\n");
			sb.Append("\t\t}else{\n");
			sb.Append("\t\t\tsTemp=sTemp.substring(0,iIndex);\n");
			sb.Append("\t\tbreak;\n");
			sb.Append("\t\t}\n");
			sb.Append("\t}\n");
			sb.Append("\treturn sTemp;\n");
			sb.Append("}\n");
			//生成查询条件函数
			sb.Append("function checkSubmit()\n");
			sb.Append("{\n");
			sb.Append("\tvar i = 0;\n");
			sb.Append("\tvar tmpSQL = \"\";\n");
			sb.Append("\tvar vdate=\"\";\n");
			sb.Append("\tvar j=0;\n");
			// The hidden search_con box is also an input. It is cleared first so that its
			// carried-over value is not added to the new condition as a like clause.
			sb.Append("document.form_search.search_con.value=\"\";");
			//input
			sb.Append("\tfor (i = 0; i < document.form_search.tags(\"input\").length; i ++)\n");
			sb.Append("\t{\n");
			sb.Append("\t\tif (document.form_search.tags(\"input\")[i].value != \"\" )\n");
			sb.Append("\t\t{\n");
			// The first filled date input, when the input before it is not a date, becomes a lower
			// bound: "<name> >= '<date>'". After that, vdate holds the name of the last filled
			// date input, and the next filled one becomes "<that name> <= '<date>'". If the first
			// date of a pair is empty, the second uses the previous input's name as the upper
			// bound. The dates are formatted by the VBScript formatdate.
			sb.Append("\t\t\tif(document.form_search.tags(\"input\")[i].myType==\"datetime\")\n");
			sb.Append("\t\t\t{\n");
			sb.Append("\t\t\t\tif (vdate!=\"\")\n");
			sb.Append("\t\t\t\t{\t\t\t      \n");
			sb.Append("\t\t\t\t\ttmpSQL =tmpSQL + vdate + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			sb.Append("\t\t\t\t}\n");
			sb.Append("\t\t\t\telse\n");
			sb.Append("\t\t\t\t{\n");
			sb.Append("\t\t\t\t\tif(document.form_search.tags(\"input\")[i-1].myType==\"datetime\")\n");
			sb.Append("\t\t\t\t\t{\n");
			sb.Append("\t\t\t\t\t\ttmpSQL =tmpSQL + document.form_search.tags(\"input\")[i-1].name + \" <= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			sb.Append("\t\t\t\t\t}\n");
			sb.Append("\t\t\t\t\telse\n");
			sb.Append("\t\t\t\t\t{\n");
			sb.Append("\t\t\t\t\t\ttmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" >= '\"+formatdate(document.form_search.tags(\"input\")[i].value)+\"' and \";\n");
			sb.Append("\t\t\t\t\t}\n");
			sb.Append("\t\t\t\t}\n");
			sb.Append("\t\t\t\tvdate=document.form_search.tags(\"input\")[i].name\n");
			sb.Append("\t\t\t}\n");
			sb.Append("\t\t\telse\n");
			sb.Append("\t\t\t{\n");
			// The hidden orders and issubmit boxes are skipped. Every other filled text input,
			// hidden ones included, becomes a "like '%value%'" clause on its own name.
			sb.Append("\t\t\t\tif(document.form_search.tags(\"input\")[i].name!=\"orders\" && document.form_search.tags(\"input\")[i].name!=\"issubmit\" ){\n");
			sb.Append("\t\t\t\ttmpSQL =tmpSQL + document.form_search.tags(\"input\")[i].name + \" like '%\"+trim(document.form_search.tags(\"input\")[i].value)+\"%' and \";\n");
			sb.Append("\t\t\t\t}\n");
			sb.Append("\t\t\t}\n");
			sb.Append("\t\t}\n");
			sb.Append("\t}\n");
			
			//select
			sb.Append("\tfor (i = 0; i < document.form_search.tags(\"select\").length; i ++)\n");
			sb.Append("\t{\n");
			sb.Append("\t\tif (document.form_search.tags(\"select\")[i].value != \"\" )\n");
			sb.Append("\t\t{\n");
			// A select list with a non-empty value becomes an exact-match clause on its name.
			sb.Append("\t\t\ttmpSQL =tmpSQL + document.form_search.tags(\"select\")[i].name + \" = '\"+document.form_search.tags(\"select\")[i].value+\"' and \";\n");
			sb.Append("\t\t}\n");
			sb.Append("\t}\n");
			

			
			// The finished condition, still ending in " and ", goes into hidden s_field.
			// page_search_advanced later removes the last four characters of it on the server.
			sb.Append(" \tdocument.form_search.s_field.value = tmpSQL;\n");
	
			// Marks the post as coming from a real search submit.
			sb.Append(" \tdocument.form_search.issubmit.value = \"submit\";\n");
			
			sb.Append("     return true;\t\n");
			sb.Append("}\n");
			//查询数据库日期处理函数结束
		
			//采用日历查询字典表信息
			sb.Append("function showCalendar(obj)\n");
			sb.Append("{\n");
			sb.Append("if(obj!=null)\n");
			sb.Append("{\n");
			sb.Append("var cursorX = event.x;\n");
			sb.Append("\tvar cursorY = event.y;\n");
			// Opens the calendar dialog 20 pixels right of and below the mouse position. The
			// field's current value is passed in, and the field is overwritten only when the
			// dialog returns a non-empty result.
			sb.Append("\t\tvar sResult = window.showModalDialog('js/Calendar.htm',obj.value,'dialogWidth:220px;dialogHeight:250px;dialogLeft:' + (cursorX + 20) + 'px; dialogTop:' + (cursorY + 20) + 'px;status:no;help:no')\n");
			sb.Append("\t\tif(sResult!=null && sResult!='') obj.value = sResult;\n");
			sb.Append("\t}\n");
			sb.Append("}\n");

			sb.Append("function showCustomer(actorName)\n");
			sb.Append("{\n");
			sb.Append("\tvar sOpener \t\t= new Object();\n");
			// The random number makes each dialog URL different. The second ";"-separated part of
			// the returned string goes into the given field. An undefined or empty result leaves
			// the field unchanged.
			sb.Append("\tvar Result = window.showModalDialog('select_customer_tmp.aspx?s='+Math.random() ,sOpener,'dialogWidth:890px;dialogHeight:500px;status:no');\n");
			sb.Append("\tif (Result + \"\" != \"undefined\") {\n");
			sb.Append("\t\tif (Result.length>0)\n");
			sb.Append("\t\t{\n");
			sb.Append("\t\t\tvar v\t= Result.split(\";\");\n");
			sb.Append("\t\t\tactorName.value=v[1];\n");
			sb.Append("\t\t}\n");
			sb.Append("\t}\n");
			sb.Append("}\n");
			sb.Append("function showCustomerarea(actorName)\n");
			sb.Append("{\n");
			// Gives the field an empty StringValue property if it has none.
			sb.Append("\tif(!actorName.StringValue)\n");
			sb.Append("\t{\n");
			sb.Append("\t\tactorName.StringValue\t= \"\";\n");
			sb.Append("\t}\n");
			sb.Append("\tvar sOpener \t\t= new Object();\n");
			sb.Append("\t\n");
			sb.Append("\tvar Result = window.showModalDialog('Tree/SelectOneArea.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			sb.Append("\tif (Result + \"\" != \"undefined\") {\n");
			sb.Append("\t\tvar strText=new Array();\n");
			sb.Append("\t\t\n");
			// The dialog hands back its choices through the sOpener object passed to it, not
			// through the return value. The return value is only checked for undefined. Each
			// choice's Text is collected, and the field receives them joined with ";".
			sb.Append("\t\tfor(var i=0; i<sOpener.Result.length; i++)\n");
			sb.Append("\t\t{  \n");
			sb.Append("\t\t\tvar v\t= sOpener.Result[i].Value.split(\"|\");\n");
			sb.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\t\n");
			sb.Append("\t\t\t\t\t\t\t\n");
			sb.Append("\t\t}\n");
			sb.Append("\t\tactorName.value\t\t\t= strText.join(\";\");\t\t\n");
			sb.Append("\t}\t\n");
			sb.Append("}\n");
			// Works like showCustomerarea but opens the person picker. The next four functions
			// follow the same pattern with the department, product type, single product and fee
			// type pickers.
			sb.Append("function showPerson(actorName)\n");
			sb.Append("{\n");
			sb.Append("\tvar sOpener \t\t= new Object();\n");
			sb.Append("\tvar Result = window.showModalDialog('Tree/SelectPerson.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			sb.Append("\tif (Result + \"\" != \"undefined\") {\n");
			sb.Append("\t\tvar strText=new Array();\n");
			sb.Append("\t\t\n");
			sb.Append("\t\tfor(var i=0; i<sOpener.Result.length; i++)\n");
			sb.Append("\t\t{  \n");
			sb.Append("\t\t\tvar v\t= sOpener.Result[i].Value.split(\"|\");\n");
			sb.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\n");
			sb.Append("\t\t\t\t\t\t\t\t\n");
			sb.Append("\t\t}\n");
			sb.Append("\t\tactorName.value\t= strText.join(\";\");\n");
			sb.Append("\t}\n");
			sb.Append("}\n");
			sb.Append("function showDepartment(actorName)\n");
			sb.Append("{\n");
			sb.Append("\tvar sOpener \t\t= new Object();\n");
			sb.Append("\tvar Result = window.showModalDialog('Tree/SelectDepartment.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			sb.Append("\tif (Result + \"\" != \"undefined\") \n");
			sb.Append("\t{\n");
			sb.Append("\t\tvar strText=new Array();\t\t\n");
			sb.Append("\t\tfor(var i=0; i<sOpener.Result.length; i++)\n");
			sb.Append("\t\t{  \n");
			sb.Append("\t\t\tvar v\t= sOpener.Result[i].Value.split(\"|\");\n");
			sb.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\t\n");
			sb.Append("\t\t}\n");
			sb.Append("\t\tactorName.value\t\t\t= strText.join(\";\");\t\n");
			sb.Append("\t}\n");
			sb.Append("}\n");
			sb.Append("function showProductType(actorName)\n");
			sb.Append("{\n");
			sb.Append("\tvar sOpener \t\t= new Object();\n");
			sb.Append("\tvar Result = window.showModalDialog('Tree/SelectProductType.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			sb.Append("\tif (Result + \"\" != \"undefined\") {\n");
			sb.Append("\t\tvar strText=new Array();\n");
			sb.Append("\t\t\n");
			sb.Append("\t\tfor(var i=0; i<sOpener.Result.length; i++)\n");
			sb.Append("\t\t{  \n");
			sb.Append("\t\t\tvar v\t= sOpener.Result[i].Value.split(\"|\");\n");
			sb.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\t\n");
			sb.Append("\t\t\t\n");
			sb.Append("\t\t}\n");
			sb.Append("\t\tactorName.value\t= strText.join(\";\");\n");
			sb.Append("\t}\n");
			sb.Append("}\n");
			sb.Append("function showProduct(actorName)\n");
			sb.Append("{\n");
			sb.Append("\tvar sOpener \t\t= new Object();\n");
			sb.Append("\tvar Result = window.showModalDialog('Tree/SelectOneProduct.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			sb.Append("\t\n");
			sb.Append("\tif (Result + \"\" != \"undefined\") \n");
			sb.Append("\t{\n");
			sb.Append("\t\tvar strText=new Array();\n");
			sb.Append("\n");
			sb.Append("\t\tfor(var i=0; i<sOpener.Result.length; i++)\n");
			sb.Append("\t\t{  \n");
			sb.Append("\t\t\tvar v\t= sOpener.Result[i].Value.split(\"|\");\n");
			sb.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\t\n");
			sb.Append("\t\t}\n");
			sb.Append("\t\tactorName.value\t\t\t= strText.join(\";\");\t\t\t\n");
			sb.Append("\t}\n");
			sb.Append("}\n");
			sb.Append("function showFeename(actorName)\n");
			sb.Append("{\n");
			sb.Append("\tvar sOpener \t\t= new Object();\t\n");
			sb.Append("\tvar Result = window.showModalDialog('Tree/SelectFeeTypeOne.aspx?s='+Math.random() ,sOpener,'dialogWidth:580px;dialogHeight:400px;status:no');\n");
			sb.Append("\t\n");
			sb.Append("\tif (Result + \"\" != \"undefined\") \n");
			sb.Append("\t{\n");
			sb.Append("\t\tvar strText=new Array();\n");
			sb.Append("\t\tfor(var i=0; i<sOpener.Result.length; i++)\n");
			sb.Append("\t\t{  \n");
			sb.Append("\t\t\tvar v\t= sOpener.Result[i].Value.split(\"|\");\n");
			sb.Append("\t\t\tstrText.push(sOpener.Result[i].Text);\t\n");
			sb.Append("\t\t}\n");
			sb.Append("\t\tactorName.value\t\t\t= strText.join(\";\");\n");
			sb.Append("\t}\t\n");
			sb.Append("}\n");

			// Shows the element with id calendar0 for any flag other than 0, and hides it for 0.
			sb.Append("function img_calendar(flag)\n");
			sb.Append("{\n");
			sb.Append("\tif (flag==0)\n");
			sb.Append("\t\tdocument.all(\"calendar0\").style.display=\"none\";\n");
			sb.Append("\telse\t\n");
			sb.Append("\t\tdocument.all(\"calendar0\").style.display=\"\";\n");
			sb.Append("}\n");
			
			
			sb.Append("</script>\n");
			sb.Append("<script>");
			sb.Append("function f_back()\n");
			// f_back does the same as the VBScript f_goback: it returns the browser to _webPath.
			sb.Append("{\tdocument.location.href=\"" + _webPath.ToString() + "\";\n");
			sb.Append("\t//document.form_search.but_back.style.display=\"none\";\n");
			sb.Append("\t//document.location.history.go(-1);\n");
			sb.Append("}\n");
			sb.Append("</script>\n");
			return sb.ToString();
		}
		#endregion

	
		#region 定制的搜索面板
		//===============================================
		//生成搜索用的面板，CodeBehind里面
		//_tableWidth 表格宽度
		//_htItems 需要搜索的信息
		//采用定制的搜索面板，
	   
		//设计思路：1、将数据库表中的搜索项放置在hashtable中，一个hashtable标识一项搜索信息。
		//将各个项都放入arraylist中。
		//2、通过浏览器读取asp脚本中的request请求，特别注意两个项：search_con表示搜索条件、
		//s_field表示所选择的搜索项。
		//通过request请求，将选择的搜索信息显示在下方指定的区域上。
		public string page_search_advanced(string _webPath,ArrayList _htItems,Hashtable _htRequestItems,
			string _tableWidth)
		{
			// _htItems must hold one Hashtable per field, keyed "showFieldName" (the label),
			// "showFieldValue" (the input name, also matched against the condition text) and
			// optionally "DateTime". _htRequestItems holds the posted name/value pairs. An item
			// that is not a Hashtable, or that lacks the label or name key, makes the ToString or
			// foreach calls below throw.
			StringBuilder sb = new StringBuilder();
				
			//生成form
			sb.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
		
			//生成表格
			sb.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
			
			// These arrays are filled by the position counter i, not by showcount, because the two
			// drift apart at the fifth item.
			String [] showFieldName=new String[_htItems.Count] ; //需要显示的名称
			String [] showFieldValue=new String[_htItems.Count]; //需要显示的字段值
			String [] showDateTime=new String[_htItems.Count];  //时间
			//组合request值
			string search_con="";
			//判断搜索条件是否为空
			string isSearch="";
			//搜索项
			string s_search="";
		
			//排序字段
			string s_order="";
			string s_order1="";
			//当前页码
			string s_curpage="";
			
			// Only the keys listed in the switch are read. Any other posted key is ignored.
			foreach (DictionaryEntry de in _htRequestItems)
			{
				
				string equestKey=de.Key.ToString();
				switch (equestKey)
				{
					case "search_con":
						search_con=de.Value.ToString();
						break;
					case "s_field":
						if(de.Value.ToString().Length>0){
							// Removes the trailing "and " that checkSubmit leaves, so "name like
							// '%ab%' and " becomes "name like '%ab%' ". A non-empty value shorter
							// than four characters makes Substring throw.
							s_order1=de.Value.ToString().Substring(0,de.Value.ToString().Length-4	);
						}
						break;
					case "s_condition":
						isSearch=de.Value.ToString();
						break;	
					case "search":
						s_search=de.Value.ToString();
							break;	
					case "curpage":
						s_curpage=de.Value.ToString();
						break;	
					case "orders":
						s_order=de.Value.ToString();
						break;	
						
					default:
						break;
				}//endswitch
			}//endloop
			//循环表格，组合表格的项目
			int i=0;
			string but_backdisplay="";	//重置按钮
			// Loops once per item. Items 0–3 each add a label cell and a text box. At showcount 4,
			// the buttons are emitted and i is not advanced. Each later iteration then handles the
			// item at i, one behind showcount, so the loop ends with one item left for the block
			// after it.
			for(int showcount =0;showcount<_htItems.Count;showcount++)
			{
				Hashtable ht=_htItems[i] as Hashtable;
					
				foreach (DictionaryEntry de in ht)
				{			
					string itemsKey=de.Key.ToString();
					switch (itemsKey)
					{
						case "DateTime":
							showDateTime[i]=de.Value.ToString();
							break;
						case "showFieldName":
							showFieldName[i]=de.Value.ToString();
							break;
						case "showFieldValue":
							showFieldValue[i]=de.Value.ToString();
							break;	
						default:
							break;
					}
				}//endforeach
				//组合搜索项目内容
				if( showcount==0)
				{
					// The first item opens the first table row.
					sb.Append("<tr>");
					sb.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[i].ToString()+ "：</div></td>");
					sb.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[i].ToString() + "\" size=\"14\"></td>");

					i++;
				}
				else
				{
					//控制布局，每一行有4列记录
					if(showcount==4)
					{
						// Builds the button cell at the end of the first row, with rowspan equal
						// to the number of four-item rows. 6 items give 6/4 + 1 = 2, and 8 items
						// give 8/4 = 2.
						int rowCount=0;
						if(_htItems.Count%4==0)
						{
							rowCount=_htItems.Count/4;
						}
						else
						{
							rowCount=(_htItems.Count/4)+1;
						}
						sb.Append("<td rowspan=\"" + rowCount.ToString() + "\"  valign=\"center\"><div align=\"center\">");
						//搜索按钮
						sb.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
				  
						//重置按钮显示

						string but_backDisplay="";
						// The return button shows only while a condition is active, either from
						// the posted s_field or from search_con. Otherwise it is rendered hidden.
						if(s_order1.ToString()!=""	||search_con.ToString()!="")
						{
							but_backDisplay="";

						}
						else
						{
							but_backDisplay="none";
						}

						sb.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + but_backDisplay + "\" onclick=\"f_goback()\">");

						sb.Append("</div></td></tr>");
					}
					else
					{
						// Later rows close after the item handled at a showcount that is a
						// multiple of 4.
						if(showcount!=0&&showcount%4==0)
						{
							sb.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[i].ToString()+ "：</div></td>");
							sb.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[i].ToString() + "\" size=\"14\" ></td>");
							sb.Append("</tr>");
						}
						else
						{
							sb.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[i].ToString()+ "：</div></td>");
							sb.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[i].ToString() + "\" size=\"14\"></td>");
						}
						i++;
					}
				}
			}//endfor
				
			// Adds the item the loop left over. With 6 items the loop stops at i = 5, so item 5 is
			// drawn here. With 4 or fewer items i already equals Count, and nothing is added.
			if(_htItems.Count>i)
			{
				Hashtable ht=_htItems[i] as Hashtable;
					
				foreach (DictionaryEntry de in ht)
				{	
					string itemsKey=de.Key.ToString();
					switch (itemsKey)
					{
						case "DateTime":
							showDateTime[i]=de.Value.ToString();
							break;
						case "showFieldName":
							showFieldName[i]=de.Value.ToString();
							break;
						case "showFieldValue":
							showFieldValue[i]=de.Value.ToString();
							break;	
						default:
							break;
					}
						
				}
				
				sb.Append("<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[i].ToString()+ "：</div></td>");
				sb.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[i].ToString() + "\" size=\"14\"></td>");
				
			}
				
			// Only panels of 1 to 4 items get the buttons here, placed at the end of their single
			// row. Larger panels already received them at showcount 4, and an empty list gets
			// none.
			if(_htItems.Count%4>0||_htItems.Count==4)
			{
				if(_htItems.Count<=4)
				{
					sb.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
					//搜索按钮
					sb.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");

					//重置按钮关闭
					but_backdisplay="";
					if(s_order1.ToString()!=""	||search_con.ToString()!="")
					{
						but_backdisplay="";

					}
					else
					{
						but_backdisplay="none";
					}

					sb.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + but_backdisplay + "\" onclick=\"f_goback()\">");
					sb.Append("</div></td></tr>");
				}

			}
				
			//结束表格
			sb.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
			sb.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
			// HtmlEncode keeps quotes and angle brackets in the carried value from ending the
			// attribute early.
			sb.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlEncode(search_con.ToString()) + "\">");
			sb.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
			sb.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlEncode(s_order.ToString()) + "\">");
			sb.Append("</table></form> ");
			// Builds the readable summary by looking for each field's input name in each clause of
			// the posted condition.
			if(s_order1!="")
			{
				for(int j=0;j<_htItems.Count;j++)
				{
					// The delimiter is in a capturing group, so Regex.Split also returns the " and
					// " separators as elements alongside the clauses.
					Regex myR=new Regex("( and )");
					
					String[] ary=myR.Split(" " + s_order1.ToString());
					
					string fiedstr= showFieldValue[j].ToString();
					for (int ii=0;ii<=ary.Length-1 ; ii++)
					{
						
						// Because a space is put in front, a match at the very start of an element
						// is found at index 1. A result greater than 0 therefore means the field
						// name appears anywhere in the element, even inside a longer name.
						int key_idx=(" " + ary[ii]).IndexOf(fiedstr) ;
						
						if(key_idx>0)
						{
							string strConvert=ary[ii];
							// An index for " '%" means a like clause.
							int flag_idx= strConvert.IndexOf(" '%");
							
							if(flag_idx>0)
							{
								// Takes the text after " '%" and drops the three characters of
								// that marker plus two closing characters. For "name like '%ab%'",
								// flag_idx is 9, so Substring(12, 2) gives "ab". The value is
								// HTML-encoded before it joins the summary.
								searchText=searchText+ "&nbsp&nbsp" + showFieldName[j] + "=" + HttpUtility.HtmlEncode(strConvert.Substring( flag_idx+3,strConvert.Length-flag_idx-5));
	
							}
							else
							{
								// Clauses without "%", such as an exact-match select or a date
								// bound, take the text after the opening " '". Four characters are
								// dropped from the length to allow for the marker and the closing
								// characters.
								searchText=searchText+ "&nbsp&nbsp" + showFieldName[j] + "=" + HttpUtility.HtmlEncode(strConvert.Substring( strConvert.IndexOf(" '")+2,strConvert.Length-strConvert.IndexOf(" '")-4));

							}
						}
						
					}
					
				}				
			}
				
			
			
			// Returns only the form markup. The condition summary stays in searchText, and the
			// scripts the form calls come from the JavaScript method.
			return sb.ToString();
		}//end func
		#endregion
	}//endclass
}//endnamespace
