/*
 * Builds the complete HTML for a data list with no paging. It merges the request's search and sort
 * parameters into the caller's SQL, runs that SQL once, and renders a form holding a caption row,
 * a sortable header row, one row per record and a totals row. Column layout comes from _htItems, a
 * list of Hashtables that is read into parallel head_* arrays indexed by column position, and each
 * column's linkType decides how its cells are drawn. Header links post back to _webPath carrying
 * search_con and orders, and a hidden search_con field carries the effective filter into the next
 * request. The method also relies on searchText, showAttFile and JavaScript from the rest of this
 * partial class, and on DataGridPager.IsSearchCondition and IsOrderBy.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections;
namespace priroren
{
	/// <summary>
	/// DataGridPager 的摘要说明。
	/// </summary>
	public partial class DataGridPagerCopy
	{
		#region 网页数据表格
		/// <summary>
		/// 显示数据列表
		/// </summary>
		/// <param name="_titleName">数据列表大标题</param>
		/// <param name="_mySql">查询数据库的sql语句</param>
		/// <param name="_webPath">当前查询数据库文件地址及带的参数</param>
		/// <param name="_btnText">查询和添加的按钮列表</param>
		/// <param name="_htItems">显示的数据列表项目</param>
		/// <param name="_tableWidth">整个表格宽度</param>
		/// <param name="_htItemsRequest">查询参数</param>
		public	string datagrid_show_nopage(string _titleName,string _mySql,string _webPath,string _btnText,ArrayList _htItems,string _tableWidth , Hashtable _htItemsRequest)
		{			
			// Parallel per-column arrays: slot i holds what was read from _htItems[i]. They are
			// sized once here and filled while the header row is drawn, so the data rows can only
			// be rendered after the header loop has run.
			string[] head_width = new string[_htItems.Count];
			string[] head_line = new string[_htItems.Count];
			string[] head_order = new string[_htItems.Count];
			string[] head_orderway = new string[_htItems.Count];
			string[] head_linktype = new string[_htItems.Count];
			string[] head_linkurl = new string[_htItems.Count];
			// Running sum per column, added to only for columns whose linkType is "total", and
			// printed in the totals row.
			double[] head_total = new double[_htItems.Count];  
			
			// orderas is reused as scratch space: each header's link URL and then its HTML, and
			// later each cell's link target.
			string 	orderas="";
			string 	search_con="";
			string 	search_first="";
			string  s_execute="";

			//查询条件
			string	orders="";
			string 	s_condition="";
			string 	search="";

			//查询条件中的参数
			string 	curpage="";
			string	issubmit="";
			string 	issubmitlink="";
			// Holds IndexOf results while header links are built. Every test is "> 0", so a match
			// at position 0 counts as no match.
			int search_stat=0;
			//获得查询参数
			foreach(DictionaryEntry s in _htItemsRequest)
			{
				string searchkey=s.Key.ToString();
				switch(searchkey)
				{
					case "issubmitlink": 
						issubmitlink = s.Value.ToString();
						break;
					case "issubmit": 
						issubmit = s.Value.ToString();
						break;
					case "search_con" :
					search_con = s.Value.ToString();
						break;
					case "s_field" : 
						// A trailing " and" is cut from s_field so the condition can be wrapped or
						// prefixed without a dangling conjunction: "a=1 and b=2 and" becomes "a=1
						// and b=2".
						if(s.Value.ToString().Length>0)
						{
							string s_value=s.Value.ToString();
							int and_stat=s_value.IndexOf(" and");
							// The text after the last " and" is checked, and the suffix is removed
							// only if nothing but whitespace follows it. "x=1 and y=2" is kept
							// whole, and a value that starts with " and" is never cut, because
							// and_stat must be above 0.
							if(and_stat>0 && s_value.Substring(s_value.LastIndexOf(" and")).Trim() == "and")
							{
								s_execute = s.Value.ToString().Substring(0,s.Value.ToString().Length-4);
							}
							else
							{
								s_execute = s.Value.ToString();
							}
						}
						break;
					case "s_condition" :
						s_condition = s.Value.ToString();
						break;
					case "search" : 
						search = s.Value.ToString();
						break;
					case "curpage" :
						curpage = s.Value.ToString();
						break;
					case "orders" :  
						orders = s.Value.ToString();
						break;
				}
			}
			// search_first becomes the filter that is added to the SQL. With no incoming
			// search_con it is " where " plus the s_field condition, or empty when there is no
			// field condition.
			if(search_con.ToString()=="")
			{
				if(s_execute.ToString()!="")
				{
					search_first=" where "+s_execute.ToString()+"";
				}
				else
				{
					search_first ="";
				}
			}
			else
			{
				// A non-empty search narrows the previous search_con with the new field condition.
				// For example, search_con " where a=1" and s_field "b=2" give " where a=1   and
				// (b=2)". Without a field condition the whole filter is dropped, not kept as
				// search_con.
				if(search.ToString()!="")
				{
					if(s_execute.ToString()!="")
					{
						search_first=search_con + "   and ("+s_execute.ToString()+")";
					}
					else
					{
						search_first ="";
					}
				}
				else
				{
					// With no search flag, a request that has no issubmit value reuses search_con
					// unchanged. A submit replaces it with the new field condition alone.
					if(issubmit=="")
					{
						search_first=search_con.ToString();
					}
					else
					{
						if(s_execute.ToString()!="")
						{
							search_first=" where "+s_execute.ToString()+"";
						}
						else
						{
							search_first ="";
						}
					}
				}
			}
			// The composed filter is cleared when DataGridPager.IsSearchCondition rejects it. The
			// query then runs with only the conditions already in _mySql.
			if(search_first!="" && !DataGridPager.IsSearchCondition(search_first))
			{
				search_first="";
			}
			if(orders.ToString()=="")
			{
				orderas="";
			}
			else
			{
				orderas=orders.ToString();
			}

			// _mySql is split into a head, a GROUP BY tail and an ORDER BY tail, so the filter can
			// go before the grouping and the sort can be replaced. Matching is case-insensitive
			// through ToLower, and a match at index 0 is ignored.
			int where_stat=_mySql.ToLower().IndexOf("group by ");
			string sqlstr_colombox="";
			string sqlstr_first="";
			if(where_stat>0)
			{
				sqlstr_first = _mySql.ToLower().Substring(0,where_stat);
				// The head keeps the lowercased text while the tail keeps its original case.
				// Example: "SELECT * FROM T GROUP BY A" gives the head "select * from t " and the
				// tail "GROUP BY A".
				sqlstr_colombox = _mySql.Substring(where_stat,_mySql.Length-where_stat);
			}
			// The ORDER BY split sets the head only if the GROUP BY split found nothing.
			where_stat=_mySql.ToLower().IndexOf("order by ");
			string sqlstr_last="";
			if(where_stat>0)
			{
				if(sqlstr_first=="")
				{
					sqlstr_first = _mySql.ToLower().Substring(0,where_stat);
				}
				// sqlstr_last holds the query's own ORDER BY clause in its original case, unless a
				// valid orders value replaces it below.
				sqlstr_last = _mySql.Substring(where_stat,_mySql.Length-where_stat);
			}
			else
			{
				if(sqlstr_first=="")
				{
					// With neither GROUP BY nor ORDER BY, the whole statement, lowercased, is the
					// head.
					sqlstr_first = _mySql.ToLower().ToString();
				}
			}
			// The incoming sort replaces the query's own ORDER BY only when
			// DataGridPager.IsOrderBy accepts it. Otherwise the original ordering stays.
			if(orders.ToString()!="" && DataGridPager.IsOrderBy(orders))
			{
				sqlstr_last=orders.ToString();

			}

			// The head is split at its first "where ": sql_maintext is everything before it, and
			// sql_text is the existing condition after it plus one space. "select * from t where
			// a=1 " gives "select * from t " and "a=1  ".
			where_stat = sqlstr_first.IndexOf("where ");
			string sql_maintext="";
			string sql_text="";
			if(where_stat>0)
			{
				sql_maintext=sqlstr_first.Substring(0,where_stat);
				sql_text = sqlstr_first.Substring(where_stat+6,sqlstr_first.Length-where_stat-6)+" ";
			}
			else
			{
				sql_maintext = sqlstr_first.ToString();
			}


			string mySql="";
			// The query has its own WHERE, so the filter and the existing condition have to be
			// joined.
			if(sql_text!="")
			{
				// A filter that contains "where " after its first character, such as " where b=2",
				// takes the WHERE position, and the original condition follows after " and ":
				// "select * from t  where b=2 and a=1 ...".
				if(search_first.ToLower().IndexOf("where ")>0)
				{
					mySql = sql_maintext + search_first.ToString() + " and " + sql_text + " " +sqlstr_colombox + " " + sqlstr_last;
				}
				else
				{
					// Otherwise the filter text is placed straight after the existing condition
					// with no joining word. It must therefore be empty or begin with its own
					// connective such as " and".
					mySql = sql_maintext + " where " + sql_text + search_first.ToString() + "  " +sqlstr_colombox + " " + sqlstr_last;
				}
			}
			else
			{
				// No WHERE in the query: the filter, if any, supplies it, followed by the GROUP BY
				// and ORDER BY tails.
				mySql = sql_maintext + search_first.ToString() + "  "+sqlstr_colombox+" "+ sqlstr_last;
			}


			// Every slot is reset, so a column whose Hashtable lacks a key renders with an empty
			// width, text and link and a zero total.
			for(int i=0;i<_htItems.Count;i++)
			{
				head_width[i]="";
				head_line[i]="";  
				head_order[i]="";
				head_orderway[i]="";
				head_linktype[i]="";
				head_linkurl[i]="";
				head_total[i]=0;
			}
			
			StringBuilder data_html=new StringBuilder();
			try
			{
				DataAccess runsql=new DataAccess();
				SqlCommand myCommand = new SqlCommand(mySql,runsql.Connection); 
				myCommand.Connection=runsql.Connection;
				myCommand.CommandText=mySql;
				// CommandTimeout is counted in seconds, so 60000 lets the query run for more than
				// 16 hours.
				myCommand.CommandTimeout=60000;
								
				SqlDataAdapter myCmd = new SqlDataAdapter(myCommand);
				DataSet dsPassage = new DataSet();

				// The whole result is loaded at once. This list has no paging, so every matching
				// row is rendered.
				myCmd.Fill(dsPassage,"ListTable");

				DataView myView = dsPassage.Tables[0].DefaultView;
				// The count that is shown, and the choice between the table and the no-data
				// message, come from runsql.GetRecordCount(mySql). They do not come from the
				// filled table, whereas the row loop below uses the table's own row count.
				int recordcount=runsql.GetRecordCount(mySql);

				// The form posts back to _webPath and calls the page's check_page() on submit. All
				// grid markup, including the hidden search_con field, sits inside this form.
				data_html.Append("<form action=\""+_webPath+"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				data_html.Append(	"<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");	
				// When searchText is non-empty, it is shown as a caption row above the record
				// count.
				if(searchText!="")
				{
					data_html.Append(" <tr>");
					data_html.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>");
					data_html.Append("	<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");	
					data_html.Append(" </tr>");
				}
				data_html.Append(" <tr>");
				data_html.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有"+recordcount.ToString()+"条信息&nbsp;</div></td>");
				data_html.Append("	<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">"+_btnText+"    </p></TD>");				
				data_html.Append(" </tr>");
				data_html.Append("</table>");
				data_html.Append("<table width=\""+_tableWidth.ToString()+"\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
				data_html.Append("<tr>");
				data_html.Append("	<td align=left>"); 
				// Header, data rows and totals are drawn only when the count is positive.
				// Otherwise the else branch draws a header-only table and a no-data message.
				if(recordcount>0)
				{
          
					data_html.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");	
					data_html.Append("<tr class = \"trback\"> ");
					for(int i=0;i<_htItems.Count;i++)
					{
						// Each _htItems entry is expected to be a Hashtable. The keys read here
						// fill slot i of the head_* arrays, and every other key is ignored.
						Hashtable htItems_column = _htItems[i] as Hashtable;
						foreach(DictionaryEntry t in htItems_column)
						{
							string searchkey=t.Key.ToString();
							switch(searchkey)
							{
								case "tableWidth": 
									head_width[i]=t.Value.ToString();
									break;
								case "showFieldName": 
									head_line[i]=t.Value.ToString();
									break;
								case "showFieldValue" :
									head_order[i]=t.Value.ToString();
									break;
								case "linkType" : 
									head_linktype[i]=t.Value.ToString();
									break;
								case "linkUrl" : 
									head_linkurl[i]=t.Value.ToString();
									break;
								case "order" : 
									head_orderway[i]=t.Value.ToString();
									break;
							}

						}
						// The base URL for this header's sort link is built from _webPath. Any
						// search_con parameter and everything after it is dropped, so the current
						// filter can be added again below.
						orderas="";
						search_stat = _webPath.IndexOf("?");						
						if(int.Parse(search_stat.ToString())>0)
						{
							search_stat = _webPath.IndexOf("search_con");						
							if(int.Parse(search_stat.ToString())>0)
							{
								search_stat = _webPath.IndexOf("search_con");						
								search_stat = int.Parse(search_stat.ToString())-1;
								// The cut is made one character before "search_con", which also
								// removes its '?' or '&'. "list.aspx?t=1&search_con=x" becomes
								// "list.aspx?t=1", followed by "&".
								orderas = _webPath.Substring(0,search_stat)+"&";
							}
							else
							{
								orderas = _webPath.ToString()+"&";
							}
						}
						else
						{
							orderas = _webPath.ToString()+"?";
						}

						// A column whose order key is "f" cannot be sorted and gets plain header
						// text. Every other column gets a sort link.
						if(head_orderway[i].ToString()!="f")
						{
							// The column counts as the current sort when orders contains a space
							// followed by its showFieldValue, e.g. " order by name asc" for name.
							// This is a plain substring test.
							search_stat = orders.IndexOf(" "+head_order[i].ToString());						
							if(int.Parse(search_stat.ToString())>0)
							{
								// The current sort is ascending, so the header shows the
								// down-arrow image titled 降序, and its link asks for descending
								// order.
								search_stat = orders.IndexOf("asc");						

								if(int.Parse(search_stat.ToString())>0)
								{
									// Every sort link restarts at page 1.
									orderas+="&curpage=1";
									// When this request came from a submit or from an earlier link
									// of this kind, the new link also carries issubmitlink=submit.
									// The next request therefore also takes this branch.
									if(issubmitlink!="" || issubmit!="")
									{
										// If orderas still holds a search_con parameter, it is cut
										// off and replaced. Otherwise the current filter is
										// appended, URL-encoded. Either way the link carries
										// search_first, not the raw incoming search_con.
										search_stat = orderas.IndexOf("search_con");						
										if(int.Parse(search_stat.ToString())>0)
										{
											search_stat = orderas.IndexOf("search_con");						
											search_stat=int.Parse(search_stat.ToString())-1;
											
											orderas = orderas.Substring(0,search_stat);
											orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString());
											search_stat = orderas.IndexOf("orders");
											
											if(int.Parse(search_stat.ToString())>0)
											{
											}
											else
											{
												orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" desc")+"";
											}
										}	
										else
										{
											orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
										}
										// An orders parameter that is already in the base URL is
										// kept as it is. Otherwise the link asks for " order by
										// <field> desc", URL-encoded.
										search_stat = orderas.IndexOf("orders");
										
										if(int.Parse(search_stat.ToString())>0)
										{
										}
										else
										{
											orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" desc")+"";
										}
										// issubmitlink is added only if the URL does not already
										// contain it.
										search_stat = orderas.IndexOf("issubmitlink");
										if(int.Parse(search_stat.ToString())>0)
										{
										}
										else
										{
											orderas+="&issubmitlink=submit";
										}

									}
									else
									{
										search_stat = orderas.IndexOf("search_con");						
										if(int.Parse(search_stat.ToString())>0)
										{
											search_stat = orderas.IndexOf("search_con");						
											search_stat=int.Parse(search_stat.ToString())-1;
											orderas = orderas.Substring(0,search_stat);
											orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
											search_stat = orderas.IndexOf("orders");
											if(int.Parse(search_stat.ToString())>0)
											{
											}
											else
											{
												orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" desc")+"";
											}
										}
										else
										{
											orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
										}
										search_stat = orderas.IndexOf("orders");
										if(int.Parse(search_stat.ToString())>0)
										{
										}
										else
										{
											orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" desc")+"";
										}
									}
									// orderas turns from a URL into the header's anchor HTML
									// followed by the direction arrow.
									orderas="<a  href=\""+orderas+"\">"+head_line[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";																	
								}
								else
								{
									// The current sort is descending, so the header shows the
									// up-arrow image titled 升序. The same search_con, orders and
									// issubmitlink rules as above apply.
									search_stat = orders.IndexOf("desc");						
									if(int.Parse(search_stat.ToString())>0)
									{
										orderas+="&curpage=1";
										if(issubmitlink!="" || issubmit!="")
										{
											search_stat = orderas.IndexOf("search_con");						
											if(int.Parse(search_stat.ToString())>0)
											{
												search_stat = orderas.IndexOf("search_con");						
												search_stat=int.Parse(search_stat.ToString())-1;
												orderas = orderas.Substring(0,search_stat);
												orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
												search_stat = orderas.IndexOf("orders");
												if(int.Parse(search_stat.ToString())>0)
												{
												}
												else
												{
													orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" asc")+"";
												}
											}	
											else
											{
												orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
											}
											search_stat = orderas.IndexOf("orders");
											if(int.Parse(search_stat.ToString())>0)
											{
											}
											else
											{
												orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" asc")+"";
											}
											search_stat = orderas.IndexOf("issubmitlink");
											if(int.Parse(search_stat.ToString())>0)
											{
											}
											else
											{
												orderas+="&issubmitlink=submit";
											}

										}
										else
										{
											search_stat = orderas.IndexOf("search_con");						
											if(int.Parse(search_stat.ToString())>0)
											{
												search_stat = orderas.IndexOf("search_con");						
												search_stat=int.Parse(search_stat.ToString())-1;
												orderas = orderas.Substring(0,search_stat);
												orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
												search_stat = orderas.IndexOf("orders");
												if(int.Parse(search_stat.ToString())>0)
												{
												}
												else
												{
													orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" desc")+"";
												}
											}
											else
											{
												orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
											}
											search_stat = orderas.IndexOf("orders");
											if(int.Parse(search_stat.ToString())>0)
											{
											}
											else
											{
												orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" desc")+"";
											}
										}
										orderas="<a  href=\""+orderas+"\">"+head_line[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";

									}
								}


							}
							else
							{
								// This column is not the current sort: its link asks for ascending
								// order on this column, and the header has no arrow.
								orderas+="&curpage=1";
								if(issubmitlink!="" || issubmit!="")
								{
									search_stat = orderas.IndexOf("search_con");						
									if(int.Parse(search_stat.ToString())>0)
									{
										search_stat = orderas.IndexOf("search_con");						
										search_stat=int.Parse(search_stat.ToString())-1;
										orderas = orderas.Substring(0,search_stat);
										orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
										search_stat = orderas.IndexOf("orders");
										if(int.Parse(search_stat.ToString())>0)
										{
										}
										else
										{
											orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" asc")+"";
										}
									}
									else
									{
										orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
									}
									search_stat = orderas.IndexOf("orders");
									if(int.Parse(search_stat.ToString())>0)
									{
									}
									else
									{
										orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" asc")+"";
									}
									search_stat = orderas.IndexOf("issubmitlink");
									if(int.Parse(search_stat.ToString())>0)
									{
									}
									else
									{
										orderas+="&issubmitlink=submit";
									}
								}
								else
								{
									search_stat = orderas.IndexOf("search_con");						
									if(int.Parse(search_stat.ToString())>0)
									{
										search_stat = orderas.IndexOf("search_con");						
										search_stat=int.Parse(search_stat.ToString())-1;
										orderas = orderas.Substring(0,search_stat);
										orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
										search_stat = orderas.IndexOf("orders");
										if(int.Parse(search_stat.ToString())>0)
										{
										}
										else
										{
											orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" asc")+"";
										}
									}
									else
									{
										orderas=orderas+"&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"";
									}
									search_stat = orderas.IndexOf("orders");
									if(int.Parse(search_stat.ToString())>0)
									{
									}
									else
									{
										orderas=orderas+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" asc")+"";
									}
								}
								orderas="<a  href=\""+orderas+"\">"+head_line[i].ToString()+"</a>";

							}
						}
						else
						{
							// A column that cannot be sorted shows its showFieldName text as
							// given.
							orderas = head_line[i];
						}
						
						// The last column uses class trwhiteend and all others use tdblack. The
						// same rule applies in the data rows.
						if(i==_htItems.Count-1)
						{
							data_html.Append("<td  width=\""+ head_width[i] +"\" height=24 class=\"trwhiteend\" align=center>");
						}
						else
						{
							data_html.Append("<td  width=\""+ head_width[i] +"\" height=24 class=\"tdblack\" align=center>");
						}
						data_html.Append(orderas.ToString());
						data_html.Append("</td>");
					}
					data_html.Append("</tr> ");
					// One table row is drawn per row of the filled table. Cells follow the
					// _htItems order, and each cell reads the row column named by that item's
					// showFieldValue.
					for(int i=0;i<myView.Table.Rows.Count;i++)
					{
						data_html.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#F0F0F0';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
						for(int j=0;j<_htItems.Count;j++)
						{
							if(j==_htItems.Count-1)
							{
								data_html.Append("<td width=\""+ head_width[j].ToString() +"\" class='trwhiteend'  align='center' height='20' >");	
							}
							else
							{
								data_html.Append("<td width=\""+ head_width[j].ToString() +"\" class='tdblack'  align='center' height='20' >");	
							}
							// linkType picks how the cell is rendered. A value not listed below
							// leaves the cell empty.
							switch(head_linktype[j].ToString())
							{
								case "href" :
								{
									// A linkUrl of the form "page.aspx|param*column|param*column"
									// builds a URL for each row, where each pair adds param= plus
									// the URL-encoded value of that row column. A '|' must appear
									// after the first character and before the last; otherwise the
									// whole string is used as a fixed URL.
									if(head_linkurl[j].ToString().IndexOf("|",0,head_linkurl[j].ToString().Length-1)>0)
									{
										string[] aurl=head_linkurl[j].Split('|');
										for(int aj=1;aj<aurl.Length;aj++)
										{
											string[] murl=aurl[aj].Split('*');
											// The first pair joins with '?' unless the base
											// already has a '?' after its first character and
											// before its last. Later pairs always join with '&'.
											// Example: "detail.aspx|id*ID|t*Kind" with ID 5 and
											// Kind a gives "detail.aspx?id=5&t=a".
											if (aj > 1 || aurl[0].IndexOf("?",0,aurl[0].Length-1)>0)
											{
												orderas = (aj > 1 ? orderas : aurl[0].ToString()) + "&" + murl[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(myView.Table.Rows[i][murl[1]].ToString())+"";
											}
											else
											{
												orderas = aurl[0].ToString() + "?" + murl[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(myView.Table.Rows[i][murl[1]].ToString())+"";
											}
										}
									}
									else
									{
										orderas=head_linkurl[j].ToString();
									}
									data_html.Append(" <A  href='"+orderas.ToString()+"'>"+System.Web.HttpUtility.HtmlEncode(myView.Table.Rows[i][head_order[j].ToString()].ToString())+"</A>&nbsp;");
									break;
								}
								case "href1" :
								{
									if(head_linkurl[j].ToString().IndexOf("|",0,head_linkurl[j].ToString().Length-1)>0)
									{
										string[] aurl=head_linkurl[j].Split('|');
										for(int aj=1;aj<aurl.Length;aj++)
										{
											string[] murl=aurl[aj].Split('*');
											if (aj > 1 || aurl[0].IndexOf("?",0,aurl[0].Length-1)>0)
											{
												orderas = (aj > 1 ? orderas : aurl[0].ToString()) + "&" + murl[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(myView.Table.Rows[i][murl[1]].ToString())+"";
											}
											else
											{
												orderas = aurl[0].ToString() + "?" + murl[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(myView.Table.Rows[i][murl[1]].ToString())+"";
											}
										}
									}
									else
									{
										orderas=head_linkurl[j].ToString();
									}
									// href1 builds the URL exactly as href does, but the link
									// opens in a new window.
									data_html.Append(" <A  href='"+orderas.ToString()+"' target='_blank' >"+System.Web.HttpUtility.HtmlEncode(myView.Table.Rows[i][head_order[j].ToString()].ToString())+"</A>&nbsp;");
									break;
								}
								case "href2" :
								{
									if(head_linkurl[j].ToString().IndexOf("|",0,head_linkurl[j].ToString().Length-1)>0)
									{
										string[] aurl=head_linkurl[j].Split('|');
										for(int aj=1;aj<aurl.Length;aj++)
										{
											string[] murl=aurl[aj].Split('*');
											if (aj > 1 || aurl[0].IndexOf("?",0,aurl[0].Length-1)>0)
											{
												orderas = (aj > 1 ? orderas : aurl[0].ToString()) + "&" + murl[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(myView.Table.Rows[i][murl[1]].ToString())+"";
											}
											else
											{
												orderas = aurl[0].ToString() + "?" + murl[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(myView.Table.Rows[i][murl[1]].ToString())+"";
											}
										}
									}
									else
									{
										orderas=head_linkurl[j].ToString();
									}
									// href2 opens the URL in a 516x400 window through window.open.
									// The window name is "showx" plus a random digit from 0 to 9,
									// and a browser reuses an open window that has the same name.
									System.Random lh_data =new Random(); 
									string open_string = "window.open('"+orderas.ToString()+"','showx"+lh_data.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
									lh_data=null;
									data_html.Append(" <A  href=# onclick=\""+open_string+"\" class=\"linkdetail\" >"+System.Web.HttpUtility.HtmlEncode(myView.Table.Rows[i][head_order[j].ToString()].ToString())+"</A>&nbsp;");
									break;
								}
								case "href3" :
								{
									orderas=head_linkurl[j].ToString();
									string document_file_list=myView.Table.Rows[i][head_order[j].ToString()].ToString();
									// href3 treats the cell value as a comma-separated list of
									// file names, each shown as a label that opens linkUrl plus
									// that name. A comma is added before the split, so the last
									// element is always empty and the loop stops before it.
									// "a.doc,b.pdf" gives labels a.doc and b.pdf, with ",<br>"
									// between them, and an empty cell gives one empty label.
									string[] documentlist = (document_file_list+",").Split(',');
									if(documentlist.Length<1)
									{
										System.Random lh_data =new Random(); 
										string open_string = "window.open('"+orderas.ToString()+document_file_list+"','showx"+lh_data.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
										lh_data=null;
										data_html.Append("&nbsp;<label style='cursor:hand' onclick=\""+open_string+"\" class=\"linkdetail\" >"+System.Web.HttpUtility.HtmlEncode(myView.Table.Rows[i][head_order[j].ToString()].ToString())+"</label>&nbsp;");
									}
									else
									{
										for(int jj=0;jj<documentlist.Length-1;jj++)
										{
											System.Random lh_data =new Random(); 
											string open_string = "window.open('"+orderas.ToString()+documentlist[jj].ToString()+"','showx"+lh_data.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
											lh_data=null;
											if(jj==0)
											{
												data_html.Append("&nbsp;<label style='cursor:hand' onclick=\""+open_string+"\" class=\"linkdetail\" >"+documentlist[jj].ToString()+"</label>&nbsp;");
											}
											else
											{
												data_html.Append(",<br>&nbsp;<label style='cursor:hand' onclick=\""+open_string+"\" class=\"linkdetail\" >"+documentlist[jj].ToString()+"</label>&nbsp;");
											}
										}


									}
									break;
								}
								case "datetime":
								{
									// Dates are read with DateTime.Parse under the server's
									// current culture. An empty or unparsable value throws, which
									// ends the rendering in the catch below.
									orderas=	System.DateTime.Parse(myView.Table.Rows[i][head_order[j].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
									data_html.Append(orderas+"&nbsp;");
									break;
								}
								case "date":
								{
									orderas=	System.DateTime.Parse(myView.Table.Rows[i][head_order[j].ToString()].ToString()).ToString("yyyy-MM-dd");
									data_html.Append(orderas+"&nbsp;");
									break;
								}
								case "checkbox":
								{
									// The checkbox name is "checkbox" followed by the cell value,
									// and its value attribute is the same text.
									orderas="<input type=checkbox name='checkbox"+myView.Table.Rows[i][head_order[j].ToString()].ToString()+"' value=\""+myView.Table.Rows[i][head_order[j].ToString()].ToString()+"\">";
									data_html.Append(orderas+"&nbsp;");
									break;
								}
								case "total":
								{
									data_html.Append(System.Web.HttpUtility.HtmlEncode(myView.Table.Rows[i][head_order[j].ToString()].ToString())+"&nbsp;");
									// The value is added to the column total through double.Parse.
									// An empty or non-numeric value throws, just as in the date
									// cases.
									head_total[j] =head_total[j] + double.Parse(myView.Table.Rows[i][head_order[j].ToString()].ToString());
									break;
								}
								case "file":
								{
									// showAttFile is called with an empty string and its result is
									// not appended, so this cell stays empty in data_html.
									showAttFile("");
									break;
								}
								case "new":
								{
									data_html.Append("<img border=0 src=\"images/new.gif\">");
									break;
								}        						
								case "attach":
								{
									data_html.Append("<img border=0 src=\"images/mail.gif\">");
									break;
								}
								case "status":
								{
									data_html.Append(System.Web.HttpUtility.HtmlEncode(myView.Table.Rows[i][head_order[j].ToString()].ToString())+"&nbsp;");
									break;
								}
								// With no linkType, the value is shown HTML-encoded, or as a bare
								// &nbsp; when it is empty.
								case "":
								{
									if(myView.Table.Rows[i][head_order[j].ToString()].ToString()!="")
									{
										data_html.Append(System.Web.HttpUtility.HtmlEncode(myView.Table.Rows[i][head_order[j].ToString()].ToString())+"&nbsp;");										
									}
									else
									{
										data_html.Append("&nbsp;");
									}
									break;
								}
							}
							data_html.Append("</td>");
						}
						data_html.Append("</tr>");
					}
					//合计行
					data_html.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#F0F0F0';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
					// The totals row is always added after the data rows, even when no column has
					// the total type. Column 0 shows the 合计 label unless column 0 is itself a
					// total column.
					for(int i=0;i<_htItems.Count;i++)
					{
						switch(head_linktype[i].ToString())
						{
							case "total" :
							{
								data_html.Append("<td  class='trboxblack'  align='center' height='20' >");	
								// Totals are printed with two decimals: values 12.5 and 3 give
								// "15.50".
								data_html.Append(head_total[i].ToString("0.00")+"</td>");	
								break;
							}
							default:
							{
								if(i==0)
								{
									data_html.Append("<td class='trboxblack'  align='center' height='20'>合计</td>");	
								}
								else
								{
									data_html.Append("<td class='trboxblack'  align='center' height='20'>&nbsp;</td>");	
								}
								break;
							}
						}
					}
					data_html.Append("</tr>");

					data_html.Append("</table>");
				}
				else
				{
					data_html.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");	
					data_html.Append("<tr class = \"trback\"> ");
					// Empty result: the headers are read and their sort links are chosen by the
					// same rules. These links, however, carry no curpage or issubmitlink.
					for(int i=0;i<_htItems.Count;i++)
					{
						Hashtable htItems_column = _htItems[i] as Hashtable;
						foreach(DictionaryEntry t in htItems_column)
						{
							string searchkey=t.Key.ToString();
							switch(searchkey)
							{
								case "tableWidth": 
									head_width[i]=t.Value.ToString();
									break;
								case "showFieldName": 
									head_line[i]=t.Value.ToString();
									break;
								case "showFieldValue" :
									head_order[i]=t.Value.ToString();
									break;
								case "linkType" : 
									head_linktype[i]=t.Value.ToString();
									break;
								case "linkUrl" : 
									head_linkurl[i]=t.Value.ToString();
									break;
								case "order" : 
									head_orderway[i]=t.Value.ToString();
									break;
							}

						}
						orderas="";
						search_stat = _webPath.IndexOf("?");						
						if(int.Parse(search_stat.ToString())>0)
						{
							search_stat = _webPath.IndexOf("search_con");						
							if(int.Parse(search_stat.ToString())>0)
							{
								search_stat = _webPath.IndexOf("search_con");						
								search_stat = int.Parse(search_stat.ToString())-1;
								orderas = _webPath.Substring(0,search_stat)+"&";
							}
							else
							{
								orderas = _webPath.ToString()+"&";
							}
						}
						else
						{
							orderas = _webPath.ToString()+"?";
						}

						if(head_orderway[i].ToString()!="f")
						{
							search_stat = orders.IndexOf(" "+head_order[i].ToString());						
							if(int.Parse(search_stat.ToString())>0)
							{
								search_stat = orders.IndexOf("asc");						
								if(int.Parse(search_stat.ToString())>0)
								{
									orderas+="search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"&orders= order by "+head_order[i].ToString()+" desc";
									orderas="<a  href=\""+orderas+"\">"+head_line[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";																		
								}
								else
								{
									search_stat = orders.IndexOf("desc");						
									if(int.Parse(search_stat.ToString())>0)
									{
										orderas+="&search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" asc")+"";
										orderas="<a  href=\""+orderas+"\">"+head_line[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								orderas+="search_con="+System.Web.HttpUtility.UrlEncode(search_first.ToString())+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+head_order[i].ToString()+" asc")+"";
								orderas="<a  href=\""+orderas+"\">"+head_line[i].ToString()+"</a>";
							}
						}
						else
						{
							orderas = head_line[i];
						}
						
						if(i==_htItems.Count-1)
						{
							data_html.Append("<td  width=\""+ head_width[i] +"\" height=24 class=\"trwhiteend\" align=center>");
						}
						else
						{
							data_html.Append("<td  width=\""+ head_width[i] +"\" height=24 class=\"tdblack\" align=center>");
						}
						data_html.Append(orderas.ToString());
						data_html.Append("</td>");
					}
					data_html.Append("</tr> ");
					data_html.Append("</table>");
					// The no-data message and a one-pixel coloured rule take the place of the data
					// rows and the totals row.
					data_html.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");
					
					data_html.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
					data_html.Append("	<tr>");
					data_html.Append("		<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
					data_html.Append("	</tr>");
					data_html.Append("</table> ");
					data_html.Append("");

				}
				
				data_html.Append("</td>");
				data_html.Append("</tr>	");
				// The effective filter is written back, attribute-encoded, as a hidden field. A
				// posted form therefore sends it in as the next request's search_con.
				data_html.Append("<input type=\"hidden\" name=\"search_con\" value=\""+System.Web.HttpUtility.HtmlAttributeEncode(search_first.ToString())+"\">");
				data_html.Append("</table>");
				data_html.Append("</form>");
				// The markup that JavaScript returns for the record count and _webPath is appended
				// last.
				data_html.Append(JavaScript(recordcount.ToString(),_webPath.ToString()));
				// The view, data set, adapter and command are released in the reverse order of
				// their creation, and then the connection is closed through runsql.closeDB.
				if(myView!=null)
				{
					myView.Dispose();
				}
				if(dsPassage!=null)
				{
					dsPassage.Clear();
					dsPassage.Dispose();
				}
				if(myCmd!=null)
				{
					myCmd.Dispose();
				}
				if(myCommand!=null)
				{
					myCommand.Dispose();
				}
				runsql.closeDB();
				runsql=null;
			}
			catch(Exception e)
			{				
				// The error is logged with the caller's _mySql, not the composed mySql that
				// actually ran, and it is not rethrown. The HTML built before the failure is kept,
				// even if its form or tables are still open.
				Log.addErrLog("显示数据列表","显示数据列表出错![" +e.Source+"]["+ e.Message + "]sql语句:"+_mySql.ToString()+"");	
			}
			// Returns an empty string if the failure happened before the first Append.
			return data_html.ToString();
		}

		#endregion
	}
}
