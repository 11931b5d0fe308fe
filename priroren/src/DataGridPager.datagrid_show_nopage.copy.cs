/*
 * Builds the HTML for an unpaged data list. It takes a base SQL query, folds in the search and
 * sort state passed in _htItemsRequest, and runs the rewritten query through DataAccess. It then
 * renders a posting form with a record-count bar, a row of column titles that double as sort
 * links, one table row per result row and a totals row. Each column is described by one Hashtable
 * in _htItems, whose settings are copied into parallel arrays indexed by column position. Sort
 * links and the hidden search_con field carry the filter and order back to _webPath so the next
 * call can rebuild the same query.
 */
using System;
using System.Data;
using System.Web; //引入相关的DLL
using System.Data.SqlClient; //与连接sql相关的dll
using System.Text; //进行string 与 html之间转换的dll
using System.Collections;

namespace priroren
{
	/// <summary>
	/// 类名：DataGridPager
	/// 描述：DataGridPager类主要用来显示数据列表的内容
	/// 版本：1.0
	/// 建立日期：2005-1-12
	/// </summary>
	public partial class DataGridPager
	{
		#region 根据搜索条件以及内容来显示符合要求的数据列表
        /// <summary>
        /// 根据搜索条件以及内容来显示符合要求的数据列表 datagrid_show_nopage
        /// </summary>
        /// <param name="_titleName">列表标题</param>
        /// <param name="_mySql">SQL语句</param>
        /// <param name="_webPath">访问文件名</param>
        /// <param name="_btnText">显示按钮数组以字符分开</param>
        /// <param name="_htItems">列显示定义</param>
        /// <param name="_tableWidth">列表宽度</param>
        /// <param name="_htItemsRequest">查询字段</param>
        /// <returns>显示列表的html语句</returns>
		public string datagrid_show_nopage(string _titleName,string _mySql,string _webPath,string _btnText,ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest)
		{
			// Parallel per-column arrays, one slot per entry of _htItems. They are filled from
			// each column's Hashtable while the title row is built and are later indexed by
			// result-set column position, so the query's columns must line up with _htItems in
			// count and order.
			string[] tableWidth=new string[_htItems.Count]; 		    
			string[] showFieldName=new string[_htItems.Count]; 
			string[] showFieldValue=new string[_htItems.Count]; 
			string[] linkType=new string[_htItems.Count]; 
			string[] linkUrl=new string[_htItems.Count]; 
			string[] order=new string[_htItems.Count];
			// Running sums for columns whose linkType is "total", printed in the footer row.
			double[] tmp_total = new double[_htItems.Count];
			
			// mySql_add is the extra filter clause spliced into the query and echoed back through
			// sort links and the hidden search_con field. mySql_temp holds the requested ORDER BY
			// text.
			string mySql_add="";
			string mySql_temp="";
			string request_search_con="";
			string request_search="";
			string request_s_field="";
			string request_s_condition="";
			string request_curpage="";
			string request_orders="";
			string request_issubmit="";
			string request_issubmitlink="";
			// Only the listed keys are read; any other key is ignored. This loop sits before the
			// try block, so an exception here, such as calling ToString on a null value, goes to
			// the caller rather than to the error log.
			foreach(DictionaryEntry item1 in _htItemsRequest)
			{
				string itemKey=item1.Key.ToString();
				switch(itemKey)
				{
					case "issubmitlink":
					{
						request_issubmitlink=item1.Value.ToString();
						break;
					}
					case "issubmit":
					{
						request_issubmit=item1.Value.ToString();
						break;
					}
					case "search_con":
					{
						request_search_con=item1.Value.ToString();
						break;
					}						
					case "s_field":
					{
						if(item1.Value.ToString().Length>0)
						{
							string arita;
							arita=item1.Value.ToString();
							int ari;
							// When " and" appears after the first character, the last four
							// characters are cut off, on the assumption that the value ends with a
							// dangling " and". For example, "name='x' and" becomes "name='x'".
							ari=arita.IndexOf(" and");
							if (ari>0)
							{
								request_s_field=item1.Value.ToString().Substring(0,item1.Value.ToString().Length-4);	
							}
							else
							{
								request_s_field=item1.Value.ToString();	
							}
							
						}
						break;
					}
					case "s_condition":
					{
						request_s_condition=item1.Value.ToString();	
						break;
					}
					case "search":
					{
						request_search=item1.Value.ToString();	
						break;
					}
					case "curpage":
					{
						request_curpage=item1.Value.ToString();	
						break;
					}
					case "orders":
					{
						request_orders=item1.Value.ToString();	
						break;
					}      			
				}
			}			
			//搜索部分开始
			if(request_search_con.ToString()=="")
			{
				// With no carried-over filter, a non-empty s_field becomes a fresh " where ..."
				// clause.
				if(request_s_field.ToString()!="")
				{
					mySql_add=" where "+request_s_field.ToString()+"";
				}
				else
				{
					mySql_add="";
				}
			}
			else
			{
				// With a carried-over filter and a non-empty search value, mySql_add becomes only
				// the " and (...)" fragment built from s_field; the earlier search_con text is not
				// kept in it.
				if(request_search.ToString()!="")
				{
					if(request_s_field.ToString()!="")
					{
						mySql_add="   and ("+request_s_field.ToString()+")";
					}
					else
					{
						mySql_add="";
					}					
				}
				else
				{
					//搜索条件为空
					if(request_issubmit=="")
					{
						// When there is neither a search value nor a submit flag, the carried-over
						// search_con text is reused verbatim, which is how a filter survives a
						// round trip through a sort link or a form post.
						mySql_add=request_search_con.ToString();
					}
					else
					{
						// A submit flag replaces the carried-over filter with one built from
						// s_field alone.
						if(request_s_field.ToString()!="")
						{
							mySql_add=" where "+request_s_field.ToString()+"";
						}
						else
						{
							mySql_add="";
						}
					}
				}
			}
			//搜索部分结束
			//排序部分开始
			if(request_orders.ToString()=="")
			{
				mySql_temp="";
			}
			else
			{
				// A non-empty orders value later replaces the base query's own ORDER BY.
				mySql_temp=request_orders.ToString();
			}
			//排序部分结束
			
			//分割mySql成 select from
			//			 where 
			//			 group by
			//			 order by
			//组合成从count(*)的检索语句 并对以上部分重新组合
			int index;
			string mySql_newselect="";
			string mySql_newgroup="";
			string mySql_neworder="";
			// The base query is cut at its first "group by " and "order by ", found
			// case-insensitively. mySql_newgroup ends up holding the lowercased SELECT ... WHERE
			// head, mySql_newselect the original-case text from GROUP BY to the end, and
			// mySql_neworder the ORDER BY tail. For "select * from t where x=1 order by id" there
			// is no GROUP BY, so the head is "select * from t where x=1 " and the order tail is
			// "order by id". Because the head is lowercased, any literals in it reach the database
			// lowercased too.
			index=_mySql.ToLower().IndexOf("group by ");
			if(index > 0)
			{
				mySql_newgroup=_mySql.ToLower().Substring(0,index);
				mySql_newselect=_mySql.Substring(index,_mySql.Length-index);
			}
			
			index=_mySql.ToLower().IndexOf("order by ");
			if(index > 0)
			{
				// If the GROUP BY cut already fixed the head, it is kept; otherwise the head ends
				// at ORDER BY.
				if(mySql_newgroup == "")
				{
					mySql_newgroup=_mySql.ToLower().Substring(0,index);
				}
				mySql_neworder=_mySql.Substring(index,_mySql.Length-index);
			}
			else
			{
				if(mySql_newgroup == "")
				{
					// When neither keyword is found after the first character, the whole
					// lowercased query is the head.
					mySql_newgroup=_mySql.ToLower().ToString();
				}
			}
			
			// A requested order always wins over the base query's ORDER BY.
			if(mySql_temp.ToString() != "")
			{
				mySql_neworder=mySql_temp.ToString();
			}

			// The head is split at "where " into tmp_s, the SELECT ... FROM part, and tmp_w, the
			// condition with one space added. Continuing the example, tmp_s is "select * from t "
			// and tmp_w is "x=1  ".
			index=mySql_newgroup.IndexOf("where ");
			string tmp_s="";
			string tmp_w="";
			if(index>0)
			{
				tmp_s=mySql_newgroup.Substring(0,index);
				tmp_w=mySql_newgroup.Substring(index+6,mySql_newgroup.Length-index-6)+" ";
			}
			else
			{
				tmp_s=mySql_newgroup.ToString();
			}
			
			string newMySql="";
			if(tmp_w != "")
			{
				// If the added clause carries its own "where ", the base condition is joined to it
				// with " and "; otherwise " where " plus the base condition follows the added
				// text. With mySql_add set to " where name='a'", the example becomes "select *
				// from t  where name='a' and x=1    order by id".
				if(mySql_add.ToLower().IndexOf("where ") > 0)
				{
					newMySql=tmp_s+mySql_add.ToString()+" and "+tmp_w+" "+mySql_newselect+" "+mySql_neworder;
				}
				else
				{
					newMySql=tmp_s+mySql_add.ToString()+" where "+tmp_w+"  "+mySql_newselect+" "+mySql_neworder;
				}
			}
			else
			{
				// A base query with no WHERE takes mySql_add exactly as written, so the added
				// clause must start with its own "where" for the SQL to be valid.
				newMySql=tmp_s+mySql_add.ToString()+"  "+mySql_newselect+" "+mySql_neworder;
			}
						
			//数组初始化
			int i;
			// Every slot starts as an empty string, so a column Hashtable that omits a key still
			// leaves a usable value for the comparisons and switches below. For example, a missing
			// linkType falls into the plain-text case.
			for(i=0;i<_htItems.Count;i++)
			{
				tableWidth[i]="";
				showFieldName[i]="";
				showFieldValue[i]="";
				linkType[i]="";
				linkUrl[i]="";
				order[i]="";
				tmp_total[i]=0;
			}
			//数组初始化==完毕

		
			//检索出要显示的内容
			string sqlString="";
			// sqlString2 collects the whole HTML result; sqlString is scratch space reused for
			// each link or cell.
			System.Text.StringBuilder sqlString2 = new System.Text.StringBuilder();
			
			try
			{
				//ADB SQL数据库连接类
				DataAccess oADB=new DataAccess();
				// CommandTimeout is measured in seconds; the command runs on the connection owned
				// by the DataAccess instance, which is closed at the end of the try block.
				SqlCommand objCommand=new SqlCommand(newMySql.ToString(),oADB.Connection);			
				objCommand.Connection=oADB.Connection;
				objCommand.CommandText=newMySql.ToString();
				objCommand.CommandTimeout=60000;

				SqlDataAdapter adp=new SqlDataAdapter(objCommand);
				DataSet ds=new DataSet();				
				// Every matching row is loaded into the DataSet in one go; nothing here limits the
				// row count.
				adp.Fill(ds,"ListTable");										
				DataView ListView =ds.Tables[0].DefaultView;
				int totalCount;
				// The record count comes from a separate DataAccess call on the same rewritten
				// SQL. It drives the "共有 N 条信息" text and the choice between the data table and the
				// no-data branch, while the body loop counts the rows of the filled table.
				totalCount=oADB.GetRecordCount(newMySql.ToString());
				
				//显示列表标题
				sqlString2.Append("<form action=\""+_webPath+"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				sqlString2.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				//显示删除按钮菜单条开始
			    if (searchText !="")
			    {
				    // An extra line showing searchText is added above the count bar only when
				    // searchText is non-empty.
				    sqlString2.Append(" <tr>");
				    sqlString2.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>");
				    sqlString2.Append("\t<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
				    sqlString2.Append(" </tr>");
			    }
				sqlString2.Append(" <tr>");
			    // The count and _btnText go into the bar unchanged, so any markup in _btnText is
			    // rendered as is.
			    sqlString2.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有"+totalCount.ToString()+"条信息&nbsp;</div></td>");
			    sqlString2.Append("\t<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">"+_btnText+"    </p></TD>");				
			    sqlString2.Append(" </tr>");
				sqlString2.Append("</table>");
				//显示删除按钮菜单条结束
				sqlString2.Append("<table width=\""+_tableWidth.ToString()+"\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
				sqlString2.Append("<tr>");
				sqlString2.Append("\t<td align=left>");	
				if(totalCount>0)
				{
					sqlString2.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					sqlString2.Append("<tr class = \"trback\"> ");
					
					// Each entry is cast with as, so a non-Hashtable entry becomes null; the
					// foreach over it then throws, which is caught and logged.
					for(i=0;i<_htItems.Count;i++)
					{
						Hashtable item=_htItems[i] as Hashtable;
						//读出每个字段名称
						foreach(DictionaryEntry item1 in item)
						{
							string itemKey=item1.Key.ToString();
							switch(itemKey)
							{
								case "tableWidth":
								{
									tableWidth[i]=item1.Value.ToString();	
									break;
								}
								case "showFieldName":
								{
									showFieldName[i]=item1.Value.ToString();	
									break;
								}
								case "showFieldValue":
								{
									showFieldValue[i]=item1.Value.ToString();	
									break;
								}
								case "linkType":
								{
									linkType[i]=item1.Value.ToString();	
									break;
								}	
								case "linkUrl":
								{
									linkUrl[i]=item1.Value.ToString();	
									break;
								}
								case "order":
								{
									order[i]=item1.Value.ToString();	
									break;
								}								
							}
						}
						
						//先将原来的网址备份
						sqlString="";
						int icc;
						// Builds the base link for sort titles. If _webPath has a query string and
						// a search_con parameter, everything from the character before
						// "search_con" is dropped and "&" is added; for example,
						// "list.aspx?type=1&search_con=abc" gives "list.aspx?type=1&". Without a
						// query string, "?" is added instead.
						icc=_webPath.IndexOf("?");
						if(int.Parse(icc.ToString())>0)
						{
							icc=_webPath.IndexOf("search_con");
							if(int.Parse(icc.ToString())>0)
							{	
								icc=_webPath.IndexOf("search_con");
								int icc1;
								icc1=int.Parse(icc.ToString())-1;
								sqlString=_webPath.Substring(0,icc1)+"&";
							}
							else
							{
								sqlString=_webPath.ToString()+"&";	
							}
						}
						else
						{
							sqlString=_webPath.ToString()+"?";	
						}
						//判断该显示值是否可以做排序标题
						if(order[i].ToString()!="f")
						{
							//判断是否当前排序字段
							icc=mySql_temp.IndexOf(" "+showFieldValue[i].ToString());
				   			// A column counts as the current sort column when the orders text
				   			// contains a space followed by its field name after the first
				   			// character, as " order by name asc" does for name. Its ascending or
				   			// descending state is then read from whether "asc" or "desc" occurs in
				   			// that text.
				   			if(int.Parse(icc.ToString())>0)
							{
								//是否当前字段升序字段
								icc=mySql_temp.IndexOf("asc");
								if(int.Parse(icc.ToString())>0)
								{
									// Following a sort link always returns to the first page.
									sqlString+="&curpage=1";

									//查询功能部分
									if(request_issubmitlink!="" || request_issubmit != "")
									{
										// Any search_con already in the link is cut off and the
										// current mySql_add is appended URL-encoded, so the link
										// carries one filter value matching the query just run.
										icc=sqlString.IndexOf("search_con");
										if(int.Parse(icc.ToString())>0)
										{	
											icc=sqlString.IndexOf("search_con");
											int icc1;
											icc1=int.Parse(icc.ToString())-1;
											sqlString=sqlString.Substring(0,icc1);
											sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
											icc=sqlString.IndexOf("orders");
											if(int.Parse(icc.ToString())>0)
											{	
											}
											else
											{
												// orders is added only when the link has none, so an
												// orders parameter already present in _webPath is
												// kept and this column's descending order is not
												// added.
												sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
											}
										}
										else
										{
											sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
										}
										// This second check covers the path where search_con was
										// appended without cutting.
										icc=sqlString.IndexOf("orders");
										if(int.Parse(icc.ToString())>0)
										{	
										}
										else
										{
											sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
										}
										// Adding issubmitlink=submit makes request_issubmitlink
										// non-empty on the next call, so the links built then take
										// this same branch again.
										icc=sqlString.IndexOf("issubmitlink");
										if(int.Parse(icc.ToString())>0)
										{	
										}
										else
										{
											sqlString+="&issubmitlink=submit";	
										}
									}
									else
									{
										// Without either submit flag, the link gets the same
										// search_con and orders handling but no issubmitlink
										// parameter.
										icc=sqlString.IndexOf("search_con");
										if(int.Parse(icc.ToString())>0)
										{	
											icc=sqlString.IndexOf("search_con");
											int icc1;
											icc1=int.Parse(icc.ToString())-1;
											sqlString=sqlString.Substring(0,icc1);
											sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
											icc=sqlString.IndexOf("orders");
											if(int.Parse(icc.ToString())>0)
											{	
											}
											else
											{
												sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
											}													
										}
										else
										{
											sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
										}
										icc=sqlString.IndexOf("orders");
										if(int.Parse(icc.ToString())>0)
										{	
										}
										else
										{
											sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
										}											
									}	
									//查询功能部分	
		
									sqlString="<a  href=\""+sqlString+"\">"+showFieldName[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";								
								}
								else
								{
									//是否当前字段降序字段
									icc=mySql_temp.IndexOf("desc");
									// For the current sort column found with "desc", the link gets
									// curpage, search_con and orders as above, and the title is
									// followed by the ++3.gif icon.
									if(int.Parse(icc.ToString())>0)
									{
										sqlString+="&curpage=1";
										//查询功能部分
									    if(request_issubmitlink!="" || request_issubmit != "")
									    {
											icc=sqlString.IndexOf("search_con");
											if(int.Parse(icc.ToString())>0)
											{	
												icc=sqlString.IndexOf("search_con");
												int icc1;
												icc1=int.Parse(icc.ToString())-1;
												sqlString=sqlString.Substring(0,icc1);
												sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
												icc=sqlString.IndexOf("orders");
												if(int.Parse(icc.ToString())>0)
												{	
												}
												else
												{
													sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
												}										
											}
											else
											{
												sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
											}
											icc=sqlString.IndexOf("orders");
											if(int.Parse(icc.ToString())>0)
											{	
											}
											else
											{
												sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
											}
											icc=sqlString.IndexOf("issubmitlink");
											if(int.Parse(icc.ToString())>0)
											{	
											}
											else
											{
												sqlString+="&issubmitlink=submit";
											}
									    }
									    else
									    {
											icc=sqlString.IndexOf("search_con");
											if(int.Parse(icc.ToString())>0)
											{	
												icc=sqlString.IndexOf("search_con");
												int icc1;
												icc1=int.Parse(icc.ToString())-1;
												sqlString=sqlString.Substring(0,icc1);
												sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
												icc=sqlString.IndexOf("orders");
												if(int.Parse(icc.ToString())>0)
												{	
												}
												else
												{
													sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
												}											
											}
											else
											{
												sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
											}
											icc=sqlString.IndexOf("orders");
											if(int.Parse(icc.ToString())>0)
											{	
											}
											else
											{
												sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
											}												
									    }																		
										//查询功能部分	
										sqlString="<a  href=\""+sqlString+"\">"+showFieldName[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								// For a column that is not the current sort column, the link asks
								// for ascending order by this field and the title has no icon.
								sqlString+="&curpage=1";
								//查询功能部分
							    if(request_issubmitlink!="" || request_issubmit != "")
							    {
									icc=sqlString.IndexOf("search_con");
									if(int.Parse(icc.ToString())>0)
									{	
										icc=sqlString.IndexOf("search_con");
										int icc1;
										icc1=int.Parse(icc.ToString())-1;
										sqlString=sqlString.Substring(0,icc1);		
										sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
										icc=sqlString.IndexOf("orders");
										if(int.Parse(icc.ToString())>0)
										{	
										}
										else
										{
											sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
										}											
									}
									else
									{
										sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
									}
									icc=sqlString.IndexOf("orders");
									if(int.Parse(icc.ToString())>0)
									{	
									}
									else
									{
										sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
									}
									icc=sqlString.IndexOf("issubmitlink");
									if(int.Parse(icc.ToString())>0)
									{	
									}
									else
									{
										sqlString+="&issubmitlink=submit";	
									}
							    }
							    else
							    {
									icc=sqlString.IndexOf("search_con");
									if(int.Parse(icc.ToString())>0)
									{	
										icc=sqlString.IndexOf("search_con");
										int icc1;
										icc1=int.Parse(icc.ToString())-1;
										sqlString=sqlString.Substring(0,icc1);
										sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
										icc=sqlString.IndexOf("orders");
										if(int.Parse(icc.ToString())>0)
										{	
										}
										else
										{
											sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
										}											
									}
									else
									{
										sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString());
									}
									icc=sqlString.IndexOf("orders");
									if(int.Parse(icc.ToString())>0)
									{	
									}
									else
									{
										sqlString=sqlString+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
									}											
							    }																										
								//查询功能部分	
								sqlString="<a  href=\""+sqlString+"\">"+showFieldName[i].ToString()+"</a>";
							}
						}
						else
						{
							// An order setting of "f" turns sorting off for the column, so its
							// title is plain text.
							sqlString=showFieldName[i];							 
						} 
						// Only the last cell of a row uses the trwhiteend class; the others use
						// tdblack. The body rows follow the same rule.
						if(i==_htItems.Count-1)
						{
							sqlString2.Append("<td  width=\""+tableWidth[i]+"\" height=24 class=\"trwhiteend\" align=center>");
						}
						else
						{
							sqlString2.Append("<td  width=\""+tableWidth[i]+"\" height=24 class=\"tdblack\" align=center>");
						}
						sqlString2.Append(sqlString.ToString());
						sqlString2.Append("</td>");
					}
					sqlString2.Append("</tr> ");
					
					// Body rows iterate over the filled table. Each cell's settings are taken by
					// result column position j, while the displayed value is looked up by the
					// column name held in showFieldValue[j].
					for(i=0;i<ListView.Table.Rows.Count;i++)
					{
						sqlString2.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#ECF4FF';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
						for(int j=0;j<ListView.Table.Columns.Count;j++)
						{
							if(j==ListView.Table.Columns.Count-1)
							{
								sqlString2.Append("<td width=\""+tableWidth[j].ToString()+"\" class='trwhiteend'  align='center' height='20' >");
							}
							else
							{
								sqlString2.Append("<td width=\""+tableWidth[j].ToString()+"\" class='tdblack'  align='center' height='20' >");
							}
							
							// linkType picks how the cell content is rendered; a value not handled
							// here leaves the cell empty.
							switch(linkType[j].ToString())
							{
								// The IndexOf call skips the last character, and a '|' counts only
								// if it follows at least one character of file name; an empty
								// linkUrl makes the count negative and throws, which the outer
								// catch logs. When a '|' is found, the part before it is the
								// target file and each later part is split on '*'. The file gets
								// "?" or "&" depending on whether it already has a query string,
								// followed by a parameter whose value is the URL-encoded row value
								// of the column named after the '*'.
								case "href":    //URL地址传值
								{
									//可以从链接中读取多个参数，参数格式为 FILEURL|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY
									if(linkUrl[j].ToString().IndexOf("|",0,linkUrl[j].ToString().Length-1)>0)
									{

										//读取链接指向的文件
										string[] aTemp;
										string[] aTemp2;
										aTemp=linkUrl[j].Split('|');
										for(int k=1;k<aTemp.Length;k++)
										{
											//aTemp2存放每一个数据参数						
											aTemp2=aTemp[k].Split('*');
											//j存放的是第几列
											if(aTemp[0].IndexOf("?",0,aTemp[0].Length-1)>0)
											{
												sqlString=aTemp[0].ToString()+"&"+aTemp2[k].ToString()+"="+System.Web.HttpUtility.UrlEncode(ListView.Table.Rows[i][aTemp2[1]].ToString());
											}
											else
											{
											  	sqlString=aTemp[0].ToString()+"?"+aTemp2[k].ToString()+"="+System.Web.HttpUtility.UrlEncode(ListView.Table.Rows[i][aTemp2[1]].ToString());
											}												
										}
									}
									else
									{
										sqlString=linkUrl[j].ToString();
									}
									// The link text is the raw row value, inserted without HTML
									// encoding.
									sqlString2.Append(" <A  href='"+sqlString.ToString()+"'>"+ListView.Table.Rows[i][showFieldValue[j].ToString()]+"</A>&nbsp;");
									break;
								}
								// Builds the link the same way as href, but opens it in a new
								// browser window via target _blank.
								case "href1":    //URL地址传值 有图片
								{
									//可以从链接中读取多个参数，参数格式为 FILEURL|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY
									if(linkUrl[j].ToString().IndexOf("|",0,linkUrl[j].ToString().Length-1)>0)
									{
										//读取链接指向的文件
										string[] aTemp;
										string[] aTemp2;
										aTemp=linkUrl[j].Split('|');
										for(int k=1;k<aTemp.Length;k++)
										{
											//aTemp2存放每一个数据参数						
											aTemp2=aTemp[k].Split('*');
											//j存放的是第几列
											if(aTemp[0].IndexOf("?",0,aTemp[0].Length-1)>0)
											{
												sqlString=aTemp[0].ToString()+"&"+aTemp2[k].ToString()+"="+System.Web.HttpUtility.UrlEncode(ListView.Table.Rows[i][aTemp2[1]].ToString());
											}
											else
											{
											  	sqlString=aTemp[0].ToString()+"?"+aTemp2[k].ToString()+"="+System.Web.HttpUtility.UrlEncode(ListView.Table.Rows[i][aTemp2[1]].ToString());
											}												
										}
									}
									else
									{
										sqlString=linkUrl[j].ToString();
									}
									sqlString2.Append(" <A  href='"+sqlString.ToString()+"' target='_blank' >"+ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"</A>&nbsp;");
									break;
								}
								// Builds the link the same way, but opens it in a 516 by 400
								// scrolling popup through window.open. The window name ends in a
								// random digit from 0 to 9, so a popup can reuse an already open
								// window with the same name.
								case "href2":    //采用showewindw显示
								{
									//可以从链接中读取多个参数，参数格式为 FILEURL|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY
									if(linkUrl[j].ToString().IndexOf("|",0,linkUrl[j].ToString().Length-1)>0)
									{

										//读取链接指向的文件
										string[] aTemp;
										string[] aTemp2;
										aTemp=linkUrl[j].Split('|');
										for(int k=1;k<aTemp.Length;k++)
										{
											//aTemp2存放每一个数据参数						
											aTemp2=aTemp[k].Split('*');
											//j存放的是第几列
											if(aTemp[0].IndexOf("?",0,aTemp[0].Length-1)>0)
											{
												sqlString=aTemp[0].ToString()+"&"+aTemp2[k].ToString()+"="+System.Web.HttpUtility.UrlEncode(ListView.Table.Rows[i][aTemp2[1]].ToString());
											}
											else
											{
											  	sqlString=aTemp[0].ToString()+"?"+aTemp2[k].ToString()+"="+System.Web.HttpUtility.UrlEncode(ListView.Table.Rows[i][aTemp2[1]].ToString());
											}												
										}
									}
									else
									{
										sqlString=linkUrl[j].ToString();
									}
									Random rand = new Random();
									string strwin ="window.open('"+sqlString.ToString()+"','showx"+rand.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
									rand=null;
									sqlString2.Append(" <A  href=# onclick=\""+strwin+"\" class=\"linkdetail\" >"+ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"</A>&nbsp;");
									break;
								}
								// The cell value is treated as a comma-separated list. Each item
								// becomes its own clickable label that opens linkUrl with the item
								// name appended.
								case "href3":    //采用showewindw显示一对多
								{
									//可以从链接中读取多个参数，参数格式为 FILEURL|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY|KEY*TABLECOLUMNKEY
									sqlString=linkUrl[j].ToString();
									String attachName=ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString();	
									//分组
									String[] attachNames=(attachName+",").Split(',');
									if(attachNames.Length<1)
									{
										//读取链接指向的文件
										Random rand =new Random();
										string strwin ="window.open('"+sqlString.ToString()+attachName+"','showx"+rand.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
										rand=null;
										sqlString2.Append("&nbsp;<label style='cursor:hand' onclick=\""+strwin+"\" class=\"linkdetail\" >"+ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"</label>&nbsp;");
									}
									else
									{
										//分组显示
										for(int k=0;k<attachNames.Length-1;k++)
										{
											//读取链接指向的文件
											Random rand =new Random();
											string strwin ="window.open('"+sqlString.ToString()+attachNames[k].ToString()+"','showx"+rand.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
											rand=null;
											//第一个
											if(k==0)
											{
												sqlString2.Append("&nbsp;<label style='cursor:hand' onclick=\""+strwin+"\" class=\"linkdetail\" >"+attachNames[k].ToString()+"</label>&nbsp;");
											}
											else
											{
												sqlString2.Append(",<br>&nbsp;<label style='cursor:hand' onclick=\""+strwin+"\" class=\"linkdetail\" >"+attachNames[k].ToString()+"</label>&nbsp;");
											}
										}
									}
									break;
								}
								case "datetime":    //显示日期时间
								{
									// The row text is parsed with DateTime.Parse and printed as
									// year-month-day followed by the first letter of the AM/PM
									// designator. An empty or unparseable value throws, and the
									// catch returns the HTML built up to that cell.
									sqlString=System.DateTime.Parse(ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd t");
									sqlString2.Append(sqlString.ToString()+"&nbsp;");
									break;
								}
								case "date":    //显示日期
								{
									// Uses the same parsing, but prints only the date as
									// yyyy-MM-dd.
									sqlString=System.DateTime.Parse(ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd");
									sqlString2.Append(sqlString.ToString()+"&nbsp;");
									break;
								}
								case "checkbox":    //多选按钮
								{
									// The checkbox name is "checkbox" plus the row value, and its
									// value is the row value, so each checked row posts a distinct
									// field back with the form.
									sqlString="<input type=checkbox name='checkbox"+ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"' value=\""+ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"\">";
									sqlString2.Append(sqlString.ToString()+"&nbsp;");
									break;
								}
								case "total":
								{
									// The value is shown as is and also parsed as a double into
									// this column's running sum; a non-numeric or empty value
									// throws and stops rendering through the catch.
									sqlString2.Append(ListView.Table.Rows[i][showFieldValue[j].ToString()]+"&nbsp;");
									tmp_total[j]=tmp_total[j]+double.Parse(ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString());
									break;
								}
								case "file":
								{
									showAttFile("");
									break;
								}
								case "new":
								{
									sqlString2.Append("<img border=0 src=\"images/new.gif\"");
									break;
								}
								case "attach":
								{
									sqlString2.Append("<img border=0 src=\"images/mail.gif\"");
									break;
								}
								case "status":
								{
									sqlString2.Append(ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"&nbsp;");
									break;
								}
								case "":
								{
									// An empty value is replaced by &nbsp; so the cell is not left
									// empty.
									if(ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString()!="")
									{
										sqlString2.Append(ListView.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"&nbsp;");
									}
									else
									{
										sqlString2.Append("&nbsp;");
									}
									break;
								}														
							}						
							sqlString2.Append("</td>");
						}
						sqlString2.Append("</tr>");
					}
					
					// Footer row: each total column shows its sum with two decimals, so 12.5 plus
					// 3 shows as "15.50". The first column shows 合计 unless it is itself a total
					// column, and the rest are blank.
					sqlString2.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#ECF4FF';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
					for(i=0;i<_htItems.Count;i++)
					{
						switch(linkType[i].ToString())
						{
							case "total":    //在表格最底部显示统计
							{
								sqlString2.Append("<td  class='trboxblack'  align='center' height='20' >");
								sqlString2.Append(tmp_total[i].ToString("0.00")+"</td>");
								break;
							}
							default:
							{
								if(i==0)
								{
									sqlString2.Append("<td class='trboxblack'  align='center' height='20'>"+"合计"+"</td>");
								}
								else
								{
									sqlString2.Append("<td class='trboxblack'  align='center' height='20'>&nbsp;</td>");
								}
								break;
							}														
						}						
					}
					sqlString2.Append("</tr>");																					
					sqlString2.Append("</table>");
				}
				else
				{
					// With no rows, the column settings are read here because the header loop
					// above did not run. Only the title row, a no-data message and a rule line
					// drawn with the dit.gif image are written.
					sqlString2.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					sqlString2.Append("<tr class = \"trback\"> ");
					
					for(i=0;i<_htItems.Count;i++)
					{
						Hashtable item=_htItems[i] as Hashtable;
						//读出每个字段名称
						foreach(DictionaryEntry item1 in item)
						{
							string itemKey=item1.Key.ToString();
							switch(itemKey)
							{
								case "tableWidth":
								{
									tableWidth[i]=item1.Value.ToString();	
									break;
								}
								case "showFieldName":
								{
									showFieldName[i]=item1.Value.ToString();	
									break;
								}
								case "showFieldValue":
								{
									showFieldValue[i]=item1.Value.ToString();	
									break;
								}
								case "linkType":
								{
									linkType[i]=item1.Value.ToString();	
									break;
								}
								case "linkUrl":
								{
									linkUrl[i]=item1.Value.ToString();	
									break;
								}															
								case "order":
								{
									order[i]=item1.Value.ToString();	
									break;
								}
							}
						}
						//先将原来的网址备份
						sqlString="";
						int icc;
						icc=_webPath.IndexOf("?");
						if(int.Parse(icc.ToString())>0)
						{
							icc=_webPath.IndexOf("search_con");
							if(int.Parse(icc.ToString())>0)
							{	
								icc=_webPath.IndexOf("search_con");
								int icc1;
								icc1=int.Parse(icc.ToString())-1;
								sqlString=_webPath.Substring(0,icc1)+"&";
							}
							else
							{
								sqlString=_webPath.ToString()+"&";	
							}
						}
						else
						{
							sqlString=_webPath.ToString()+"?";	
						}

						//判断该显示值是否可以做排序标题
						if(order[i].ToString()!="f")
						{
							//判断是否当前排序字段
							icc=mySql_temp.IndexOf(" "+showFieldValue[i].ToString());
				   			if(int.Parse(icc.ToString())>0)
							{
								//是否当前字段升序字段
								icc=mySql_temp.IndexOf("asc");
				   				// In this branch each sort link is built in one step from
				   				// search_con and orders, without curpage or issubmitlink.
				   				if(int.Parse(icc.ToString())>0)
								{						
									sqlString=sqlString+"search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString())+"&orders= order by "+showFieldValue[i].ToString()+" desc";
									sqlString="<a  href=\""+sqlString+"\">"+showFieldName[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{	
									//是否当前字段降序字段
									icc=mySql_temp.IndexOf("desc");
				   					if(int.Parse(icc.ToString())>0)
									{
										sqlString=sqlString+"&search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString())+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
										sqlString="<a  href=\""+sqlString+"\">"+showFieldName[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								sqlString=sqlString+"search_con="+System.Web.HttpUtility.UrlEncode(mySql_add.ToString())+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
								sqlString="<a  href=\""+sqlString+"\">"+showFieldName[i].ToString()+"</a>";
							}
						}
						else
						{
							sqlString=showFieldName[i];							 
						} 
						if(i==_htItems.Count-1)
						{
							sqlString2.Append("<td  width=\""+tableWidth[i]+"\" height=24 class=\"trwhiteend\" align=center>");
						}
						else
						{
							sqlString2.Append("<td  width=\""+tableWidth[i]+"\" height=24 class=\"tdblack\" align=center>");
						}
						sqlString2.Append(sqlString.ToString());
						sqlString2.Append("</td>");
					}
					sqlString2.Append("</tr> ");
					sqlString2.Append("</table>");			
					sqlString2.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");
					sqlString2.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
					sqlString2.Append("\t<tr>");
					sqlString2.Append("\t\t<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
					sqlString2.Append("\t</tr>");
					sqlString2.Append("</table> ");
					sqlString2.Append("");					
				}
				sqlString2.Append("</td>");
				sqlString2.Append("</tr>\t");				
				// The current filter is written back unencoded as a hidden search_con field. On
				// the next post, a non-empty search_con with no search value and no submit flag is
				// reused verbatim as the filter.
				sqlString2.Append("<input type=\"hidden\" name=\"search_con\" value=\""+mySql_add.ToString()+"\">");
				sqlString2.Append("</table>");
			    sqlString2.Append("</form>");
			    // The output of this class's JavaScript method, given the record count and
			    // _webPath, is appended after the form.
			    sqlString2.Append(this.JavaScript(totalCount.ToString(),_webPath.ToString()));	
				
				// These disposals and the closeDB call sit inside the try block, after all HTML
				// has been built.
				if(ListView != null)
				{
					ListView.Dispose();
				}
				if(ds != null)
				{
					ds.Clear();
					ds.Dispose();
				}
				if(adp != null)
				{
				    adp.Dispose();					
				}
				if(objCommand != null)
				{
				    objCommand.Dispose();					
				}					
				
				oADB.closeDB();
				oADB=null;
			}
			catch(Exception e) 
			{
				// The log entry records the exception source and message together with the
				// original _mySql rather than the rewritten query. The method then returns
				// whatever HTML had been appended, which may stop partway through a table.
				string str="显示数据列表";
				Log.addErrLog(str,"显示数据列表出错!["+e.Source+"]["+e.Message+"]sql语句:"+_mySql.ToString()+"");
			}
			return sqlString2.ToString();
		}
		#endregion		
	}
}
