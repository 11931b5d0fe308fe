/*
 * Builds the HTML for one page of a sortable, paged data list inside a post form and returns it as
 * a string. It reads search, sort and page state from _htItemsRequest, splices the search
 * condition and the chosen ORDER BY clause into _mySql, fills a DataSet with only the current
 * page's rows, and gets the total count from the database helper for the same SQL. Each _htItems
 * entry is a Hashtable that configures one column; these drive the header sort links, the way each
 * cell is rendered, and the pager links, which all point back to _webPath and carry search_con and
 * orders along. Errors inside the try block are logged, and the HTML built up to that point is
 * returned.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Text;

namespace priroren
{
	public partial class DataGridPagerCopy
	{
		/// <summary>
		/// _pageSize is used as a divisor and as the Fill page size. Body cells look up tableWidth,
		/// linkType, linkUrl and showFieldValue by result-column index j, so _htItems needs at
		/// least as many entries as the query returns columns.
		/// </summary>
		public string datagrid_show_open (string _titleName,string _mySql,int _pageSize,string _webPath,string _btnText,ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest)
		{
			// Per-column settings, indexed like _htItems; they are filled from each column's
			// Hashtable by the header loop before the body rows read them.
			string[] tableWidth=new string[_htItems.Count];
			string[] showFieldName=new string[_htItems.Count];
			string[] showFieldValue=new string[_htItems.Count];
			string[] linkType=new string[_htItems.Count];
			string[] linkUrl=new string[_htItems.Count];
			string[]order=new string[_htItems.Count];
			int curpage_num=1;
			string orders="";
			string  search_con="";
			string search="";
			string s_field="";
			string s_condition="";
			string curpage="";
			string field_name="";
			string s_temp="";
			// Only six request keys are recognised and any other key is ignored. Each value goes
			// through ToString.
			foreach (DictionaryEntry strkey in _htItemsRequest)
			{
				string field_keyName = strkey.Key.ToString();
				switch (field_keyName)
				{
					case "search_con":
						search_con=strkey.Value.ToString();
						break;
					case "search":
						search=strkey.Value.ToString();
						break;
					case "s_field":
						if(strkey.Value.ToString().Length > 0)
						{
							// Drops the last four characters, so a value of "abcdefgh" becomes
							// "abcd". A non-empty value shorter than four characters makes
							// Substring throw. This code runs before the try block, so that
							// exception reaches the caller.
							s_field = strkey.Value.ToString().Substring(0,strkey.Value.ToString().Length - 4);
						}
						break;
					case "s_condition":
						s_condition=strkey.Value.ToString();
						break;
					case "curpage":
						curpage=strkey.Value.ToString();
						break;
					case "orders":
						orders=strkey.Value.ToString();
						break;
					default:
						break;
				}
			}

			// With no posted search_con, a new search starts from s_field as " where ...". With a
			// posted search_con and a posted search flag, the old condition is replaced by "   and
			// (s_field)". Otherwise the posted condition is kept as it is, which is how the pager
			// links and the hidden field preserve a filter between pages.
			if (search_con.ToString()=="")
			{
				//如果是查询功能
				if (s_field.ToString()!="")
				{
					search_con=" where "+s_field.ToString()+"";
				}
				else
				{
					search_con="";
				}
			}
			else
			{
				//如果是更新列表
				if (search.ToString()!="")
				{
					if (s_field.ToString()!="")
					{
						search_con="   and ("+s_field.ToString()+")";
					}
					else
					{
						search_con="";
					}
				}
				else
				{
					search_con=search_con.ToString();
				}
			}
			if (curpage=="")
			{
				curpage_num=1;
			}
			else
			{
				// Int32.Parse runs outside the try block, so a non-numeric curpage throws to the
				// caller.
				curpage_num=Int32.Parse(curpage);
			}

			// orders holds a whole clause such as " order by name asc", in the form the header
			// sort links build.
			if (orders.ToString()=="")
			{
				field_name="";
			}
			else
			{
				field_name=orders.ToString();
			}

			int positions;
			string mySql_1="";
			string mySql_2="";
			// Splits the SQL at the first "order by ", matched case-insensitively. mySql_1 is the
			// lowercased head and mySql_2 the tail in its original case. A match at index 0 is not
			// split because the test is > 0.
			positions=_mySql.ToLower().IndexOf("order by ");
			if (positions>0)
			{
				mySql_1=_mySql.ToLower().Substring(0,positions);
				mySql_2=_mySql.Substring(positions,_mySql.Length-positions);
			}
			else
			{
				mySql_1 = _mySql.ToLower().ToString();
			}
			// A posted sort clause replaces the query's own ORDER BY.
			if (field_name.ToString()!="")
			{
				mySql_2=field_name.ToString();
			}
			// Splits the head again at the first "where ". mySql_4 keeps the condition text plus a
			// trailing space so it can be combined with search_con.
			positions=mySql_1.IndexOf("where ");

			string mySql_3="";
			string mySql_4="";

			if (positions>0)
			{
				mySql_3=mySql_1.Substring(0,positions);
				mySql_4=mySql_1.Substring(positions+6,mySql_1.Length-positions-6)+" ";
			}
			else
			{
				mySql_3=mySql_1.ToString();
			}
			string mySql_new="";
			// Worked case: "select a,id from t where x=1 order by a" with search_con " where
			// n='k'". That condition contains "where " at index 1, so the result is "select a,id
			// from t  where n='k' and x=1   order by a". With an empty search_con the query's own
			// condition goes back behind a fresh " where ".
			if (mySql_4!="")
			{
				if (search_con.ToLower().IndexOf("where ")>0)
				{
					mySql_new=mySql_3+search_con.ToString()+" and "+mySql_4+" "+mySql_2;
				}
				else
				{
					mySql_new=mySql_3+search_con.ToString()+" where "+mySql_4+" "+mySql_2;
				}
			}
			else
			{
				mySql_new=mySql_3+search_con.ToString()+" "+mySql_2;
			}

			
			int i;
			// Resets every column setting to "". A column Hashtable that lacks a key then yields
			// an empty width, and an empty linkType renders the cell as plain text.
			for(i=0;i<_htItems.Count;i++)
			{
				tableWidth[i]="";
				showFieldName[i]="";
				showFieldValue[i]="";
				linkType[i]="";
				linkUrl[i]="";
				order[i]="";
			}

			string s_order="";
			StringBuilder sb=new StringBuilder();
			try
			{
				larkADB _larkADB=new larkADB();
				SqlCommand myCommand=new SqlCommand(mySql_new,_larkADB.Connection);
				myCommand.Connection=_larkADB.Connection;
				////指定要在数据源执行的文本（例如，SQL 命令）
				myCommand.CommandText=mySql_new;
				SqlDataAdapter MyAdapter = new SqlDataAdapter(myCommand);
				DataSet pgrs = new DataSet();
				// Only one page's rows land in the DataSet. For page 3 with a size of 20, Fill
				// skips 40 records and takes at most 20. The adapter still runs the full query and
				// discards the skipped rows.
				MyAdapter.Fill(pgrs,(curpage_num-1)*_pageSize,_pageSize,"ListTable" );
				DataView view=pgrs.Tables[0].DefaultView;
				int icount=_larkADB.GetRecordCount(mySql_new);
				int pagecount=0;
				// Ceiling division: 45 rows at 20 per page gives 2 + 1 = 3 pages, 40 rows gives 2,
				// and 0 rows gives 0. A _pageSize of 0 throws DivideByZeroException here, which
				// the catch block logs, and the method returns an empty string.
				if(icount%_pageSize>0)
				{
					pagecount=(icount/_pageSize)+1;
				}
				else
				{
					pagecount=icount/_pageSize ;
				}
				sb.Append("<form action=\""+_webPath+"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				sb.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				// The condition row is output only when searchText is non-empty.
				if(searchText!="")
				{
				sb.Append(" <tr>");
				sb.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>");
				sb.Append("	<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
				sb.Append(" </tr>");
				}
				sb.Append(" <tr>");
				// Shows the total row count. _btnText is inserted unchanged as HTML on the right
				// of the same row.
				sb.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有"+icount.ToString()+"条信息</div></td>");
				sb.Append("	<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">"+_btnText+"    </p></TD>");
				sb.Append(" </tr>");
				sb.Append("</table>");
				sb.Append("<table width=\""+_tableWidth.ToString()+"\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
				sb.Append("<tr>");
				sb.Append("	<td align=left>");

				if (icount>0)
				{
					sb.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					sb.Append("<tr class = \"trback\"> ");
					// The header loop also loads the per-column arrays, so it must run before the
					// row loop.
					for(i=0;i<=_htItems.Count-1;i++)
					{
						Hashtable _ht=_htItems[i] as Hashtable;
						foreach (DictionaryEntry strkey in _ht)
						{
							string field_keyName = strkey.Key.ToString();
							switch (field_keyName)
							{
								case "tableWidth":
									tableWidth[i]=strkey.Value.ToString();
									break;
								case "showFieldName":
									showFieldName[i]=strkey.Value.ToString();
									break;
								case "showFieldValue":
									showFieldValue[i]=strkey.Value.ToString();
									break;
								case "linkType":
									linkType[i]=strkey.Value.ToString();
									break;
								case "linkUrl":
									linkUrl[i]=strkey.Value.ToString();
									break;
								case "order":
									order[i]=strkey.Value.ToString();
									break;
								default:
									break;
							}
						}
						// Base URL for sort links. If _webPath has a query string containing
						// "curpage", everything from the character before "curpage" onward is cut
						// and "&" is added. For example, "list.aspx?id=5&curpage=2" becomes
						// "list.aspx?id=5&", and a path with no "?" becomes "list.aspx?".
						s_order="";
						int positions1;
						positions1=_webPath.IndexOf("?");
						if(int.Parse(positions1.ToString())>0)
						{
							positions1=_webPath.IndexOf("curpage");
							if(int.Parse(positions1.ToString())>0)
							{
								positions1=_webPath.IndexOf("curpage");
								int _last=int.Parse(positions1.ToString())-1;
								s_order=_webPath.Substring(0,_last)+"&";
							}
							else
							{
								s_order=_webPath.ToString()+"&";
							}
						}
						else
						{
							s_order=_webPath.ToString()+"?";
						}
						// A column whose order value is "f" gets plain header text. Any other
						// column is sortable, and every sort link resets curpage to 1 while
						// keeping search_con.
						if (order[i].ToString()!="f")
						{
							int commaPosition=0;
							// The column counts as currently sorted when the active clause
							// contains a space followed by its field name. An ascending sort then
							// links to descending with the down icon, and a descending sort links
							// to ascending with the up icon.
							commaPosition=field_name.IndexOf(" "+showFieldValue[i].ToString()); 
							if(int.Parse(commaPosition.ToString())>0)
							{
								commaPosition=field_name.IndexOf("asc"); 
								if(int.Parse(commaPosition.ToString())>0)
								{
									s_order=s_order+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
									s_order="<a  href=\""+s_order+"\">"+showFieldName[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{
									commaPosition=field_name.IndexOf("desc");
									if(int.Parse(commaPosition.ToString())>0)
									{
										s_order=s_order+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
										s_order="<a  href=\""+s_order+"\">"+showFieldName[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								// A column that is not currently sorted links to an ascending
								// sort.
								s_order=s_order+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
								s_order="<a  href=\""+s_order+"\">"+showFieldName[i].ToString()+"</a>";
							}

						}
						else
						{
							s_order=showFieldName[i];
						}

						// The last header cell gets the trwhiteend class and the others get
						// tdblack.
						if(i==_htItems.Count-1)
						{
							sb.Append("<td  width=\""+tableWidth[i]+"\" height=24 class=\"trwhiteend\" align=center>");
						}
						else
						{
							sb.Append("<td  width=\""+tableWidth[i]+"\" height=24 class=\"tdblack\" align=center>");
						}
						sb.Append( s_order.ToString());
						sb.Append("</td>");
					}
					sb.Append("</tr> ");
					for(i=0;i<view.Table.Rows.Count;i++)
					{

						// Clicking a row passes the value of the query's last column to
						// selectRecord, so that column is the value the page receives per row.
						sb.Append("<tr onclick=\"selectRecord('"+view.Table.Rows[i][view.Table.Columns.Count-1].ToString()+"')\" bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#F0F0F0';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
						for(int j=0;j<view.Table.Columns.Count;j++)
						{
							// Four cell classes, chosen by whether the cell is in the last row and
							// whether it is in the last column.
							if(i==view.Table.Rows.Count-1)
							{
								if(j==view.Table.Columns.Count-1)
								{
									sb.Append("<td width=\""+tableWidth[j].ToString()+"\" class='trlineback'  align=center height=20 >");
								}
								else
								{
									sb.Append("<td width=\""+tableWidth[j].ToString()+"\" class='trboxblack'  align=center height=20 >");
								}
							}
							else
							{
								if(j==view.Table.Columns.Count-1)
								{
									sb.Append("<td width=\""+tableWidth[j].ToString()+"\" class='trwhiteend'  align=center height=20 >");
								}
								else
								{
									sb.Append("<td width=\""+tableWidth[j].ToString()+"\" class='tdblack'  align=center height=20 >");
								}
							}
							switch (linkType[j].ToString())
							{
								case "href":
									// A linkUrl containing "|" before its last character is split:
									// the first part is the base URL, and each later part is split
									// on "*". The second piece names the row column whose
									// URL-encoded value is appended after "?" or "&", depending on
									// whether the base already has "?". s_temp is overwritten on
									// each pass, so the link keeps the last part's result.
									if (linkUrl[j].ToString().IndexOf("|",0,linkUrl[j].ToString().Length-1)>0)
									{
										string[] arr_1 = linkUrl[j].Split('|');
										int k;
										for(k=1;k<arr_1.Length;k++)
										{
											string[] arr_2 = arr_1[k].Split('*');
											if(arr_1[0].IndexOf("?",0,arr_1[0].Length-1)>0)
											{
												s_temp=arr_1[0].ToString()+"&"+arr_2[k].ToString()+"="+HttpUtility.UrlEncode(view.Table.Rows[i][arr_2[1]].ToString());
											}
											else
											{
												s_temp=arr_1[0].ToString()+"?"+arr_2[k].ToString()+"="+HttpUtility.UrlEncode(view.Table.Rows[i][arr_2[1]].ToString());
											}
										}
									} 
									else
									{
										// A linkUrl without "|" is used unchanged for every row.
										s_temp=linkUrl[j].ToString(); 
									}
									sb.Append(" <A  href='"+s_temp.ToString()+"'>"+view.Table.Rows[i][showFieldValue[j].ToString()]+"</A>"); 
									break;
								// Same URL building as "href", but the link opens in a new window.
								case "href1":
									if (linkUrl[j].ToString().IndexOf("|",0,linkUrl[j].ToString().Length-1)>0)
									{
										string[] arr_1 = linkUrl[j].Split('|');
										int k;
										for(k=1;k<arr_1.Length;k++)
										{
											
											string[] arr_2 = arr_1[k].Split('*');
											if(arr_1[0].IndexOf("?",0,arr_1[0].Length-1)>0)
											{
												s_temp=arr_1[0].ToString()+"&"+arr_2[k].ToString()+"="+HttpUtility.UrlEncode(view.Table.Rows[i][arr_2[1]].ToString());
											}
											else
											{
												s_temp=arr_1[0].ToString()+"?"+arr_2[k].ToString()+"="+HttpUtility.UrlEncode(view.Table.Rows[i][arr_2[1]].ToString());
											}
										}
									} 
									else
									{
										s_temp=linkUrl[j].ToString(); 
									}
									sb.Append(" <A  href='"+s_temp.ToString()+"' target='_blank' >"+view.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"</A>");
									break;
								case "datetime":
									// The cell text is parsed with DateTime.Parse and formatted as
									// date plus the first letter of the AM/PM designator ("t").
									// Empty or unparseable text throws into the catch block, so
									// the returned HTML stops at this cell.
									s_temp=DateTime.Parse(view.Table.Rows[i][showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd t");
									sb.Append(s_temp.ToString());
									break;
								case "date":
									s_temp=DateTime.Parse(view.Table.Rows[i][showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd");
									sb.Append(s_temp.ToString());
									break;
								case "checkbox":
									// The field value names the checkbox, as "checkbox" followed
									// by the value, and also serves as its value attribute.
									s_temp="<input type=checkbox name='checkbox"+view.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"' value=\""+view.Table.Rows[i][showFieldValue[j].ToString()].ToString()+"\">";
									sb.Append(s_temp.ToString()); 
									break;
								case "file":
									// Calls showAttFile with an empty string and appends nothing
									// from this method to the cell.
									showAttFile("");
									break;
								case "new":
									sb.Append("<img border=0 src=\"images/new.gif\""); 
									break;
								case "attach":
									sb.Append("<img border=0 src=\"images/mail.gif\""); 
									break;
								case "status":
									sb.Append( view.Table.Rows[i][showFieldValue[j].ToString()].ToString()); 
									break;
								// Plain text. An empty value becomes &nbsp; so the cell still gets
								// rendered content. A linkType matching no case leaves the cell
								// empty.
								case "":
									if(view.Table.Rows[i][showFieldValue[j].ToString()].ToString()!="")
									{
										sb.Append( view.Table.Rows[i][showFieldValue[j].ToString()].ToString()); 
									}
									else
									{
										sb.Append("&nbsp;"); 
									}
									break;
								default:
									break;
							}
							sb.Append("</td>");
						}
						sb.Append("</tr>");
					}
					sb.Append("</table>");
					//分页
					if (pagecount>0)
					{
						sb.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
						sb.Append("<tr> <td align=\"right\">");

						string page_first="";
						string page_pre="";
						string page_next="";
						string page_last="";
						string page_show="";
						string page_link1="";
						string page_link2="";
						string page_link3="";
						string page_link4="";
						string order_link="";

						// Same base URL logic as the header sort links.
						positions=_webPath.IndexOf("?");
						if(int.Parse(positions.ToString())>0)
						{
							positions=_webPath.IndexOf("curpage");
							if(int.Parse(positions.ToString())>0)
							{
								positions=_webPath.IndexOf("curpage");
								int _last=int.Parse(positions.ToString())-1;
								order_link=_webPath.Substring(0,_last)+"&";
							}
							else
							{
								order_link=_webPath.ToString()+"&";
							}
						}
						else
						{
							order_link=_webPath.ToString()+"?";
						}
						// All four pager links carry the current search_con and orders, so moving
						// between pages keeps the filter and the sort.
						page_link1=order_link+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(orders.ToString())+"";
						page_link2=order_link+"curpage="+(curpage_num-1)+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(orders.ToString())+"";
						page_link3=order_link+"curpage="+(curpage_num+1)+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(orders.ToString())+"";
						page_link4=order_link+"curpage="+(pagecount)+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(orders.ToString())+"";

						page_first="<a href=\""+page_link1.ToString()+"\"><img src='images/first.gif' border=0  width='8' height='8'  title='第一页' ></a>&nbsp;";
						page_pre="<a href=\""+page_link2.ToString()+"\"><img src='images/pre.gif' border=0  width='8' height='8'  title='上页' ></a>&nbsp;";
						page_next="<a href=\""+page_link3.ToString()+"\"><img src='images/next.gif' border=0  width='8' height='8'  title='下页' ></a>&nbsp;";
						page_last="<a href=\""+page_link4.ToString()+"\"><img src='images/last.gif' border=0  width='8' height='8'  title='最后页' ></a>&nbsp;";
						// On the first page, "first" and "previous" become plain images. On the
						// last page, "next" and "last" do too. With a single page, all four are
						// plain images.
						if(curpage_num==1)
						{
							page_first="<img src='images/first.gif' border=0  width='8' height='8'  title='第一页' >&nbsp;";
							page_pre="<img src='images/pre.gif' width='8' height='8'   title='上页'>&nbsp;";
						}

						if(pagecount==curpage_num)
						{
							page_next="<img src='images/next.gif' border=0  width='8' height='8'  title='下页' >&nbsp;";
							page_last="<img src='images/last.gif' border=0  width='8' height='8'  title='最后页' >&nbsp;";
						}
						page_show="";
						// The text input is named curpage, so submitting the form posts the page
						// number the user typed under the same key the request loop reads.
						page_show="&nbsp;第&nbsp;"+curpage_num+"&nbsp;页&nbsp;转 <input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">页/"+pagecount+"页";
						sb.Append(page_first.ToString()+"&nbsp;"+page_pre.ToString()+"&nbsp;"+page_next.ToString()+"&nbsp;"+page_last.ToString()+"&nbsp;"+page_show.ToString()+"&nbsp;");
						sb.Append("</td>");
						sb.Append("</tr>");
						sb.Append("</table>");
						sb.Append("");
					}
					
				}
				////显示状况
				////如果没有记录
				else
				{
					// With no rows, the header row is still built with the same sort links, using
					// tdboxblack for the inner cells. It is followed by a no-data message and a
					// one-pixel rule.
					sb.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					sb.Append("<tr class = \"trback\"> ");
					for(i=0;i<=_htItems.Count-1;i++)
					{
						Hashtable _ht=_htItems[i] as Hashtable;
						foreach (DictionaryEntry strkey in _ht)
						{
							string field_keyName = strkey.Key.ToString();
							switch (field_keyName)
							{
								case "tableWidth":
									tableWidth[i]=strkey.Value.ToString();
									break;
								case "showFieldName":
									showFieldName[i]=strkey.Value.ToString();
									break;
								case "showFieldValue":
									showFieldValue[i]=strkey.Value.ToString();
									break;
								case "linkType":
									linkType[i]=strkey.Value.ToString();
									break;
								case "linkUrl":
									linkUrl[i]=strkey.Value.ToString();
									break;
								case "order":
									order[i]=strkey.Value.ToString();
									break;
								default:
									break;
							}
						}
						s_order="";
						int positions2;
						positions2=_webPath.IndexOf("?");
						if(int.Parse(positions2.ToString())>0)
						{
							positions2=_webPath.IndexOf("curpage");
							if(int.Parse(positions2.ToString())>0)
							{
								positions2=_webPath.IndexOf("curpage");
								int last=int.Parse(positions2.ToString())-1;
								s_order=_webPath.Substring(0,last)+"&";
							}
							else
							{
								s_order=_webPath.ToString()+"&";
							}
						}
						else
						{
							s_order=_webPath.ToString()+"?";
						}
						if (order[i].ToString()!="f")
						{
							int commaPosition=0;
							commaPosition=field_name.IndexOf(" "+showFieldValue[i].ToString()); 
							if(int.Parse(commaPosition.ToString())>0)
							{
								commaPosition=field_name.IndexOf("asc"); 
								if(int.Parse(commaPosition.ToString())>0)
								{
									s_order=s_order+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
									s_order="<a  href=\""+s_order+"\">"+showFieldName[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{
									commaPosition=field_name.IndexOf("desc");
									if(int.Parse(commaPosition.ToString())>0)
									{
										s_order=s_order+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
										s_order="<a  href=\""+s_order+"\">"+showFieldName[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								s_order=s_order+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
								s_order="<a  href=\""+s_order+"\">"+showFieldName[i].ToString()+"</a>";
							}

						}
						else
						{
							s_order=showFieldName[i];
						}

						if(i==_htItems.Count-1)
						{
							sb.Append("<td  width=\""+tableWidth[i]+"\" height=24 class=\"trwhiteend\" align=center>");
						}
						else
						{
							sb.Append("<td  width=\""+tableWidth[i]+"\" height=24 class=\"tdboxblack\" align=center>");
						}
						sb.Append(s_order.ToString());
						sb.Append("</td>");
					}
					sb.Append("</tr> ");

					sb.Append("</table>");
					sb.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");
					sb.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
					sb.Append("	<tr>");
					sb.Append("		<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
					sb.Append("	</tr>");
					sb.Append("</table> ");
					sb.Append("");
				}
				sb.Append("</td>");
				sb.Append("</tr>	");
				// The hidden field posts the current condition back. A non-empty search_con on the
				// next request makes the code keep that condition or switch to the "and" form.
				sb.Append("<input type=\"hidden\" name=\"search_con\" value=\""+search_con.ToString()+"\">");
				sb.Append("</table>");
				sb.Append("</form>");
				// The script built by JavaScript, from the total count and _webPath, is appended
				// after the form.
				sb.Append(JavaScript(icount.ToString(),_webPath.ToString()));

				// Releases the page's data objects and closes the helper's connection once the
				// HTML is complete.
				view.Dispose();
				pgrs.Clear();
				pgrs.Dispose();
				MyAdapter.Dispose();
				myCommand.Dispose();
				_larkADB.closeDB();
				_larkADB=null;
			}
			catch (Exception ex)
			{
				// The log entry records the caller's original _mySql, not the rewritten mySql_new.
				// Whatever HTML was appended before the failure is still returned.
				string ssss="显示数据列表";
				Log.addErrLog(ssss,"显示数据列表出错!["+ex.Source+"]["+ex.Message+"]sql语句:"+_mySql.ToString()+"");
			}
			return sb.ToString();
		}
	}
}
