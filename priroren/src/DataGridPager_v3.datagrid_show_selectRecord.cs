/*
 * Checks the product registration, then renders a paged, sortable HTML list whose rows call the
 * client function selectRecord. datagrid_show_selectRecord merges request values into the caller's
 * SQL: the carried filter, a new field filter, the page number and the sort order. It splits the
 * merged SQL into field, table, where and order parts for the Paging stored procedure. The
 * procedure is called once for the total row count and, when there are rows, once more for the
 * current page. Column titles, widths and per-column link rendering come from one hashtable per
 * column, and the last column's field acts as the row key. Header sort links, pager links and the
 * form action are rebuilt from the page URL so that search_con, orders, curpage and issubmitlink
 * carry state between requests.
 */
using System;
using System.Web;
using System.Collections;
using System.Configuration;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using larkLic;
using larkReg;
using ICSharpCode.SharpZipLib.Zip;

namespace priroren
{
	//用于数据显示、查询
	public partial class DataGridPager_v3
	{
		/// <summary>
		/// _mySql is the base SELECT and may contain where, group by and order by clauses.
		/// _pageSize is the number of rows per page and is also the divisor for the page count.
		/// _webPath is the current page URL, and every link and the form action are derived from
		/// it. _btnText is markup placed to the right of the summary row. _htItems holds one
		/// Hashtable per column, and _htItemsRequest holds request values under lowercase keys. The
		/// method returns HTML, or a notice string when the registration check fails.
		/// </summary>
		public string  datagrid_show_selectRecord(string  _titleName,string  _mySql,int _pageSize,string _webPath,string _btnText, System.Collections.ArrayList _htItems,string _tableWidth,System.Collections.Hashtable _htItemsRequest)
		{	

			// The drive serial is encoded before the registration check so that the notice
			// returned on failure can show it. Both helper objects are dropped once the check is
			// done.
			enCodeClass html = new enCodeClass();
			LicClass lic = new LicClass();	

			bool  chk = false;
			string sHardSerial=html.DriveSerial();
			object enCodeValue=(object)(sHardSerial);	
			sHardSerial=html.enCodeValue(ref enCodeValue); 
			chk = lic.IsReg();
			lic=null;
			html=null;
			// When IsReg reports false, the method returns the notice at once and does no database
			// work.
			if(chk==false )
			{
				return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+sHardSerial.ToString()+"</font><br>联系人：张先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!" ;
			}
				
			// These are six parallel arrays with one slot per column hashtable, so index pos
			// refers to the same column in each. They are filled from _htItems while the header
			// row is built.
			string [] s_showFields=new string[_htItems.Count] ;//显示字段 
			string [] s_showFieldNames=new string[_htItems.Count] ;//显示字段名
			string [] s_showFieldValues=new string[_htItems.Count] ;//显示的字段的值
			string [] s_LinkTypes=new string[_htItems.Count] ;//链接类型
			string [] s_LinkUrls=new string[_htItems.Count] ;//链接URL
			// Holds each column's "order" setting; the value "f" turns off the sort link for that
			// column.
			string [] s_Orders=new string[_htItems.Count] ;//链接URL

			//设置参数
			int cur_Page=1;
			// curCondition becomes the request-driven filter text, which starts with where or and.
			// It is also echoed back in links and in the hidden search_con field.
			string curCondition="";
			string curSql="";
			string order="";
			string opt="";
			string s_condition="";
			string s_field="";
			string search="";
			string condition="";
			string byValue="";

			// Only the listed keys are read; other keys are ignored, and a missing key leaves its
			// variable empty.
			foreach( DictionaryEntry d in _htItemsRequest )
			{				
				string cha=d.Key.ToString();				
				switch(cha)
				{
					case "issubmitlink":
						byValue=d.Value.ToString();
						break;
					case "issubmit":
						opt=d.Value.ToString();
						break;
					case "search_con":
						search=d.Value.ToString();
						break;
					case "s_field":
						// An empty s_field value leaves s_field empty.
						if(d.Value.ToString().Length>0)
						{
							string tStr1=d.Value.ToString();
							// A trailing " and" is cut off. For "a=1 and", the first " and" is at
							// index 3 and the last segment trims to "and", so the last four
							// characters are removed, leaving "a=1". A value whose only " and"
							// sits at index 0 is kept whole.
							int iloc=tStr1.IndexOf(" and");
							if(iloc>0 && tStr1.Substring(tStr1.LastIndexOf(" and")).Trim() == "and")
							{
								s_field=d.Value.ToString().Substring(0,d.Value.ToString().Length-4);
							}
							else
							{
								s_field=d.Value.ToString();
							}
						}
						break;
					case "s_condition":
						s_condition=d.Value.ToString();
						break;
					case "search":
						curSql=d.Value.ToString();
						break;
					case "curpage":
						condition=d.Value.ToString(); 
						break;
					case "orders":
						order=d.Value.ToString();
						break;
				}			
			}		
		
			//设置查询状态
			if(search.ToString()=="")
			{
				// With no carried search_con, a non-empty s_field becomes the whole filter:
				// s_field "a=1" gives "  Where (a=1)".
				if(s_field.ToString()!="")
				{
					curCondition="  Where ("+s_field.ToString()+")"; 
				}
				else
				{
					curCondition=""; 
				}
			}
			else
			{
				// Here search_con was carried in and the search key is also set. A new field is
				// appended to the carried text with and, while an empty field drops the filter
				// entirely.
				if(curSql.ToString()!="")
				{
					if(s_field.ToString()!="")
					{
						curCondition=search + "   and ("+s_field.ToString()+")"; 
					}
					else
					{
						curCondition=""; 
					}
				}
				else
				{
					// Without issubmit, the carried search_con is reused unchanged, which keeps
					// the filter across page and sort links. With issubmit set, a fresh s_field
					// replaces it.
					if(opt=="")
					{
						curCondition=search.ToString();
					}
					else
					{
						if(s_field.ToString()!="")
						{
							curCondition="   where ("+s_field.ToString()+")"; 
						}
						else
						{
							curCondition=""; 
						}
					}
				}
			}
			// The assembled filter must pass DataGridPager.IsSearchCondition; otherwise it is
			// discarded and the list is shown unfiltered.
			if(curCondition!="" && !DataGridPager.IsSearchCondition(curCondition))
			{
				curCondition="";
			}
            			
			//设置当前页
			if(condition=="")
			{
				cur_Page=1;
			}
			else
			{
				// A non-numeric curpage falls back to page 1; the parsed value is not compared
				// with the page count here.
				if(!int.TryParse(condition, out cur_Page)) cur_Page=1;
			}
          			
			//设置排序字段
			if(order.ToString()=="")
			{
                order="";
			}
			else
			{
				order=order.ToString();
			}

			//拆分mysql语句
			int pposition=_mySql.ToLower().IndexOf("group by ");
			string str_groupby="";
			string sql_tmp="";
			if(pposition>0)
			{
				sql_tmp=_mySql.ToLower().Substring(0,pposition);
				str_groupby=_mySql.Substring(pposition,_mySql.Length-pposition);
			}
			// Example: "select a,b from t where x=1 order by a desc" has no group by. sql_tmp
			// becomes "select a,b from t where x=1 " and str_orderby becomes "order by a desc".
			pposition=_mySql.ToLower().IndexOf("order by ");
			string str_orderby="";
			if(pposition>0)
			{
				if(sql_tmp=="")
				{
					sql_tmp=_mySql.ToLower().Substring(0,pposition);
				}
				str_orderby=_mySql.Substring(pposition,_mySql.Length-pposition);
			}
			else
			{
				// With neither clause present, the whole lower-cased statement is the working
				// part.
				if(sql_tmp=="")
				{
					sql_tmp=_mySql.ToLower().ToString() ;
				}
			}     
			//合并order语句
			if(order.ToString()!="" && DataGridPager.IsOrderBy(order))
			{
				str_orderby =order.ToString() ;
			}

			//合并condition语句
			pposition=sql_tmp.IndexOf("where ");
			string str_condition="";//按条件查询
			string str_leftsql="";//左边大半截sql
			if(pposition>0)
			{
				str_leftsql=sql_tmp.Substring(0,pposition);
				str_condition=sql_tmp.Substring(pposition+6,sql_tmp.Length-pposition-6)+" ";
			}
			else
			{
				str_leftsql=sql_tmp.ToString() ;
			}
			string str_sql="";
			// Joins the base filter with the request filter. If curCondition contains "where "
			// after index 0, it goes first and the base filter follows after and. Otherwise the
			// base filter gets its own where and curCondition follows it. In the example with
			// curCondition "  Where (y=2)", this gives "select a,b from t   Where (y=2) and x=1 "
			// followed by the group by and order by parts.
			if(str_condition!="")
			{
				if(curCondition.ToLower().IndexOf("where ")>0)
				{
					str_sql=str_leftsql+curCondition.ToString( )+" and "+str_condition+" "+str_groupby+" "+str_orderby;
				}
				else
				{
					str_sql=str_leftsql+" where "+str_condition+curCondition.ToString( )+"  "+str_groupby+" "+str_orderby;
				}
			}
			else
			{
				// With no base filter, curCondition is appended directly, so a non-empty
				// curCondition supplies the where keyword itself.
				str_sql=str_leftsql+curCondition.ToString( )+"  "+str_groupby+" "+str_orderby;
			}

			//赋初值
			int pos;
			// Clearing every slot means a column hashtable that lacks a key yields an empty
			// string, not null, in later concatenations and comparisons.
			for(pos=0;pos<_htItems.Count;pos++)
			{
				s_showFields[pos]="";
				s_showFieldNames[pos]="";
				s_showFieldValues[pos]="";
				s_LinkTypes[pos]="";
				s_LinkUrls[pos]="";
				s_Orders[pos]="";
			}
            
			//连接数据库
			string newUrl="";
			// sbTableData collects all output. After an exception, the catch block logs it and the
			// method still returns whatever was appended before the failure.
			StringBuilder sbTableData=new StringBuilder() ;	
			SqlConnection myConn=null ;
			try
			{																				    
				//建立数据库连接
				string strConn=System.Configuration.ConfigurationManager.AppSettings["ConnectionString"] ;
				myConn=new SqlConnection(strConn) ;			
				myConn.Open();
				SqlCommand myCommand=new SqlCommand() ;
				myCommand.Connection=myConn ;
				myCommand.CommandType=CommandType.StoredProcedure ;
				myCommand.CommandText="Paging";            
				string tableName="";
				string showFields="";
				string orderField="";
				string idName="";
				int PageSize=_pageSize;
				int PageIndex=1;
				int GetRecordCount=0;
				int orderType=0;
				int pos_Count=0;
				// Takes the final SQL apart to fill the procedure parameters. With an order by,
				// the part before it becomes tableName (lower-cased) and the text after "order by
				// " becomes orderField. A " asc" or " desc" suffix is cut off and sets orderType
				// to 0 or 1: "a desc" gives orderField "a" and orderType 1, and plain "a" gives
				// orderType 0.
				pos_Count=str_sql.ToLower().IndexOf("order by ");//排序字段，获取分页主健
				if(pos_Count>0)
				{
					tableName=str_sql.ToLower().Substring(0,pos_Count);
					orderField=str_sql.Substring(pos_Count+9,str_sql.Length-pos_Count-9);

					//设置排序方式
					pos_Count=orderField.ToLower().IndexOf(" asc");
					if(pos_Count>0)
					{
						orderField=orderField.Substring(0,pos_Count);
						orderType=0;
					}
					else
					{
						pos_Count=orderField.ToLower().IndexOf(" desc");
						if(pos_Count>0)
						{
							orderField=orderField.Substring(0,pos_Count);
							orderType=1;
						}
						else
						{
							orderField=orderField.ToString();
							orderType=0;
						}
					}
				}
				else
				{
					// Without an order by, the first selected field is used as orderField. For
					// "select id,name from t", the text before the first comma is "select id", and
					// dropping "select " leaves "id". With a single selected column there is no
					// comma, so orderField stays empty.
					tableName=str_sql.ToLower();
					pos_Count=tableName.ToLower().IndexOf(",");
                     
					if(pos_Count>0)
					{
						orderField=tableName.ToLower().Substring(0,pos_Count);
						pos_Count=orderField.ToLower().IndexOf("select ");
						if(pos_Count==0)
						{
							orderField=orderField.ToLower().Substring(7,orderField.Length-7);
						}
						else
						{
							orderField=orderField.ToLower().Substring(pos_Count+7,orderField.Length-pos_Count-7);
						}
					}
					orderType=0;
				}
				//设置过滤条件
				string strWhere="";
				pos_Count=0;
				// The search for " where " runs on lower-cased text, so a filter written as "
				// Where (…)" is still found. strWhere receives everything after it, lower-cased,
				// and tableName is cut back to the select and from part.
				pos_Count=tableName.ToLower().IndexOf(" where ");
				if(pos_Count>0)
				{
					strWhere=tableName.Substring(pos_Count+7,tableName.Length-pos_Count-7);
					tableName=tableName.ToLower().Substring(0,pos_Count);                              
				}
				else
				{
					tableName=tableName.ToLower() ;
				}
                
				pos_Count=0;
				// Splits at " from ": the left side becomes showFields and the right side the
				// table expression. In the running example, showFields is "select a,b" and
				// tableName is "t".
				pos_Count=tableName.ToLower().IndexOf(" from ");
				if(pos_Count>0)
				{
					showFields=tableName.ToLower().Substring(0,pos_Count);
					tableName=tableName.Substring(pos_Count+6,tableName.Length-pos_Count-6);
				}
				else
				{
					showFields=tableName.ToLower();
				}
				pos_Count=0;
				// Drops the "select " keyword, which turns "select a,b" into "a,b".
				pos_Count=showFields.ToLower().IndexOf("select ");
				if(pos_Count==0)
				{
					showFields	=showFields.ToLower().Substring(7,showFields.Length-7);
				}
				else
				{
					showFields=showFields.ToLower().Substring(pos_Count+7,showFields.Length-pos_Count-7);
				}
				PageIndex=1;
				// The first call asks for the record count. @GetRecordCount is set from PageIndex,
				// which is 1, and @idName is empty. The row read back is expected to carry a Total
				// column.
				myCommand.Parameters.Add("@tableName",System.Data.SqlDbType.VarChar);
				myCommand.Parameters["@tableName"].Value = tableName ;
				myCommand.Parameters.Add("@showFields",System.Data.SqlDbType.VarChar );
				myCommand.Parameters["@showFields"].Value = showFields ;
				myCommand.Parameters.Add("@orderField",System.Data.SqlDbType.VarChar ); 
				myCommand.Parameters["@orderField"].Value = orderField ;
				myCommand.Parameters.Add("@PageSize",System.Data.SqlDbType.Int);
				myCommand.Parameters["@PageSize"].Value = PageSize ;
				myCommand.Parameters.Add("@PageIndex",System.Data.SqlDbType.Int);
				myCommand.Parameters["@PageIndex"].Value = cur_Page ;
				myCommand.Parameters.Add("@GetRecordCount",System.Data.SqlDbType.Int);
				myCommand.Parameters["@GetRecordCount"].Value = PageIndex ;
				myCommand.Parameters.Add("@OrderType",System.Data.SqlDbType.Int);
				myCommand.Parameters["@OrderType"].Value = orderType ;
				myCommand.Parameters.Add("@strWhere",System.Data.SqlDbType.VarChar);
				myCommand.Parameters["@strWhere"].Value = strWhere ;
				myCommand.Parameters.Add("@idName",System.Data.SqlDbType.VarChar);
				myCommand.Parameters["@idName"].Value = idName ;

				int rocNum=0;
				int pageNum=0;	
				SqlDataReader myReader=myCommand.ExecuteReader();			
				// Parameters are cleared right after ExecuteReader so the same command can be
				// reused for the row query with a fresh parameter set.
				myCommand.Parameters.Clear() ;
				// If the procedure returns no row, rocNum stays 0 and the no-data message is shown
				// later.
				if(myReader.Read())
				{
					//获取记录集总数
					rocNum=int.Parse(myReader["Total"].ToString()) ;
				}                        
				myReader.Close();                
				//用记录总数除以页面大小得到页数,如果，有多余记录数则按1页来计算
				if(rocNum%_pageSize>0)
				{
					pageNum=rocNum/_pageSize+1;                			
				}
				else
				{
					pageNum=rocNum/_pageSize;
				}		
				// outLine becomes the form's action; it stays equal to _webPath unless a search or
				// search link is active.
				string outLine=_webPath;

				//说明是按条件查询
				if(byValue!=""||opt!="")
				{
					// In search mode, everything from the character before "curpage" onward is
					// dropped. This removes the ? or & that introduced it, together with any later
					// parameters.
					pos_Count=_webPath.IndexOf("curpage");			
					if(int.Parse(pos_Count.ToString())>0)
					{
						pos_Count=_webPath.IndexOf("curpage");
						int tmp_pos=int.Parse(pos_Count.ToString())-1;
						outLine=_webPath.Substring(0,tmp_pos);
					}

					// If search_con is still present, it is cut off the same way and not appended
					// again; otherwise the current filter is added, URL-encoded.
					pos_Count=outLine.IndexOf("search_con");			
					if(int.Parse(pos_Count.ToString())>0)
					{
						pos_Count=outLine.IndexOf("search_con");
						int tmp_pos=int.Parse(pos_Count.ToString())-1;
						outLine=outLine.Substring(0,tmp_pos);					
					}
					else
					{
						outLine+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
					}
					
					// The orders parameter is always rewritten from the current order, and
					// anything after an existing one is dropped. issubmitlink=submit is added when
					// absent.
					pos_Count=outLine.IndexOf("orders");			
					if(int.Parse(pos_Count.ToString())>0)
					{
						pos_Count=outLine.IndexOf("orders");
						int tmp_pos=int.Parse(pos_Count.ToString())-1;
						outLine=outLine.Substring(0,tmp_pos);
						outLine+="&orders="+HttpUtility.UrlEncode(order.ToString());
					}
					else
					{
						outLine+="&orders="+HttpUtility.UrlEncode(order.ToString());
					}

					pos_Count=outLine.IndexOf("issubmitlink");			
					if(int.Parse(pos_Count.ToString())>0)
					{
						//不用处理
					}
					else
					{
						outLine+="&issubmitlink=submit";
					}
				}

				//生成列表上的格式

				sbTableData.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">") ;
				// A non-empty searchText adds a row above the summary showing it after the label
				// text.
				if(searchText != "")
				{
					sbTableData.Append(" <tr>");
					sbTableData.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>") ;
					sbTableData.Append("\t<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>") ;
					sbTableData.Append(" </tr>");
				}
				sbTableData.Append(" <tr>");
				// The summary row shows the total record count on the left and the caller's
				// _btnText markup on the right.
				sbTableData.Append("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;[共有"+rocNum.ToString()+"条信息]</div></td>") ;
				sbTableData.Append("\t<td height=\"20\"  valign=\"middle\" width=\"80%\" align=\"right\">"+_btnText+"</TD>") ;
				sbTableData.Append(" </tr>");
				sbTableData.Append("</table>");

				sbTableData.Append("<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"2\">") ;	
				sbTableData.Append("<tr>");
				sbTableData.Append(" <td valign=\"top\" bgcolor=\"#F6F6F6\">");
				sbTableData.Append("  <table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"1\">") ;
				sbTableData.Append("     <tr>");
				sbTableData.Append("       <td bgcolor=\"#CBCBC9\"><table width=\"100%\"  border=\"0\" cellpadding=\"0\" cellspacing=\"0\" bgcolor=\"#FFFFFF\">" ) ;
				sbTableData.Append("             <tr>") ;
				sbTableData.Append("               <td>") ;
				// The form posts back to outLine. The browser runs check_page() on submit, and a
				// false return cancels the post.
				sbTableData.Append("<form action=\""+  outLine+"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				sbTableData.Append("<table width=\""+_tableWidth.ToString()+"\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">") ;
				sbTableData.Append("<tr valign=\"middle\" class=\"body_content_subject_detail\" height=27 >") ;
				// For each column, its settings are first copied from its hashtable into the
				// parallel arrays, and then its header cell is written.
				for(pos=0;pos<_htItems.Count;pos++)
				{
					// Each element of _htItems is cast with as Hashtable. Any other type gives
					// null here, so the foreach throws and control goes to the error log.
					Hashtable items=_htItems[pos] as Hashtable;
					foreach( DictionaryEntry d in items )
					{				
						string cha=d.Key.ToString() ;
                        
						switch(cha)
						{
							case "tableWidth":                   //显示宽度
								s_showFields[pos]=d.Value.ToString();
								break ;
							case "showFieldName":                  //显示字段名称
								s_showFieldNames[pos]=d.Value.ToString();
								break ;
							case "showFieldValue":                  //显示数据表的字段名
								s_showFieldValues[pos]=d.Value.ToString();
								break ;
							case "linkType":                  //字段链接类型
								s_LinkTypes[pos]=d.Value.ToString();
								break ;
							case "linkUrl":                  //链接URL
								s_LinkUrls[pos]=d.Value.ToString();
								break ;
							case "order":                  //排序类型
								s_Orders[pos]=d.Value.ToString();
								break ;
						}			
					}                
					newUrl="";

					//用来生成页面的超链接
					pos_Count=_webPath.IndexOf("?");			
					if(int.Parse(pos_Count.ToString())>0)
					{
						pos_Count=_webPath.IndexOf("curpage");			
						if(int.Parse(pos_Count.ToString())>0)
						{
							pos_Count=_webPath.IndexOf("curpage");
							int tmp_pos=int.Parse(pos_Count.ToString())-1;
							newUrl=_webPath.Substring(0,tmp_pos)+"&";
						}
						else
						{
							newUrl=_webPath.ToString()+"&";
						}
					}
					else
					{
						newUrl=_webPath.ToString()+"?";
					}
					//链接生成结束   
					if(s_Orders[pos].ToString()!="f")
					{
						pos_Count=order.IndexOf(" "+s_showFieldValues[pos].ToString());
						if(int.Parse(pos_Count.ToString())>0)
						{
							pos_Count=order.IndexOf("asc");
							if(int.Parse(pos_Count.ToString())>0)
							{
								// A sort link always goes to page 1 and re-adds the filter as
								// search_con. orders is appended only when the URL does not
								// already contain it, so the second orders check adds nothing once
								// the first has.
								newUrl+="&curpage=1";
								//按条件查询
								if(byValue!=""||opt!="")
								{
									// In search mode, issubmitlink=submit is also added; otherwise
									// the link is built the same way without it.
									pos_Count=newUrl.IndexOf("search_con");			
									if(int.Parse(pos_Count.ToString())>0)
									{
										pos_Count=newUrl.IndexOf("search_con");
										int tmp_pos=int.Parse(pos_Count.ToString())-1;
										newUrl=newUrl.Substring(0,tmp_pos);
										newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
										pos_Count=newUrl.IndexOf("orders");			
										if(int.Parse(pos_Count.ToString())>0)
										{
											//不用处理
										}
										else
										{
											newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" desc");
										}
									}
									else
									{
										newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
									}
									pos_Count=newUrl.IndexOf("orders");			
									if(int.Parse(pos_Count.ToString())>0)
									{
										//不用处理
									}
									else
									{
										newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" desc");
									}
									pos_Count=newUrl.IndexOf("issubmitlink");			
									if(int.Parse(pos_Count.ToString())>0)
									{
										//不用处理
									}
									else
									{
										newUrl+="&issubmitlink=submit";
									}
								}
								else
								{
									pos_Count=newUrl.IndexOf("search_con");			
									if(int.Parse(pos_Count.ToString())>0)
									{
										pos_Count=newUrl.IndexOf("search_con");
										int tmp_pos=int.Parse(pos_Count.ToString())-1;
										newUrl=newUrl.Substring(0,tmp_pos);
										newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
										pos_Count=newUrl.IndexOf("orders");			
										if(int.Parse(pos_Count.ToString())>0)
										{
											//不用处理
										}
										else
										{
											newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" desc");
										}
									}
									else
									{
										newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
									}
									pos_Count=newUrl.IndexOf("orders");			
									if(int.Parse(pos_Count.ToString())>0)
									{
										//不用处理
									}
									else
									{
										newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" desc");
									}
								}
								newUrl="<a  class=backlink href=\""+newUrl+"\">"+s_showFieldNames[pos]+"</a><img src='images/up.gif' border=0  width='8' height='4' align='absmiddle' title='升序' >";
							}
							else
							{
								// The current order is descending, so the link asks for ascending
								// and the down arrow is shown.
								pos_Count=order.IndexOf("desc");
								if(int.Parse(pos_Count.ToString())>0)
								{
									newUrl+="&curpage=1";
									//按条件查询
									if(byValue!=""||opt!="")
									{
										pos_Count=newUrl.IndexOf("search_con");			
										if(int.Parse(pos_Count.ToString())>0)
										{
											pos_Count=newUrl.IndexOf("search_con");
											int tmp_pos=int.Parse(pos_Count.ToString())-1;
											newUrl=newUrl.Substring(0,tmp_pos);
											newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
											pos_Count=newUrl.IndexOf("orders");			
											if(int.Parse(pos_Count.ToString())>0)
											{
												//不用处理
											}
											else
											{
												newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" asc");
											}
										}
										else
										{
											newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
										}
										pos_Count=newUrl.IndexOf("orders");			
										if(int.Parse(pos_Count.ToString())>0)
										{
											//不用处理
										}
										else
										{
											newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" asc");
										}
										pos_Count=newUrl.IndexOf("issubmitlink");			
										if(int.Parse(pos_Count.ToString())>0)
										{
											//不用处理
										}
										else
										{
											newUrl+="&issubmitlink=submit";
										}
									}
									else
									{
										pos_Count=newUrl.IndexOf("search_con");			
										if(int.Parse(pos_Count.ToString())>0)
										{
											pos_Count=newUrl.IndexOf("search_con");
											int tmp_pos=int.Parse(pos_Count.ToString())-1;
											newUrl=newUrl.Substring(0,tmp_pos);
											newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
											pos_Count=newUrl.IndexOf("orders");			
											if(int.Parse(pos_Count.ToString())>0)
											{
												//不用处理
											}
											else
											{
												newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" asc");
											}
										}
										else
										{
											newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
										}
										pos_Count=newUrl.IndexOf("orders");			
										if(int.Parse(pos_Count.ToString())>0)
										{
											//不用处理
										}
										else
										{
											newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" asc");
										}
									}
									newUrl="<a   class=backlink href=\""+newUrl+"\">"+s_showFieldNames[pos]+"</a><img src='images/down.gif' border=0  width='8' height='4' align='absmiddle' title='降序' >";
								}
							}
						}
						else
						{
							// The column is not in the current order, so the link requests
							// ascending and carries no arrow.
							newUrl+="&curpage=1";
							//按条件查询
							if(byValue!=""||opt!="")
							{
								pos_Count=newUrl.IndexOf("search_con");			
								if(int.Parse(pos_Count.ToString())>0)
								{
									pos_Count=newUrl.IndexOf("search_con");
									int tmp_pos=int.Parse(pos_Count.ToString())-1;
									newUrl=newUrl.Substring(0,tmp_pos);
									newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
									pos_Count=newUrl.IndexOf("orders");			
									if(int.Parse(pos_Count.ToString())>0)
									{
										//不用处理
									}
									else
									{
										newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" asc");
									}
								}
								else
								{
									newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
								}
								pos_Count=newUrl.IndexOf("orders");			
								if(int.Parse(pos_Count.ToString())>0)
								{
									//不用处理
								}
								else
								{
									newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" asc");
								}
								pos_Count=newUrl.IndexOf("issubmitlink");			
								if(int.Parse(pos_Count.ToString())>0)
								{
									//不用处理
								}
								else
								{
									newUrl+="&issubmitlink=submit";
								}
							}
							else
							{
								pos_Count=newUrl.IndexOf("search_con");			
								if(int.Parse(pos_Count.ToString())>0)
								{
									pos_Count=newUrl.IndexOf("search_con");
									int tmp_pos=int.Parse(pos_Count.ToString())-1;
									newUrl=newUrl.Substring(0,tmp_pos);
									newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
									pos_Count=newUrl.IndexOf("orders");			
									if(int.Parse(pos_Count.ToString())>0)
									{
										//不用处理
									}
									else
									{
										newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" asc");
									}
								}
								else
								{
									newUrl+="&search_con="+HttpUtility.UrlEncode(curCondition.ToString());
								}
								pos_Count=newUrl.IndexOf("orders");			
								if(int.Parse(pos_Count.ToString())>0)
								{
									//不用处理
								}
								else
								{
									newUrl+="&orders="+HttpUtility.UrlEncode(" order by "+s_showFieldValues[pos].ToString()+" asc");
								}
							}
							newUrl="<a class=backlink href=\""+newUrl+"\">"+s_showFieldNames[pos].ToString()+"</a>";
						}
					}
					else
					{
						// Columns whose order setting is "f" show the plain title with no link.
						newUrl=s_showFieldNames[pos];
					}
					// Only the first header cell is centred. Cells from the second up to the
					// second-to-last get a divider image before the title, and the last cell gets
					// the select-all checkbox. With four columns, positions 1 and 2 get the
					// divider and position 3 the checkbox.
					if(pos==0)
					{
						sbTableData.Append("<td  class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\""+s_showFields[pos]+"\" height=27 align=center>");
					}
					else
					{
						sbTableData.Append("<td   class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\""+s_showFields[pos]+"\" height=27 >");
					}
					if(pos<=_htItems.Count-2 && pos!=0)
					{						
						sbTableData.Append("<img src=\"images/vline.gif\" width=\"1\" height=\"16\" align=\"absmiddle\">&nbsp;");
					}
					if(pos==_htItems.Count-1)
					{
						sbTableData.Append("<input type=checkbox name='chkall'  onclick='CheckAll(this.form)'>");
					}
					sbTableData.Append(newUrl.ToString() );
					sbTableData.Append("</td>");
				}
				sbTableData.Append("</tr>");
                
				//生成数据列表
				if(rocNum>0)  
				{
					//获取记录集数据,得到结果集分页
					GetRecordCount=0;
					// The second call runs only when records exist. It reuses the same values
					// except @GetRecordCount 0, a trimmed orderField, and @idName set to the last
					// column's field.
					myCommand.Parameters.Add("@tableName",System.Data.SqlDbType.VarChar);
					myCommand.Parameters["@tableName"].Value = tableName ;
					myCommand.Parameters.Add("@showFields",System.Data.SqlDbType.VarChar );
					myCommand.Parameters["@showFields"].Value = showFields ;
					myCommand.Parameters.Add("@orderField",System.Data.SqlDbType.VarChar ); 
					myCommand.Parameters["@orderField"].Value = orderField.Trim() ;
					myCommand.Parameters.Add("@PageSize",System.Data.SqlDbType.Int);
					myCommand.Parameters["@PageSize"].Value = PageSize ;
					myCommand.Parameters.Add("@PageIndex",System.Data.SqlDbType.Int);
					myCommand.Parameters["@PageIndex"].Value = cur_Page ;
					myCommand.Parameters.Add("@GetRecordCount",System.Data.SqlDbType.Int);
					myCommand.Parameters["@GetRecordCount"].Value = GetRecordCount ;
					myCommand.Parameters.Add("@OrderType",System.Data.SqlDbType.Int);
					myCommand.Parameters["@OrderType"].Value = orderType ;
					myCommand.Parameters.Add("@strWhere",System.Data.SqlDbType.VarChar);
					myCommand.Parameters["@strWhere"].Value = strWhere ;
					myCommand.Parameters.Add("@idName",System.Data.SqlDbType.VarChar);
					myCommand.Parameters["@idName"].Value = s_showFieldValues[s_showFieldValues.Length-1].ToString() ;
				
					myReader=myCommand.ExecuteReader();	
					myCommand.Parameters.Clear() ;		
                

					pos=0;
					while(myReader.Read())
					{					                       
						// Each data row's onclick passes the last column's value to the client
						// function selectRecord, placed between single quotes.
						sbTableData.Append("<tr onclick=\"selectRecord('"+myReader[s_showFieldValues[_htItems.Count-1].ToString()]+"')\" class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">") ;
                        
                        
						// Cells follow the column order of _htItems. Each showFieldValue must name
						// a column in the result set, or the reader indexer throws and the rest of
						// the grid is replaced by the logged error.
						for(int i=0;i<_htItems.Count;i++)
						{
							if(pos==_pageSize-1)
							{
								if(i==_htItems.Count-1)
								{
									sbTableData.Append("<td width=\""+s_showFields[i].ToString()+"\"   align='left' height='25' >") ;
								}
								else
								{
									sbTableData.Append("<td width=\""+s_showFields[i].ToString()+"\"   align='left' height='25' >") ;
								}
							}
							else
							{
								if(i==_htItems.Count-1)
								{
									sbTableData.Append("<td width=\""+s_showFields[i].ToString()+"\"  align='left' height='25' >") ;
								}
								else
								{
									sbTableData.Append("<td width=\""+s_showFields[i].ToString()+"\"   align='left' height='25' >") ;
								}
							}

							// The first cell of each row starts with a dot image, and the others
							// start with a single non-breaking space.
							if(i==0)
							{
								sbTableData.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;") ;
							}
							else
							{
								sbTableData.Append("&nbsp;");
							}
							// The column's linkType picks the rendering; an unrecognised value
							// leaves the cell with only its leading space.
							switch(s_LinkTypes[i].ToString())
							{
								case "": //返回文本
									// Empty or NULL values render as a non-breaking space.
									if(myReader[s_showFieldValues[i].ToString()].ToString()!="")
									{
										sbTableData.Append(myReader[s_showFieldValues[i].ToString()].ToString()+"&nbsp;") ;
									}
									else
									{
										sbTableData.Append("&nbsp;");
									}
									break;				
								// When LinkUrl contains a | before its last character, the part
								// before the first | is the base page and each later part is split
								// on *. On every pass the address is rebuilt from the base, joined
								// with ? or & depending on whether the base already has a ? after
								// index 0. Without a |, LinkUrl is used unchanged.
								case "href":				                                                                                            
									string url="";
									string [] webaddress1;
									string [] webaddressArg;
								
									if(s_LinkUrls[i].ToString().IndexOf("|",0,s_LinkUrls[i].ToString().Length-1)>0)
									{
										webaddress1=s_LinkUrls[i].Split('|');
										for(int j=1;j<webaddress1.Length;j++)
										{
											webaddressArg=webaddress1[j].Split('*');
											if(webaddress1[0].IndexOf("?",0,webaddress1[0].Length-1)>0)
											{
												url=webaddress1[0].ToString()+"&"+webaddressArg[j].ToString()+"="+HttpUtility.UrlEncode(myReader[webaddressArg[1]].ToString());
											}
											else
											{
												url=webaddress1[0].ToString()+"?"+webaddressArg[j].ToString()+"="+HttpUtility.UrlEncode(myReader[webaddressArg[1]].ToString());
											}
										}
									}
									else
									{
										url=s_LinkUrls[i].ToString();
									}
									sbTableData.Append(" <A   class=backlink href='"+url.ToString()+"'>"+myReader[s_showFieldValues[i].ToString()]+"</A>&nbsp;");
									break ;
								// Builds the address the same way as href, but opens it in a new
								// browser window through target _blank.
								case "href1":				                   //打开新窗口               
									string url1="";
									string [] webaddress11;
									string [] webaddressArg1;
									if(s_LinkUrls[i].ToString().IndexOf("|",0,s_LinkUrls[i].ToString().Length-1)>0)
									{
										webaddress11=s_LinkUrls[i].Split('|');
										for(int j=1;j<webaddress11.Length;j++)
										{
											webaddressArg1=webaddress11[j].Split('*');
											if(webaddress11[0].IndexOf("?",0,webaddress11[0].Length-1)>0)
											{
												url1=webaddress11[0].ToString()+"&"+webaddressArg1[j].ToString()+"="+HttpUtility.UrlEncode(myReader[webaddressArg1[1]].ToString());
											}
											else
											{
												url1=webaddress11[0].ToString()+"?"+webaddressArg1[j].ToString()+"="+HttpUtility.UrlEncode(myReader[webaddressArg1[1]].ToString());
											}
										}
									}
									else
									{
										url1=s_LinkUrls[i].ToString();
									}
									sbTableData.Append(" <A   class=backlink href='"+(url1.ToString())+"' target='_blank' >"+(myReader[s_showFieldValues[i].ToString()].ToString())+"</A>&nbsp;") ;
									break;
								// The cell value is treated as a comma-separated list of names.
								// Appending a comma before splitting leaves an empty last element,
								// so the loop stops one short. For "a,b" the split gives "a", "b"
								// and "", and two labels are written, the second after a comma and
								// a line break. Each label opens LinkUrl with its name appended in
								// a 516 by 400 popup.
								case "href3":                                     //打开窗口显示某用户某日的工作情况   
									string webaddress2=s_LinkUrls[i].ToString()+"";
									string uid=myReader[s_showFieldValues[i].ToString()].ToString();
									string[] isGroup=(uid+",").Split(',');//用于区分是否为多人
									if(isGroup.Length<1)
									{
										//只显示一个姓名
										Random r_href21=new Random();
										string webURL21="window.open('"+webaddress2.ToString()+uid+"','showx"+r_href21.Next(10).ToString()+"','width=516,height=400,scrollbars=yes,top=0,left=0');";	
										r_href21=null;
										sbTableData.Append("&nbsp;<label style='cursor:hand' onclick=\""+webURL21+"\" class=\"linkdetail\" >"+myReader[s_showFieldValues[i].ToString()].ToString()+"</label>&nbsp;") ;
									}
									else
									{
										for(int j=0;j<isGroup.Length-1;j++)
										{                            									       
											// Random.Next(10) gives a digit from 0 to 9 for the
											// popup window name, so repeated clicks may reuse an
											// open window or open another.
											Random r_href22=new Random();
											string webURL22="window.open('"+webaddress2.ToString()+isGroup[j].ToString()+"','showx"+r_href22.Next(10).ToString()+"','width=516,height=400,scrollbars=yes,top=0,left=0');";	
											r_href22=null;
											if(j==0)
											{
												sbTableData.Append("&nbsp;<label style='cursor:hand' onclick=\""+webURL22+"\" class=\"linkdetail\" >"+isGroup[j].ToString()+"</label>&nbsp;") ;												 
											}
											else
											{
												sbTableData.Append(",<br>&nbsp;&nbsp;<label style='cursor:hand' onclick=\""+webURL22+"\" class=\"linkdetail\" >"+isGroup[j].ToString()+"</label>&nbsp;") ;
											}
										}
									}
									break;
								// Example: LinkUrl "page.aspx|id*ID|t*Type" gives "page.aspx?id="
								// plus the encoded ID value on the first pass. From the second
								// pass on, the address is extended rather than rebuilt, so "&t="
								// plus the encoded Type value follows. The result opens in a 516
								// by 400 popup.
								case "href2":                  //直接链接
									string webaddress3="";
									if(s_LinkUrls[i].ToString().IndexOf( "|",0,s_LinkUrls[i].ToString().Length-1)>0)
									{
										string[] webaddress31  =s_LinkUrls[i].Split('|');
										for(int j=1;j< webaddress31.Length;j++)
										{
											string [] webaddressArg31=webaddress31[j].Split('*');
											if (j > 1 || webaddress31[0].IndexOf("?",0,webaddress31[0].Length-1)>0)
											{
												webaddress3 = (j > 1 ? webaddress3 : webaddress31[0].ToString()) + "&" + webaddressArg31[0].ToString()+"="+HttpUtility.UrlEncode(myReader[webaddressArg31[1]].ToString());
											}
											else
											{
												webaddress3 = webaddress31[0].ToString() + "?" + webaddressArg31[0].ToString()+"="+HttpUtility.UrlEncode(myReader[webaddressArg31[1]].ToString());
											}
										}
									}
									else
									{
										webaddress3=s_LinkUrls[i].ToString();		
									}
									Random r_href3=new Random();
									string webURL3="window.open('"+webaddress3.ToString()+"','showx"+r_href3.Next(10).ToString()+"','width=516,height=400,scrollbars=yes,top=0,left=0');";	
									r_href3=null;
									sbTableData.Append(" <label style='cursor:hand'  onclick=\""+webURL3+"\" class=\"linkdetail\" >"+myReader[s_showFieldValues[i].ToString()]+"</label>&nbsp;") ;
									break;
								// Uses the same address rules as href2, but the popup has no menu,
								// status or location bars and can be resized and scrolled.
								case "href4":                  //直接链接，在大框架中打开链接
									string webaddress4="";
									if(s_LinkUrls[i].ToString().IndexOf( "|",0,s_LinkUrls[i].ToString().Length-1)>0)
									{
										string[] webaddress41  =s_LinkUrls[i].Split('|');
										for(int j=1;j< webaddress41.Length;j++)
										{
											string [] webaddressArg41=webaddress41[j].Split('*');
											if (j > 1 || webaddress41[0].IndexOf("?",0,webaddress41[0].Length-1)>0)
											{
												webaddress4 = (j > 1 ? webaddress4 : webaddress41[0].ToString()) + "&" + webaddressArg41[0].ToString()+"="+HttpUtility.UrlEncode(myReader[webaddressArg41[1]].ToString());
											}
											else
											{
												webaddress4 = webaddress41[0].ToString() + "?" + webaddressArg41[0].ToString()+"="+HttpUtility.UrlEncode(myReader[webaddressArg41[1]].ToString());
											}
										}
									}
									else
									{
										webaddress4=s_LinkUrls[i].ToString();		
									}
									Random r_href4=new Random();
									string webURL4="window.open('"+webaddress4.ToString()+"','showx"+r_href4.Next(10).ToString()+"','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1');";	
									r_href4=null;
									sbTableData.Append(" <label style='cursor:hand'  onclick=\""+webURL4+"\" class=\"linkdetail\" >"+myReader[s_showFieldValues[i].ToString()]+"</label>&nbsp;") ;
									break;
							
								// datetime and date parse the value's text with DateTime.Parse. An
								// empty or unparsable value throws, so the grid stops at this cell
								// and the error is logged.
								case "datetime":                                       //显示日期和时间
									string dtime=DateTime.Parse(myReader[s_showFieldValues[i].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
									sbTableData.Append(dtime.ToString()+"&nbsp;");
									break ;
								case "date": 
									string dd=DateTime.Parse(myReader[s_showFieldValues[i].ToString()].ToString()).ToString("yyyy-MM-dd");
									sbTableData.Append(dd.ToString()+"&nbsp;");
									break;
								// The value becomes both part of the checkbox name and its value,
								// so each checked record can be read back by its checkbox name.
								case "checkbox":    //生成一个多选框
									string strCheckbox="<input type=checkbox name='checkbox"+myReader[s_showFieldValues[i].ToString()]+"' value=\""+myReader[s_showFieldValues[i].ToString()]+"\">";
									sbTableData.Append(strCheckbox.ToString()+"&nbsp;");
									break;
								// Calls showAttFile with an empty string and appends nothing to
								// the cell itself.
								case "file":     //显示附件
									showAttFile("");
									break ;
								// A marker image is shown when the second-to-last column's value
								// equals the fixed marker text, followed by the cell's own value.
								// With a single column that index is -1 and the access throws.
								case "new":      //显示新文件图标
									if(myReader[s_showFieldValues[_htItems.Count-2].ToString()].ToString()=="未读")
									{
										sbTableData.Append("<img border=0 src=\"images/new_1.gif\">") ;
										if(myReader[s_showFieldValues[i].ToString()].ToString()!="")
										{
											sbTableData.Append(myReader[s_showFieldValues[i].ToString()].ToString()+"&nbsp;") ;
										}
										else
										{
											sbTableData.Append("&nbsp;");
										}
									}
									else
									{
										if(myReader[s_showFieldValues[i].ToString()].ToString()!="")
										{
											sbTableData.Append(myReader[s_showFieldValues[i].ToString()].ToString()+"&nbsp;") ;
										}
										else
										{
											sbTableData.Append("&nbsp;");
										}
									}
									break;
								// Shows only the icon, not the field value.
								case "attach":
									sbTableData.Append("<img border=0 src=\"images/mail.gif\">");
									break;									
								case "status":
									sbTableData.Append(myReader[s_showFieldValues[i].ToString()].ToString()+"&nbsp;") ;

									break;
							}
							sbTableData.Append("</td>") ;
                   
						}
						sbTableData.Append("</tr>") ;
						// A one-pixel separator row spanning all columns follows every data row.
						sbTableData.Append("<tr>");
						sbTableData.Append("  <td height=\"1\" colspan=\""+(_htItems.Count).ToString()+"\" background=\"images/line.gif\"></td>") ;
						sbTableData.Append("</tr>");
						// pos counts the rows written and is compared only with _pageSize-1 when
						// choosing the cell markup.
						pos++;
					}
					// The reader is closed before the pager is built; the connection stays open
					// until the end of the try block.
					myReader.Close();
					myReader.Dispose() ;
					sbTableData.Append("</table>") ;
               
					//生成页码及相关下一、上一页，首页及尾页
					if(pageNum>0)
					{
						// The pager is built only when pageNum is positive, which always holds
						// inside this branch because rocNum is positive.
						sbTableData.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >") ;
						sbTableData.Append("<tr> <td>");
						string preUrl="";
						string nextUrl="";
						string topUrl="";
						string endUrl="";
						string topUrlS="";
						string preUrlS="";
						string nextUrlS="";
						string endUrlS="";

						string newURL="";
						// The base pager URL is derived from _webPath exactly as for the header
						// sort links.
						pos_Count=_webPath.IndexOf("?");			
						if(int.Parse(pos_Count.ToString())>0)
						{
							pos_Count=_webPath.IndexOf("curpage");			
							if(int.Parse(pos_Count.ToString())>0)
							{
								pos_Count=_webPath.IndexOf("curpage");
								int tmp_pos=int.Parse(pos_Count.ToString())-1;
								newURL=_webPath.Substring(0,tmp_pos)+"&";
							}
							else
							{
								newURL=_webPath.ToString()+"&";
							}
						}
						else
						{
							newURL=_webPath.ToString()+"?";
						}

						//用于按条件查询
						if(byValue!=""||opt!="")
						{
							// In search mode, each pager link gets curpage, search_con, orders and
							// issubmitlink, each followed by &. For page 3 of 5, the curpage
							// values are 1, 2, 4 and 5 for first, previous, next and last.
							pos_Count=newURL.IndexOf("search_con");			
							if(int.Parse(pos_Count.ToString())>0)
							{
								pos_Count=newURL.IndexOf("search_con");
								int tmp_pos=int.Parse(pos_Count.ToString())-1;
								newURL=newURL.Substring(0,tmp_pos);

								topUrl=newURL+"&curpage=1&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								preUrl=newURL+"&curpage="+(cur_Page-1).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								nextUrl=newURL+"&curpage="+(cur_Page+1).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								endUrl=newURL+"&curpage="+(pageNum).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";							
							}
							else
							{
								topUrl=newURL+"&curpage=1&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								preUrl=newURL+"&curpage="+(cur_Page-1).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								nextUrl=newURL+"&curpage="+(cur_Page+1).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								endUrl=newURL+"&curpage="+(pageNum).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";							
							}
							// orders is added only when newURL does not already hold one; newURL
							// has already been cut at search_con when that was present.
							pos_Count=newURL.IndexOf("orders");			
							if(int.Parse(pos_Count.ToString())>0)
							{
								//不用处理
							}
							else
							{
								topUrl+="&orders="+HttpUtility.UrlEncode(order.ToString())+"&";	
								preUrl+="&orders="+HttpUtility.UrlEncode(order.ToString())+"&";
								nextUrl+="&orders="+HttpUtility.UrlEncode(order.ToString())+"&";
								endUrl+="&orders="+HttpUtility.UrlEncode(order.ToString())+"&";
							}
							pos_Count=topUrl.IndexOf("issubmitlink");			
							if(int.Parse(pos_Count.ToString())>0)
							{
								//不用处理
							}
							else
							{
								topUrl+="issubmitlink=submit"+"&";	
								preUrl+="issubmitlink=submit"+"&";
								nextUrl+="issubmitlink=submit"+"&";
								endUrl+="issubmitlink=submit"+"&";	
							}
						}
						else
						{
							// Outside search mode, the parameters follow newURL without a leading
							// &, since newURL already ends in ? or &. issubmitlink is not added.
							pos_Count=newURL.IndexOf("search_con");			
							if(int.Parse(pos_Count.ToString())>0)
							{
								pos_Count=newURL.IndexOf("search_con");
								int tmp_pos=int.Parse(pos_Count.ToString())-1;
								newURL=newURL.Substring(0,tmp_pos);

								topUrl=newURL+"curpage=1&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								preUrl=newURL+"curpage="+(cur_Page-1).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								nextUrl=newURL+"curpage="+(cur_Page+1).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								endUrl=newURL+"curpage="+(pageNum).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";							
							}
							else
							{
								topUrl=newURL+"curpage=1&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								preUrl=newURL+"curpage="+(cur_Page-1).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								nextUrl=newURL+"curpage="+(cur_Page+1).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";
								endUrl=newURL+"curpage="+(pageNum).ToString()+"&"+"search_con="+HttpUtility.UrlEncode(curCondition.ToString())+"&";							
							}
							pos_Count=newURL.IndexOf("orders");			
							if(int.Parse(pos_Count.ToString())>0)
							{
								//不用处理
							}
							else
							{
								topUrl+="orders="+HttpUtility.UrlEncode(order.ToString())+"&";	
								preUrl+="orders="+HttpUtility.UrlEncode(order.ToString())+"&";
								nextUrl+="orders="+HttpUtility.UrlEncode(order.ToString())+"&";
								endUrl+="orders="+HttpUtility.UrlEncode(order.ToString())+"&";
							}						
						}

						topUrlS="<a class=pagelink href=\""+topUrl.ToString()+"\">首页</a>&nbsp;";
						preUrlS="<a class=pagelink href=\""+preUrl.ToString()+"\">上一页</a>&nbsp;";
						nextUrlS="<a class=pagelink href=\""+nextUrl.ToString()+"\">下一页</a>&nbsp;";
						endUrlS="<a class=pagelink href=\""+endUrl.ToString()+"\">末页</a>&nbsp;";
						// On page 1, first and previous become plain text; on the last page, next
						// and last do. A curpage beyond pageNum leaves all four as links.
						if(cur_Page==1)
						{
							topUrlS="首页&nbsp;";
							preUrlS="上一页&nbsp;";
						}
						if(pageNum==cur_Page)
						{
							nextUrlS="下一页&nbsp;";
							endUrlS="末页&nbsp;";
						}	
				
						sbTableData.Append("<div align=\"right\" class=\"body_content_subject_detail\">[&nbsp;"+topUrlS.ToString()+"&nbsp;|&nbsp;"+preUrlS.ToString()+"&nbsp;|&nbsp;"+nextUrlS.ToString()+"&nbsp;|&nbsp;"+endUrlS.ToString()+"&nbsp;] &nbsp;&nbsp;&nbsp;");
						// Shows the current page and a text box named curpage, limited to three
						// characters, which is posted with the form to jump to a page.
						sbTableData.Append("第&nbsp;"+cur_Page.ToString()+"&nbsp;页&nbsp;转"+
							"<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">"+"/"+pageNum.ToString()+"页&nbsp; </div>"	);
						sbTableData.Append("</table>") ;
						sbTableData.Append("") ;				
					} 				
				
				}
				else
				{
					sbTableData.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					sbTableData.Append("<tr class = \"body_content_subject_detail\" height=400px> ");
					sbTableData.Append("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>") ;
					sbTableData.Append("</tr>");
					sbTableData.Append("</table> ");
				}
				// The filter is written into a hidden search_con field, attribute-encoded, so a
				// form post carries it even when the action URL does not.
				sbTableData.Append("<input type=\"hidden\" name=\"search_con\" value=\""+HttpUtility.HtmlAttributeEncode(curCondition.ToString())+"\">");
				sbTableData.Append("</form>");
				sbTableData.Append("</td>");
				sbTableData.Append("             </tr>") ;
				sbTableData.Append("           </table></td>") ;
				sbTableData.Append("     </tr>") ;
				sbTableData.Append("  </table></td>") ;
				sbTableData.Append(" </tr>") ;
				sbTableData.Append(" </table>") ;
				
				// The script returned by JavaScript receives the page count and _webPath and is
				// appended after the closed outer table.
				sbTableData.Append(JavaScript(pageNum.ToString(),_webPath.ToString())) ;

				// On success, the command and connection are disposed here and myConn is set to
				// null, so the finally block skips its close.
				myCommand.Dispose() ;
				myCommand=null ;
				myConn.Close() ;
				myConn.Dispose() ;
				myConn=null ;			
			}
			catch(Exception eSystemError)
			{				
				// The log entry holds the module label, the exception source and message, and the
				// caller's original SQL; no error text is added to the returned HTML.
				string ModuleName="显示数据列表";
				Log.addErrLog(ModuleName,"显示数据列表出错!["+eSystemError.Source+"]["+eSystemError.Message+"]"+"sql语句:"+_mySql.ToString()+"");
			}
			finally
			{
				// Closes the connection when an exception left it open.
				if (myConn!=null)
				{
					myConn.Close() ;
				}
			}
			// Returns the complete markup on success, or the partial markup built before a logged
			// failure.
			return sbTableData.ToString() ;
		}
	}
}
