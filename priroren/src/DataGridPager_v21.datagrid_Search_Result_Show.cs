/*
 * Builds the HTML for a full-text search result page. After a licence check, it copies known
 * request values out of a Hashtable and cuts the caller's SQL text into the pieces the "Paging"
 * stored procedure takes. It calls that procedure twice on one command: first for a total count,
 * then for the rows of the requested page. Each row becomes a small block with the search words
 * highlighted, followed by a pager and the VBScript page check that JavaScript_Search produces
 * from the total page count. Exceptions inside the database block are logged, and whatever HTML
 * was already built is returned.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using larkReg;
using larkLic;

namespace priroren
{
	/// <summary>
	/// DataGridPager 的摘要说明。
	/// </summary>
	public partial class DataGridPager_v21
	{
		#region Javascript

		//JavaScript new 原先的信息选择
		private string JavaScript_Search( string _TotalPage ,string _webPath)
		{
			// Builds the page-number check as VBScript text. check_page defers to checkpage, which
			// rejects an empty box, a non-digit entry or a number outside 1.._TotalPage. On
			// rejection it shows a message box and puts focus back on the curpage box. _TotalPage
			// is the only value spliced into the script.
			StringBuilder strJs= new StringBuilder();

			strJs.Append("<SCRIPT LANGUAGE=\"VBSCRIPT\">");
			strJs.Append("function check_page()\n");
			strJs.Append("	if document.myDataGridSearch.curpage.value<>\"\" then\n");
			strJs.Append("		if checkpage=true then \n");
			strJs.Append("			check_page=true\n");
			strJs.Append("		else\n");
			strJs.Append("			check_page=false\n");
			strJs.Append("		end if\n");
			strJs.Append("	else\n");
			strJs.Append("		check_page=false\n");
			strJs.Append("	end if\n");
			strJs.Append("end function\n");
			strJs.Append("'----判断页码输入是否有效\n");
			strJs.Append("function checkpage()\n");
			strJs.Append("	pagenum=document.myDataGridSearch.curpage.value\n");
			strJs.Append("	if pagenum<>\"\"   then\n");
			// Tests three characters: the first, the second (pagenum&"1" makes a one-character
			// entry test "1" there) and the last. The curpage box is limited to three characters,
			// so these positions cover the whole entry. For "12" the tested characters are "1",
			// "2" and "2".
			strJs.Append("		if ((asc(left(pagenum,1))-asc(\"0\")<0 or asc(left(pagenum,1))-asc(\"0\")>9) or (asc(mid(pagenum&\"1\",2,1))-asc(\"0\")<0 or asc(mid(pagenum&\"1\",2,1))-asc(\"0\")>9) or (asc(right(pagenum,1))-asc(\"0\")<0 or asc(right(pagenum,1))-asc(\"0\")>9)) then\n");
			strJs.Append("			msgbox \"请输入数字！\" \n");
			strJs.Append("			document.myDataGridSearch.curpage.focus()\n");
			strJs.Append("			checkpage=false\n");
			strJs.Append("			exit function\n");
			strJs.Append("		end if \n");
			// The upper bound is fixed when the page is rendered. A 7-page result produces
			// "pagenum<=7", so the check reflects the count at render time.
			strJs.Append("		IF pagenum>0 and pagenum<="+_TotalPage.ToString() +" THEN              \n");
			strJs.Append("			checkpage=true\n");
			strJs.Append("		ELSE   \n");
			strJs.Append("			msgbox \"请输入有效的页号！\" \n");
			strJs.Append("			document.myDataGridSearch.curpage.focus()\n");
			strJs.Append("			checkpage=false\n");
			strJs.Append("			exit function\n");
			strJs.Append("		END IF	            \n");
			strJs.Append("	ELSE\n");
			strJs.Append("		msgbox \"请输入页号！\"\n");
			strJs.Append("		document.myDataGridSearch.curpage.focus()\n");
			strJs.Append("		checkpage=false\n");
			strJs.Append("		exit function\n");
			strJs.Append("	END IF	\n");
			strJs.Append("end function\n");
			strJs.Append("</SCRIPT>");
			return strJs.ToString();
		}
		#endregion

		/// <summary>
		/// 搜索结果信息日志,全文检索使用
		/// </summary>
		/// <returns>string</returns>
		public string datagrid_Search_Result_Show( string _search_Text,string _mySql,int _pageSize,
			string _webPath,string _btnText,ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest,
			string _KeyMatch,string _keyInclude)
		{
			enCodeClass en = new enCodeClass();
			LicClass lic = new LicClass();
			bool isRegClass =false;
			// The raw drive serial is boxed so it can be passed by ref into enCodeValue. The
			// returned encoded string replaces it, and only that form appears in the notice.
			string DriveSerial = en.DriveSerial();
			object DriveSerialo=DriveSerial;
			DriveSerial=en.enCodeValue(ref DriveSerialo);
			isRegClass=lic.IsReg();
			lic=null;
			en = null;
			// When the licence check fails, the method returns just the notice with the encoded
			// hardware value and does no database work.
			if (isRegClass==false)
			{
				return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>" + DriveSerial.ToString() + "</font><br>联系人：李先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13000000000!";
			}
			// Six parallel arrays, one slot per column hashtable in _htItems. Index i in each
			// array describes the same column, and row rendering later reads the values by fixed
			// positions 0 to 5.
			string[] show_Item_tableWidth=new string[_htItems.Count];
			string[] show_Item_Name=new string[_htItems.Count];
			string[] show_Item_Value=new string[_htItems.Count];
			string[] show_Item_tableLink=new string[_htItems.Count];
			string[] show_Item_LinkUrl=new string[_htItems.Count];
			string[] show_Item_order=new string[_htItems.Count];
			// The 1-based page number sent as @PageIndex and used to build the previous/next pager
			// links.
			int pPaging_Index_tmp=1;

			string day_value=_search_Text;
			string search_text="";
			string strLink="";
			string issubmit="";
			string search_con="";
			string s_field="";
			string s_condition="";
			string orders="";
			string curpage="";
			//检查传送过来的参数
			foreach (DictionaryEntry var in _htItemsRequest )
			{
				// Only the listed keys are read; others are ignored. Both "issubmit" and "search"
				// write to issubmit, so if both are present the one enumerated last wins, and
				// Hashtable enumeration order is not defined.
				switch( var.Key.ToString() )
				{
					case "issubmitlink":
						strLink=var.Value.ToString();
						break;
					case "issubmit":
						issubmit=var.Value.ToString();
						break;
					case "search_con":
						search_con=var.Value.ToString();
						break;
					case "s_field":
						if	( var.Value.ToString().Length>0)
						{
							string ss=var.Value.ToString();
							int ishave=ss.IndexOf(" and");
							// A trailing " and" is dropped. For "a=1 and", the text from the last
							// " and" trims to "and", so the last four characters go, leaving
							// "a=1". In "a=1 and b=2" text follows the last " and", so the value
							// is kept whole. The ishave>0 test ignores an " and" at position 0.
							if	(ishave>0 && ss.Substring(ss.LastIndexOf(" and")).Trim() == "and")
							{
								s_field=var.Value.ToString().Substring(0,var.Value.ToString().Length-4);//查询字段
							}
							else
							{
								s_field=var.Value.ToString() ;//查询字段
							}
						}
						break;
					case "s_condition":
						s_condition=var.Value.ToString();//查询条件
						break;
					case "search":
						issubmit=var.Value.ToString();//查询
						break;
					case "curpage":
						curpage=var.Value.ToString();//当前访问页码
						break;
					case "orders":
						orders=var.Value.ToString();
						break;
				}
			}
			if( curpage=="")
			{
				pPaging_Index_tmp=1;
			}
			else           
			{
				// TryParse sets the out value to 0 on failure, so it is reset to 1 here. A
				// parsable value such as "0" or "-3" is passed on unchanged.
				if(!int.TryParse(curpage,out pPaging_Index_tmp))
				{
					pPaging_Index_tmp=1;
				}
			}
			
			int intWhere=0;
			string strWhere="";
			string mySqlis="";

			// strWhereTmpSql is the caller's condition text, lowercased, cut before any ORDER BY,
			// with a space appended. It travels in the form action and pager URLs as search_con.
			// For "SELECT id,t FROM n WHERE k=1 ORDER BY id" it is "k=1" followed by two spaces. A
			// match at index 0 counts as absent because the tests are >0.
			intWhere=_mySql.ToLower().IndexOf("order by ");
			if	(intWhere>0)
			{
				if	(mySqlis=="")
				{
					mySqlis=_mySql.ToLower().Substring(0,intWhere) ; 
				}
			}
			else
			{
				if	(mySqlis=="")
				{
					mySqlis=_mySql.ToLower().ToString();
				}
			}

			intWhere=mySqlis.IndexOf("where ");
			string strWhereTmpSql="" ;
			if	(intWhere>0)
			{
				strWhereTmpSql=mySqlis.Substring(intWhere+6,mySqlis.Length-intWhere-6)+" ";
			}
			// strWhere keeps the caller's casing, so the order field cut from it keeps its case
			// while the other pieces are lowercased.
			strWhere=_mySql;
			//初始化没有的参数
			for(int i=0;i<_htItems.Count;i++)
			{
				show_Item_tableWidth[i]="" ;
				show_Item_Name[i]="" ;
				show_Item_Value[i]="" ;
				show_Item_tableLink[i]="" ;
				show_Item_LinkUrl[i]="" ;
				show_Item_order[i]="" ;
			}
			// strItem is returned even after an exception, so a failure part-way yields whatever
			// HTML was appended up to that point.
			StringBuilder strItem=new StringBuilder();
			SqlConnection conn = null;
			try
			{
					//从配置文件中取得数据库连接调用SqlClient 库的 SqlConnectionClass 类完成以下功能
					String strConnString = ConfigurationManager.AppSettings["ConnectionString"] ;
					//取得链接对象
					conn = new SqlConnection() ;
					//传参数s
					conn.ConnectionString = strConnString;
					//连接连接
					conn.Open() ;
					//实例化mySqlCommand类
					SqlCommand cmd = new SqlCommand() ;
					//传参数给mySqlCommand的链接conn
					cmd.Connection = conn ;
					//要执行的SQL语句
					cmd.CommandType = CommandType.StoredProcedure ;
					//命令语句
					cmd.CommandText = "Paging" ;

					//---------------------------------------
					String tableName="";
					String showFields="";
					String orderField="";
					String tmpSql="";		//tmp
					String whereSql="";
					
					int PageSize=_pageSize;
					int PageIndex=1;
					int GetRecordCount=0;
					int OrderType=0;	// 0升序 1降序

					int i=0;
					// Example: "SELECT id,title FROM news WHERE k=1 ORDER BY id DESC" gives tmpSql
					// "select id,title from news where k=1 " and orderField "id DESC". Then "
					// desc" is found, so orderField becomes "id" and OrderType 1. With neither "
					// asc" nor " desc", the whole tail after ORDER BY is the order field and
					// OrderType is 0.
					i=strWhere.ToLower().IndexOf("order by ");
					if	( i>0 )
					{
						tmpSql=strWhere.ToLower().Substring(0,i);
						orderField=strWhere.Substring(i+9,strWhere.Length-i-9);

						i=orderField.ToLower().IndexOf(" asc");
						if	(i>0)
						{
							orderField=orderField.Substring(0,i);
							OrderType=0;
						}
						else
						{
							i=orderField.ToLower().IndexOf(" desc");
							if	(i>0)
							{
								orderField=orderField.Substring(0,i);
								OrderType=1;
							}
							else
							{
								orderField=orderField.ToString();
								OrderType=0;
							}
						}
					}
					else
					{
						// Without ORDER BY, the first selected column is used. "select id,title
						// from news" is cut at the first comma to "select id", then "select " is
						// removed, giving "id". With no comma, orderField stays empty.
						tmpSql=strWhere.ToLower();	

						i=tmpSql.ToLower().IndexOf(",");
						if	(i>0)
						{
							orderField=tmpSql.ToLower().Substring(0,i);
							i=orderField.ToLower().IndexOf("select ");
							if	(i==0)
							{
								orderField=orderField.ToLower().Substring(7,orderField.Length-7);
							}
							else
							{
								orderField=orderField.ToLower().Substring(i+7,orderField.Length-i-7);
							}
						}
						OrderType=0;
					}
					//取查询条件
					i=0;
					// The space-delimited " where " splits the lowercased text. whereSql gets the
					// condition, e.g. "k=1 ", and tmpSql keeps "select id,title from news".
					i=tmpSql.ToLower().IndexOf(" where ");
					if	(i>0)
					{
						whereSql=tmpSql.Substring(i+7,tmpSql.Length-i-7);
						tmpSql=tmpSql.ToLower().Substring(0,i);
					}
					else
					{
						tmpSql=tmpSql.ToLower();
					}
			
					//取出数值
					i=0;
					i=tmpSql.ToLower().IndexOf(" from ");
					if	(i>0)
					{
						// From here tableName holds the column list and tmpSql the table ("select
						// id,title" and "news"). The first call therefore passes tmpSql as
						// @tableName and tableName as @showFields. The second call moves them into
						// variables whose names match their contents.
						tableName=tmpSql.ToLower().Substring(0,i);
						tmpSql=tmpSql.Substring(i+6,tmpSql.Length-i-6);
					}
					else
					{
						tableName=tmpSql.ToLower();
					}
			
					i=0;
					i=tableName.ToLower().IndexOf("select ");
					if	(i==0)
					{
						// Removes the leading "select ", leaving e.g. "id,title".
						tableName=tableName.ToLower().Substring(7,tableName.Length-7);
					}
					else
					{
						tableName=tableName.ToLower().Substring(i+7,tableName.Length-i-7);
					}

					// A non-zero GetRecordCount makes this first call the count request. The code
					// then reads a Total column from the first returned row.
					GetRecordCount=1;
					//是否返回记录总数, 非 0 值则返回
				
					cmd.Parameters.Add("@tableName", SqlDbType.VarChar) ;
					//参数值
					cmd.Parameters["@tableName"].Value=tmpSql;      
		       
					cmd.Parameters.Add("@showFields", SqlDbType.VarChar) ;
					//参数值
					cmd.Parameters["@showFields"].Value=tableName; 

					cmd.Parameters.Add("@orderField", SqlDbType.VarChar) ;
					//参数值
					cmd.Parameters["@orderField"].Value=orderField; 

					cmd.Parameters.Add("@PageSize", SqlDbType.Int) ;
					//参数值
					cmd.Parameters["@PageSize"].Value=PageSize; 
						        
					cmd.Parameters.Add("@PageIndex", SqlDbType.Int) ;
					//参数值
					cmd.Parameters["@PageIndex"].Value=pPaging_Index_tmp; 

					cmd.Parameters.Add("@GetRecordCount", SqlDbType.Int) ;
					//参数值
					cmd.Parameters["@GetRecordCount"].Value=GetRecordCount; 
						        
					cmd.Parameters.Add("@OrderType", SqlDbType.Int) ;
					//参数值
					cmd.Parameters["@OrderType"].Value=OrderType; 
						        
					cmd.Parameters.Add("@strWhere", SqlDbType.VarChar) ;
					//参数值
					cmd.Parameters["@strWhere"].Value=whereSql; 

					int pPaging_TotalRecord_tmp=0;
					int pPaging_Total_Pages_tmp=0;
					 
					//取得SQLDataReaderClass 的对象实例
					SqlDataReader reader ;
					//使用SQLDataReaderClass 的对象实例执行SQLCommand 的只返回记录集的ExecuteReader 函数返回一个数据流
					reader = cmd.ExecuteReader() ;
					// Clearing the collection lets the same command be filled again for the row
					// query without carrying this call's parameters along.
					cmd.Parameters.Clear();
					//判断读取数据流中的数据
					if(reader.Read())
					{
						//返回记录总数
						pPaging_TotalRecord_tmp=int.Parse(reader["Total"].ToString());
					}
					reader.Close();
					//求总页数
					if (pPaging_TotalRecord_tmp%_pageSize>0)
					{
						pPaging_Total_Pages_tmp=pPaging_TotalRecord_tmp/_pageSize+1;
					}
					else
					{
						pPaging_Total_Pages_tmp=pPaging_TotalRecord_tmp/_pageSize;
					}
					#region 内容开始
					string isNew="";

					// The form action repeats KeyMatch, keyInclude, the search text and the where
					// condition, each URL-encoded, so a posted page number arrives with the same
					// search.
					string webPath=_webPath+"?KeyMatch="+System.Web.HttpUtility.UrlEncode(_KeyMatch)+"&keyInclude="+System.Web.HttpUtility.UrlEncode(_keyInclude)+"&search_text_search="+System.Web.HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+System.Web.HttpUtility.UrlEncode(strWhereTmpSql.ToString())+"";
					string shownSearchText=System.Web.HttpUtility.HtmlEncode(_search_Text);
					//按主页布局
					strItem.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
					strItem.Append(" <tr>");
					// The search text is HTML-encoded first, and replacing the whole string with
					// itself wraps all of it in red. _btnText on the next line is inserted as
					// given.
					strItem.Append("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;约有<font color=red>"+pPaging_TotalRecord_tmp+"</font>项符合"+shownSearchText.Replace(shownSearchText,"<font color=red>"+shownSearchText+"</font>")+"的查询结果</div></td>");
					strItem.Append("	<td height=\"20\"  valign=\"middle\" width=\"80%\" align=\"right\">"+_btnText+"</TD>");
					strItem.Append(" </tr>");
					strItem.Append("</table>");
					strItem.Append("<form action=\""+webPath	+"\" Method=\"post\" Name=\"myDataGridSearch\" >");
					//-------------------------选择信息
					strItem.Append("<TABLE width=\""+_tableWidth.ToString()+"\"  border=0 align=\"center\" cellPadding=0 cellSpacing=0>");
					strItem.Append("<TR class=head_info   onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\"   onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
					strItem.Append("  <TD width=\"15%\"   height=25 align=right class=head_info>&nbsp;&nbsp;搜&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;索:&nbsp;</TD>");
					strItem.Append("  <TD align=left>");
					strItem.Append("   <input name=\"search_text\" type=\"text\" id=\"search_text\"    value=\"\" size=\"24\"  maxlength=\"96\" isNull=\"true\" myType=\"string\" Description=\"搜索内容\" style=\"width:200px;\" >");
					strItem.Append("    <a href=\"javascript:ok_()\"><img src=\"images/btn_research.jpg\" width=\"60\" height=\"20\" border=\"0\" align=\"absmiddle\"></a> &nbsp;&nbsp;&nbsp;&nbsp;<a href=\"index_search.aspx\"><u>高级搜索</u></a>&nbsp;&nbsp;&nbsp;&nbsp;|&nbsp;&nbsp;&nbsp;&nbsp;<u>搜索帮助</u>    ");
					strItem.Append("</TR>");
					strItem.Append("</table>");
					//检查数据库配置
					for (i=0;i<_htItems.Count;i++)
					{
						// Each config entry is read with as, so an entry that is not a Hashtable
						// becomes null and the foreach throws into the catch.
						Hashtable itemTable=_htItems[i] as Hashtable  ;
						//字段的内容
						foreach(DictionaryEntry  var in itemTable )
						{
							switch( var.Key.ToString() )
							{
								case "tableWidth":
									show_Item_tableWidth[i] =var.Value.ToString();
									break;
								case "showFieldName":
									show_Item_Name[i]=var.Value.ToString();
									break;
								case "showFieldValue":
									show_Item_Value[i]=var.Value.ToString();
									break;
								case "linkType":
									show_Item_tableLink[i]=var.Value.ToString();
									break;
								case "linkUrl":
									show_Item_LinkUrl[i] =var.Value.ToString();
									break;
								case "order":
									show_Item_order[i] =var.Value.ToString();
									break;	
							}
						}
					}
			
					//根据数据库记录添加相应的数据
					if	(pPaging_TotalRecord_tmp>0)
					{
						//看有多少项记录
						int allItemCount=0;
						// The search text is split on single spaces into highlight words. Repeated
						// spaces leave empty entries, which the highlight loop skips. allItemCount
						// ends equal to btObject.Length.
						string[] btObject=Regex.Split(_search_Text," ",RegexOptions.IgnoreCase);						
						foreach (string fe in btObject)
						{
							allItemCount=allItemCount+1;
						}
						string sTmp="";
						//调用存储过程
						showFields=tableName;
						tableName=tmpSql;
						PageSize=_pageSize;
						PageIndex=pPaging_Index_tmp;
						GetRecordCount=0;
						//是否返回记录总数, 非 0 值则返回
						strWhere=whereSql;
					
						cmd.Parameters.Add("@tableName", SqlDbType.VarChar) ;
						//参数值
						cmd.Parameters["@tableName"].Value=tableName;      
		       
						cmd.Parameters.Add("@showFields", SqlDbType.VarChar) ;
						//参数值
						cmd.Parameters["@showFields"].Value=showFields; 

						cmd.Parameters.Add("@orderField", SqlDbType.VarChar) ;
						//参数值
						cmd.Parameters["@orderField"].Value=orderField; 

						cmd.Parameters.Add("@PageSize", SqlDbType.Int) ;
						//参数值
						cmd.Parameters["@PageSize"].Value=PageSize; 
						        
						cmd.Parameters.Add("@PageIndex", SqlDbType.Int) ;
						//参数值
						cmd.Parameters["@PageIndex"].Value=PageIndex; 

						cmd.Parameters.Add("@GetRecordCount", SqlDbType.Int) ;
						//参数值
						cmd.Parameters["@GetRecordCount"].Value=GetRecordCount; 
						        
						cmd.Parameters.Add("@OrderType", SqlDbType.Int) ;
						//参数值
						cmd.Parameters["@OrderType"].Value=OrderType; 
						        
						cmd.Parameters.Add("@strWhere", SqlDbType.VarChar) ;
						//参数值
						cmd.Parameters["@strWhere"].Value=strWhere; 

						reader = cmd.ExecuteReader() ;
						cmd.Parameters.Clear();
						while(reader.Read())
						{
							strItem.Append("<TABLE width=98% border=0 align=\"center\" cellPadding=0 cellSpacing=0>");
							strItem.Append("<TR >");
							// Columns are taken by fixed position from show_Item_Value: [5] feeds
							// the edid value of the detail window, [0] the clickable label, [1]
							// the bracketed text, [2] the snippet, and [3] and [4] the
							// parenthesised line. So _htItems needs at least six entries. The [1]
							// value loses its first two characters and ",," becomes ",": "xxa,,b"
							// shows "a,b". A value shorter than two characters throws.
							strItem.Append("          <TD   height=25 colspan=\"2\" style=\"color:#333333\" > <label style='cursor:hand;' onclick=\"window.open('km_info_detail.aspx?flag=detail&edid="+reader[show_Item_Value[5].ToString()].ToString()+"','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" ><u>"+reader[show_Item_Value[0].ToString()].ToString()+"</u></label>"+"&nbsp;&nbsp;&nbsp;【&nbsp;"+System.Web.HttpUtility.HtmlEncode(reader[show_Item_Value[1].ToString()].ToString().Substring(2,reader[show_Item_Value[1].ToString()].ToString().Length-2).Replace(",,",","))+"&nbsp;】</TD>");
							isNew=reader[show_Item_Value[2].ToString()].ToString() ;
							for (int l=0;l<allItemCount;l++)
							{
								// string.Replace is ordinal and case-sensitive, so only exact-case
								// occurrences of each word get wrapped in red.
								if (btObject[l].Length > 0)
								isNew=isNew.Replace(btObject[l].ToString(),"<font color=red>"+btObject[l].ToString()+"</font>");
							}
							strItem.Append("        </TR><TR>");		
							strItem.Append("          <TD   height=25 colspan=\"2\" >..."+isNew+"...</TD>");
							strItem.Append("        </TR>");		
							//搜索时显示的内容
							strItem.Append("        <TR >");
							strItem.Append("          <TD   height=25 colspan=\"2\">("+System.Web.HttpUtility.HtmlEncode(reader[show_Item_Value[3].ToString()].ToString())+"&nbsp;&nbsp;&nbsp;&nbsp;"+System.Web.HttpUtility.HtmlEncode(reader[show_Item_Value[4].ToString()].ToString())+")</TD>");
							strItem.Append("        </TR>");		
							strItem.Append("       <TR>");
							strItem.Append("          <TD  colspan=\"2\" background=images/line.gif></TD>");
							strItem.Append("        </TR>");		
							strItem.Append("</table>");
						}
						reader.Close();
						reader.Dispose();
						//------------------分页
						if (pPaging_Total_Pages_tmp>0)
						{
							strItem.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >");
							strItem.Append("<tr> <td>");
							//分页
							string pp_Strat_Page=""; 
							string pp_Pre_Page="";
							string pp_Next_Page="";
							string pp_Back_Page="";
							string ppShowBar="";
							string ppCSSContent="";
							string ppLink="";

							//取出地址栏中变量并替换
							ppLink=_webPath.ToString()+"?";
							// The pager links carry curpage, the search text and the where
							// condition, but not KeyMatch or keyInclude.
							pp_Strat_Page=ppLink+"curpage=1&search_text_search="+System.Web.HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+System.Web.HttpUtility.UrlEncode(strWhereTmpSql.ToString())+"";//首页
							pp_Pre_Page=ppLink+"curpage="+(pPaging_Index_tmp-1)+"&search_text_search="+System.Web.HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+System.Web.HttpUtility.UrlEncode(strWhereTmpSql.ToString())+"";	//上一页
							pp_Next_Page=ppLink+"curpage="+(pPaging_Index_tmp+1)+"&search_text_search="+System.Web.HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+System.Web.HttpUtility.UrlEncode(strWhereTmpSql.ToString())+"";//下一页
							pp_Back_Page=ppLink+"curpage="+pPaging_Total_Pages_tmp+"&search_text_search="+System.Web.HttpUtility.UrlEncode(_search_Text.ToString())+"&search_con="+System.Web.HttpUtility.UrlEncode(strWhereTmpSql.ToString())+"";//末页

							// From here the four variables hold anchor HTML instead of URLs, and
							// ppLink is reused for the next-page anchor.
							ppShowBar="<a class=pagelink href=\""+pp_Strat_Page.ToString()+"\">首页</a>&nbsp;";	//1
							ppCSSContent="<a class=pagelink href=\""+pp_Pre_Page.ToString()+"\">上一页</a>&nbsp;";//2
							ppLink="<a class=pagelink href=\""+pp_Next_Page.ToString()+"\">下一页</a>&nbsp;";		//3
							pp_Back_Page="<a class=pagelink href=\""+pp_Back_Page.ToString()+"\">末页</a>&nbsp;";	//4
							// On page 1, first/previous become plain text, hiding the curpage=0
							// link built above. On the last page, next/last do the same. With a
							// single page both apply, so no pager link is active.
							if	( pPaging_Index_tmp==1) 
							{
								ppShowBar="首页&nbsp;";
								ppCSSContent="上一页&nbsp;";
							}
							if	( pPaging_Total_Pages_tmp==pPaging_Index_tmp)
							{
								ppLink="下一页&nbsp;";
								pp_Back_Page="末页&nbsp;";
							}
							//首页 上一页 下一页 末页 第页
							strItem.Append("<div align=\"right\" class=\"body_content_subject_detail\">[&nbsp;"+ppShowBar.ToString()	+"&nbsp;|&nbsp;"+ppCSSContent.ToString()	+"&nbsp;|&nbsp;"+ppLink.ToString()	+"&nbsp;|&nbsp;"+pp_Back_Page.ToString()	+"&nbsp;] &nbsp;&nbsp;&nbsp;");
							strItem.Append("第&nbsp;"+pPaging_Index_tmp+"&nbsp;页&nbsp;转");
							// The jump box posts with the form to the action URL. maxlength 3
							// keeps it to the three characters the VBScript digit test examines.
							strItem.Append("<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">");
							strItem.Append("/"						+	pPaging_Total_Pages_tmp+"页&nbsp; </div>");
							strItem.Append("</table>");
							strItem.Append("");
						}
					}
					else
					{
						strItem.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
						strItem.Append("<tr class = \"body_content_subject_detail\" height=400px> ");
						strItem.Append("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>");
						strItem.Append("</tr>");
						strItem.Append("</table> ");


					}
					strItem.Append("<input type=\"hidden\" name=\"search_con\" value=\""+search_text.ToString()+"\">");
					strItem.Append("</form>");
					// The check script follows the form and receives the total page count as its
					// upper page bound.
					strItem.Append(JavaScript_Search(pPaging_Total_Pages_tmp.ToString(),_webPath.ToString()));
					#endregion

					// After a normal run conn is set to null, so the finally block only closes a
					// connection left open by an exception.
					cmd.Dispose();
					cmd = null ;
					conn.Close() ;
					conn.Dispose();
					conn = null ;
			}
			catch(Exception Err)
			{
				string eventName="显示数据列表";
				// The log entry records the exception source, message and the raw _mySql text. The
				// method then returns what strItem holds.
				Log.addErrLog(eventName,"显示数据列表出错!["+Err.Source+"]["+Err.Message+"]sql语句:"+_mySql.ToString()+"");
			}
			finally
			{
				if (conn != null)
				{
					conn.Close();
					conn.Dispose();
				}
			}
			return strItem.ToString()		;	
		}
	}
}
