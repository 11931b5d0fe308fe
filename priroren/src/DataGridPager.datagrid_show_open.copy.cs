/*
 * Builds the HTML for a paged, sortable list from a SQL query and returns it as one string.
 * Request values in _htItemsRequest supply the filter, the page number and the order clause. These
 * are merged into _mySql, the requested page of rows is filled into a DataSet, and the total from
 * GetRecordCount sets the page count. Column settings in _htItems drive the header sort links, the
 * cell formatting and the per-cell links. Sort and pager links repeat the current filter and
 * order, and the surrounding form posts back to _webPath, so each request rebuilds the whole list.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Data.SqlClient;

namespace priroren
{
	public partial class DataGridPager
	{
		/// <summary>
		/// Returns the HTML for one page. When any step inside the try block throws, the error is
		/// logged and whatever HTML was appended before the failure is returned.
		/// </summary>
		public string datagrid_show_open(string _titleName, string _mySql, int _pageSize, string _webPath, string _btnText, System.Collections.ArrayList _htItems, string _tableWidth, System.Collections.Hashtable  _htItemsRequest)
		{

			//columnswidth,tdname,fieldname,linktype,linknet,showfield
			string[] columnswidth = new string[_htItems.Count];
			string[] tdname  = new string[_htItems.Count];
			string[] linktype = new string[_htItems.Count];	
			string[] fieldname = new string[_htItems.Count];	
			string[] linknet = new string[_htItems.Count];	
			string[] showfield = new string[_htItems.Count];

			// Request values default to empty, and later code treats an empty value as not given.
			int curpage=1;
			string thisCurpage="";
			string thisOrders="";
			string search_con	="";
			string search="";
			string search_field="";
			string search_condition="";


			// Only the six listed keys are read; any other key in _htItemsRequest is ignored.
			foreach(System.Collections.DictionaryEntry  i in  _htItemsRequest)
			{
				string  n  =   i.Key.ToString( );
				switch(n)
				{
					case "search_con":
						search_con=i.Value.ToString();
						break;
					case "s_field":
						if(i.Value.ToString().Length  >  0)
						{
							// The last four characters of s_field are dropped, so a 10-character
							// value keeps its first 6. The rest becomes the filter expression.
							search_field=i.Value.ToString().Substring(0,i.Value.ToString().Length-4);
						}
						break;
					case "s_condition":
						search_condition=i.Value.ToString();
						break;
					case "search":
						search=i.Value.ToString();
						break;
					case "curpage":
						thisCurpage=i.Value.ToString();
						break;
					case "orders":
						thisOrders=i.Value.ToString();
						break;
				}	
			}

			//设置查询条件用于显示
			if(search_con.ToString()=="")
			{
				// With no carried-over condition, a new s_field value starts a WHERE clause: "a=1"
				// becomes " where a=1". Without one there is no filter.
				if(search_field.ToString()!="")
				{
					search_con=" where "+search_field.ToString()+"";
				}
				else
				{
					search_con="";
				}
			}
			else
			{
				// When a condition was carried over and the search value is non-empty, the
				// condition is replaced by the new s_field text wrapped as "   and (...)". Without
				// a search value, the carried condition is kept as it came in.
				if(search.ToString()!="")	//按查询查询
				{
					if(search_field.ToString()!="")
					{
						search_con="   and ("+search_field.ToString()+")";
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
			// Any non-empty condition must pass IsSearchCondition. A rejected one is dropped
			// entirely, and the query then runs unfiltered.
			if(search_con!="" && !DataGridPager.IsSearchCondition(search_con))
			{
				search_con="";
			}
			//设置要查询的分页
			if(thisCurpage=="")
			{
				curpage=1;
			}
			else
			{
				// The page number is 1-based; (curpage-1)*_pageSize below is the count of rows
				// skipped.
				curpage=int.Parse(thisCurpage);
			}
			//设置要查询的排序
			if(thisOrders.ToString()=="")
			{
				thisOrders="";
			}
			else
			{
				thisOrders=thisOrders.ToString();
			}
			//截取SQL语句
			//取出order by 子句
			int thisPosition;
			string ThisOrder="";
			string thisWhere="";
			string thistempSql="";
			// The split searches a lower-cased copy, so ORDER BY and WHERE match in any case, and
			// the first "order by " found is used. A match at index 0 does not count as a clause.
			// Example: "select a from t where x=1 order by a" gives thistempSql "select a from t
			// where x=1 " and ThisOrder "order by a".
			thisPosition=_mySql.ToLower().IndexOf("order by ");
			if(thisPosition>0)
			{
				thistempSql=_mySql.ToLower().Substring(0,thisPosition);
				// ThisOrder is cut from the original-case text, while the part before it stays
				// lower-cased.
				ThisOrder=_mySql.Substring(thisPosition,_mySql.Length-thisPosition);
			}
			else
			{ 
				thistempSql=_mySql.ToLower().ToString();
			}
			// A requested order clause replaces the query's own clause only if IsOrderBy accepts
			// it. Otherwise the original clause, or none, is kept.
			if(thisOrders.ToString()!="" && DataGridPager.IsOrderBy(thisOrders))
			{
				ThisOrder=thisOrders.ToString();
			}
			//取出where子句
			thisPosition=thistempSql.IndexOf("where ");
			string s1;
			string s2;
			if(thisPosition>0)
			{
				s1=thistempSql.Substring(0,thisPosition);//select * from tables
				s2=thistempSql.Substring(thisPosition+6,thistempSql.Length-thisPosition-6)+" "; //检索条件
			}
			else
			{
				s1=thistempSql.ToString();
				s2="";
			}
			string this_Sql="";
			// If search_con contains "where " after position 0, it comes first and the original
			// condition is joined to it with " and ". Otherwise the original WHERE is rebuilt and
			// search_con is appended. Example: s1 "select a from t ", s2 "x=1 " and search_con "
			// and (b=2)" give "select a from t where x=1 and (b=2) order by a", with extra spaces
			// that SQL ignores.
			if(s2!="")//原语句中有检索条件
			{
				if(search_con.ToLower().IndexOf("where ")>0)
				{
					this_Sql=s1+search_con.ToString()+" and "+s2+" "+ThisOrder;
				}
				else
				{
					this_Sql=s1+" where "+s2+search_con.ToString()+" "+ThisOrder;
				}
			}
			else
			{
				// With no original condition, search_con goes directly after the select part,
				// followed by the order clause.
				this_Sql=s1+search_con.ToString()+" "+ThisOrder;
			}
		
			// Every slot starts as an empty string, so a column whose settings lack a key compares
			// as "" rather than null. An empty linkType then renders as plain text, and an empty
			// order flag still counts as sortable.
			for(int i1=0;i1<_htItems.Count	;i1++)
			{
				columnswidth[i1]="";
				tdname[i1]="";
				linktype[i1]="";
				fieldname[i1]="";
				linknet[i1]="";
				showfield[i1]="";
			}
			
			//列表中th的显示
			string datavalue="";
			StringBuilder listData = new StringBuilder();


			DataAccess thisADO = null;
			try
			{
				thisADO = new DataAccess();


				SqlCommand cmd = new SqlCommand(this_Sql, thisADO.Connection);
				cmd.Connection = thisADO.Connection;
				cmd.CommandText=this_Sql;
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				DataSet ds = new DataSet();
				// Fill skips (curpage-1)*_pageSize rows and keeps at most _pageSize. For example,
				// page 3 at size 10 skips 20 rows and loads rows 21 to 30 into "ListTable".
				da.Fill(ds,(curpage-1)*_pageSize,_pageSize,"ListTable");
				DataView dv1 = ds.Tables[0].DefaultView;


              int iRecordCount= thisADO.GetRecordCount(this_Sql);
				int pageCount=0;//总页数
				// This is ceiling division: 23 records at 10 per page leave remainder 3, so
				// pageCount is 2+1 = 3, while 20 records give exactly 2. A _pageSize of 0 throws
				// here, and the catch block takes over.
				if(iRecordCount % _pageSize >0)
				{
					pageCount=iRecordCount  / _pageSize  + 1 ; //页数,加1是因为有余数
				}
				else
				{
					pageCount=iRecordCount  / _pageSize   ; //页数
				}


				// The form posts back to _webPath and calls check_page on submit.
				listData.Append("<form action=\""+_webPath+"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");

                //强制统一表格宽度
                listData.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				// When the class member searchText is non-empty, it adds a row showing the filter
				// text above the record count.
				if(searchText!="")
				{
					listData.Append(" <tr>");
					listData.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>");
					listData.Append("	<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
					listData.Append(" </tr>");

				}
				listData.Append(" <tr>");
				listData.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有"+iRecordCount.ToString()+"条信息</div></td>");
				// _btnText is inserted unencoded, so it can carry button or image markup.
				listData.Append("	<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">"+_btnText+"    </p></TD>");
				listData.Append(" </tr>");
				listData.Append("</table>");

				listData.Append("<table width=\""+_tableWidth.ToString()+"\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
				listData.Append("<tr>");
				listData.Append("	<td align=left>");


				// With records, the header row, the data rows and the pager are drawn. With none,
				// only the header row and a no-data message appear. The column settings are filled
				// inside each branch.
				if(iRecordCount>0)//开始列表
				{
					listData.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					listData.Append("<tr class = \"trback\"> ");
						//设置th
					for(int i=0;i<_htItems.Count;i++)
					{
						// Each _htItems entry is read as a Hashtable keyed tableWidth,
						// showFieldName, showFieldValue, linkType, linkUrl and order; other keys
						// are ignored.
						System.Collections.Hashtable ht=_htItems[i] as System.Collections.Hashtable;
						foreach(System.Collections.DictionaryEntry  entry in  ht)
						{
							string  n  =   entry.Key.ToString( );
							switch(n)
							{
								case "tableWidth":
									columnswidth[i] = entry.Value.ToString();
									break;
								case "showFieldName":
									tdname[i] = entry.Value.ToString();
									break;
								case "showFieldValue":
									fieldname[i] = entry.Value.ToString();
									break;
								case "linkType":
									linktype[i] = entry.Value.ToString();
									break;
								case "linkUrl":
									linknet[i] = entry.Value.ToString();
									break;
								case "order"://order是查询列表中th上是否能排序参数。不排序时，模板中order:"",或"f"
									showfield[i] = entry.Value.ToString();
									break;	
							}
						}							

						datavalue="";
						// This builds the base URL for sort links. A curpage parameter is cut off
						// together with the character before it and everything after it, then & or
						// ? is added. Example: "list.aspx?id=5&curpage=2" becomes
						// "list.aspx?id=5&", and "list.aspx" becomes "list.aspx?".
						if(_webPath.IndexOf("?")>0)
						{
							if((_webPath.IndexOf("curpage"))>0)
							{
								int iPosition = _webPath.IndexOf("curpage"); 
								datavalue=_webPath.Substring(0,iPosition-1)+"&";
							}
							else
							{
								datavalue=_webPath.ToString()+"&";
							}
						}
						else
						{
							datavalue=_webPath.ToString()+"?";
						}
						// A column is sortable unless its order value is exactly "f"; an empty
						// value still sorts.
						if(showfield[i].ToString()!="f")
						{
							// The column counts as the current sort column when " name" occurs in
							// the current order clause. The asc and desc checks then look at the
							// whole clause: " order by name asc" yields a link to " order by name
							// desc" with the descending icon, and desc flips back to asc. Sort
							// links return to page 1 and keep search_con.
							int iPosition = thisOrders.IndexOf	(" "+fieldname[i].ToString());
							if(iPosition>0)
							{
								//当前相对应字段中是asc则加desc
								//当前相对应字段中是desc则加asc
								//当前相对应字段中都没有加asc
								iPosition = thisOrders.IndexOf("asc");
								if(iPosition>0)
								{
									datavalue ="<a  href=\""+datavalue	+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+fieldname[i].ToString()+" desc")+"\">"+tdname[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";

								}
								else
								{	
									iPosition = thisOrders.IndexOf("desc");
									if(iPosition>0)
									{
										datavalue ="<a  href=\""+datavalue+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+fieldname[i].ToString()+" asc")+"\">"+tdname[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";		
									}
								}
							}
							else
							{
								// A sortable column that is not the current sort column links to
								// ascending order and shows no icon.
								datavalue ="<a  href=\""+datavalue+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+fieldname[i].ToString() +" asc")+"\">"+tdname[i].ToString()+"</a>";

							}
						}
						else
						{
							datavalue=tdname[i];
						}


						// The last header cell gets its own CSS class, so the right edge can be
						// styled apart from the other cells.
						if(i==_htItems.Count-1)
						{
							listData.Append("<td  width=\""+columnswidth[i]+"\" height=24 class=\"trwhiteend\" align=center>");
						}
						else
						{
							listData.Append("<td  width=\""+columnswidth[i]+"\" height=24 class=\"tdblack\" align=center>");
						}

						listData.Append(datavalue.ToString());
						listData.Append("</td>");
					}
					listData.Append("</tr> ");

					//读出数据
					for(int tr=0;tr<dv1.Table.Rows.Count;tr++)
					{
						//列表中tr中td的显示
						listData.Append("<tr onclick=\"selectRecord('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dv1.Table.Rows[tr][dv1.Table.Columns.Count-1].ToString()))+"')\" bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#ECF4FF';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
						// Cells follow the result-set columns, and column td reads the settings at
						// index td. The query's column order must therefore match _htItems, with
						// no more columns than _htItems has entries. The row's onclick passes the
						// last column's value to selectRecord, JavaScript-encoded and then
						// attribute-encoded because it sits in a quoted script string inside an
						// attribute.
						for(int td=0;td<dv1.Table.Columns.Count;td++)
						{

							// The last row and the last column get their own class names, giving
							// four combinations for the cell borders.
							if(tr==dv1.Table.Rows.Count-1)
							{
								if(td==dv1.Table.Columns.Count-1)
								{
									listData.Append("<td width=\""+columnswidth[td].ToString()+"\" class='trlineback'  align=center height=20 >");
								}
								else
								{
									listData.Append("<td width=\""+columnswidth[td].ToString()+"\" class='trboxblack'  align=center height=20 >");
								}

							}
							else
							{
								if(td==dv1.Table.Columns.Count-1)
								{
									listData.Append("<td width=\""+columnswidth[td].ToString()+"\" class='trwhiteend'  align=center height=20 >");
								}
								else
								{
									listData.Append("<td width=\""+columnswidth[td].ToString()+"\" class='tdblack'  align=center height=20 >");
								}
							}

							// linkType picks how the cell is rendered. A value not listed here
							// appends nothing, leaving the cell empty.
							switch(linktype[td].ToString())
							{
								case "href":
									// A linkUrl with "|" after position 0 is a template: the first
									// part is the base URL and each later part is "param*column".
									// Example: "view.aspx|id*DID" on a row with DID 7 gives
									// "view.aspx?id=7". The first parameter uses ? unless the base
									// already has one, and later ones use & because the URL then
									// contains ?. Values are URL-encoded and the link text
									// HTML-encoded.
									if(linknet[td].ToString().IndexOf("|",0,linknet[td].ToString().Length-1)>0)
									{	
										string[] allnetfield;
										string[] netfield;
										allnetfield=linknet[td].Split('|');
										datavalue = allnetfield[0].ToString();
										for(int i=1;i<allnetfield.Length;i++)
										{
											netfield=allnetfield[i].Split('*');
											if(datavalue.IndexOf("?",0,datavalue.Length-1)>0)
											{
											
												datavalue = datavalue+"&"+netfield[0].ToString()+"="+HttpUtility.UrlEncode(dv1.Table.Rows[tr][netfield[1]].ToString());
											}
											else
											{
												datavalue = datavalue+"?"+netfield[0].ToString()+"="+HttpUtility.UrlEncode(dv1.Table.Rows[tr][netfield[1]].ToString());
											}

										}
									}
									else
									{
										datavalue =linknet[td].ToString();
									}
									listData.Append(" <A  href='"+datavalue.ToString()+"'>"+HttpUtility.HtmlEncode(dv1.Table.Rows[tr][fieldname[td].ToString()].ToString())+"</A>");
									break;
								// href1 builds the link the same way as href, but target='_blank'
								// opens it in a new window.
								case "href1":
									if(linknet[td].ToString().IndexOf("|",0,linknet[td].ToString().Length-1)>0)
									{	
										string[] allnetfield;
										string[] netfield;
										allnetfield=linknet[td].Split('|');
										datavalue = allnetfield[0].ToString();
										for(int i=1;i<allnetfield.Length;i++)
										{
											netfield=allnetfield[i].Split('*');
											if(datavalue.IndexOf("?",0,datavalue.Length-1)>0)
											{
											
												datavalue = datavalue+"&"+netfield[0].ToString()+"="+HttpUtility.UrlEncode(dv1.Table.Rows[tr][netfield[1]].ToString());
											}
											else
											{
												datavalue = datavalue+"?"+netfield[0].ToString()+"="+HttpUtility.UrlEncode(dv1.Table.Rows[tr][netfield[1]].ToString());
											}

										}
									}
									else
									{
										datavalue =linknet[td].ToString();
									}
									listData.Append(" <A  href='"+datavalue.ToString()+"' target='_blank' >"+HttpUtility.HtmlEncode(dv1.Table.Rows[tr][fieldname[td].ToString()].ToString())+"</A>");
									break;
								case "datetime":
									// The field's text is parsed with DateTime.Parse under the
									// current culture and reformatted. An empty or unparsable
									// value throws, and the catch block then ends the rendering.
									datavalue=DateTime.Parse(dv1.Table.Rows[tr][fieldname[td].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
									listData.Append(datavalue.ToString());
									break;
								case "date":
									datavalue=DateTime.Parse(dv1.Table.Rows[tr][fieldname[td].ToString()].ToString()).ToString("yyyy-MM-dd");
									listData.Append(datavalue.ToString());
									break;
								case "checkbox":
									// The field value forms both the checkbox name suffix and its
									// value, attribute-encoded in each place.
									datavalue="<input type=checkbox name='checkbox"+HttpUtility.HtmlAttributeEncode(dv1.Table.Rows[tr][fieldname[td].ToString()].ToString())+"' value=\""+HttpUtility.HtmlAttributeEncode(dv1.Table.Rows[tr][fieldname[td].ToString()].ToString())+"\">";
									listData.Append(datavalue.ToString());
									break;
								case "file":
									showAttFile("");
									break;
								case "new":
									listData.Append("<img border=0 src=\"images/new.gif\">");
									break;
								case "attach":
									listData.Append("<img border=0 src=\"images/mail.gif\">");
									break;
								case "status":
									listData.Append(HttpUtility.HtmlEncode(dv1.Table.Rows[tr][fieldname[td].ToString()].ToString()));
									break;
								// Plain text is HTML-encoded, and an empty value becomes &nbsp; so
								// the cell still renders.
								case "":
									if(dv1.Table.Rows[tr][fieldname[td].ToString()].ToString()!="")
									{
										listData.Append(HttpUtility.HtmlEncode(dv1.Table.Rows[tr][fieldname[td].ToString()].ToString()));
									}
									else
									{
										listData.Append("&nbsp;");
									}
									break;
							}
							listData.Append("</td>");
						}
						listData.Append("</tr>");
					}
					listData.Append("</table>");
	

					//显示分页显示
					if(pageCount>0)
					{
						// The pager repeats search_con and the current order in each link, so
						// paging keeps both the filter and the sort.
						listData.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
						listData.Append("<tr> <td align=\"right\">");
						string topPage="";
						string beforePage="";
						string nextPage="";
						string bottomPage="";
						string goPage="";
						string dothisPage="";
						string tempImg1 ="";
						string tempImg2 ="";
						string tempImg3 ="";
						string tempImg4 ="";
						string addpar="";

						// This uses the same base-URL trimming as the sort links.
						if(_webPath.IndexOf("?")>0)
						{
							if((_webPath.IndexOf("curpage"))>0)
							{
								int iPosition = _webPath.IndexOf("curpage"); 
								addpar=_webPath.Substring(0,iPosition-1)+"&";
							}
							else
							{
								addpar=_webPath.ToString()+"&";
							}
						}
						else
						{
							addpar=_webPath.ToString()+"?";
						}
						topPage=addpar+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(thisOrders.ToString());
						// Previous and next are curpage minus and plus one. The checks below
						// remove their links at the edges.
						beforePage=addpar+"curpage="+(curpage-1)+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(thisOrders.ToString());
						nextPage=addpar+"curpage="+(curpage+1)+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(thisOrders.ToString());
						bottomPage=addpar+"curpage="+pageCount+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(thisOrders.ToString());
						tempImg1="<a href=\""+topPage.ToString()+"\"><img src='images/first.gif' border=0  width='8' height='8'  title='第一页' ></a>&nbsp;";
						tempImg2="<a href=\""+beforePage.ToString()+"\"><img src='images/pre.gif' border=0  width='8' height='8'  title='上页' ></a>&nbsp;";
						tempImg3="<a href=\""+nextPage.ToString()+"\"><img src='images/next.gif' border=0  width='8' height='8'  title='下页' ></a>&nbsp;";
						tempImg4="<a href=\""+bottomPage.ToString()+"\"><img src='images/last.gif' border=0  width='8' height='8'  title='最后页' ></a>&nbsp;";
						// On page 1 the first and previous images lose their links; on the last
						// page the next and last images do. With a single page, all four are plain
						// images.
						if(curpage==1)
						{
							tempImg1="<img src='images/first.gif' border=0  width='8' height='8'  title='第一页' >&nbsp;";
							tempImg2="<img src='images/pre.gif' width='8' height='8'   title='上页'>&nbsp;";
						}
						if(pageCount==curpage)
						{
							tempImg3="<img src='images/next.gif' border=0  width='8' height='8'  title='下页' >&nbsp;";
							tempImg4="<img src='images/last.gif' border=0  width='8' height='8'  title='最后页' >&nbsp;";
						}
						goPage="";
						// The text box is named curpage, matching the key read from
						// _htItemsRequest, and maxlength limits it to three characters.
						dothisPage="&nbsp;第&nbsp;"+curpage+"&nbsp;页&nbsp;转 <input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">页/"+pageCount+"页";
						listData.Append(tempImg1.ToString()+"&nbsp;"+tempImg2.ToString()+"&nbsp;"+tempImg3.ToString()+"&nbsp;"+tempImg4.ToString()+"&nbsp;"+dothisPage.ToString()+"&nbsp;");
						listData.Append("</td>");
						listData.Append("</tr>");
						listData.Append("</table>");
						listData.Append("");
					}
				}
				else//无记录时
				{
					// In the no-data branch, the header row is built as above but non-last cells
					// use class tdboxblack. The no-data message and a one-pixel rule follow.
					listData.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					listData.Append("<tr class = \"trback\"> ");
					//设置th
					for(int i=0;i<_htItems.Count;i++)
					{
						System.Collections.Hashtable ht=_htItems[i] as System.Collections.Hashtable;
						foreach(System.Collections.DictionaryEntry  entry in  ht)
						{
							string  n  =   entry.Key.ToString( );
							switch(n)
							{
								case "tableWidth":
									columnswidth[i] = entry.Value.ToString();
									break;
								case "showFieldName":
									tdname[i] = entry.Value.ToString();
									break;
								case "showFieldValue":
									fieldname[i] = entry.Value.ToString();
									break;
								case "linkType":
									linktype[i] = entry.Value.ToString();
									break;
								case "linkUrl":
									linknet[i] = entry.Value.ToString();
									break;
								case "order"://order是查询列表中th上是否能排序参数。不排序时，模板中order:"",或"f"
									showfield[i] = entry.Value.ToString();
									break;	
							}
						}							

						datavalue="";
						if(_webPath.IndexOf("?")>0)
						{
							if((_webPath.IndexOf("curpage"))>0)
							{
								int iPosition = _webPath.IndexOf("curpage"); 
								datavalue=_webPath.Substring(0,iPosition-1)+"&";
							}
							else
							{
								datavalue=_webPath.ToString()+"&";
							}
						}
						else
						{
							datavalue=_webPath.ToString()+"?";
						}
						if(showfield[i].ToString()!="f")
						{
							int iPosition = thisOrders.IndexOf	(" "+fieldname[i].ToString());
							if(iPosition>0)
							{
								//当前相对应字段中是asc则加desc
								//当前相对应字段中是desc则加asc
								//当前相对应字段中都没有加asc
								iPosition = thisOrders.IndexOf("asc");
								if(iPosition>0)
								{
									datavalue ="<a  href=\""+datavalue	+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+fieldname[i].ToString()+" desc")+"\">"+tdname[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{	
									iPosition = thisOrders.IndexOf("desc");
									if(iPosition>0)
									{
										datavalue ="<a  href=\""+datavalue+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+fieldname[i].ToString()+" asc")+"\">"+tdname[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";		
									}
								}
							}
							else
							{
								datavalue ="<a  href=\""+datavalue+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&orders="+HttpUtility.UrlEncode(" order by "+fieldname[i].ToString() +" asc")+"\">"+tdname[i].ToString()+"</a>";

							}
						}
						else
						{
							datavalue=tdname[i];
						}


						if(i==_htItems.Count-1)
						{
							listData.Append("<td  width=\""+columnswidth[i]+"\" height=24 class=\"trwhiteend\" align=center>");
						}
						else
						{
							listData.Append("<td  width=\""+columnswidth[i]+"\" height=24 class=\"tdboxblack\" align=center>");
						}

						listData.Append(datavalue.ToString());
						listData.Append("</td>");
					}
					listData.Append("</tr> ");
					listData.Append("</table>");

					listData.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");

					listData.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
					listData.Append("	<tr>");
					listData.Append("		<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
					listData.Append("	</tr>");
					listData.Append("</table> ");
					listData.Append("");
				}

				listData.Append("</td>");
				listData.Append("</tr>	");
				// The hidden field carries the filter, attribute-encoded, so a post from this form
				// such as a page jump keeps it.
				listData.Append("<input type=\"hidden\" name=\"search_con\" value=\""+HttpUtility.HtmlAttributeEncode(search_con.ToString())+"\">");
				listData.Append("</table>");
				listData.Append("</form>");
				// JavaScript receives the total record count and _webPath, and its output is
				// appended after the form.
				listData.Append(JavaScript(iRecordCount.ToString(),_webPath.ToString()));
				// The DataView, DataSet, adapter and command are released before closeDB closes
				// the connection.
				if(dv1 != null)
				{
					dv1.Dispose();
				}
	
				if(ds != null)
				{
					ds.Clear();//调用了Dispose方法后，DataSet的state属性为Detached，尚未创建，所以先调用Clear清除数据。
					ds.Dispose();
				}
				if(da != null)
				{
					da.Dispose();
				}
				if(cmd != null)
				{
					cmd.Dispose();
				}
				thisADO.closeDB();
				thisADO=null;

			}
			catch(Exception  ex)
			{
				// The log records the incoming _mySql, not the assembled query. listData keeps
				// whatever was appended before the exception, and that partial HTML is returned
				// below.
				Log.addErrLog("显示数据列表","显示数据列表出错!["+ex.Source+"]["+ex.Message+"]"+"sql语句:"+_mySql.ToString()+"");
				if(thisADO != null)
				{
					thisADO.closeDB();
				}
			}
			return listData.ToString();
		}
	}
}
