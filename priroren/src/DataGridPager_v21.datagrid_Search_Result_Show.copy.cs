/*
 * Builds the HTML for a search-results page, after first checking registration with larkLic; an
 * unregistered install gets only a notice showing an encoded drive serial. Request values arrive
 * in a hashtable. The supplied SQL is cut into a table, a field list, a where clause and an order
 * field. The stored procedure "Paging" is then called twice on one connection: once for the total
 * count and once for the current page's rows. Rows become small tables with highlighted excerpts,
 * followed by first/previous/next/last links and a page box inside the form myDataGridSearch,
 * which the VBScript from JavaScript_Search validates.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using larkReg;
using larkLic;
namespace priroren
{
	/// <summary>
	/// 开源数据列表类。支持排序，分页，导出EXCEL
	/// </summary>
	public partial class DataGridPager_v21
	{  
		/// <summary>
		/// Returns a client-side VBScript block in which check_page passes only when the curpage
		/// box is non-empty and checkpage accepts it. Checkpage tests the first, second and last
		/// characters for digits. Because the page box rendered below has maxlength 3, those three
		/// positions cover every character typed. It then requires 1 to _TotalPage, which is
		/// written into the script as a literal; for example, "5" emits pagenum&lt;=5.
		/// </summary>
		private string JavaScript_Search(string _TotalPage,string _webPath)
		{
			System.Text.StringBuilder sblReturnFunction=new System.Text.StringBuilder();
			sblReturnFunction.Append("<SCRIPT LANGUAGE=\"VBSCRIPT\">");
			sblReturnFunction.Append("function check_page()\n");
			sblReturnFunction.Append("	if document.myDataGridSearch.curpage.value<>\"\" then\n");
			sblReturnFunction.Append("		if checkpage=true then \n");
			sblReturnFunction.Append("			check_page=true\n");
			sblReturnFunction.Append("		else\n");
			sblReturnFunction.Append("			check_page=false\n");
			sblReturnFunction.Append("		end if\n");
			sblReturnFunction.Append("	else\n");
			sblReturnFunction.Append("		check_page=false\n");
			sblReturnFunction.Append("	end if\n");
			sblReturnFunction.Append("end function\n");
			sblReturnFunction.Append("'----判断页码输入是否有效\n");
			sblReturnFunction.Append("function checkpage()\n");
			sblReturnFunction.Append("	pagenum=document.myDataGridSearch.curpage.value\n");
			sblReturnFunction.Append("	if pagenum<>\"\"   then\n");
			// Appending "1" before taking the second character gives one-character input a second
			// position to test: "7" becomes "71", and the check reads "1".
			sblReturnFunction.Append("		if ((asc(left(pagenum,1))-asc(\"0\")<0 or asc(left(pagenum,1))-asc(\"0\")>9) or (asc(mid(pagenum&\"1\",2,1))-asc(\"0\")<0 or asc(mid(pagenum&\"1\",2,1))-asc(\"0\")>9) or (asc(right(pagenum,1))-asc(\"0\")<0 or asc(right(pagenum,1))-asc(\"0\")>9)) then\n");
			sblReturnFunction.Append("			msgbox \"请输入数字！\" \n");
			sblReturnFunction.Append("			document.myDataGridSearch.curpage.focus()\n");
			sblReturnFunction.Append("			checkpage=false\n");
			sblReturnFunction.Append("			exit function\n");
			sblReturnFunction.Append("		end if \n");
			sblReturnFunction.Append("		IF pagenum>0 and pagenum<="+ _TotalPage.ToString()+" THEN              \n");
			sblReturnFunction.Append("			checkpage=true\n");
			sblReturnFunction.Append("		ELSE   \n");
			sblReturnFunction.Append("			msgbox \"请输入有效的页号！\" \n");
			sblReturnFunction.Append("			document.myDataGridSearch.curpage.focus()\n");
			sblReturnFunction.Append("			checkpage=false\n");
			sblReturnFunction.Append("			exit function\n");
			sblReturnFunction.Append("		END IF	            \n");
			sblReturnFunction.Append("	ELSE\n");
			sblReturnFunction.Append("		msgbox \"请输入页号！\"\n");
			sblReturnFunction.Append("		document.myDataGridSearch.curpage.focus()\n");
			sblReturnFunction.Append("		checkpage=false\n");
			sblReturnFunction.Append("		exit function\n");
			sblReturnFunction.Append("	END IF	\n");
			sblReturnFunction.Append("end function\n");
			sblReturnFunction.Append("</SCRIPT>");
			return sblReturnFunction.ToString();
		}

		/// <summary>
		/// _htItems is a list of Hashtables, one per output column, keyed by tableWidth,
		/// showFieldName, showFieldValue, linkType, linkUrl and order. The last item's
		/// showFieldValue is sent as the id column. _htItemsRequest holds posted values under
		/// lowercase keys.
		/// </summary>
		public string datagrid_Search_Result_Show(string _search_Text,string _mySql,int _pageSize,string _webPath,string _btnText,ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest,string _KeyMatch,string _keyInclude)
		{
			enCodeClass _enCode=new enCodeClass();
			larkLic.LicClass _lic=new larkLic.LicClass();
			bool _isReg=false;
			// The drive serial is encoded so the notice below can show it as the hardware number;
			// IsReg alone decides whether rendering continues.
			string strReg=_enCode.DriveSerial();
			object o1=(object)strReg;
			strReg=_enCode.enCodeValue(ref o1);
			_isReg=_lic.IsReg();
			_lic=null;
			_enCode=null;
			if(!_isReg)
			{
				return  "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+strReg.ToString()+"</font><br>联系人：李先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13000000000!";
			}

			// Per-column arrays parallel to _htItems; the loop at 377 fills them by key.
			string[] tableWidth = new string[_htItems.Count];
			string[] showFieldName = new string[_htItems.Count];
			string[] showFieldValue = new string[_htItems.Count];
			string[] linkType = new string[_htItems.Count];
			string[] linkUrl = new string[_htItems.Count];
			string[] order = new string[_htItems.Count];

			int orders = 1;
			string search_Text=_search_Text;
			string search_Con = "";
			string s_Condition = "";
			string Issubmit = "";
			string search_type = "";
			string curpage = "";
			string orderby = "";
			string Issubmitlink="";
		
			// Only the keys listed below are read; any other request entry is ignored.
			foreach(DictionaryEntry de in _htItemsRequest)
			{
				string strKey=de.Key.ToString();
				switch(strKey)
				{
						//other items
					case "issubmitlink":
						Issubmitlink= de.Value.ToString();
						break;
					case "issubmit":
						Issubmit=de.Value.ToString();
						break;
					case "search_con":
						search_Con=de.Value.ToString();
						break;
					case "s_field":	//new add
						if(de.Value.ToString().Length>0)
						{
							string _s_Field=de.Value.ToString();
							// When " and" appears after the first character, the last four
							// characters are dropped, on the assumption that the text ends with a
							// trailing " and"; "a=1 and" becomes "a=1".
							int end=_s_Field.IndexOf(" and");
							if(end>0)
							{
								s_Condition=de.Value.ToString().Substring(0,de.Value.ToString().Length-4);
							}
							else
							{
								s_Condition=de.Value.ToString();
							}
						}
						break;
					case "s_condition":		//new add
						search_type=de.Value.ToString();
						break;
					case "search":			//default small button
						search_Text =de.Value.ToString();
						break;
					case "curpage":			//set search page number
						curpage =de.Value.ToString();
						break;
					case "orders":			//Sort field
						orderby =de.Value.ToString();
						break;
				}
			}
			//取页码
			if(curpage=="")
			{
				orders=1;
			}
			else
			{
				if(!int.TryParse(curpage,out orders))
				{
					orders=1;
				}
			}

			int	endx=0;
			string	_myrealsql="";
			string	selectsql="";
			// A match at index 0 counts as "not found" because the test is endx>0. The lowercased
			// text before "order by " is kept so its where clause can be echoed in URLs as
			// search_con.
			endx=_mySql.ToLower().IndexOf("order by ");
			if(endx>0)
			{
				if(selectsql=="")
				{
					selectsql=_mySql.ToLower().Substring(0,endx);
				}
			}
			else
			{
				if(selectsql=="")
				{
					selectsql=_mySql.ToLower().ToString();
				}
			}
			endx=selectsql.IndexOf("where ");

			string	s_condition="";
			if(endx>0)
			{
				// Everything after "where " plus one extra space; "select a from t where x=1 order
				// by a" yields "x=1" followed by two spaces.
				s_condition=selectsql.Substring(endx+6,selectsql.Length-endx-6)+" ";
			}
			else
			{
				s_condition="";
			}


			_myrealsql=_mySql;
			for(int i=0;i<_htItems.Count;i++)
			{
				tableWidth[i] ="";
				showFieldName[i] = "";
				showFieldValue[i] = "";
				linkType[i] = "";
				linkUrl[i] = "";
				order[i] = "";
			}
			
			StringBuilder sbResult=new StringBuilder();
			SqlConnection _sqlCon=null;

			try
			{
				//设置环境变量 Connection String
				string sConnection=ConfigurationManager.AppSettings["ConnectionString"];
				_sqlCon=new SqlConnection();
				_sqlCon.ConnectionString=sConnection;
				_sqlCon.Open();

				SqlCommand _sqlcom=new SqlCommand();

				_sqlcom.Connection=_sqlCon;
			
				//设置参数，执行存储过程
				_sqlcom.CommandType=CommandType.StoredProcedure;
				// The database must already contain a procedure with this name and with the
				// parameters added below.
				_sqlcom.CommandText="Paging";	//1、存储过程名称定义;2、如果是自定义该名称,需要在SQL数据库中手工增加该分页存储过程

				//构造data坐标
				string _showTable = "";
				string _showField="";
				string _showOrder="";
				string _CustomerWhere = "";

				int	_pagesize=_pageSize;
				int _outPutRecord=1;
				int	_Order=0;
				int endx1=0;
				// With an order by, the text after it is the order field, and " asc" or " desc"
				// sets @OrderType to 0 or 1. Take "select id,title from news where k=1 order by id
				// desc": the table part is the lowercased text before "order by", the order field
				// is "id", and the type is 1. Unlike the other parts, the order field keeps its
				// original case.
				endx1=_myrealsql.ToLower().IndexOf("order by ");
				if(endx1>0)
				{
					_showTable =_myrealsql.ToLower().Substring(0,endx1);
					_showOrder=_myrealsql.Substring(endx1+9,_myrealsql.Length-endx1-9);
					endx1=_showOrder.ToLower().IndexOf(" asc");
					if(endx1>0)		//this is asc
					{
						_showOrder=_showOrder.Substring(0,endx1);
						_Order=0;
					}
					else			//this is desc
					{
						endx1=_showOrder.ToLower().IndexOf(" desc");
						if(endx1>0)
						{
							_showOrder=_showOrder.Substring(0,endx1);
							_Order=1;
						}
						else
						{
							_showOrder=_showOrder.ToString();
							_Order=0;
						}
					}
				}
				else
				{
					// Without an order by, the first column of the select list becomes the order
					// field: "select id,title from news" gives "select id", then "id". With no
					// comma the order field stays empty.
					_showTable=_myrealsql.ToLower();
					endx1=_showTable.ToLower().IndexOf(",");
					if(endx1>0)
					{
						_showOrder=_showTable.ToLower().Substring(0,endx1);
						endx1=_showOrder.ToLower().IndexOf("select ");
						if(endx1==0)
						{
							_showOrder=_showOrder.ToLower().Substring(7,_showOrder.Length-7);
						}
						else
						{
							_showOrder=_showOrder.ToLower().Substring(endx1+7,_showOrder.Length-endx1-7);
						}
					}
					_Order=0;
				}

				endx1=0;
				// The where clause is taken from already-lowercased text. Continuing the example,
				// _CustomerWhere becomes "k=1 " and the table part becomes "select id,title from
				// news".
				endx1=_showTable.ToLower().IndexOf(" where ");
				if(endx1>0)
				{
					_CustomerWhere=_showTable.Substring(endx1+7,_showTable.Length-endx1-7);
					_showTable=_showTable.ToLower().Substring(0,endx1);
				}
				else
				{
					_showTable=_showTable.ToLower();
				}

				endx1=0;
				// Splitting on " from " leaves "select id,title" as the field part and "news" as
				// the table name.
				endx1=_showTable.ToLower().IndexOf(" from ");
				if(endx1>0)
				{
					_showField=_showTable.ToLower().Substring(0,endx1);
					_showTable=_showTable.Substring(endx1+6,_showTable.Length-endx1-6);
				}
				else
				{
					_showField=_showTable.ToLower();
				}

				endx1=0;
				// Strips the leading "select " so @showFields receives just "id,title".
				endx1=_showField.ToLower().IndexOf("select ");
				if(endx1==0)
				{
					_showField=_showField.ToLower().Substring(7,_showField.Length-7);
				}
				else
				{
					_showField=_showField.ToLower().Substring(endx1+7,_showField.Length-endx1-7);
				}


				// GetRecordCount=1 asks Paging for the total count, which is read from the column
				// Total.
				_outPutRecord=1; //默认1 为记录总数

				_sqlcom.Parameters.Add("@tableName", SqlDbType.VarChar);
				_sqlcom.Parameters["@tableName"].Value=_showTable;
				_sqlcom.Parameters.Add("@showFields", SqlDbType.VarChar);
				_sqlcom.Parameters["@showFields"].Value=_showField;
				_sqlcom.Parameters.Add("@orderField", SqlDbType.VarChar);
				_sqlcom.Parameters["@orderField"].Value=_showOrder;
				_sqlcom.Parameters.Add("@PageSize", SqlDbType.Int);
				_sqlcom.Parameters["@PageSize"].Value=_pagesize;
				_sqlcom.Parameters.Add("@PageIndex", SqlDbType.Int);
				_sqlcom.Parameters["@PageIndex"].Value=orders;
				_sqlcom.Parameters.Add("@GetRecordCount", SqlDbType.Int);
				_sqlcom.Parameters["@GetRecordCount"].Value=_outPutRecord;
				_sqlcom.Parameters.Add("@OrderType", SqlDbType.Int);
				_sqlcom.Parameters["@OrderType"].Value=_Order;
				_sqlcom.Parameters.Add("@strWhere", SqlDbType.VarChar);
				_sqlcom.Parameters["@strWhere"].Value=_CustomerWhere;	//定制限制权限

				_sqlcom.Parameters.Add("@idName",SqlDbType.VarChar);
				// The id column name comes from the last column definition's showFieldValue.
				_sqlcom.Parameters["@idName"].Value=Convert.ToString(((Hashtable)_htItems[_htItems.Count-1])["showFieldValue"]);	//'定制对应id
				
				
				//执行，获取总记录数
				int _totalRecords=0;
				int PageCount=0;
				// If the reader returns no row, the total stays 0 and the "no information" branch
				// renders.
				SqlDataReader _sqlReader=_sqlcom.ExecuteReader();
				// Clearing the parameters lets the same command be reused for the second call,
				// which adds them all again.
				_sqlcom.Parameters.Clear();	//清除参数
				if(_sqlReader.Read())
				{
					_totalRecords=int.Parse(_sqlReader["Total"].ToString());
				}
				_sqlReader.Close();
				
				// Ceiling division: 45 records at 10 per page give 4+1=5 pages, while 40 give 4. A
				// page size of 0 throws here and is caught by the handler below.
				if(_totalRecords%_pageSize>0)
				{
					PageCount=_totalRecords/_pageSize+1;
				}
				else
				{
					PageCount=_totalRecords/_pageSize;
				}

				string PostUrl=_webPath;
				// _KeyMatch and _keyInclude are appended as given, while the search text and the
				// echoed where clause are URL-encoded.
				PostUrl=_webPath+"?KeyMatch="+_KeyMatch+"&keyInclude="+_keyInclude+"&search_text_search="+HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+HttpUtility.UrlEncode(s_condition.ToString())+"";

				sbResult.Append("<table width=\""+_tableWidth.ToString() +"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				sbResult.Append(" <tr>");
				// Shows the total and the HTML-encoded search text; _btnText on the next line is
				// inserted as raw markup.
				sbResult.Append("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;约有<font color=red>"+_totalRecords.ToString()+"</font>项符合"+"<font color=red>"+HttpUtility.HtmlEncode(_search_Text)+"</font>"+"的查询结果</div></td>");
				sbResult.Append("	<td height=\"20\"  valign=\"middle\" width=\"80%\" align=\"right\">"+_btnText+"</TD>");
				sbResult.Append(" </tr>");
				sbResult.Append("</table>");

				// The form name must stay myDataGridSearch, since the generated VBScript reads
				// document.myDataGridSearch.curpage.
				sbResult.Append("<form action=\""+PostUrl+"\" Method=\"post\" Name=\"myDataGridSearch\" >");
				sbResult.Append("<TABLE width=\""+_tableWidth.ToString()+"\"  border=0 align=\"center\" cellPadding=0 cellSpacing=0>");
				sbResult.Append("<TR class=head_info   onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\"   onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
				sbResult.Append("  <TD width=\"15%\"   height=25 align=right class=head_info>&nbsp;&nbsp;搜&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;索:&nbsp;</TD>");
				sbResult.Append("  <TD align=left>");
				sbResult.Append("   <input name=\"search_text\" type=\"text\" id=\"search_text\"    value=\"\" size=\"24\"  maxlength=\"96\" isNull=\"true\" myType=\"string\" Description=\"搜索内容\" style=\"width:200px;\" >");
				sbResult.Append("    <a href=\"javascript:ok_()\"><img src=\"images/btn_research.jpg\" width=\"60\" height=\"20\" border=\"0\" align=\"absmiddle\"></a> &nbsp;&nbsp;&nbsp;&nbsp;<a href=\"index_search.aspx\"><u>高级搜索</u></a>&nbsp;&nbsp;&nbsp;&nbsp;|&nbsp;&nbsp;&nbsp;&nbsp;<u>搜索帮助</u>    ");
				sbResult.Append("</TR>");
				sbResult.Append("</table>");
			
				// Known keys are copied into the parallel arrays by column index; unknown keys are
				// ignored, and missing ones keep the empty string set earlier.
				for(int i=0;i<_htItems.Count;i++)
				{
					Hashtable htItem =(Hashtable)_htItems[i];
					foreach(DictionaryEntry htDE in htItem)
					{
						string scolumnList=htDE.Key.ToString();
						switch(scolumnList)
						{
							case "tableWidth":
								tableWidth[i]=htDE.Value.ToString();
								break;
							case "showFieldName":
								showFieldName[i]=htDE.Value.ToString();
								break;
							case "showFieldValue":
								showFieldValue[i]=htDE.Value.ToString();
								break;
							case "linkType":
								linkType[i]=htDE.Value.ToString();
								break;
							case "linkUrl":
								linkUrl[i]=htDE.Value.ToString();
								break;
							case "order":
								order[i]=htDE.Value.ToString();
								break;
						}
					}
				}

				if(_totalRecords>0)
				{

					int strCount = 0;
					// Splits on single spaces, so consecutive spaces yield empty entries, which
					// the pattern loop skips. StrCount ends equal to _wordStrings.Length.
					string[] _wordStrings = System.Text.RegularExpressions.Regex.Split(_search_Text," ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

					foreach(string _wordString in _wordStrings)
					{
						strCount = strCount + 1;
					}

					string strhead="";
					// GetRecordCount=0 makes the second Paging call return the rows of page orders
					// instead of the count.
					_outPutRecord=0;	//获取分页后的记录集
					_sqlcom.Parameters.Add("@tableName", SqlDbType.VarChar);
					_sqlcom.Parameters["@tableName"].Value=_showTable;
					_sqlcom.Parameters.Add("@showFields", SqlDbType.VarChar);
					_sqlcom.Parameters["@showFields"].Value=_showField;
					_sqlcom.Parameters.Add("@orderField", SqlDbType.VarChar);
					_sqlcom.Parameters["@orderField"].Value=_showOrder;
					_sqlcom.Parameters.Add("@PageSize", SqlDbType.Int);
					_sqlcom.Parameters["@PageSize"].Value=_pagesize;
					_sqlcom.Parameters.Add("@PageIndex", SqlDbType.Int);
					_sqlcom.Parameters["@PageIndex"].Value=orders;
					_sqlcom.Parameters.Add("@GetRecordCount", SqlDbType.Int);
					_sqlcom.Parameters["@GetRecordCount"].Value=_outPutRecord;
					_sqlcom.Parameters.Add("@OrderType", SqlDbType.Int);
					_sqlcom.Parameters["@OrderType"].Value=_Order;
					_sqlcom.Parameters.Add("@strWhere", SqlDbType.VarChar);
					_sqlcom.Parameters["@strWhere"].Value=_CustomerWhere;	//定制限制权限

					_sqlcom.Parameters.Add("@idName",SqlDbType.VarChar);
					_sqlcom.Parameters["@idName"].Value=showFieldValue[(showFieldValue.Length-1)].ToString();	//'定制对应id
					
					_sqlReader=_sqlcom.ExecuteReader();
					_sqlcom.Parameters.Clear();	//清除参数
					while(_sqlReader.Read())
					{
						sbResult.Append("<TABLE width=98% border=0 align=\"center\" cellPadding=0 cellSpacing=0>");
						sbResult.Append("<TR >");
						// Column positions are fixed. Index 0 is the clickable title. Index 5
						// supplies edid for the detail window. Index 1 is shown in brackets after
						// dropping its first two characters and collapsing ",," to ",". A value
						// shorter than two characters throws and ends in the catch below.
						sbResult.Append("          <TD   height=25 colspan=\"2\" style=\"color:#333333\" > <label style='cursor:hand;' onclick=\"window.open('km_info_detail.aspx?flag=detail&edid="+HttpUtility.UrlEncode(_sqlReader[showFieldValue[5].ToString()].ToString())+"','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" ><u>"+_sqlReader[showFieldValue[0].ToString()].ToString()+"</u></label>&nbsp;&nbsp;&nbsp;【&nbsp;"+HttpUtility.HtmlEncode((_sqlReader[showFieldValue[1].ToString()].ToString().Substring(2,_sqlReader[showFieldValue[1].ToString()].ToString().Length-2)).Replace(",,",","))+"&nbsp;】</TD>");

						strhead=_sqlReader[showFieldValue[2].ToString()].ToString();
						string _wordPattern="";
						// Each word is HTML-encoded and then regex-escaped, so it matches the
						// encoded form of the text. The search "a b" gives the pattern "a|b".
						// Replace then wraps every case-sensitive match as <font
						// color=red>match</font>.
						for(int j=0;j<strCount;j++)
						{
							if(_wordStrings[j].Length>0)
							{
								_wordPattern+=(_wordPattern.Length>0?"|":"")+System.Text.RegularExpressions.Regex.Escape(HttpUtility.HtmlEncode(_wordStrings[j].ToString()));
							}
						}
						if(_wordPattern.Length>0)
						{
							strhead=System.Text.RegularExpressions.Regex.Replace(strhead,_wordPattern,"<font color=red>$0</font>");
						}

						sbResult.Append("        </TR><TR>");
						sbResult.Append("          <TD   height=25 colspan=\"2\" >..."+strhead+"...</TD>");
						sbResult.Append("        </TR>");
						sbResult.Append("        <TR >");
						// Columns 3 and 4 are HTML-encoded and shown together in parentheses under
						// the excerpt.
						sbResult.Append("          <TD   height=25 colspan=\"2\">("+HttpUtility.HtmlEncode(_sqlReader[showFieldValue[3].ToString()].ToString())+"&nbsp;&nbsp;&nbsp;&nbsp;"+HttpUtility.HtmlEncode(_sqlReader[showFieldValue[4].ToString()].ToString())+")</TD>");
						sbResult.Append("        </TR>");
						sbResult.Append("       <TR>");
						sbResult.Append("          <TD  colspan=\"2\" background=images/line.gif></TD>");
						sbResult.Append("        </TR>");
						sbResult.Append("</table>");
					}

					_sqlReader.Close();
					_sqlReader.Dispose();
				
					//输出分页记录
					if(PageCount>0)
					{
						sbResult.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >");
						sbResult.Append("<tr> "+"<td>");
						string _nextPageUrl = "";
						string _nextPageUrl1 = "";
						string _previousPageUrl = "";
						string _previousPageUrl1 = "";
						string _endPageUrl = "";
						string _endPageUrl1 = "";

						_nextPageUrl = "";
						_nextPageUrl1 = "";
						_previousPageUrl = "";
						_previousPageUrl1 = "";
						_endPageUrl = "";
						_endPageUrl1 = "";

						// The variable names do not match their final roles. The four URLs are, in
						// order, page 1, orders-1, orders+1 and PageCount. With orders=3 and
						// PageCount=5 they point to pages 1, 2, 4 and 5. These URLs carry only the
						// search text and condition, not KeyMatch or keyInclude.
						_endPageUrl=_webPath.ToString()+"?";
						_nextPageUrl=_endPageUrl+ "curpage=1"+"&search_text_search="+HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+HttpUtility.UrlEncode(s_condition.ToString())+"";
						_nextPageUrl1 =_endPageUrl + "curpage="+(orders-1)+"&search_text_search="+HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+HttpUtility.UrlEncode(s_condition.ToString())+"";
						_previousPageUrl =_endPageUrl + "curpage="+(orders+1)+"&search_text_search="+HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+HttpUtility.UrlEncode(s_condition.ToString())+"";
						_previousPageUrl1 = _endPageUrl + "curpage="+PageCount+"&search_text_search="+HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+HttpUtility.UrlEncode(s_condition.ToString())+"";
						_endPageUrl = "<a class=pagelink href=\"" + _nextPageUrl.ToString()+ "\">首页</a>&nbsp;";
						_endPageUrl1 = "<a class=pagelink href=\"" + _nextPageUrl1.ToString() + "\">上一页</a>&nbsp;";
						_nextPageUrl = "<a class=pagelink href=\"" + _previousPageUrl.ToString() + "\">下一页</a>&nbsp;";
						_nextPageUrl1 = "<a class=pagelink href=\"" + _previousPageUrl1.ToString()+ "\">末页</a>&nbsp;";
						// Page 1 shows first and previous as plain text, and the last page does
						// the same for next and last. A single-page result shows all four as text.
						if(orders==1)
						{
							_endPageUrl="首页&nbsp;";
							_endPageUrl1 = "上一页&nbsp;";
						}
						if(PageCount==orders)
						{
							_nextPageUrl="下一页&nbsp;";
							_nextPageUrl1="末页&nbsp;";
						}
						sbResult.Append("<div align=\"right\" class=\"body_content_subject_detail\">[&nbsp;"+_endPageUrl.ToString()+"&nbsp;|&nbsp;"+ _endPageUrl1.ToString()+ "&nbsp;|&nbsp;"+_nextPageUrl.ToString()+"&nbsp;|&nbsp;"+_nextPageUrl1.ToString()+"&nbsp;] &nbsp;&nbsp;&nbsp;");
						sbResult.Append("第&nbsp;"+orders.ToString()+"&nbsp;页&nbsp;转");
						// The maxlength of 3 here is what lets checkpage's three character tests
						// cover the whole entry.
						sbResult.Append("<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">");
						sbResult.Append("/"+PageCount.ToString()+"页&nbsp; </div>");
						sbResult.Append("</table>");
						sbResult.Append("");
					}
				}
				else
				{
					// Rendered when the count call reports zero records; no paging bar or second
					// procedure call follows.
					sbResult.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					sbResult.Append("<tr class = \"body_content_subject_detail\" height=400px> ");
					sbResult.Append("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>");
					sbResult.Append("</tr>");
					sbResult.Append("</table> ");
				}

				// An empty hidden search_con field is posted with the form alongside the query
				// string.
				sbResult.Append("<input type=\"hidden\" name=\"search_con\" value=\"\">");
				sbResult.Append("</form>");
				// PageCount becomes the upper bound in the validation script; when there are zero
				// records it is 0, so every typed page is rejected.
				sbResult.Append(JavaScript_Search(PageCount.ToString(),_webPath.ToString()));


				// Resources are released here on the success path; setting _sqlCon to null keeps
				// the finally block from closing it again.
				_sqlcom.Dispose();
				_sqlcom=null;
				_sqlCon.Close();
				_sqlCon.Dispose();
				_sqlCon=null;
			}
			catch (Exception e)
			{
				// The error is logged with its source, message and the full SQL, and is not
				// rethrown, so the caller receives whatever HTML was built before the failure.
				string _msg="显示数据列表";
				Log.addErrLog(_msg,"显示数据列表出错!["+e.Source+"]["+e.Message+"]"+"sql语句:"+_mySql.ToString()+"");
			}
			finally
			{
				// Closes the connection only when an exception left it open, since the success
				// path has already nulled it.
				if(_sqlCon!=null)
				{
					_sqlCon.Close();
				}
			}
			return sbResult.ToString();
		}
	}
}
