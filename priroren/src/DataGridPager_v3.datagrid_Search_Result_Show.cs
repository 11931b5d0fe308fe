/*
 * Renders one page of search results as an HTML string. After a registration check, the code reads
 * posted values from _htItemsRequest and splits _mySql into table, field list, where clause and
 * order column. It then calls the stored procedure Paging twice on one connection and command:
 * first to read the Total row count, then, only when that count is above zero, to read the
 * requested page's rows. Each row is drawn from result columns named by the showFieldValue entries
 * of _htItems, with the search keywords highlighted. A first/previous/next/last pager and the
 * page-check script from JavaScript_Search follow. Errors are logged and the partial HTML is
 * returned.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using priroren.upload;
using System.Web;
using System.Collections;



namespace priroren
{
	/// <summary>
	/// DataGridPager2003控件类
	/// </summary>
	public partial class DataGridPager_v3
	{
		/// <summary>
		/// Emits only the page-number check pair, check_page and checkpage, bound to the
		/// myDataGridSearch form produced below. It uses the same first, second and last character
		/// digit test, with _TotalPage as the literal upper bound.
		/// </summary>
		private string JavaScript_Search(string _TotalPage,string _webPath)
		{
			StringBuilder js_txt = new StringBuilder();
			js_txt.Append("<SCRIPT LANGUAGE=\"VBSCRIPT\">");
			js_txt.Append("function check_page()\n");
			js_txt.Append("\tif document.myDataGridSearch.curpage.value<>\"\" then\n");
			js_txt.Append("\t\tif checkpage=true then \n");
			js_txt.Append("\t\t\tcheck_page=true\n");
			js_txt.Append("\t\telse\n"); 
			js_txt.Append("\t\t\tcheck_page=false\n");
			js_txt.Append("\t\tend if\n"); 
			js_txt.Append("\telse\n");
			js_txt.Append("\t\tcheck_page=false\n");
			js_txt.Append("\tend if\n");
			js_txt.Append("end function\n");

            js_txt.Append("'----判断页码输入是否有效\n");
			js_txt.Append("function checkpage()\n");
            js_txt.Append("\tpagenum=document.myDataGridSearch.curpage.value\n");
            js_txt.Append("\tif pagenum<>\"\"   then\n"); 
            js_txt.Append("\t\tif ((asc(left(pagenum,1))-asc(\"0\")<0 or asc(left(pagenum,1))-asc(\"0\")>9) or (asc(mid(pagenum&\"1\",2,1))-asc(\"0\")<0 or asc(mid(pagenum&\"1\",2,1))-asc(\"0\")>9) or (asc(right(pagenum,1))-asc(\"0\")<0 or asc(right(pagenum,1))-asc(\"0\")>9)) then\n");
            js_txt.Append("\t\t\tmsgbox \"请输入数字！\" \n");
            js_txt.Append("\t\t\tdocument.myDataGridSearch.curpage.focus()\n"); 
            js_txt.Append("\t\t\tcheckpage=false\n"); 
			js_txt.Append("\t\t\texit function\n");
			js_txt.Append("\t\tend if \n");
            js_txt.Append("\t\tIF pagenum>0 and pagenum<="+_TotalPage.ToString()+" THEN              \n"); 
            js_txt.Append("\t\t\tcheckpage=true\n"); 
            js_txt.Append("\t\tELSE   \n");
            js_txt.Append("\t\t\tmsgbox \"请输入有效的页号！\" \n");
            js_txt.Append("\t\t\tdocument.myDataGridSearch.curpage.focus()\n");
            js_txt.Append("\t\t\tcheckpage=false\n"); 
			js_txt.Append("\t\t\texit function\n");
            js_txt.Append("\t\tEND IF\t            \n"); 
            js_txt.Append("\tELSE\n"); 
            js_txt.Append("\t\tmsgbox \"请输入页号！\"\n");
            js_txt.Append("\t\tdocument.myDataGridSearch.curpage.focus()\n"); 
            js_txt.Append("\t\tcheckpage=false\n"); 
			js_txt.Append("\t\texit function\n");
            js_txt.Append("\tEND IF\t\n"); 
			js_txt.Append("end function\n");
			js_txt.Append("</SCRIPT>");
            return js_txt.ToString();
		}
		/// <summary>
		/// 显示数据库中的数据
		/// </summary>
		public string datagrid_Search_Result_Show(string _search_Text,string _mySql,int _pageSize,string _webPath, string _btnText,ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest,string _KeyMatch,string _keyInclude)
		{
            // Registration gate: the drive serial is read and encoded. When the licence object
            // reports the system as unregistered, the method returns a notice showing that encoded
            // hardware code instead of any results, before any database work.
            larkReg.enCodeClass lc = new larkReg.enCodeClass();
            larkLic.LicClass doaLic = new larkLic.LicClass();
            bool _IsReg = false;
            string rrs = lc.DriveSerial();
            object vv=rrs;            
            // enCodeValue takes the serial by reference as an object; its return value replaces
            // rrs and is the code shown in the notice.
            rrs = lc.enCodeValue(ref vv);
            _IsReg = doaLic.IsReg();
            doaLic = null;
            lc = null;
            if (_IsReg == false)
            {
                return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+rrs.ToString()+"</font><br>联系人：张先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!";
            }

			// Six arrays parallel to _htItems, filled from each item's hashtable further down. Row
			// rendering reads txtidField at fixed positions 0 to 5, and @idName uses its last
			// entry, so _htItems needs at least six items; with fewer, the indexing throws and the
			// catch below logs it.
			string[] txtShowField=new string[_htItems.Count];
			string[] txtShowCaptionField=new string[_htItems.Count];
			string[] txtidField=new string[_htItems.Count];
			string[] txtLinkTypeField=new string[_htItems.Count];
			string[] txtLinkDataField=new string[_htItems.Count];
			string[] txtOrderField=new string[_htItems.Count];
			int EIP_pageIndex=1;
            string _search_Text_title=_search_Text;
		    string _sqlCondition="";
			string _search_con = "";
			string _search_field="";
			string _search_condition="";
			string _searchTrueText="";
			string _URL="";
			string subject="";
			string submittedLink="";
			string order="";
			// Copies recognised request values into locals by key; unknown keys are ignored, and a
			// Hashtable cannot hold a repeated key.
			foreach (DictionaryEntry de in _htItemsRequest)   
			{
				string keyStr=de.Key.ToString();
				switch (keyStr)
				{
					case "issubmitlink":
						submittedLink=de.Value.ToString();
						break;
					case "issubmit":
						subject=de.Value.ToString();
						break;
					case "search_con":
						_search_con=de.Value.ToString();
						break;
					case "s_field":
						if (de.Value.ToString().Length>0)
						{
							string currentStr = de.Value.ToString() ;
							int andIndex = currentStr.IndexOf(" and");
							// Drops a trailing "and" left by a client-built condition. When " and"
							// occurs past position 0 and the text after its last occurrence trims
							// to "and", the last four characters are removed, so "a='1' and"
							// becomes "a='1'".
							if (andIndex >0 && currentStr.Substring(currentStr.LastIndexOf(" and")).Trim() == "and"){
								_search_field = de.Value.ToString().Substring(0,de.Value.ToString().Length-4);
							}
							else {
								_search_field=de.Value.ToString();
							}
						}
						break;
					case "s_condition":
						_search_condition=de.Value.ToString();
						break;
					case "search":
						_searchTrueText=de.Value.ToString();
						break;
					case "curpage":
						_URL=de.Value.ToString();
						break;
					case "orders":
						order=de.Value.ToString();
						break;
					default:
						break;
				}
			}
			// curpage selects the page: empty or non-numeric text gives page 1, and TryParse's
			// failure value of 0 is replaced by 1. A parsed number is used as is, so "0" or "-2"
			// reaches the stored procedure unchanged.
			if (_URL=="")
			{
				EIP_pageIndex=1;
			}
			else
			{
				if(!int.TryParse(_URL,out EIP_pageIndex))
				{
					EIP_pageIndex=1;
				}
			}
			int orderIndex=0;
			string _textSqlCondition="";
			string _findTableName="";
			// _findSearchCondition takes the lowercased SQL before "order by " and keeps what
			// follows "where ", plus a space; it only feeds the search_con value in the form and
			// pager URLs. For "select id,title from news where flag=1 order by id desc" it is
			// "flag=1  ". A match at position 0 counts as not found.
			orderIndex=_mySql.ToLower().IndexOf("order by ");
			if (orderIndex>0)
				{
					if (_findTableName=="")
					{
						_findTableName=_mySql.ToLower().Substring(0,orderIndex);
					}
				}
				else
				{
					if (_findTableName=="")
					{
						_findTableName=_mySql.ToLower().ToString();
					}
				}
			orderIndex=_findTableName.IndexOf("where ");
			string _findSearchCondition="";
			if (orderIndex>0)
			{
				_findSearchCondition = _findTableName.Substring(orderIndex + 6 , _findTableName.Length - orderIndex - 6)+" ";
			}
			_textSqlCondition=_mySql;
			for (int i=0;i<_htItems.Count;i++)
			{
				txtShowField[i]="";
				txtShowCaptionField[i]="";
				txtidField[i]="";
				txtLinkTypeField[i]="";
				txtLinkDataField[i]="";
				txtOrderField[i]="";
			}
			StringBuilder txtBuilder=new StringBuilder();
			SqlConnection conn = null;
			try
			{

				string connStrMsg =System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
			
		
				conn = new SqlConnection();
				conn.ConnectionString =connStrMsg;
				conn.Open();
		
				SqlCommand myCommand  = new SqlCommand();
				myCommand.Connection = conn;
				myCommand.CommandType = System.Data.CommandType.StoredProcedure;
				myCommand.CommandText = "Paging";
				string select_table="";
				string select_field="";
				string select_orderField="";
				string select_orderType="";
				int select_pageSize=_pageSize;
				int select_getRecordCount=1;
				int select_orderTypeNum=0;
				int select_orderField_index=0;
				// Splits _mySql into the stored procedure's parts. With an order by clause, the
				// order column is the text after it, cut before " asc" (OrderType 0) or " desc"
				// (OrderType 1); with neither suffix the whole text is used with type 0. The
				// example above gives orderField "id" and type 1. The table part is lowercased,
				// but the order column keeps its original case.
				select_orderField_index=_textSqlCondition.ToLower().IndexOf("order by ");
				if (select_orderField_index >0)
				{
                    select_table = _textSqlCondition.ToLower().Substring(0,select_orderField_index);
                    select_orderField = _textSqlCondition.Substring(select_orderField_index + 9 , _textSqlCondition.Length - select_orderField_index -9);
					select_orderField_index=select_orderField.ToLower().IndexOf(" asc");
					if (select_orderField_index>0)
					{
						select_orderField=select_orderField.Substring(0,select_orderField_index);
						select_orderTypeNum=0;
					}
					else
					{
						select_orderField_index=select_orderField.ToLower().IndexOf(" desc");
						if (select_orderField_index>0)
						{
							select_orderField=select_orderField.Substring(0,select_orderField_index);
							select_orderTypeNum=1;
						}
						else
						{
							select_orderField=select_orderField.ToString();
							select_orderTypeNum=0;
						}					
					}
				}
				else
				{
						// Without order by, the first selected column is used in ascending order:
						// the text before the first comma, minus "select ", so "select id,title
						// from news" gives "id". With no comma, the order field stays empty.
						select_table=_textSqlCondition.ToLower();
						select_orderField_index=select_table.ToLower().IndexOf(",");
						if (select_orderField_index>0)
						{
							select_orderField=select_table.ToLower().Substring(0,select_orderField_index);
							select_orderField_index=select_orderField.ToLower().IndexOf("select ");
							if (select_orderField_index==0)
							{
								select_orderField=select_orderField.ToLower().Substring(7,select_orderField.Length-7);
							}
							else
							{
								select_orderField=select_orderField.ToLower().Substring(select_orderField_index+7,select_orderField.Length-select_orderField_index-7);
							}				
						}
						select_orderTypeNum=0;
				}
				string select_condition="";
				select_orderField_index=0;
				// Everything after " where " becomes @strWhere, already lowercased; the example
				// gives "flag=1 " and leaves "select id,title from news".
				select_orderField_index=select_table.ToLower().IndexOf(" where ");
				if (select_orderField_index>0)
				{
					select_condition = select_table.Substring(select_orderField_index+7,select_table.Length-select_orderField_index-7);
                    select_table = select_table.ToLower().Substring(0, select_orderField_index);
				}
				else
				{
					select_table=select_table.ToLower();
				}
				select_orderField_index=0;
				// Text before " from " is the field list and text after it is the table name; the
				// example gives "select id,title" and "news". With no " from ", the whole text is
				// taken as the field list.
				select_orderField_index=select_table.ToLower().IndexOf(" from ");
				if (select_orderField_index>0)
				{
                    select_field = select_table.ToLower().Substring(0, select_orderField_index);
                    select_table = select_table.Substring(select_orderField_index + 6, select_table.Length - select_orderField_index - 6);
				}
				else
				{
                    select_field = select_table.ToLower();
				}
				select_orderField_index=0;
				// A leading "select " is cut by its seven characters, leaving "id,title" for
				// @showFields.
				select_orderField_index=select_field.ToLower().IndexOf("select ");
				if (select_orderField_index==0)
				{
					select_field=select_field.ToLower().Substring(7,select_field.Length-7);
				}
				else
				{
					select_field=select_field.ToLower().Substring(select_orderField_index+7,select_field.Length-select_orderField_index-7);
				}
				select_getRecordCount=1;
				// The first call uses GetRecordCount 1, and the first row it returns is read for
				// its Total column. txtidField still holds the empty strings set above, so @idName
				// is empty here.
				myCommand.Parameters.Add("@tableName",SqlDbType.VarChar);
				myCommand.Parameters["@tableName"].Value=select_table;
				myCommand.Parameters.Add("@showFields",SqlDbType.VarChar);
				myCommand.Parameters["@showFields"].Value=select_field;
				myCommand.Parameters.Add("@orderField",SqlDbType.VarChar);
				myCommand.Parameters["@orderField"].Value=select_orderField;
				myCommand.Parameters.Add("@PageSize",SqlDbType.Int);
				myCommand.Parameters["@PageSize"].Value=select_pageSize;	
				myCommand.Parameters.Add("@PageIndex",SqlDbType.Int);
				myCommand.Parameters["@PageIndex"].Value=EIP_pageIndex;
				myCommand.Parameters.Add("@GetRecordCount",SqlDbType.Int);
				myCommand.Parameters["@GetRecordCount"].Value=select_getRecordCount;
				myCommand.Parameters.Add("@OrderType",SqlDbType.Int);
				myCommand.Parameters["@OrderType"].Value=select_orderTypeNum;
				myCommand.Parameters.Add("@strWhere",SqlDbType.VarChar);
				myCommand.Parameters["@strWhere"].Value=select_condition;
				myCommand.Parameters.Add("@idName",SqlDbType.VarChar);
				myCommand.Parameters["@idName"].Value=txtidField[txtidField.Length-1].ToString();
				int shuliang=0;
				int zongshu=0;
				SqlDataReader reader1 =myCommand.ExecuteReader();
				// Clearing the parameters lets the same command be reused for the row query, which
				// re-adds the full set with GetRecordCount 0.
				myCommand.Parameters.Clear();
				if (reader1.Read())
				{
					shuliang=Int32.Parse(reader1["Total"].ToString());
				}
				reader1.Close();
				// The page count rounds up: 23 rows at 10 per page gives 23/10+1 = 3 pages, and 20
				// rows gives 2. A _pageSize of 0 throws DivideByZeroException here, which the
				// catch logs.
				if (shuliang%_pageSize >0)
				{
					zongshu=shuliang/_pageSize+1;
				}
				else
				{
					zongshu=shuliang/_pageSize;
				}

				// The form posts back to _webPath with KeyMatch, keyInclude, the URL-encoded
				// search text and the where condition; the page number travels in the form's
				// curpage field.
				string connURL=_webPath;

				//生成表格
				//搜索
						
				connURL=_webPath
                                    +"?KeyMatch="+_KeyMatch
                                    +"&keyInclude="+_keyInclude
                                    +"&search_text_search="+HttpUtility.UrlEncode(_search_Text.ToString())
									+"&search_con="+HttpUtility.UrlEncode(_findSearchCondition.ToString())+"";

				txtBuilder.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");

				txtBuilder.Append(" <tr>");
				// The search text is HTML-encoded for display; _btnText is written into the cell
				// as markup.
				txtBuilder.Append("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;约有<font color=red>"+shuliang.ToString()+"</font>项符合<font color=red>"+HttpUtility.HtmlEncode(_search_Text)+"</font>的查询结果</div></td>");
				txtBuilder.Append("\t<td height=\"20\"  valign=\"middle\" width=\"80%\" align=\"right\">"+_btnText+"</TD>");
				txtBuilder.Append(" </tr>");
				txtBuilder.Append("</table>");


				txtBuilder.Append("<form action=\""+connURL+"\" Method=\"post\" Name=\"myDataGridSearch\" >");
				txtBuilder.Append("<TABLE width=\""+_tableWidth.ToString()+"\"  border=0 align=\"center\" cellPadding=0 cellSpacing=0>");
				txtBuilder.Append("<TR class=head_info   onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\"   onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
				txtBuilder.Append("  <TD width=\"15%\"   height=25 align=right class=head_info>&nbsp;&nbsp;搜&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;索:&nbsp;</TD>");
				txtBuilder.Append("  <TD align=left>");
				txtBuilder.Append("   <input name=\"search_text\" type=\"text\" id=\"search_text\"    value=\"\" size=\"24\"  maxlength=\"96\" isNull=\"true\" myType=\"string\" Description=\"搜索内容\" style=\"width:200px;\" >");
				txtBuilder.Append("    <a href=\"javascript:ok_()\"><img src=\"images/btn_research.jpg\" width=\"60\" height=\"20\" border=\"0\" align=\"absmiddle\"></a> &nbsp;&nbsp;&nbsp;&nbsp;<a href=\"index_search.aspx\"><u>高级搜索</u></a>&nbsp;&nbsp;&nbsp;&nbsp;|&nbsp;&nbsp;&nbsp;&nbsp;<u>搜索帮助</u>    ");
				txtBuilder.Append("</TR>");
				txtBuilder.Append("</table>");
				// Reads each item's settings by key; the showFieldValue entries, which name result
				// columns, go into txtidField in item order.
				for (int i=0;i<_htItems.Count;i++)
				{
					Hashtable viewHash=(Hashtable)_htItems[i];
					foreach (DictionaryEntry de in viewHash)   
					{
						string keyStr=de.Key.ToString();
						switch (keyStr)
						{
							case "tableWidth":
								txtShowField[i]=de.Value.ToString();
								break;
							case "showFieldName":
								txtShowCaptionField[i]=de.Value.ToString();
								break;
							case "showFieldValue":
								txtidField[i]=de.Value.ToString();
								break;
							case "linkType":
								txtLinkTypeField[i]=de.Value.ToString();
								break;
							case "linkUrl":
								txtLinkDataField[i]=de.Value.ToString();
								break;
							case "order":
								txtOrderField[i]=de.Value.ToString();
								break;
							default:
								break;
						}		
					}
				}
			if (shuliang>0){
				int search_nums=0;
				// Keywords are split on single spaces; consecutive spaces give empty entries,
				// which the highlighting loop skips. search_nums ends equal to the array length.
				string[] SearchStrings = Regex.Split(_search_Text,@" ",RegexOptions.IgnoreCase );
				foreach (string ssss in SearchStrings)
				{
					search_nums++;
				}
				string db_contex="";
				select_getRecordCount=0;
				myCommand.Parameters.Add("@tableName",SqlDbType.VarChar);
				myCommand.Parameters["@tableName"].Value=select_table;
				myCommand.Parameters.Add("@showFields",SqlDbType.VarChar);
				myCommand.Parameters["@showFields"].Value=select_field;
				myCommand.Parameters.Add("@orderField",SqlDbType.VarChar);
				myCommand.Parameters["@orderField"].Value=select_orderField;
				myCommand.Parameters.Add("@PageSize",SqlDbType.Int);
				myCommand.Parameters["@PageSize"].Value=select_pageSize;	
				myCommand.Parameters.Add("@PageIndex",SqlDbType.Int);
				myCommand.Parameters["@PageIndex"].Value=EIP_pageIndex;
				myCommand.Parameters.Add("@GetRecordCount",SqlDbType.Int);
				myCommand.Parameters["@GetRecordCount"].Value=select_getRecordCount;
				myCommand.Parameters.Add("@OrderType",SqlDbType.Int);
				myCommand.Parameters["@OrderType"].Value=select_orderTypeNum;
				myCommand.Parameters.Add("@strWhere",SqlDbType.VarChar);
				myCommand.Parameters["@strWhere"].Value=select_condition;
				myCommand.Parameters.Add("@idName",SqlDbType.VarChar);
				// By this point txtidField is filled, so @idName carries the last item's
				// showFieldValue. The other parameters repeat the count call with GetRecordCount 0
				// to fetch the requested page.
				myCommand.Parameters["@idName"].Value=txtidField[txtidField.Length-1].ToString();
				reader1 =myCommand.ExecuteReader();
				myCommand.Parameters.Clear();
				// Each row gets its own small table. Column txtidField[0] is the clickable title,
				// and txtidField[5] supplies the edid value passed to the detail window.
				while (reader1.Read())
				{
					//封面用表格
					txtBuilder.Append("<TABLE width=98% border=0 align=\"center\" cellPadding=0 cellSpacing=0>");
					//封面用表格行
					txtBuilder.Append("<TR >");
					//封面用表格列
					txtBuilder.Append("          <TD   height=25 colspan=\"2\" style=\"color:#333333\" > <label style='cursor:hand;' onclick=\"window.open('km_info_detail.aspx?flag=detail&edid="+reader1[txtidField[5].ToString()].ToString()+"','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" ><u>"+reader1[txtidField[0].ToString()].ToString()+"</u></label>");
					
					// Column txtidField[1] is shown after its first two characters are dropped and
					// ",," is collapsed to ",", so ",,a,,b" shows "a,b". A value shorter than two
					// characters makes Substring throw, which ends rendering through the catch.
					txtBuilder.Append("&nbsp;&nbsp;&nbsp;【&nbsp;"+HttpUtility.HtmlEncode(reader1[txtidField[1].ToString()].ToString().Substring(2,reader1[txtidField[1].ToString()].ToString().Length-2).Replace(",,",","))+"&nbsp;】</TD>");
					// In the snippet column txtidField[2], each non-empty keyword is wrapped in
					// red font tags. Replace is case-sensitive, so the keyword "abc" does not mark
					// "ABC".
					db_contex=reader1[txtidField[2].ToString()].ToString();
					for (int i=0;i<search_nums;i++)
					{
						if (SearchStrings[i].Length>0)
						db_contex=db_contex.Replace(SearchStrings[i].ToString(),"<font color=red>"+SearchStrings[i].ToString()+"</font>");
					}
					//封面用表格行
					txtBuilder.Append("        </TR><TR>");
					//封面用表格列
					txtBuilder.Append("          <TD   height=25 colspan=\"2\" >..."+db_contex+"...</TD>");
					//封面用表格行
					txtBuilder.Append("        </TR>");
					//封面用表格行
					txtBuilder.Append("        <TR >");
					//封面用表格列
					txtBuilder.Append("          <TD   height=25 colspan=\"2\">("+HttpUtility.HtmlEncode(reader1[txtidField[3].ToString()].ToString())+"&nbsp;&nbsp;&nbsp;&nbsp;"+HttpUtility.HtmlEncode(reader1[txtidField[4].ToString()].ToString())+")</TD>");
					//封面用表格行表

					txtBuilder.Append("        </TR>");
					//封面用表格
					txtBuilder.Append("       <TR>");
					//封面用表格列
					txtBuilder.Append("          <TD  colspan=\"2\" background=images/line.gif></TD>");
					//封面用表格行表
					txtBuilder.Append("        </TR>");
					//封面用表格
					txtBuilder.Append("</table>");
				}
				// The reader is closed before the command and connection are disposed below.
				reader1.Close();
				reader1.Dispose();
				//分页条显示界面开始
				if (zongshu >0)
				{
					// The pager is built only for a non-zero page count: first and previous become
					// plain text on page 1, and next and last become plain text on the final page.
					txtBuilder.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >");
					txtBuilder.Append("<tr> <td>");
					string firstpageurl="";
					string backpageurl="";
					string nextpageurl="";
					string lastpageurl="";

					string firstpage="";
					string backpage="";
					string nextpage="";
					string lastpage="";
					string basepageurl="";

					// Pager URLs pass curpage with the search text and condition, but unlike the
					// form action they omit KeyMatch and keyInclude.
					basepageurl=_webPath.ToString()+"?";
					firstpageurl=basepageurl+"curpage=1&search_text_search="+HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+HttpUtility.UrlEncode(_findSearchCondition.ToString())+"";
					backpageurl=basepageurl+"curpage="+(EIP_pageIndex-1)+"&search_text_search="+HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+HttpUtility.UrlEncode(_findSearchCondition.ToString())+"";
					nextpageurl=basepageurl+"curpage="+(EIP_pageIndex+1)+"&search_text_search="+HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+HttpUtility.UrlEncode(_findSearchCondition.ToString())+"";
					lastpageurl=basepageurl+"curpage="+zongshu+"&search_text_search="+HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+HttpUtility.UrlEncode(_findSearchCondition.ToString())+"";

					firstpage="<a class=pagelink href=\""+firstpageurl.ToString()+"\">首页</a>&nbsp;";
					backpage="<a class=pagelink href=\""+backpageurl.ToString()+"\">上一页</a>&nbsp;";
					nextpage="<a class=pagelink href=\""+nextpageurl.ToString()+"\">下一页</a>&nbsp;";
					lastpage="<a class=pagelink href=\""+lastpageurl.ToString()+"\">末页</a>&nbsp;";
					
					if (EIP_pageIndex==1)
					{
						firstpage="首页&nbsp;";
						backpage="上一页&nbsp;";
					}
					if (zongshu==EIP_pageIndex)
					{
						nextpage="下一页&nbsp;";
						lastpage="末页&nbsp;";
					}
					txtBuilder.Append("<div align=\"right\" class=\"body_content_subject_detail\">[&nbsp;"+firstpage.ToString()+"&nbsp;|&nbsp;"+backpage.ToString()+"&nbsp;|&nbsp;"+nextpage.ToString()+"&nbsp;|&nbsp;"+lastpage.ToString()+"&nbsp;] &nbsp;&nbsp;&nbsp;");
					txtBuilder.Append("第&nbsp;"+EIP_pageIndex+"&nbsp;页&nbsp;转");
					// The curpage box posts with the form and is read back by the curpage case
					// above; the emitted checkpage script tests it against zongshu.
					txtBuilder.Append("<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">"); 
					txtBuilder.Append("/"+zongshu+"页&nbsp; </div>");
					txtBuilder.Append("</table>");
					txtBuilder.Append("");
				}
			}
			else
			{
					//没有相应的数据表格
					txtBuilder.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					txtBuilder.Append("<tr class = \"body_content_subject_detail\" height=400px> ");
					txtBuilder.Append("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>");
					txtBuilder.Append("</tr>");
					txtBuilder.Append("</table> ");
			}
				// _sqlCondition is not reassigned after its declaration, so this hidden field
				// always posts an empty value.
				txtBuilder.Append("<input type=\"hidden\" name=\"search_con\" value=\""+HttpUtility.HtmlAttributeEncode(_sqlCondition.ToString())+"\">");
				txtBuilder.Append("</form>");	
				// The page-check script is appended after the form with zongshu as the bound; when
				// there are no results, that bound is 0.
				txtBuilder.Append(JavaScript_Search(zongshu.ToString(),_webPath.ToString()));
				myCommand.Dispose();
				myCommand=null;
				// The connection is set to null after disposal, so the finally block skips it on
				// success; after an exception, finally closes the connection opened above.
				conn.Close();
				conn.Dispose();
				conn=null;
			}
            catch (Exception e)
			{
				string reason="显示数据列表";
				// Failures are logged with the exception source, the message and the original SQL.
				// The method then returns whatever HTML was built before the failure, possibly
				// empty, rather than throwing.
				Log.addErrLog(reason,"显示数据列表出错!["+e.Source+"]["+e.Message+"]"+"sql语句:"+_mySql.ToString()+"");
			}
			finally
			{
				if (conn!=null)
				{
					conn.Close();
				}
			}

			return txtBuilder.ToString();
		}
	}
}
