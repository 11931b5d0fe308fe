/*
 * Renders a complete, unpaged HTML data grid as one string from a base SQL query, a list of column
 * definitions and posted request values. Request values are first turned into a search condition
 * and an optional sort clause, which are spliced into the query around its own WHERE, GROUP BY and
 * ORDER BY parts before it runs through DataAccess. The output is a form holding a record count, a
 * header row whose sortable columns link back to _webPath carrying the condition and a toggled
 * order, one row per result row formatted by each column's linkType, and a totals row. The
 * condition used is written into a hidden search_con field, so the next post or header link sends
 * it back and the search state carries over between requests. Errors are logged, and whatever HTML
 * was built so far is returned.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace priroren
{
	public partial class DataGridPager
	{

		/// <summary>
		/// _htItems holds one Hashtable per column, and _htItemsRequest holds the posted or
		/// query-string values by key. The result is the HTML text, or only the part built before
		/// an exception.
		/// </summary>
		public string datagrid_show_nopage(string _titleName, string _mySql, string _webPath, string _btnText, ArrayList _htItems, string _tableWidth, Hashtable _htItemsRequest) {
			// Parallel arrays indexed by column position in _htItems: item_ holds the cell width,
			// isSort_ the sort flag, and sumValue_ the running sum for total columns.
			string [] item_ = new string[_htItems.Count];
			string [] showFieldName_ = new string[_htItems.Count];
			string [] showFieldValue_ = new string[_htItems.Count];
			string [] linkType_ = new string[_htItems.Count];
			string [] linkUrl_ = new string[_htItems.Count];
			string [] isSort_ = new string[_htItems.Count];
			double [] sumValue_ = new double[_htItems.Count];

			// orders carries posted ORDER BY text. searchCondition becomes the final request
			// filter, and the forms built here begin with ' where '.
			string orders="";
			string searchCondition="";

			// Request-driven state. An empty string means the key was absent, and that emptiness
			// steers the branches below.
			string isSubmitLink="";
			string isSubmit="";
			string search_con="";
			string s_field="";
            string s_condition = "";
			string search="";
			string curpage="";

			// Unknown keys are ignored. Keys missing from the request leave their variable empty.
			foreach (DictionaryEntry de in _htItemsRequest)
			{
				string key = de.Key.ToString();
				switch(key)
				{
					case "issubmitlink" :
						isSubmitLink=de.Value.ToString();//是否提交排序
						break ;
					case "issubmit" :
						isSubmit=de.Value.ToString();
						break ;
					case "search_con" :
						search_con=de.Value.ToString();
						break ;
					case "s_field":
						if(de.Value.ToString().Length>0)
						{
							string s_f=de.Value.ToString();
							// Strips one trailing ' and' so the text stands as a complete
							// condition. Example: "name='a' and" has ' and' at 8, its last ' and'
							// piece trims to 'and', and the last four characters are cut to give
							// name='a'. "x and y" is kept whole because its last piece trims to
							// 'and y'.
							int len_z=s_f.IndexOf(" and");
                            if (len_z > 0 && s_f.Substring(s_f.LastIndexOf(" and")).Trim() == "and")
                            {
                                s_field = de.Value.ToString().Substring(0, de.Value.ToString().Length - 4);
                            }
                            else
                            {
                                s_field = de.Value.ToString();
                            }
							
						}
						break ;
					case "s_condition" :
                        s_condition = de.Value.ToString(); 
						break ;
					case "search" :
						search=de.Value.ToString();
						break ;
					case "curpage" :
						curpage=de.Value.ToString();
						break ;
					case "orders" :
						orders=de.Value.ToString();
						break ;
				}
			}

			// With no earlier condition, s_field alone becomes ' where ...'. With one, a new
			// search ANDs s_field onto it, a plain revisit reuses it, and a submit without search
			// replaces it with s_field.
			if(search_con.ToString() == "")//如果search_con为空
			{
				if(s_field.ToString()!="")
				{
					searchCondition=" where "+s_field.ToString()+"";
				}
				else
				{
					searchCondition="";
				}
			}
			else//如果search_con不为空
			{
				if(search.ToString()!="")
				{
					if(s_field.ToString()!="")
					{
						// search_con is the earlier condition, which already holds its ' where ',
						// so the new field text is only ANDed on in parentheses.
						searchCondition=search_con + "   and ("+s_field.ToString()+")";
					}
					else
					{
						searchCondition="";
					}
				}
				else
				{
					if(isSubmit=="")
					{
						searchCondition=search_con.ToString();
					}
					else
					{
						if(s_field.ToString()!="")
						{
							searchCondition=" where "+s_field.ToString()+"";
						}
						else
						{
							searchCondition="";
						}
					}
				}
			}
			// A condition that IsSearchCondition rejects is dropped entirely, and the query then
			// runs without any request filter.
			if(searchCondition!="" && !IsSearchCondition(searchCondition))
			{
				searchCondition="";
			}

			if(orders.ToString()=="")
			{
				orders="";
			}
			else
			{
				orders=orders.ToString();
			}

			//解析加了where后的sql;
			int where_position= _mySql.ToLower().IndexOf("group by ");
			// The base SQL is cut into pieces. isSubString is the lowercased text before GROUP BY
			// (or before ORDER BY, or the whole query). groupByStr is the tail from 'group by' and
			// IsSubStr the tail from 'order by', both in the caller's case. The tests use > 0, so
			// a match at index 0 is ignored.
			string groupByStr="";
			string isSubString="";
			if(where_position>0){
				isSubString=_mySql.ToLower().Substring(0, where_position);//截取字符串
				groupByStr=_mySql.Substring(where_position, (_mySql.Length-where_position));
			}

			// isSubString is set here only when no GROUP BY was found, so the earlier cut wins.
			where_position= _mySql.ToLower().IndexOf("order by ");
			string IsSubStr="";
			if(where_position>0){
				if(isSubString=="")
				{
					isSubString=_mySql.ToLower().Substring(0, where_position);//截取字符串
				}
				IsSubStr=_mySql.Substring(where_position, (_mySql.Length-where_position));
			}else{
				if(isSubString=="")
				{
					isSubString=_mySql.ToLower().ToString();//截取字符串
				}
			}

			
			// A posted sort that IsOrderBy accepts replaces the query's own ORDER BY tail.
			// Otherwise that tail is kept.
			if(orders.ToString()!="" && IsOrderBy(orders))
			{
				IsSubStr=orders.ToString();
			}
			
			// The lowercased head is split at its first 'where '. showSql is the part before it,
			// and subConditionStr is the base filter after the six-character keyword, with a space
			// appended for joining.
			where_position= isSubString.IndexOf("where ");
			string showSql="";
			string subConditionStr="";
			if(where_position>0){
				showSql=isSubString.Substring(0, where_position);
				subConditionStr=isSubString.Substring(where_position+6, (isSubString.Length-where_position-6))+" ";
			}else{
				showSql=isSubString.ToString();
			}

			string execSql="";
			// Example: base 'select id from t where flag=1 order by id' with s_field name='a'
			// gives showSql 'select id from t ', subConditionStr 'flag=1  ' and searchCondition "
			// where name='a'". That condition has 'where ' at 1, so the request filter leads, the
			// base filter is ANDed after it, and ' order by id' ends the query.
			if(subConditionStr!=""){//带条件的查询
				if(searchCondition.ToLower().IndexOf("where ")>0)
				{
					execSql=showSql+searchCondition.ToString()+" and "+subConditionStr+" "+groupByStr+" "+IsSubStr;
				}
				else
				{
					// Reached when searchCondition has no 'where ' past index 0. It is usually
					// empty then, leaving just the base filter.
					execSql=showSql+" where " +subConditionStr+searchCondition.ToString()+"  "+groupByStr+" "+IsSubStr;
				}
			}else{
				// The base query had no WHERE, so searchCondition, carrying its own ' where ',
				// serves as the whole filter.
				execSql=showSql+searchCondition.ToString()+"  "+groupByStr+" "+IsSubStr;
			}


			// Resets every slot to empty or zero. New string arrays start with nulls, and the
			// later ToString calls and comparisons on these slots need real strings.
			for(int i=0;i<_htItems.Count;i++)
			{
				item_[i] = "";
				showFieldName_[i] = "";
				showFieldValue_[i] = "";
				linkType_[i] = "";
				linkUrl_[i] = "";
				isSort_[i] = "";
				sumValue_[i] = 0;
			}

			string linkUrl="";
			StringBuilder sb_grid = new StringBuilder();
			try
			{
				//显示数据列表

				priroren.DataAccess lark = new priroren.DataAccess();
				// Runs the assembled execSql, not _mySql, on the connection that DataAccess
				// provides.
				SqlCommand objCmd=new SqlCommand(execSql,lark.Connection);
				objCmd.Connection = lark.Connection;
				objCmd.CommandText=execSql;
				// CommandTimeout counts seconds, so this allows 60000 seconds.
				objCmd.CommandTimeout = 60000;
				SqlDataAdapter rsFlows=new SqlDataAdapter(objCmd);
				DataSet dsFlowList=new DataSet(); 
            
				// The whole result is loaded at once. This variant has no paging, so every
				// matching row becomes a grid row.
				rsFlows.Fill(dsFlowList,"ListTable");
				DataView dvFlowList;
				dvFlowList=dsFlowList.Tables[0].DefaultView;

				//获得查询的记录条数
				int recordCount =lark.GetRecordCount(execSql);
		
				// The grid sits inside a form posting back to _webPath. The hidden search_con
				// field appended near the end travels with that post.
				sb_grid.Append("<form action=\"" + _webPath + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				sb_grid.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				// searchText comes from the class, not from the parameters. When it is non-empty,
				// a row labelled with the query condition shows it.
				if(searchText!=""){
					sb_grid.Append(" <tr>");
					sb_grid.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>");
					sb_grid.Append("\t<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
					sb_grid.Append(" </tr>");
				}
				sb_grid.Append(" <tr>");
				// The count shown comes from GetRecordCount on the same execSql. The same count
				// decides below whether the data table or the no-data message is drawn.
				sb_grid.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有"+recordCount.ToString()+"条信息&nbsp;</div></td>");
				sb_grid.Append("\t<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">"+_btnText+"    </p></TD>");
				sb_grid.Append(" </tr>");
				sb_grid.Append("</table>");
				sb_grid.Append("<table width=\""+_tableWidth.ToString()+"\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
				sb_grid.Append("<tr>");
				sb_grid.Append("\t<td align=left>");
				// With records, the header, data rows and totals row are drawn. Otherwise only the
				// header and a no-data message are drawn.
				if(recordCount>0){
					
					sb_grid.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					sb_grid.Append("<tr class = \"trback\"> ");
					for(int i=0;i<_htItems.Count;i++)
					{
						// Each entry must be a Hashtable. Column definitions are read only in this
						// header loop, so the body and totals loops depend on it running first.
						Hashtable ht = _htItems[i] as Hashtable;
						foreach(DictionaryEntry de in ht)
						{
							string key = de.Key.ToString();
							// tableWidth is the cell width, showFieldName the header text,
							// showFieldValue the result column name, linkType the cell rendering,
							// linkUrl its link pattern, and order the sort flag. Other keys are
							// ignored, and missing ones stay empty.
							switch(key)
							{
								case "tableWidth" :
									item_[i] = de.Value.ToString();
									break ;
								case "showFieldName" :
									showFieldName_[i] = de.Value.ToString();
									break ;
								case "showFieldValue" :
									showFieldValue_[i] = de.Value.ToString();
									break ;
								case "linkType" :
									linkType_[i] = de.Value.ToString();
									break ;
								case "linkUrl" :
									linkUrl_[i] = de.Value.ToString();
									break ;
								case "order" :
									isSort_[i] = de.Value.ToString();
									break ;
							}
						}
						// Builds the base of the header link from _webPath, cutting any existing
						// search_con parameter and the character before it. Example:
						// 'list.aspx?type=1&search_con=x' has '?' at 9 and search_con at 17, so
						// the base becomes 'list.aspx?type=1&'. Plain 'list.aspx' becomes
						// 'list.aspx?'.
						linkUrl="";
                        int where_position1 = 0;
						where_position1 = _webPath.IndexOf("?");
						if (int.Parse(where_position1.ToString()) >0)//路径中存在?
						{
							where_position1 = _webPath.IndexOf("search_con");
							if (int.Parse(where_position1.ToString()) >0)//路径中存在search_con
							{
								where_position1 = _webPath.IndexOf("search_con");
								int position=int.Parse(where_position1.ToString())-1;
								linkUrl=_webPath.Substring(0,(position)) + "&";
							}
							else
							{
								linkUrl=_webPath.ToString() + "&";
							}
						}
						else
						{
							linkUrl=_webPath.ToString() + "?";
						}
						// A column whose order value is 'f' gets a plain text header. Any other
						// value, including a missing one, makes the header a sort link.
						if (isSort_[i].ToString() !="f")
						{
							// The column counts as the current sort when a space plus its field
							// name appears in orders past index 0. 'asc' or 'desc' anywhere in
							// orders then picks the direction, and the link asks for the opposite
							// one.
							where_position1 = orders.IndexOf(" "+showFieldValue_[i].ToString());
							if (int.Parse(where_position1.ToString()) >0)//排序中存在该字段
							{
								where_position1 = orders.IndexOf("asc");
								if (int.Parse(where_position1.ToString()) >0)//排序中存在 升序 asc
								{
									// Sort links drawn when records exist restart at page 1.
									linkUrl = linkUrl +"&curpage=1";
									// Both branches build the same link, except that a submitted
									// search also carries issubmitlink=submit. The next request
									// then still has isSubmitLink set and keeps treating the
									// search as submitted.
									if(isSubmitLink != "" || isSubmit !="")
									{
										where_position1 = linkUrl.IndexOf("search_con");
										if (int.Parse(where_position1.ToString()) >0)//路径中存在search_con
										{
											where_position1 = linkUrl.IndexOf("search_con");
											int position=int.Parse(where_position1.ToString())-1;
											linkUrl=linkUrl.Substring(0,(position));
											// searchCondition is URL-encoded so its spaces and
											// quotes survive the link, and the request parsing
											// above reads it back as search_con.
											linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
											where_position1 = linkUrl.IndexOf("orders");
											if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
											{
											}
											else
											{
												linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" desc")+"";
											}
										}
										else
										{
											linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
										}
										
										// orders is appended only when the link has none yet.
										// Example: orders ' order by name asc' on column name
										// yields a link ending '&orders=+order+by+name+desc',
										// since UrlEncode turns spaces into '+'.
										where_position1 = linkUrl.IndexOf("orders");
										if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
										{
										}
										else
										{
											linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" desc")+"";
										}

										where_position1 = linkUrl.IndexOf("issubmitlink");
										if (int.Parse(where_position1.ToString()) >0)//路径中存在issubmitlink
										{
										}
										else
										{
											linkUrl=linkUrl+"&issubmitlink=submit";
										}
									}
									else
									{
										where_position1 = linkUrl.IndexOf("search_con");
										if (int.Parse(where_position1.ToString()) >0)//路径中存在search_con
										{
											where_position1 = linkUrl.IndexOf("search_con");
											int position=int.Parse(where_position1.ToString())-1;
											linkUrl=linkUrl.Substring(0,(position));
											linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
											where_position1 = linkUrl.IndexOf("orders");
											if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
											{
											}
											else
											{
												linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" desc")+"";
											}
										}
										else
										{
											linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
										}
										
										where_position1 = linkUrl.IndexOf("orders");
										if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
										{
										}
										else
										{
											linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" desc")+"";
										}

									}

									// Currently ascending: the header links to descending order
									// and shows the down-arrow image titled 'descending'.
									linkUrl="<a  href=\""+linkUrl+"\">"+showFieldName_[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{
									where_position1 = orders.IndexOf("desc");
									if (int.Parse(where_position1.ToString()) >0)//排序中存在 降序 desc
									{
										// Same link building as the ascending case, with the
										// direction flipped to asc.
										linkUrl = linkUrl +"&curpage=1";
										if(isSubmitLink != "" || isSubmit !="")
										{
											where_position1 = linkUrl.IndexOf("search_con");
											if (int.Parse(where_position1.ToString()) >0)//路径中存在search_con
											{
												where_position1 = linkUrl.IndexOf("search_con");
												int position=int.Parse(where_position1.ToString())-1;
												linkUrl=linkUrl.Substring(0,(position));
												linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
												where_position1 = linkUrl.IndexOf("orders");
												if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
												{
												}
												else
												{
													linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" asc")+"";
												}
											}
											else
											{
												linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
											}
											
											where_position1 = linkUrl.IndexOf("orders");
											if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
											{
											}
											else
											{
												linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" asc")+"";
											}

											where_position1 = linkUrl.IndexOf("issubmitlink");
											if (int.Parse(where_position1.ToString()) >0)//路径中存在issubmitlink
											{
											}
											else
											{
												linkUrl=linkUrl+"&issubmitlink=submit";
											}
										}
										else
										{
											where_position1 = linkUrl.IndexOf("search_con");
											if (int.Parse(where_position1.ToString()) >0)//路径中存在search_con
											{
												where_position1 = linkUrl.IndexOf("search_con");
												int position=int.Parse(where_position1.ToString())-1;
												linkUrl=linkUrl.Substring(0,(position));
												linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
												where_position1 = linkUrl.IndexOf("orders");
												if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
												{
												}
												else
												{
													linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" asc")+"";
												}
											}
											else
											{
												linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
											}
											
											where_position1 = linkUrl.IndexOf("orders");
											if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
											{
											}
											else
											{
												linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" asc")+"";
											}

										}

										// Currently descending: the link asks for ascending order
										// and shows the up-arrow image.
										linkUrl="<a  href=\""+linkUrl+"\">"+showFieldName_[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								// Column not in the current sort: the link starts an ascending
								// sort on it, and no arrow image is shown.
								linkUrl = linkUrl +"&curpage=1";
								if(isSubmitLink != "" || isSubmit !="")
								{
									where_position1 = linkUrl.IndexOf("search_con");
									if (int.Parse(where_position1.ToString()) >0)//路径中存在search_con
									{
										where_position1 = linkUrl.IndexOf("search_con");
										int position=int.Parse(where_position1.ToString())-1;
										linkUrl=linkUrl.Substring(0,(position));
										linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
										where_position1 = linkUrl.IndexOf("orders");
										if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
										{
										}
										else
										{
											linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" asc")+"";
										}
									}
									else
									{
										linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
									}
									
									where_position1 = linkUrl.IndexOf("orders");
									if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
									{
									}
									else
									{
										linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" asc")+"";
									}

									where_position1 = linkUrl.IndexOf("issubmitlink");
									if (int.Parse(where_position1.ToString()) >0)//路径中存在issubmitlink
									{
									}
									else
									{
										linkUrl=linkUrl+"&issubmitlink=submit";
									}
								}
								else
								{
									where_position1 = linkUrl.IndexOf("search_con");
									if (int.Parse(where_position1.ToString()) >0)//路径中存在search_con
									{
										where_position1 = linkUrl.IndexOf("search_con");
										int position=int.Parse(where_position1.ToString())-1;
										linkUrl=linkUrl.Substring(0,(position));
										linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
										where_position1 = linkUrl.IndexOf("orders");
										if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
										{
										}
										else
										{
											linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" asc")+"";
										}
									}
									else
									{
										linkUrl=linkUrl + "&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"";
									}
									
									where_position1 = linkUrl.IndexOf("orders");
									if (int.Parse(where_position1.ToString()) >0)//路径中存在orders
									{
									}
									else
									{
										linkUrl=linkUrl+ "&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" asc")+"";
									}

								}

								linkUrl="<a  href=\""+linkUrl+"\">"+showFieldName_[i].ToString()+"</a>";


							}
						}
						else
						{
							linkUrl=showFieldName_[i];
						}
						// The last header cell takes the trwhiteend class and the rest take
						// tdblack. The body rows follow the same rule.
						if(i==_htItems.Count-1){
							sb_grid.Append("<td  width=\""+item_[i]+"\" height=24 class=\"trwhiteend\" align=center>");
						}else{
							sb_grid.Append("<td  width=\""+item_[i]+"\" height=24 class=\"tdblack\" align=center>");
						}
						sb_grid.Append(linkUrl.ToString());
						sb_grid.Append("</td>");
					}
					sb_grid.Append("</tr> ");//显示表头
					// Rows are read from the DataTable behind the view, so they appear in the
					// query's order.
					for(int i=0;i<dvFlowList.Table.Rows.Count;i++)
					{	
						sb_grid.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#ECF4FF';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
						// Cells are counted by the result's columns but use the a-th column
						// definition. The query is therefore expected to return as many columns as
						// _htItems has entries, while each displayed value is still looked up by
						// its showFieldValue name.
						for (int a=0;a<dvFlowList.Table.Columns.Count;a++)
						{
							if(a==dvFlowList.Table.Columns.Count-1){
								sb_grid.Append("<td width=\""+item_[a].ToString()+"\" class='trwhiteend'  align='center' height='20' >");
							}else{
								sb_grid.Append("<td width=\""+item_[a].ToString()+"\" class='tdblack'  align='center' height='20' >");
							}
							// linkType picks how the cell renders. A type not listed here leaves
							// the cell empty between its td tags.
							switch(linkType_[a].ToString())
							{
								case "href":
									// linkUrl has the form base|param*column|param*column, where
									// each later piece names a query parameter and the result
									// column that supplies its value for this row. The first '|'
									// must sit past the first character and before the last to
									// count.
									if(linkUrl_[a].ToString().IndexOf("|",0,linkUrl_[a].ToString().Length-1) >0 )
									{
										//被符号"|"分割的项
										string[] s_linkUrl = linkUrl_[a].Split('|');
										// The first parameter joins with '?' unless the base
										// already has a '?', and later ones join with '&'.
										// Example: 'view.aspx|id*FlowId' on a row with FlowId 42
										// gives 'view.aspx?id=42'. 'view.aspx?t=1|id*FlowId' gives
										// 'view.aspx?t=1&id=42'.
										for(int i1=1; i1<s_linkUrl.Length;i1++)
										{
											string[] s_linkUrl_key = s_linkUrl[i1].Split('*');
											if (i1 > 1 || s_linkUrl[0].IndexOf("?",0,s_linkUrl[0].Length-1) >0 )
											{
												linkUrl = (i1 > 1 ? linkUrl : s_linkUrl[0].ToString()) + "&" + s_linkUrl_key[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dvFlowList.Table.Rows[i][s_linkUrl_key[1]].ToString())+"";
											}
											else
											{
												linkUrl = s_linkUrl[0].ToString() + "?" + s_linkUrl_key[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dvFlowList.Table.Rows[i][s_linkUrl_key[1]].ToString())+"";
											}
											
										}
									}
									else
									{
										linkUrl=linkUrl_[a].ToString();
									}

									// The link text is the HTML-encoded value of the column named
									// by showFieldValue.
									sb_grid.Append(" <A  href='"+linkUrl.ToString()+"'>"+System.Web.HttpUtility.HtmlEncode(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString())+"</A>&nbsp;");
										
									break;
								// Builds the URL the same way as href, but the link opens in a new
								// browser window.
								case "href1":	
									if(linkUrl_[a].ToString().IndexOf("|",0,linkUrl_[a].ToString().Length-1) >0 )
									{
										//被符号"|"分割的项
										string[] s_linkUrl = linkUrl_[a].Split('|');
										for(int i1=1; i1<s_linkUrl.Length;i1++)
										{
											string[] s_linkUrl_key = s_linkUrl[i1].Split('*');
											if (i1 > 1 || s_linkUrl[0].IndexOf("?",0,s_linkUrl[0].Length-1) >0 )
											{
												linkUrl = (i1 > 1 ? linkUrl : s_linkUrl[0].ToString()) + "&" + s_linkUrl_key[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dvFlowList.Table.Rows[i][s_linkUrl_key[1]].ToString())+"";
											}
											else
											{
												linkUrl = s_linkUrl[0].ToString() + "?" + s_linkUrl_key[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dvFlowList.Table.Rows[i][s_linkUrl_key[1]].ToString())+"";
											}
											
										}
									}
									else
									{
										linkUrl=linkUrl_[a].ToString();
									}

									sb_grid.Append(" <A  href='"+linkUrl.ToString()+"' target='_blank' >"+System.Web.HttpUtility.HtmlEncode(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString())+"</A>&nbsp;");
										
									break;
								case "href2":
									if(linkUrl_[a].ToString().IndexOf("|",0,linkUrl_[a].ToString().Length-1) >0 )
									{
										//被符号"|"分割的项
										string[] s_linkUrl = linkUrl_[a].Split('|');
										for(int i1=1; i1<s_linkUrl.Length;i1++)
										{
											string[] s_linkUrl_key = s_linkUrl[i1].Split('*');
											if (i1 > 1 || s_linkUrl[0].IndexOf("?",0,s_linkUrl[0].Length-1) >0 )
											{
												linkUrl = (i1 > 1 ? linkUrl : s_linkUrl[0].ToString()) + "&" + s_linkUrl_key[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dvFlowList.Table.Rows[i][s_linkUrl_key[1]].ToString())+"";
											}
											else
											{
												linkUrl = s_linkUrl[0].ToString() + "?" + s_linkUrl_key[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dvFlowList.Table.Rows[i][s_linkUrl_key[1]].ToString())+"";
											}
											
										}
									}
									else
									{
										linkUrl=linkUrl_[a].ToString();
									}

									// Builds the URL the same way, but clicking opens a 516 by 400
									// popup named showx followed by a digit from 0 to 9.
									Random rand0 = new Random();
									string WinOpen1="window.open('"+linkUrl.ToString()+"','showx" + rand0.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
									rand0=null;
									
									sb_grid.Append(" <A  href=# onclick=\""+WinOpen1+"\" class=\"linkdetail\" >"+System.Web.HttpUtility.HtmlEncode(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString())+"</A>&nbsp;");
										
									break;
								case "href3":
									
									linkUrl=linkUrl_[a].ToString();

									// The cell value is read as a comma-separated list of names.
									// Each name gets its own popup label that opens linkUrl with
									// that name appended.
									string myFilexx=dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString();
									
									// A comma is appended before splitting, so the array ends with
									// one empty piece that the loop stops short of. Example:
									// 'a.doc,b.pdf' splits into three pieces and yields two
									// labels, the second preceded by ',<br>'.
									string [] myAttArr = (myFilexx + ",").Split(',');
									if (myAttArr.Length<1)
									{
										Random rand = new Random();
										string WinOpen="window.open('"+linkUrl.ToString()+myFilexx+"','showx" + rand.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
										rand=null;
										
										sb_grid.Append("&nbsp;<label style='cursor:hand' onclick=\""+WinOpen+"\" class=\"linkdetail\" >"+System.Web.HttpUtility.HtmlEncode(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString())+"</label>&nbsp;");
									}
									else
									{
										for (int arri=0;arri<myAttArr.Length-1;arri++)
										{
											Random randx = new Random();
											string WinOpenx="window.open('"+linkUrl.ToString()+myAttArr[arri].ToString()+"','showx" + randx.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
											randx=null;
											if (arri==0)
											{
												sb_grid.Append("&nbsp;<label style='cursor:hand' onclick=\""+WinOpenx+"\" class=\"linkdetail\" >"+myAttArr[arri].ToString()+"</label>&nbsp;");
											}
											else
											{
												sb_grid.Append(",<br>&nbsp;<label style='cursor:hand' onclick=\""+WinOpenx+"\" class=\"linkdetail\" >"+myAttArr[arri].ToString()+"</label>&nbsp;");
											}
										
										
										}
									}

										
									break;

								case "datetime":	
									// A value Convert.ToDateTime cannot parse, such as an empty
									// string from a NULL, throws. The catch below then logs it,
									// and the method returns only the HTML built so far.
									linkUrl=System.Convert.ToDateTime(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
									sb_grid.Append(linkUrl.ToString()+"&nbsp;");
									break;
								case "date":
									linkUrl=System.Convert.ToDateTime(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString()).ToString("yyyy-MM-dd");
									sb_grid.Append(linkUrl.ToString()+"&nbsp;");
									break;
								case "checkbox":	
									// The row value appears both in the checkbox name, as
									// 'checkbox' followed by the value, and as its value
									// attribute.
									linkUrl="<input type=checkbox name='checkbox"+dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString()+"' value=\""+dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString()+"\">";
									sb_grid.Append(linkUrl.ToString()+"&nbsp;");
									break;
								case "total":
									
									sb_grid.Append(System.Web.HttpUtility.HtmlEncode(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString())+"&nbsp;");
									// Each row's value is also parsed as a double and added to the
									// column's running sum for the footer. A non-numeric value
									// throws, just as a bad date does.
									sumValue_[a]=sumValue_[a]+double.Parse(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString());
									break;
								case "file" :
									showAttFile("");
									break;
								// The new and attach types show fixed icons only. The row value
								// itself is not printed.
								case "new" ://新邮件
									sb_grid.Append("<img border=0 src=\"images/new.gif\">");
									break;
								case "attach" :
									sb_grid.Append("<img border=0 src=\"images/mail.gif\">");
									break;
								case "status" :
									sb_grid.Append(System.Web.HttpUtility.HtmlEncode(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString())+"&nbsp;");
									break;
									
								// An empty value still gets &nbsp;, so the cell is never left
								// blank.
								case "" ://默认	
									if(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString() !="")
									{
										sb_grid.Append(System.Web.HttpUtility.HtmlEncode(dvFlowList.Table.Rows[i][showFieldValue_[a].ToString()].ToString())+"&nbsp;");
									}else{
										sb_grid.Append("&nbsp;");
									}
									
									break;
							}
							sb_grid.Append("</td>");
						}
						sb_grid.Append("</tr>");
					}

					// The totals row walks _htItems rather than the result columns. Total columns
					// print their sum with two decimals: 12.5 and 3 give 15.50. The first column,
					// unless it is a total, prints the 'Total' label, and all other cells are
					// blank.
					sb_grid.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#ECF4FF';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
					for (int a=0;a<_htItems.Count;a++)
					{
						switch(linkType_[a].ToString())
						{
							case "total":
								//连续循环求和
								sb_grid.Append("<td  class='trboxblack'  align='center' height='20' >");
								sb_grid.Append(sumValue_[a].ToString("0.00")+"</td>");
								break;
							default ://默认	
								if(a==0){
									sb_grid.Append("<td class='trboxblack'  align='center' height='20'>合计</td>");
								}
								else
								{
									sb_grid.Append("<td class='trboxblack'  align='center' height='20'>&nbsp;</td>");
								}
								break;
						}
					}
					sb_grid.Append("</tr>");

					
					sb_grid.Append("</table>");
				}
				else
				{
					// No rows: the header is parsed and drawn again, with simpler sort links that
					// carry search_con and orders but not curpage or issubmitlink.
					sb_grid.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					sb_grid.Append("<tr class = \"trback\"> ");
					for(int i=0;i<_htItems.Count;i++)
					{
						Hashtable ht = _htItems[i] as Hashtable;
						foreach(DictionaryEntry de in ht)
						{
							string key = de.Key.ToString();
							switch(key)
							{
								case "tableWidth" :
									item_[i] = de.Value.ToString();
									break ;
								case "showFieldName" :
									showFieldName_[i] = de.Value.ToString();
									break ;
								case "showFieldValue" :
									showFieldValue_[i] = de.Value.ToString();
									break ;
								case "linkType" :
									linkType_[i] = de.Value.ToString();
									break ;
								case "linkUrl" :
									linkUrl_[i] = de.Value.ToString();
									break ;
								case "order" :
									isSort_[i] = de.Value.ToString();
									break ;
							}
						}
						
						

						linkUrl="";
						int where_position1 = 0;
						where_position1 = _webPath.IndexOf("?");
						if (int.Parse(where_position1.ToString()) >0)//路径中存在?
						{
							where_position1 = _webPath.IndexOf("search_con");
							if (int.Parse(where_position1.ToString()) >0)//路径中存在search_con
							{
								where_position1 = _webPath.IndexOf("search_con");
								int position=int.Parse(where_position1.ToString())-1;
								linkUrl=_webPath.Substring(0,(position)) + "&";
							}
							else
							{
								linkUrl=_webPath.ToString() + "&";
							}
						}
						else
						{
							linkUrl=_webPath.ToString() + "?";
						}
						if (isSort_[i].ToString() !="f")
						{
							// Uses the same current-sort test and direction toggle as the header
							// drawn when records exist.
							where_position1 = orders.IndexOf(" "+showFieldValue_[i].ToString());
							if (int.Parse(where_position1.ToString()) >0)//排序中存在该字段
							{
								where_position1 = orders.IndexOf("asc");
								if (int.Parse(where_position1.ToString()) >0)//排序中存在 升序 asc
								{
									linkUrl=linkUrl+"search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"&orders= order by "+showFieldValue_[i].ToString()+" desc";
									linkUrl="<a  href=\""+linkUrl+"\">"+showFieldName_[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{
									where_position1 = orders.IndexOf("desc");
									if (int.Parse(where_position1.ToString()) >0)//排序中存在 降序 desc
									{
										linkUrl=linkUrl+"&search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" asc")+"";
										linkUrl="<a  href=\""+linkUrl+"\">"+showFieldName_[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								linkUrl=linkUrl+"search_con="+System.Web.HttpUtility.UrlEncode(searchCondition.ToString())+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValue_[i].ToString()+" asc")+"";
								linkUrl="<a  href=\""+linkUrl+"\">"+showFieldName_[i].ToString()+"</a>";
							}
						}
						else
						{
							linkUrl=showFieldName_[i];
						}
						if(i==_htItems.Count-1){
							sb_grid.Append("<td  width=\""+item_[i]+"\" height=24 class=\"trwhiteend\" align=center>");
						}else{
							sb_grid.Append("<td  width=\""+item_[i]+"\" height=24 class=\"tdblack\" align=center>");
						}
						sb_grid.Append(linkUrl.ToString());
						sb_grid.Append("</td>");
					}
					sb_grid.Append("</tr> ");//显示表头

					sb_grid.Append("</table>");
					
					// Shows the 'no matching information' message, followed by a one-pixel
					// coloured rule.
					sb_grid.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");

					sb_grid.Append("<table width=" + _tableWidth.ToString() +" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
					sb_grid.Append("\t<tr>");
					sb_grid.Append("\t\t<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
					sb_grid.Append("\t</tr>");
					sb_grid.Append("</table> ");
					sb_grid.Append("");
				
				}
				
				sb_grid.Append("</td>");
				sb_grid.Append("</tr>\t");
				// The condition used for this query is written back, attribute-encoded, into the
				// hidden search_con field. The next post returns it, and the request parsing above
				// treats it as the earlier condition.
				sb_grid.Append("<input type=\"hidden\" name=\"search_con\" value=\""+HttpUtility.HtmlAttributeEncode(searchCondition.ToString())+"\">");
				sb_grid.Append("</table>");
				sb_grid.Append("</form>");
				// The script from JavaScript, built from the record count and path, is appended
				// after the form.
				sb_grid.Append(JavaScript(recordCount.ToString(), _webPath.ToString()));
	
				// Releases the ADO.NET objects and closes the connection. This cleanup is reached
				// only when nothing above threw.
				if(dvFlowList != null)		dvFlowList.Dispose();
				if(dsFlowList != null)
				{
					dsFlowList.Clear();
					dsFlowList.Dispose();
				}
				if(rsFlows != null)			rsFlows.Dispose();
				if(objCmd != null)			objCmd.Dispose();
				
				lark.closeDB();
				lark = null;

			}
			catch(Exception e)						
			{
				// The log records the caller's _mySql, not the assembled execSql. Because sb_grid
				// is returned after the catch, a failure yields partial HTML, or an empty string
				// if it happened before the first append.
				Log.addErrLog("显示数据列表","显示数据列表出错!["+e.Source+"]["+e.Message+"]"+"sql语句:"+_mySql.ToString()+"");
			}	

			return sb_grid.ToString();
		}

	}
}
