/*
 * Renders a paged, sortable HTML list from a SQL query and returns it as one string. Filter, page
 * and order values from _htItemsRequest are merged into _mySql. The requested page of rows is
 * loaded with SqlDataAdapter.Fill, and the total from GetRecordCount sets the page count. Column
 * settings in _htItems shape the header sort links and each cell's output, and sort and pager
 * links carry the current filter and order so a later request rebuilds the same view. The form
 * posts back to _webPath with a page box and the filter in a hidden field.
 */
using System;
using System.Collections;
using System.Data; 
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Web; 

namespace priroren
{
	public partial class DataGridPager
	{
		/// <summary>
		/// 显示公用数据列表
		/// </summary>
		/// <param name="titleName">标头名称</param>
		/// <param name="mySql">sql 语句 如（select DID id from aline where DIsLocal=1 and DEmployeeID='" + sesEmpId + "')</param>
		/// <param name="pageSize">页码大小(如10，20，30，40，50)</param>
		/// <param name="webPath">url路径(如../../Alert3.aspx)</param>
		/// <param name="btnText">按钮名称也可以是自定义按钮(如添加，<img src='images/File-delete.png' width='18' height='18' onclick = 'deletes()' style ='cursor:hand' border='0' title='删除' align='absmiddle'></a>&nbsp;)</param>
		/// <param name="htItems">显示字符(参见 priroren.aspx中PageLogHtItems 在的参数的写法)</param>
		/// <param name="tableWidth">表宽度</param>
		/// <param name="htItemsRequest">查询条件(参见 priroren.aspx中PageLogHtItemsRequest的写法) </param>
		/// <returns></returns>
		public string datagrid_show_open(string _titleName,string _mySql,int _pageSize,string  _webPath,string _btnText,ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest) 
		{
			// These hold per-column settings, one slot per _htItems entry. Cells later index them
			// by result-set column number, so the query must not return more columns than _htItems
			// has entries.
			string[] showFieldWidth=new string[_htItems.Count];
			string[] showFieldName = new string[_htItems.Count];
			string[] showFieldValue = new string[_htItems.Count];
			string[] linkType = new string[_htItems.Count];
			string[] linkUrl = new string[_htItems.Count];
			string[] showOrder = new string[_htItems.Count];
			// StartPageIndex is the 1-based page number. strOrders ends up holding the filter
			// condition, while strSearchCon first holds the incoming search_con and is reused
			// further down to hold the order clause.
			int StartPageIndex=1;
			string strOrders="";
			string strSearchCon="";
			string strSelText="";
			string strCondition="";
			string strSearch="";
			string strCurPage="";
			string strOrder="";
			//查询条件 的第一次为空,
			foreach (DictionaryEntry hstem in _htItemsRequest) 
			{
				// Only the six listed keys are read; unknown keys are ignored.
				string strKey = hstem.Key.ToString();
				switch(strKey)
				{

					case "search_con":
						strSearchCon=hstem.Value.ToString();	
						break;

					case "s_field":
						// s_field loses its last four characters, so a 9-character value keeps 5.
						// A value shorter than four is ignored and leaves strSelText empty.
						if(hstem.Value.ToString().Length >=4)
						{
							strSelText = hstem.Value.ToString().Substring(0,hstem.Value.ToString().Length -4);
						}
						break;

					case "s_condition":
						strCondition=hstem.Value.ToString();	
						break;

					case "search":
						strSearch=hstem.Value.ToString();	
						break;

					case "curpage"://页数
						strCurPage=hstem.Value.ToString();	
						break;
					case "orders":
						strOrder=hstem.Value.ToString();	
						break;
				}
			}

			//判断总查询条件.
			if(strSearchCon.ToString()=="")
			{//第一次为空时
				// With no carried condition, a new s_field starts a WHERE clause: "a=1" gives "
				// where a=1".
				if(strSelText.ToString() !="")
				{//有条件的时候
					strOrders = " where " + strSelText.ToString() + "";
				}
				else
				{//没有条件的时候
					strOrders ="";
				}				
			}
			else
			{//判断是否按下查询按钮 

				// When the search value is present, the new s_field text is appended to the
				// carried condition: " where a=1" plus "b=2" gives " where a=1   and (b=2)".
				// Without a search value, the carried condition is kept unchanged.
				if(strSearch.ToString() !="")
				{//按下查询按钮

					if(strSelText.ToString() !="")
					{//有条件的时候
						strOrders = strSearchCon + "   and (" + strSelText.ToString() + ")";
					}
					else
					{//没有条件的时候
						strOrders ="";
					}		

				}
				else
				{
					strOrders = strSearchCon.ToString();	
				}
			}
			// A non-empty condition that IsSearchCondition rejects is dropped, and the query runs
			// without a filter.
			if(strOrders!="" && !IsSearchCondition(strOrders))
			{
				strOrders="";
			}
			
			if(strCurPage == "")
			{
				StartPageIndex=1;
			}
			else
			{
				// A curpage that does not parse as an integer falls back to page 1.
				if (!int.TryParse(strCurPage, out StartPageIndex)) StartPageIndex = 1;
			}
			// From here on, strSearchCon holds the requested order clause, or is empty when none
			// was sent.
			if(strOrder.ToString() == "")
			{
				strSearchCon="";
			}
			else
			{
				strSearchCon =strOrder.ToString();
			}

			// A lower-cased copy is searched so ORDER BY matches in any case; a match at position
			// 0 is not taken. The part before the clause stays lower-cased, while strWH keeps the
			// clause in its original case. Example: "select a from t order by a" gives mysql_Text
			// "select a from t " and strWH "order by a".
			int pos = _mySql.ToLower().IndexOf("order by ");
			string strWH="";
			string mysql_Text="";
			if(pos >0)
			{
				mysql_Text = _mySql.ToLower().Substring(0,pos);
				strWH = _mySql.Substring(pos,_mySql.Length -pos);
			}
			else
			{
				mysql_Text = _mySql.ToLower().ToString();
			}
			// A requested order clause replaces the query's own clause only when IsOrderBy accepts
			// it. Otherwise the original clause, or none, is kept.
			if(strSearchCon.ToString() !="" && IsOrderBy(strSearchCon))
			{
				strWH = strSearchCon.ToString();
			}
			// The first "where " splits the rest into the select part p_str1 and the existing
			// condition p_str2. p_str2 gets a trailing space so that appended text stays
			// separated.
			pos = mysql_Text.IndexOf("where ");
			string p_str1="";
			string p_str2="";
			if(pos >0)
			{
				p_str1 = mysql_Text.Substring(0,pos);
				p_str2 = mysql_Text.Substring(pos + 6,mysql_Text.Length - pos -6) +" ";
			}
			else
			{
				p_str1 = mysql_Text.ToString();
			}
			string strSql="";
			// If strOrders contains "where " after position 0, it comes first and the original
			// condition is joined with " and ". Otherwise the original WHERE is rebuilt and
			// strOrders is appended. Example: p_str1 "select a from t ", p_str2 "x=1 " and
			// strOrders " where b=2" give "select a from t where b=2 and x=1 order by a", with
			// extra spaces.
			if(p_str2 != "")
			{
				if(strOrders.ToLower().IndexOf("where ") >0)
				{
					strSql = p_str1.ToString() + strOrders.ToString()+ " and " + p_str2 +" "+strWH;
				}
				else
				{
					strSql = p_str1.ToString() + " where " + p_str2+ strOrders.ToString() +" "+strWH;
				}
			}
			else
			{
				// With no original condition, strOrders is placed directly before the order
				// clause.
				strSql = p_str1.ToString() + strOrders.ToString() + " " + strWH;
			}
				//拼HT
			for(int i=0;i<_htItems.Count;i++)
			{
				showFieldWidth[i]="";
				showFieldName[i]="";
				showFieldValue[i]="";
				linkType[i]="";
				linkUrl[i]="";
				showOrder[i]="";
			}
			string UrlValue="";
			StringBuilder sb = new StringBuilder();
			try
			{
				Hashtable htItem_Open=null;
				DataAccess dataAccess = new DataAccess();
				SqlCommand objCommand = new SqlCommand(strSql, dataAccess.Connection);
                objCommand.Connection = dataAccess.Connection;
                objCommand.CommandText = strSql;
				SqlDataAdapter objAdapter = new SqlDataAdapter(objCommand);
				DataSet objDataSet = new DataSet();
				// Fill skips (StartPageIndex-1)*_pageSize rows and keeps up to _pageSize. For
				// example, page 4 at size 20 skips 60 rows and loads rows 61 to 80 into
				// "ListTable".
				objAdapter.Fill(objDataSet, (StartPageIndex - 1) * _pageSize, _pageSize, "ListTable");
				DataView ds = objDataSet.Tables[0].DefaultView;
				int i = 0;
				int j = 0;

				int recCount = dataAccess.GetRecordCount(strSql);
				int pageCount = 0;
				// This is ceiling division: 45 records at 20 per page leave 5 over, so pageCount
				// is 2+1 = 3, while 40 records give 2. A _pageSize of zero throws here and ends in
				// the catch block.
				if (recCount % _pageSize > 0)
				{
					pageCount = recCount / _pageSize + 1;
				}
				else
				{
					pageCount = recCount / _pageSize;
				}
				//工具
				sb.Append("<form action=\""+_webPath+"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				// The outer form posts to _webPath and calls check_page on submit. The first table
				// shows the optional searchText row, then the total count and _btnText, which is
				// inserted unencoded so it can carry button markup.
				sb.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				if(searchText!="")
				{
				sb.Append(" <tr>");
				sb.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;"+ searchText +"</div></td>");
				sb.Append("\t<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
				sb.Append(" </tr>");
				}
				sb.Append(" <tr>");
				sb.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有" + recCount.ToString() + "条信息</div></td>");
				sb.Append("\t<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">" + _btnText + "    </p></TD>");
				sb.Append(" </tr>");
				sb.Append("</table>");
				sb.Append("<table width=\"" + _tableWidth.ToString() + "\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
				sb.Append("<tr>");
				sb.Append("\t<td align=left>");
					// fs holds the IndexOf results used while building URLs.
					int fs=0;
					//控制列的标题，边线
					if (recCount >0)
					{
						// With records, the header row, the data rows and the pager are drawn.
						// Otherwise the else branch draws only the header and a no-data message.
						sb.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
						sb.Append("<tr class = \"trback\"> ");
						for (i = 0; i < _htItems.Count; i++)
						{
							// Each _htItems entry is read as a Hashtable of column settings keyed
							// tableWidth, showFieldName, showFieldValue, linkType, linkUrl and
							// order.
							htItem_Open = _htItems[i] as Hashtable;
							foreach (DictionaryEntry hstem in htItem_Open)
							{
								string strKey = hstem.Key.ToString();
								switch(strKey)
								{

									case "tableWidth":
										showFieldWidth[i]=hstem.Value.ToString();
										break;
									case "showFieldName":
										showFieldName[i]=hstem.Value.ToString();
										break;
									case "showFieldValue":
										showFieldValue[i]=hstem.Value.ToString();
										break;
									case "linkType":
										linkType[i]=hstem.Value.ToString();
										break;
									case "linkUrl":
										linkUrl[i]=hstem.Value.ToString();
										break;
									case "order":
										showOrder[i]=hstem.Value.ToString();
										break;
								}
							}
							UrlValue="";
							// This builds the base URL for the sort link. A curpage parameter, the
							// character before it and everything after it are cut off, then & or ?
							// is added. Example: "list.aspx?id=5&curpage=2" gives
							// "list.aspx?id=5&", and "list.aspx" gives "list.aspx?".
							fs=_webPath.IndexOf("?");
							if(int.Parse(fs.ToString())>0)
							{
								fs=_webPath.IndexOf("curpage");
								if(int.Parse(fs.ToString())>0)
								{
									fs=_webPath.IndexOf("curpage");
									int fs1 =int.Parse(fs.ToString())-1;
									UrlValue=_webPath.Substring(0,fs1) +"&";
								}
								else
								{
									UrlValue = _webPath.ToString() + "&";
								}
							}
							else
							{
								UrlValue = _webPath.ToString() + "?";
							}
							// Columns whose order value is exactly "f" show plain text. Any other
							// value, including empty, makes the title a sort link that resets to
							// page 1 and keeps the filter in search_con.
							if(showOrder[i].ToString() != "f" )
							{
								// The column is the current sort column when " name" appears in
								// the order clause. The asc and desc tests then look at the whole
								// clause: " order by name asc" yields a link to " order by name
								// desc" with the descending icon, and desc flips back to asc.
								fs=strSearchCon.IndexOf(" " + showFieldValue[i].ToString());
								if(int.Parse(fs.ToString())>0)
								{
									fs=strSearchCon.IndexOf("asc");
									if(int.Parse(fs.ToString())>0)
									{
									   UrlValue = UrlValue + "curpage=1&search_con="+HttpUtility.UrlEncode(strOrders.ToString()) + "&orders="+HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString()+" desc");
									   UrlValue="<a  href=\"" + UrlValue +"\">"+showFieldName[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
									}
									else
									{
										fs=strSearchCon.IndexOf("desc");
										if(int.Parse(fs.ToString())>0)
										{
											UrlValue = UrlValue + "curpage=1&search_con="+HttpUtility.UrlEncode(strOrders.ToString()) + "&orders="+HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString()+" asc");
											UrlValue="<a  href=\"" + UrlValue +"\">"+showFieldName[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
										}
									}
								}
								else
								{
									// A column that is not the current sort column gets a link
									// asking for ascending order, with no icon.
									UrlValue = UrlValue + "curpage=1&search_con="+HttpUtility.UrlEncode(strOrders.ToString()) + "&orders="+HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString()+" asc");
									UrlValue="<a  href=\"" + UrlValue +"\">"+showFieldName[i].ToString()+"</a>";
								}
							}
							else
							{
								UrlValue=showFieldName[i];
							}
							// The last header cell gets class trwhiteend and the others tdblack,
							// so the right edge can be styled apart.
							if(i == _htItems.Count -1)
							{
								sb.Append("<td  width=\"" + showFieldWidth[i] +"\" height=24 class=\"trwhiteend\" align=center>");
							}
							else
							{
								sb.Append("<td  width=\"" + showFieldWidth[i] +"\" height=24 class=\"tdblack\" align=center>");
							}
							sb.Append(UrlValue.ToString());
							sb.Append("</td>");
						}
						sb.Append("</tr> ");
						for (i = 0; i < ds.Table.Rows.Count; i++)
						{
							// A row click passes the last result column's value to selectRecord.
							// The value is JavaScript-string-encoded and then attribute-encoded
							// because it sits in a quoted script string inside a double-quoted
							// attribute.
							sb.Append("<tr onclick=\"selectRecord('"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(ds.Table.Rows[i][ds.Table.Columns.Count-1].ToString()))+"')\" bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#ECF4FF';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");//制作有数据列行
							// Cells follow the result-set columns, and column j uses the settings
							// at index j, so the SELECT list must be in the same order as
							// _htItems.
							for (j = 0; j < ds.Table.Columns.Count; j++)
							{
								// The last row and the last column get their own classes, giving
								// four cell styles for the borders.
								if(i == ds.Table.Rows.Count -1)
								{
									if(j == ds.Table.Columns.Count-1)
									{
										sb.Append("<td width=\"" + showFieldWidth[j].ToString() + "\" class='trlineback'  align=center height=20 >");
									}
									else
									{
										sb.Append("<td width=\"" + showFieldWidth[j].ToString() + "\" class='trboxblack'  align=center height=20 >");
									}
								}
								else
								{
									if(j == ds.Table.Columns.Count-1)
									{
										sb.Append("<td width=\"" + showFieldWidth[j].ToString() + "\" class='trwhiteend'  align=center height=20 >");
									}
									else
									{
										sb.Append("<td width=\"" + showFieldWidth[j].ToString() + "\" class='tdblack'  align=center height=20 >");
									}
								}
								string linkTypeValue=linkType[j].ToString();
								if(linkTypeValue != null)
								{
                                        // linkType picks how the cell is drawn. An unlisted value
                                        // appends nothing, so the cell stays empty.
                                        switch(linkTypeValue)
                                        {
                                            case "href":
                                                // A "|" after position 0 marks a template of the
                                                // form "base|param*column|param*column". Example:
                                                // "view.aspx|id*DID|t*DType" on a row with DID 7 and
                                                // DType 3 gives "view.aspx?id=7&t=3". Values are
                                                // URL-encoded and the link text HTML-encoded.
                                                // Without a template, the URL is used as given.
                                                if (linkUrl[j].ToString().IndexOf("|", 0, (linkUrl[j].ToString().Length) - 1) >0)
                                                {

                                                    string[] str_1 = linkUrl[j].Split('|');
                                                    for (int k = 1; k < str_1.Length; k++)
                                                    {
                                                        string[] str_2 = str_1[k].Split('*');
                                                        // For k above 1, UrlValue already holds the URL
                                                        // built so far, so the next pair is appended with &.
                                                        // For k equal to 1, it starts from the base, using ?
                                                        // unless the base already has one.
                                                        if (k > 1 || str_1[0].IndexOf("?", 0, (str_1[0].Length) - 1) > 0)
                                                        {

                                                            UrlValue = (k > 1 ? UrlValue : str_1[0].ToString()) + "&" + str_2[0].ToString() + "=" + HttpUtility.UrlEncode(ds.Table.Rows[i][str_2[1]].ToString());

                                                        }
                                                        else
                                                        {

                                                            UrlValue = str_1[0].ToString() + "?" + str_2[0].ToString() + "=" + HttpUtility.UrlEncode(ds.Table.Rows[i][str_2[1]].ToString());

                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    UrlValue = linkUrl[j].ToString();
                                                }
                                                sb.Append(" <A  href='" + UrlValue.ToString() + "'>" + HttpUtility.HtmlEncode(ds.Table.Rows[i][showFieldValue[j].ToString()].ToString()) + "</A>");
                                                break;

                                            case "href1":

                                                // href1 builds the URL exactly as href does, but the
                                                // link opens in a new window.
                                                if (linkUrl[j].ToString().IndexOf("|", 0, (linkUrl[j].ToString().Length) - 1) > 0)
                                                {

                                                    string[] str_1 = linkUrl[j].Split('|');
                                                    for (int k = 1; k < str_1.Length; k++)
                                                    {
                                                        string[] str_2 = str_1[k].Split('*');
                                                        if (k > 1 || str_1[0].IndexOf("?", 0, (str_1[0].Length) - 1) > 0)
                                                        {

                                                            UrlValue = (k > 1 ? UrlValue : str_1[0].ToString()) + "&" + str_2[0].ToString() + "=" + HttpUtility.UrlEncode(ds.Table.Rows[i][str_2[1]].ToString());

                                                        }
                                                        else
                                                        {

                                                            UrlValue = str_1[0].ToString() + "?" + str_2[0].ToString() + "=" + HttpUtility.UrlEncode(ds.Table.Rows[i][str_2[1]].ToString());

                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    UrlValue = linkUrl[j].ToString();
                                                }
                                                sb.Append(" <A  href='" + UrlValue.ToString() + "' target='_blank' >" + HttpUtility.HtmlEncode(ds.Table.Rows[i][showFieldValue[j].ToString()].ToString()) + "</A>");
                                                break;

                                            case "datetime":
                                                // DateTime.Parse reads the field's text under the
                                                // current culture. An empty or unparsable value
                                                // throws, and the catch block ends the rendering,
                                                // leaving a partial list.
                                                UrlValue = DateTime.Parse(ds.Table.Rows[i][showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
                                                sb.Append(UrlValue.ToString());
                                                break;

                                            case "date":
                                                UrlValue = DateTime.Parse(ds.Table.Rows[i][showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd");
                                                sb.Append(UrlValue.ToString());
                                                break;

                                            case "checkbox":
                                                // The field value is used as both the checkbox name
                                                // suffix and its value.
                                                UrlValue = "<input type=checkbox name='checkbox" + ds.Table.Rows[i][showFieldValue[j].ToString()].ToString() + "' value=\"" + ds.Table.Rows[i][showFieldValue[j].ToString()].ToString() + "\">";
                                                sb.Append(UrlValue.ToString());
                                                break;

                                            case "file":
                                                this.showAttFile("");
                                                break;

                                            case "new":
                                                sb.Append("<img border=0 src=\"images/new.gif\">");
                                                break;

                                            case "attach":
                                                sb.Append("<img border=0 src=\"images/mail.gif\">");
                                                break;

                                            case "status":
                                                sb.Append(HttpUtility.HtmlEncode(ds.Table.Rows[i][showFieldValue[j].ToString()].ToString()));
                                                break;

                                            // Plain text is HTML-encoded, and an empty value
                                            // becomes &nbsp; so the cell is not empty.
                                            case "":
                                                if (ds.Table.Rows[i][showFieldValue[j].ToString()].ToString() != "")
                                                {
                                                    sb.Append(HttpUtility.HtmlEncode(ds.Table.Rows[i][showFieldValue[j].ToString()].ToString()));
                                                }
                                                else
                                                {
                                                    sb.Append("&nbsp;");
                                                }
                                                break;
                                        }

								}
								sb.Append("</td>");
							}
							sb.Append("</tr>");
						}
						sb.Append("</table>"); 
						// 翻解[开始]
						if(pageCount >0)
						{
							// The pager goes below the rows. Each link repeats the filter in
							// search_con and the order in orders, so paging keeps both.
							sb.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
							sb.Append("<tr> <td align=\"right\">");
							string PageFirst="",PagePer="",PageNext="",PageEnd="",Pageimg1="",Pageimg2="",Pageimg3="",Pageimg4="",UrlToolBar="";
							// This uses the same base-URL trimming as the header links.
							fs=_webPath.IndexOf("?");
							if(int.Parse(fs.ToString())>0)
							{
								fs=_webPath.IndexOf("curpage");
								if(int.Parse(fs.ToString())>0)
								{
									fs=_webPath.IndexOf("curpage");
									int fs1 =int.Parse(fs.ToString())-1;
									UrlToolBar=_webPath.Substring(0,fs1) +"&";
								}
								else
								{
									UrlToolBar = _webPath.ToString() + "&";
								}
							}
							else
							{
								UrlToolBar = _webPath.ToString() + "?";
							}

							PageFirst = UrlToolBar + "curpage=1&search_con="+HttpUtility.UrlEncode(strOrders.ToString()) + "&orders="+HttpUtility.UrlEncode( strSearchCon.ToString());
							// Previous and next are StartPageIndex minus and plus one. The checks
							// below remove their links on the first and last pages.
							PagePer = UrlToolBar + "curpage=" + (StartPageIndex - 1) + "&search_con="+HttpUtility.UrlEncode(strOrders.ToString()) + "&orders="+HttpUtility.UrlEncode(strSearchCon.ToString());
							PageNext = UrlToolBar + "curpage=" + (StartPageIndex + 1) + "&search_con="+HttpUtility.UrlEncode(strOrders.ToString()) + "&orders="+HttpUtility.UrlEncode(strSearchCon.ToString());
							PageEnd = UrlToolBar + "curpage=" + pageCount + "&search_con="+HttpUtility.UrlEncode(strOrders.ToString()) + "&orders="+HttpUtility.UrlEncode(strSearchCon.ToString());

							Pageimg1 = "<a href=\"" + PageFirst.ToString() + "\"><img src='images/first.gif' border=0  width='8' height='8'  title='第一页' ></a>&nbsp;";
							Pageimg2 = "<a href=\"" + PagePer.ToString() + "\"><img src='images/pre.gif' border=0  width='8' height='8'  title='上页' ></a>&nbsp;";
							Pageimg3 = "<a href=\"" + PageNext.ToString() + "\"><img src='images/next.gif' border=0  width='8' height='8'  title='下页' ></a>&nbsp;";
							Pageimg4 = "<a href=\"" + PageEnd.ToString() + "\"><img src='images/last.gif' border=0  width='8' height='8'  title='最后页' ></a>&nbsp;";

							// On page 1 the first and previous images lose their links; on the
							// last page the next and last images do. With one page, all four are
							// plain images.
							if (StartPageIndex == 1)
							{
								//图片本身
								Pageimg1 = "<img src='images/first.gif' border=0  width='8' height='8'  title='第一页' >&nbsp;";
								Pageimg2 = "<img src='images/pre.gif' width='8' height='8'   title='上页'>&nbsp;";
							}
							if (pageCount == StartPageIndex)
							{
								Pageimg3 = "<img src='images/next.gif' border=0  width='8' height='8'  title='下页' >&nbsp;";
								Pageimg4 = "<img src='images/last.gif' border=0  width='8' height='8'  title='最后页' >&nbsp;";
							}

							string strNav = "";
							// The curpage input posts under the same name that is read from
							// _htItemsRequest, and maxlength limits it to three characters.
							strNav = "&nbsp;第&nbsp;" + StartPageIndex + "&nbsp;页&nbsp;转 <input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">页/" + pageCount + "页";

							sb.Append(Pageimg1.ToString() + "&nbsp;" + Pageimg2.ToString() + "&nbsp;" + Pageimg3.ToString() + "&nbsp;" + Pageimg4.ToString() + "&nbsp;"  + strNav.ToString()+ "&nbsp;");
							sb.Append("</td>");
							sb.Append("</tr>");
							sb.Append("</table>");
							sb.Append("");

						}
				
					}
					else
					{
						// In the no-data branch, the same column settings and header links are
						// built, with class tdboxblack for non-last cells. The no-data message and
						// a one-pixel rule follow.
						sb.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
						sb.Append("<tr class = \"trback\"> ");
						for (i = 0; i < _htItems.Count; i++)
						{
							htItem_Open = _htItems[i] as Hashtable;
							foreach (DictionaryEntry hstem in htItem_Open)
							{
								string strKey = hstem.Key.ToString();
								switch(strKey)
								{

									case "tableWidth":
										showFieldWidth[i]=hstem.Value.ToString();
										break;
									case "showFieldName":
										showFieldName[i]=hstem.Value.ToString();
										break;
									case "showFieldValue":
										showFieldValue[i]=hstem.Value.ToString();
										break;
									case "linkType":
										linkType[i]=hstem.Value.ToString();
										break;
									case "linkUrl":
										linkUrl[i]=hstem.Value.ToString();
										break;
									case "order":
										showOrder[i]=hstem.Value.ToString();
										break;
								}
							}
							UrlValue="";
							fs=_webPath.IndexOf("?");
							if(int.Parse(fs.ToString())>0)
							{
								fs=_webPath.IndexOf("curpage");
								if(int.Parse(fs.ToString())>0)
								{
									fs=_webPath.IndexOf("curpage");
									int fs1 =int.Parse(fs.ToString())-1;
									UrlValue=_webPath.Substring(0,fs1) +"&";
								}
								else
								{
									UrlValue = _webPath.ToString() + "&";
								}
							}
							else
							{
								UrlValue = _webPath.ToString() + "?";
							}
							if(showOrder[i].ToString() != "f" )
							{
								fs=strSearchCon.IndexOf(" " + showFieldValue[i].ToString());
								if(int.Parse(fs.ToString())>0)
								{
									fs=strSearchCon.IndexOf("asc");
									if(int.Parse(fs.ToString())>0)
									{
									   UrlValue = UrlValue + "curpage=1&search_con="+HttpUtility.UrlEncode(strOrders.ToString()) + "&orders="+HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString()+" desc");
									   UrlValue="<a  href=\"" + UrlValue +"\">"+showFieldName[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
									}
									else
									{
										fs=strSearchCon.IndexOf("desc");
										if(int.Parse(fs.ToString())>0)
										{
											UrlValue = UrlValue + "curpage=1&search_con="+HttpUtility.UrlEncode(strOrders.ToString()) + "&orders="+HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString()+" asc");
											UrlValue="<a  href=\"" + UrlValue +"\">"+showFieldName[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
										}
									}
								}
								else
								{
									UrlValue = UrlValue + "curpage=1&search_con="+HttpUtility.UrlEncode(strOrders.ToString()) + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString()+" asc");
									UrlValue="<a  href=\"" + UrlValue +"\">"+showFieldName[i].ToString()+"</a>";
								}
							}
							else
							{
								UrlValue=showFieldName[i];
							}
							if(i == _htItems.Count -1)
							{
								sb.Append("<td  width=\"" + showFieldWidth[i] +"\" height=24 class=\"trwhiteend\" align=center>");
							}
							else
							{
								sb.Append("<td  width=\"" + showFieldWidth[i] +"\" height=24 class=\"tdboxblack\" align=center>");
							}
							sb.Append( UrlValue.ToString());
							sb.Append( "</td>");
						} 
						sb.Append("</tr> ");
						sb.Append("</table>");
						sb.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");
						//底线
						sb.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");//大框表格 
						sb.Append("\t<tr>");
						sb.Append("\t\t<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
						sb.Append("\t</tr>");
						sb.Append("</table> ");
						sb.Append(""); 
					}
					sb.Append("</td>");
					sb.Append("</tr>	");

				// The hidden search_con carries the filter, attribute-encoded, so a form post such
				// as a page jump keeps it.
				sb.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(strOrders.ToString()) + "\">");
				sb.Append("</table>");//大框表格 
				sb.Append("</form>");
				// JavaScript receives the page count and _webPath, and its output follows the
				// form.
				sb.Append(JavaScript(pageCount.ToString(),_webPath.ToString()));
                // The DataView, DataSet, adapter and command are released before closeDB closes
                // the connection. Clear runs before Dispose on the DataSet.
                if (ds != null)
                {
                    ds.Dispose();
                }
                if (objDataSet != null)
                {
                    objDataSet.Clear();
                    objDataSet.Dispose();
                }
                if (objAdapter != null)
                {
                    objAdapter.Dispose();
                }
                if(objCommand != null)
                {
                    objCommand.Dispose();
                }
				dataAccess.closeDB();
				dataAccess = null;
			}
			catch(Exception e)
			{
				string myErrMess = "显示数据列表";
				// The log holds the incoming _mySql, not the assembled query. sb keeps whatever
				// HTML was appended before the exception, and that partial text is returned.
				Log.addErrLog(myErrMess,"显示数据列表出错![" + e.Source + "][" + e.Message + "]sql语句:" + _mySql.ToString() + "");
			}
			return sb.ToString();
		}
	}
}
