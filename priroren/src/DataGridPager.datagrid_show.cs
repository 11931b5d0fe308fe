/*
 * Builds the HTML for one page of a sortable, searchable data list and returns it as a string. A
 * registration check runs first, and when it fails a notice is returned instead. Otherwise the
 * method reads search, filter, page and sort values from _htItemsRequest and splices them into the
 * where, group by and order by parts of _mySql. It fills one page of rows through SqlDataAdapter,
 * gets the total count from DataAccess, and renders header sort links and cells from the column
 * definitions in _htItems. Pager links and the form action carry curpage, search_con, orders and
 * issubmitlink forward, so the next request rebuilds the same query.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using larkReg;
using larkLic;
using System.Text;
using System.Security;

namespace priroren
{
	public partial class DataGridPager 
	{
		/// <summary>
		/// _htItems holds one Hashtable per column, with the keys tableWidth, showFieldName,
		/// showFieldValue, linkType, linkUrl and order. _htItemsRequest holds the request values
		/// read below. _webPath is the current page URL and is the base for the form action and
		/// every link. _pageSize must be positive, because it is used as a divisor when counting
		/// pages. Any exception after the registration check is logged, and the HTML appended
		/// before it is still returned.
		/// </summary>
		public string datagrid_show(string _titleName,string _mySql,int _pageSize,string _webPath,string _btnText,ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest)
		{
			enCodeClass phoneCode = new enCodeClass();
			LicClass myLic = new LicClass();
			bool f_reg = false;
			string myStr;//硬件信息
			// The string from DriveSerial is passed through enCodeValue, and only the encoded form
			// is shown to the user in the notice.
			myStr = phoneCode.DriveSerial();
			object obj1 = myStr;
			myStr = phoneCode.enCodeValue(ref obj1);
			// The licence objects are only needed for this one IsReg result, so both references
			// are dropped right after it is read.
			f_reg = myLic.IsReg();
			myLic = null;
			phoneCode = null;
			// When the system is not registered, the notice is returned and no query runs.
			if (f_reg != true)
			{
				return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>" + myStr.ToString() + "</font><br>联系人：张先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!";
			}
			// These six arrays run parallel, one slot per column definition. The same index i is
			// used for header cells, and columnIndex is used for data cells.
			string[] tableWidth = new string[_htItems.Count] ;
			string[] showFieldName = new string[_htItems.Count] ;
			string[] showFieldValue = new string[_htItems.Count] ;
			string[] linkType = new string[_htItems.Count] ;
			string[] linkUrl = new string[_htItems.Count] ;
			string[] order = new string[_htItems.Count] ;
			int curpage = 1;
			string myOrder="";
			string mysearch_con = "";
			string mysearch = "";
			string myS_field  = "";
			string myS_conditions = "";
			string myOrders = "";
			string mycurpage = "";
			string mysearch_x = "";
			string myissubmit = "";
			string myissubmitlink = "";

			// Only the listed keys are read and any other key is ignored. Because keys in a
			// Hashtable are unique, each variable is set at most once.
			foreach(DictionaryEntry de in _htItemsRequest)
			{  
				string key = de.Key.ToString();
				switch(key)
				{
					// For issubmitlink and issubmit only emptiness matters later: any non-empty
					// value counts as set.
					case "issubmitlink":
						myissubmitlink = de.Value.ToString();
						break ;
					case "issubmit":
						myissubmit = de.Value.ToString();
						break ;
					case "search_con":
						mysearch = de.Value.ToString();
						break ;
					case "s_field":
						// An empty s_field leaves myS_field as "", so no new filter is built from
						// it.
						if (de.Value.ToString().Length>0)
						{
							string x_s_field = de.Value.ToString();
							int x_pos = x_s_field.IndexOf(" and");
							// A trailing " and" is stripped, leaving a clause that can be wrapped
							// in parentheses. Example: "name='a' and" gives LastIndexOf(" and")=8,
							// the tail " and" trims to "and", and the last 4 characters are
							// removed, leaving "name='a'". For "a=1 and b=2" the tail " and b=2"
							// is not "and", so the value is kept whole.
							if (x_pos >0 && x_s_field.Substring(x_s_field.LastIndexOf(" and")).Trim() == "and")
							{
								myS_field = de.Value.ToString().Substring(0,de.Value.ToString().Length-4);
							}
							else
							{
							myS_field = de.Value.ToString();
							}
						}
						break ;
					case "s_condition":
						myS_conditions = de.Value.ToString();
						break ;
					case "search":
						mysearch_x = de.Value.ToString();
						break ;
					case "curpage":
						mycurpage = de.Value.ToString();
						break ;
					case "orders":
						myOrders = de.Value.ToString();
						break ;
					default:
						break ;
				}
			}
			// With no earlier search_con, a new condition is built from s_field alone. An empty
			// s_field means no condition.
			if (mysearch.ToString()=="")
			{
				if(myS_field.ToString()!="")
				{
					mysearch_con = "  Where (" + myS_field.ToString() + ")";
				}
				else
				{
					mysearch_con = "";
				}
			}
			else
			{
				//如果新搜索混合 则接着搜索
				if(mysearch_x.ToString()!="")
				{
					if(myS_field.ToString()!="")
					{
						mysearch_con = mysearch + "   and (" + myS_field.ToString() + ")";
					}
					else
					{
						mysearch_con = "";
					}
				}
				else
				{
					//从第二页跳转
					if(myissubmit=="")
					{
						mysearch_con = mysearch.ToString();
					}
					else//从分页菜单跳转
					{
						if(myS_field.ToString()!="")
						{
							mysearch_con = "   where (" + myS_field.ToString() + ")";
						}
						else
						{
							mysearch_con = "";
						}
					}
				}
			}
			// The assembled condition is kept only if IsSearchCondition returns true for it;
			// otherwise the query runs without it.
			if (mysearch_con!="" && !IsSearchCondition(mysearch_con))
			{
				mysearch_con = "";
			}
			//赋值第二页页数
			if(mycurpage=="")
			{
				curpage = 1;
			}
			else
			{
				// A non-numeric curpage falls back to page 1. Any value that parses is used as it
				// is.
				if (!int.TryParse(mycurpage, out curpage))
				{
					curpage = 1;
				}
			}
			//排序
			if(myOrders.ToString()=="")
			{
				myOrder = "";
			}
			else
			{
				myOrder = myOrders.ToString();
			}
			// The base SQL is split into a select/where part, a group by part and an order by
			// part. Each match must be found past index 0 to count. The select/where text comes
			// from the lowercased SQL, so it reaches the server in lowercase, while the group by
			// and order by parts keep their original case.
			int my_pos = _mySql.ToLower().IndexOf("group by ");
			string mygroupby = "";
			string mywherex = "";
			
			if (my_pos >0)
			{
				mywherex = _mySql.ToLower().Substring(0,my_pos);
				mygroupby = _mySql.Substring(my_pos,_mySql.Length -my_pos);
				// The order by is cut off the group by part so it is not emitted twice. Example:
				// "SELECT a FROM t WHERE x=1 GROUP BY a ORDER BY a" gives mywherex "select a from
				// t where x=1 " and mygroupby "GROUP BY a ".
				if (mygroupby.ToLower().IndexOf("order by ") > 0) mygroupby = mygroupby.Substring(0, mygroupby.ToLower().IndexOf("order by "));
			}
			my_pos = _mySql.ToLower().IndexOf("order by ");
			string myorderby ="";

			if (my_pos >0)
			{
				// mywherex is only taken from here when there was no group by, because a group by
				// already ends it earlier.
				if (mywherex=="")
				{
					mywherex = _mySql.ToLower().Substring(0,my_pos);
				}
				myorderby = _mySql.Substring(my_pos,_mySql.Length -my_pos);
			}
			else
			{
				// With neither clause present, the whole lowercased SQL becomes the select/where
				// part.
				if (mywherex=="")
				{
					mywherex = _mySql.ToLower().ToString();
				}
			}
			if (myOrder.ToString()!="" && IsOrderBy(myOrder))
			{
				myorderby = myOrder.ToString();
			}
			// The where keyword is found only in lowercase, which works because mywherex is
			// already lowercased. aa is everything before it, and bb is the predicate after the
			// 6-character "where " plus a trailing space. Example: aa "select a from t " and bb
			// "x=1 ".
			my_pos = mywherex.IndexOf("where ");
			string aa= "";
			string bb = "";
			
			if (my_pos >0)
			{
				aa = mywherex.Substring(0,my_pos);
				bb = mywherex.Substring(my_pos+6,mywherex.Length-my_pos-6)+ " ";
			}
			else
			{
				aa = mywherex.ToString();
			}
			string my_sql = "";
			if (bb !="")
			{
				// When the search condition brings its own where (as both s_field paths do), the
				// base predicate follows it after " and ". Example: aa + "  Where (name='b')" + "
				// and x=1 " + group by + order by.
				if (mysearch_con.ToLower().IndexOf("where ")>0)
				{
					my_sql = aa + mysearch_con.ToString() + " and " + bb + " " + mygroupby + " " + myorderby ;
				}
				else
				{
					// Otherwise the base where is restored and the condition text goes straight
					// after the predicate.
					my_sql = aa + " where " + bb + mysearch_con.ToString() + "  "+ mygroupby + " " + myorderby ;
				}
			}
			else
			{
				// With no where in the base SQL, the search condition, if any, supplies the only
				// where clause.
				my_sql = aa + mysearch_con.ToString() + "  " + mygroupby + " " + myorderby ;
			}
			//初始化数组
			for (int i=0;i<_htItems.Count;i++)
			{
				tableWidth[i]="";
				showFieldName[i]="";
				showFieldValue[i]="";
				linkType[i]="";
				linkUrl[i]="";
				order[i]="";
			}
			string myUrl="";
			StringBuilder show = new StringBuilder();

			// aDB stays null until construction succeeds, so the finally block only closes a
			// connection that was actually opened.
			DataAccess aDB = null;
			try
			{
				aDB = new DataAccess();
				//通过适配器获取数据集

				SqlCommand myselectcmd = new SqlCommand(my_sql,aDB.Connection);
				myselectcmd.Connection=aDB.Connection;
				myselectcmd.CommandText=my_sql;
			

				SqlDataAdapter myDataAdapter= new SqlDataAdapter(myselectcmd);
				DataSet myDataSet = new DataSet();
				//得到第一个Table表
				myDataAdapter.Fill(myDataSet,(curpage-1)*_pageSize,_pageSize,"ListTable");
				DataView myTableData= myDataSet.Tables[0].DefaultView;
				// The total count comes from a separate call with the same assembled SQL and is
				// used for the page count and the "共有…条信息" line.
				int myRecordCount = aDB.GetRecordCount(my_sql);
				int myPageNum =0;
				// This is ceiling division. Example: 45 records at 20 per page gives 45%20=5, so
				// 45/20+1 = 3 pages. 40 records gives exactly 2.
				if(myRecordCount % _pageSize>0)
				{
					myPageNum = myRecordCount / _pageSize + 1;
				}
				else
				{
					myPageNum = myRecordCount / _pageSize ;
				}
				string curpage_con = _webPath ;
				int pos = 0;
				// The form action is rebuilt only after a search or paging submit. Otherwise it is
				// _webPath unchanged.
				if(myissubmitlink!="" || myissubmit!="")
				{
					// Everything from the character before "curpage" onward is cut, which drops
					// that parameter and its separator. Example: "list.aspx?t=1&curpage=2" becomes
					// "list.aspx?t=1". Any parameters after curpage are dropped with it.
					pos = _webPath.IndexOf("curpage");
					if (int.Parse(pos.ToString())>0)
					{
						pos = _webPath.IndexOf("curpage");
						int my_pos_x = int.Parse(pos.ToString()) -1;
						curpage_con = _webPath.Substring(0,my_pos_x);
					}
					pos = curpage_con.IndexOf("search_con");
					
					// An existing search_con is cut off here and not appended again. The hidden
					// search_con field written near the end of the form carries the condition in
					// the post instead.
					if (int.Parse(pos.ToString())>0)
					{
						pos = curpage_con.IndexOf("search_con");
						int my_pos_con = int.Parse(pos.ToString()) - 1;
						curpage_con = curpage_con.Substring(0,my_pos_con);
					}
					else
					{
						curpage_con = curpage_con + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
					}


					// orders is cut and re-added, or just added, so the action always carries the
					// current myOrder exactly once.
					pos = curpage_con.IndexOf("orders");
					if (int.Parse(pos.ToString())>0)
					{
						pos = curpage_con.IndexOf("orders");
						int my_pos_con = int.Parse(pos.ToString()) - 1;
						curpage_con = curpage_con.Substring(0,my_pos_con);
						curpage_con = curpage_con + "&orders=" + HttpUtility.UrlEncode(myOrder.ToString()) ;
					}
					else
					{
						curpage_con = curpage_con + "&orders=" + HttpUtility.UrlEncode(myOrder.ToString()) ;
					}

					// issubmitlink=submit is added only if absent, which marks later requests as
					// coming from this form.
					pos = curpage_con.IndexOf("issubmitlink");
					
					if (int.Parse(pos.ToString())>0)
					{


					}
					else
					{
						curpage_con = curpage_con + "&issubmitlink=submit";
					}
				}


                
				// The form posts back to the rebuilt action URL, and check_page runs before
				// submission.
				show.Append("<form action=\"" + curpage_con + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				show.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				// searchText, when non-empty, adds a row showing the current query conditions
				// above the count row.
				if(searchText!="")
				{
					show.Append(" <tr>");
					show.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;" + searchText + "</div></td>");
					show.Append("	<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
					show.Append(" </tr>");
				}
				show.Append(" <tr>");
				show.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有" + myRecordCount.ToString() + "条信息</div></td>");
				// _btnText is written into the right-hand cell as given, so callers can pass
				// ready-made HTML buttons.
				show.Append("	<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">" + _btnText + "    </p></TD>"); 
				
				show.Append(" </tr>");
				show.Append("</table>");
				show.Append("<table width=\"" + _tableWidth.ToString() + "\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
				show.Append("<tr>");
				show.Append("	<td align=left>");
				//正式循环开始
				if(myRecordCount>0)
				{
					// Populated branch: a header row of sort links, one row per fetched record,
					// then the pager.
					show.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
					show.Append("<tr class = \"trback\"> ");
					for (int i=0;i<_htItems.Count;i++)
					{
						//把参数分解
						Hashtable myHashtable_x = _htItems[i] as Hashtable;
						
						foreach (DictionaryEntry de in myHashtable_x)
						{

							string key = de.Key.ToString();
							switch(key)
							{
								case "tableWidth":
									tableWidth[i]  = de.Value.ToString();
									break ;
								case "showFieldName":
									showFieldName[i]  = de.Value.ToString();
									break ;
								case "showFieldValue":
									showFieldValue[i]  = de.Value.ToString();
									break ;
								case "linkType":
									linkType[i]  = de.Value.ToString();
									break ;
								case "linkUrl":
									linkUrl[i]  = de.Value.ToString();
									break ;
								case "order":
									order[i]  = de.Value.ToString();
									break ;
								default:
									break ;
							}
						}

						myUrl="";
						// This is the base URL for a header link. If '?' appears past index 0, the
						// URL is cut before curpage (or kept whole) and '&' is appended; otherwise
						// '?' is appended. Example: "list.aspx" becomes "list.aspx?", and the link
						// then continues with "&curpage=1".
						pos = _webPath.IndexOf("?");
						if (int.Parse(pos.ToString())>0)
						{
							pos = _webPath.IndexOf("curpage");
							if (int.Parse(pos.ToString())>0)
							{
								pos = _webPath.IndexOf("curpage");
								my_pos = int.Parse(pos.ToString()) -1;
								myUrl = _webPath.Substring(0,my_pos) + "&";
							}
							else
							{
								myUrl = _webPath.ToString() + "&";
							}
						}
						else
						{
							myUrl = _webPath.ToString() + "?";
						}
				
						//是自定义方法
						if (order[i].ToString()!="f")
						{
							// The column counts as the current sort when myOrder contains a space
							// followed by its field name past index 0. Example: " order by name
							// asc" with field "name" gives IndexOf(" name")=9.
							pos = myOrder.IndexOf(" " + showFieldValue[i].ToString());
							if (int.Parse(pos.ToString())>0)
							{
								//表示反向
								pos = myOrder.IndexOf("asc"); 
								// When the current sort is ascending, the link asks for desc and
								// the header shows the down icon. Sorting always restarts at page
								// 1.
								if (int.Parse(pos.ToString())>0)
								{
									myUrl = myUrl + "&curpage=1" ;
									if (myissubmitlink!="" || myissubmit!="")
									{
										// After a search, an existing search_con and everything
										// after it is cut off, then re-added with the current
										// condition. Otherwise search_con is simply appended. In
										// both cases orders is appended once if absent, and
										// issubmitlink once if absent.
										pos = myUrl.IndexOf("search_con");
										if (int.Parse(pos.ToString())>0)
										{
											pos = myUrl.IndexOf("search_con");
											int my_pos_con = int.Parse(pos.ToString()) - 1;
											myUrl = myUrl.Substring(0,my_pos_con);
											myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
											pos = myUrl.IndexOf("orders");
											if (int.Parse(pos.ToString())>0)
											{
											}
											else
											{
												myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " desc");
											}
										}
										else
										{
											myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
										}


										pos = myUrl.IndexOf("orders");
										if (int.Parse(pos.ToString())>0)
										{
										}
										else
										{
											myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " desc");
										}


										pos = myUrl.IndexOf("issubmitlink");
					
										if (int.Parse(pos.ToString())>0)
										{
										}
										else
										{
											myUrl = myUrl + "&issubmitlink=submit";
										}

									}
									else
									{
										// Without the submit flags, the link is built the same way
										// but gets no issubmitlink marker.
										pos = myUrl.IndexOf("search_con");
										if (int.Parse(pos.ToString())>0)
										{
											pos = myUrl.IndexOf("search_con");
											int my_pos_con = int.Parse(pos.ToString()) - 1;
											myUrl = myUrl.Substring(0,my_pos_con);
											myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
											pos = myUrl.IndexOf("orders");
											if (int.Parse(pos.ToString())>0)
											{
											}
											else
											{
												myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " desc");
											}
										}
										else
										{
											myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
										}



										pos = myUrl.IndexOf("orders");
										if (int.Parse(pos.ToString())>0)
										{
										}
										else
										{
											myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " desc");
										}


									}

									myUrl = "<a  href=\"" + myUrl + "\">" + showFieldName[i] + "</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{
									// When the current sort is descending, the link asks for asc
									// and the header shows the up icon. The steps mirror the desc
									// case.
									pos = myOrder.IndexOf("desc"); 
									if (int.Parse(pos.ToString())>0)
									{
										myUrl = myUrl + "&curpage=1" ;
										if (myissubmitlink!="" || myissubmit!="")
										{
											pos = myUrl.IndexOf("search_con");
											if (int.Parse(pos.ToString())>0)
											{
												pos = myUrl.IndexOf("search_con");
												int my_pos_con = int.Parse(pos.ToString()) - 1;
												myUrl = myUrl.Substring(0,my_pos_con);
												myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
												pos = myUrl.IndexOf("orders");
												if (int.Parse(pos.ToString())>0)
												{
												}
												else
												{
													myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
												}
											}
											else
											{
												myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
											}

											pos = myUrl.IndexOf("orders");
											if (int.Parse(pos.ToString())>0)
											{
											}
											else
											{
												myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
											}
											pos = myUrl.IndexOf("issubmitlink");
					
											if (int.Parse(pos.ToString())>0)
											{
											}
											else
											{
												myUrl = myUrl + "&issubmitlink=submit";
											}

										}
										else
										{
											pos = myUrl.IndexOf("search_con");
											if (int.Parse(pos.ToString())>0)
											{
												pos = myUrl.IndexOf("search_con");
												int my_pos_con = int.Parse(pos.ToString()) - 1;
												myUrl = myUrl.Substring(0,my_pos_con);
												myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
												pos = myUrl.IndexOf("orders");
												if (int.Parse(pos.ToString())>0)
												{
												}
												else
												{
													myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
												}
											}
											else
											{
												myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
											}

											pos = myUrl.IndexOf("orders");
											if (int.Parse(pos.ToString())>0)
											{
											}
											else
											{
												myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
											}


										}
										myUrl = "<a  href=\"" + myUrl + "\">" + showFieldName[i] + "</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";

									}
								}
							}
							else//表示第一次排序
							{
								// A column that is not the current sort starts ascending. Its
								// header is a plain link with no direction icon.
								myUrl = myUrl + "&curpage=1" ;
								if (myissubmitlink!="" || myissubmit!="")
								{
									
									pos = myUrl.IndexOf("search_con");
									if (int.Parse(pos.ToString())>0)
									{
										pos = myUrl.IndexOf("search_con");
										int my_pos_con = int.Parse(pos.ToString()) - 1;
										myUrl = myUrl.Substring(0,my_pos_con);
										myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
										pos = myUrl.IndexOf("orders");
										if (int.Parse(pos.ToString())>0)
										{
										}
										else
										{
											myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
										}
									}
									else
									{
										myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
									}
									pos = myUrl.IndexOf("orders");
									if (int.Parse(pos.ToString())>0)
									{
									}
									else
									{
										myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
									}


									pos = myUrl.IndexOf("issubmitlink");
					
									if (int.Parse(pos.ToString())>0)
									{
									}
									else
									{
										myUrl = myUrl + "&issubmitlink=submit";
									}
								}
								else
								{
									pos = myUrl.IndexOf("search_con");
									if (int.Parse(pos.ToString())>0)
									{
										pos = myUrl.IndexOf("search_con");
										int my_pos_con = int.Parse(pos.ToString()) - 1;
										myUrl = myUrl.Substring(0,my_pos_con);
										myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
										pos = myUrl.IndexOf("orders");
										if (int.Parse(pos.ToString())>0)
										{
										}
										else
										{
											myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
										}
									}
									else
									{
										myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
									}

									pos = myUrl.IndexOf("orders");
									if (int.Parse(pos.ToString())>0)
									{
									}
									else
									{
										myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
									}


								}
								
								myUrl = "<a  href=\"" + myUrl + "\">" + showFieldName[i].ToString() + "</a>";
							}
						}
						else
						{
							//不排序
							myUrl = showFieldName[i];
						}
						// The last header cell uses the trwhiteend class and the others tdblack,
						// giving the right edge its own border style.
						if(i==_htItems.Count-1)
						{
							show.Append("<td  width=\"" + tableWidth[i] + "\" height=24 class=\"trwhiteend\" align=center>");
						}
						else
						{
							show.Append("<td  width=\"" + tableWidth[i] + "\" height=24 class=\"tdblack\" align=center>");
						}
						show.Append(myUrl.ToString());

						show.Append("</td>");
					}
					show.Append("</tr> ");


					//内容部份
					//正式循环开始
					for(int rowIndex=0;rowIndex<myTableData.Table.Rows.Count;rowIndex++)
					{
						show.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#ECF4FF';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");

						// Columns are counted from the DataTable, not from _htItems, so the query
						// must not return more columns than there are column definitions.
						// Otherwise the array lookups by columnIndex go out of range. Cell values
						// are still read by the field name in showFieldValue.
						for(int columnIndex=0;columnIndex<myTableData.Table.Columns.Count;columnIndex++)
						{
							//写明细
							if(rowIndex==myTableData.Table.Rows.Count-1)
							{
								if(columnIndex==myTableData.Table.Columns.Count-1)
								{
									show.Append("<td width=\"" + tableWidth[columnIndex].ToString() + "\" class='trlineback'  align='center' height='20' >");
								}
								else
								{
									show.Append("<td width=\"" + tableWidth[columnIndex].ToString() + "\" class='trboxblack'  align='center' height='20' >");
								}
							}
							else
							{
								if(columnIndex==myTableData.Table.Columns.Count-1)
								{
									show.Append("<td width=\"" + tableWidth[columnIndex].ToString() + "\" class='trwhiteend'  align='center' height='20' >");
								}
								else
								{
									show.Append("<td width=\"" + tableWidth[columnIndex].ToString() + "\" class='tdblack'  align='center' height='20' >");
								}
							}

							string myhref = "";
							string myScript = "";
							// linkType selects how the cell is rendered. A value that is not
							// listed writes an empty cell.
							switch(linkType[columnIndex].ToString())  
							{
								case "href":
										
									// linkUrl has the form "page|param*column|param*column". A '|'
									// counts only if found past index 0 and before the last
									// character, so linkUrl must be non-empty for link types.
									// Example: "view.aspx|id*ItemID|t*Type" with ItemID 5 and Type
									// A gives "view.aspx?id=5&t=A". A base that already has '?'
									// gets "&id=5" instead.
									if (linkUrl[columnIndex].ToString().IndexOf("|",0,linkUrl[columnIndex].ToString().Length-1)>0) //最后一位不允许为"|"，表示带参数
									{
										string[] mylink = linkUrl[columnIndex].Split('|');
										for(int i=1;i<mylink.Length;i++)
										{
											string[] myval = mylink[i].Split('*');
											if (i > 1 || mylink[0].IndexOf("?",0,mylink[0].Length-1)>0) //最后一位不允许为"?",表示无参数
											{
												// From the second pair onward, each pair is appended
												// to the href built so far. The first pair starts
												// from the base, using '&' or '?' depending on
												// whether the base already has a query.
												myhref = (i > 1 ? myhref : mylink[0].ToString()) + "&" + myval[0].ToString() + "=" + HttpUtility.UrlEncode(myTableData.Table.Rows[rowIndex][myval[1]].ToString());
											}
											else
											{
												myhref = mylink[0].ToString() + "?" + myval[0].ToString() + "=" + HttpUtility.UrlEncode(myTableData.Table.Rows[rowIndex][myval[1]].ToString());

											}
										}
									}
									else
									{
										myhref = linkUrl[columnIndex].ToString();
									}

									// The href is written as built, and only the visible cell text
									// is HTML-encoded.
									show.Append(" <A  href='" + myhref.ToString() + "'>" + HttpUtility.HtmlEncode(myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString()) + "</A>&nbsp;");
									break;
								// Builds the same href as "href", but the link opens in a new
								// window.
								case "href1":

                                    if (linkUrl[columnIndex].ToString().IndexOf("|", 0, linkUrl[columnIndex].ToString().Length - 1) > 0) //最后一位不允许为"|"，表示带参数
                                    {
                                        string[] mylink = linkUrl[columnIndex].Split('|');
                                        for (int i = 1; i < mylink.Length; i++)
                                        {
                                            string[] myval = mylink[i].Split('*');
                                            if (i > 1 || mylink[0].IndexOf("?", 0, mylink[0].Length - 1) > 0) //最后一位不允许为"?",表示无参数
                                            {
                                                myhref = (i > 1 ? myhref : mylink[0].ToString()) + "&" + myval[0].ToString() + "=" + HttpUtility.UrlEncode(myTableData.Table.Rows[rowIndex][myval[1]].ToString());
                                            }
                                            else
                                            {
                                                myhref = mylink[0].ToString() + "?" + myval[0].ToString() + "=" + HttpUtility.UrlEncode(myTableData.Table.Rows[rowIndex][myval[1]].ToString());

                                            }
                                        }
                                    }
                                    else
                                    {
                                        myhref = linkUrl[columnIndex].ToString();
                                    }

									show.Append(" <A  href='" + myhref.ToString() + "' target='_blank' >" + HttpUtility.HtmlEncode(myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString()) + "</A>&nbsp;");
									break;
								// The cell value is treated as a comma-separated list of file
								// names, each opened in a popup under the linkUrl prefix.
								// Appending "," before Split guarantees a trailing empty entry,
								// which the loop skips. Example: "a.doc,b.doc" gives
								// ["a.doc","b.doc",""] and two labels. An empty value gives one
								// empty label.
								case "href3":
									myhref = linkUrl[columnIndex].ToString();
									string mypath = myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString();
									string[] fileArray = (mypath + ",").Split(',');
									if (fileArray.Length<1)
									{
										System.Random random = new Random();
										myScript = "window.open('" + myhref.ToString() + mypath + "','showx" + random.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
										random = null; 
										show.Append("&nbsp;<label style='cursor:hand' onclick=\"" + myScript + "\" class=\"linkdetail\" >" + HttpUtility.HtmlEncode(myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString())+ "</label>&nbsp;");
									}
									else
									{
										for (int i=0;i<fileArray.Length-1;i++)
										{
											System.Random random = new Random();
											myScript = "window.open('" + myhref.ToString() + fileArray[i].ToString() + "','showx" + random.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
											random = null; 
											// The first label has no separator, and later ones are
											// preceded by ",<br>", so the names stack one per
											// line.
											if (i==0)
											{
												show.Append("&nbsp;<label style='cursor:hand' onclick=\"" + myScript + "\" class=\"linkdetail\" >" + fileArray[i].ToString()+ "</label>&nbsp;");
											}
											else
											{
												show.Append(",<br>&nbsp;<label style='cursor:hand' onclick=\"" + myScript + "\" class=\"linkdetail\" >" + fileArray[i].ToString()+ "</label>&nbsp;");
											}
										}
									}
									break;
								// Builds the same href as "href", but opens it through window.open
								// in a 516x400 popup. The window name is "showx" plus a random
								// digit from 0 to 9.
								case "href2":
									if (linkUrl[columnIndex].ToString().IndexOf("|",0,linkUrl[columnIndex].ToString().Length-1)>0) //最后一位不允许为"|"，表示带参数
									{
										string[] mylink = linkUrl[columnIndex].Split('|');
										for(int i=1;i<mylink.Length;i++)
										{
											string[] myval = mylink[i].Split('*');
											if (i > 1 || mylink[0].IndexOf("?",0,mylink[0].Length-1)>0) //最后一位不允许为"?",表示无参数
											{
												myhref = (i > 1 ? myhref : mylink[0].ToString()) + "&" + myval[0].ToString() + "=" + HttpUtility.UrlEncode(myTableData.Table.Rows[rowIndex][myval[1]].ToString());
											}
											else
											{
												myhref = mylink[0].ToString() + "?" + myval[0].ToString() + "=" + HttpUtility.UrlEncode(myTableData.Table.Rows[rowIndex][myval[1]].ToString());

											}
										}
									}
									else
									{
										myhref = linkUrl[columnIndex].ToString();
									}
									System.Random random3 = new Random();
									myScript = "window.open('" + myhref.ToString() + "','showx" + random3.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
									random3 = null;
									show.Append(" <A  href=# onclick=\"" + myScript + "\" class=\"linkdetail\" >" + HttpUtility.HtmlEncode(myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString()) + "</A>&nbsp;");
									break;
								// The value goes through its string form and DateTime.Parse. A
								// null field gives "", which Parse rejects, so the exception ends
								// rendering in the catch.
								case "datetime":
									string myDate = DateTime.Parse(myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
									show.Append( myDate.ToString() + "&nbsp;");
									break;
								case "date":
									show.Append( DateTime.Parse(myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString()).ToString("yyyy-MM-dd") + "&nbsp;");
									break;
								case "checkbox":
									// The field value names the checkbox ("checkbox" + value) and
									// also sets its value.
									string myCheckbox = "<input type=checkbox name='checkbox" + myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString() + "' value=\"" + myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString() + "\">";
									show.Append( myCheckbox + "&nbsp;");
									break;
								case "file":
                                    // showAttFile is called with an empty string, and nothing is
                                    // appended to the cell here.
                                    showAttFile("");
									break;
								case "new":
									// The "new" icon depends on the second-to-last column
									// definition's field, not this one. The icon shows when that
									// field equals the literal 未读, and then this column's own
									// value is printed.
									if(myTableData.Table.Rows[rowIndex][showFieldValue[myTableData.Table.Columns.Count-2].ToString()].ToString()=="未读")
									{
										show.Append("<img border=0 src=\"images/new_1.gif\">");
									}
									if (myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString()!="")
									{
										show.Append( HttpUtility.HtmlEncode(myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString()) + "&nbsp;");
									}
									else
									{
										show.Append( "&nbsp;");
									}
									break;
								case "attach":
									//增加附件显示
									show.Append("<img border=0 src=\"images/mail.gif\">");
									break;
								case "status":
									show.Append( HttpUtility.HtmlEncode(myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString()) + "&nbsp;");
									break;
								// An empty linkType prints the encoded value, or &nbsp; when the
								// value is empty, so the cell keeps its height.
								case "":
									if (myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString()!="")
									{
										show.Append( HttpUtility.HtmlEncode(myTableData.Table.Rows[rowIndex][showFieldValue[columnIndex].ToString()].ToString()) + "&nbsp;");
									}
									else
									{
										show.Append( "&nbsp;");
									}
									break;
							}
							show.Append("</td>");
						}
						show.Append("</tr>");
					}
					show.Append("</table>");
					// A pager is drawn whenever there is at least one page, which is always the
					// case in this branch.
					if(myPageNum > 0)
					{
                        show.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
						show.Append("<tr> <td align=\"right\">");

						string first ="";
						string pre = "";
						string next = "";
						string last = "";
						string firstpage = "";
						string prepage = "";
						string nextpage = "";
						string lastpage = "";
						
						string thepage = "";

						// The base is built the same way as the header link base, cut before
						// curpage when present.
						pos = _webPath.IndexOf("?");
						if (int.Parse(pos.ToString())>0)
						{
							pos = _webPath.IndexOf("curpage");
							if (int.Parse(pos.ToString())>0)
							{
								pos = _webPath.IndexOf("curpage");
								my_pos = int.Parse(pos.ToString()) -1;
								thepage = _webPath.Substring(0,my_pos) + "&";
							}
							else
							{
								thepage = _webPath.ToString() + "&";
							}
						}
						else
						{
							thepage = _webPath.ToString() + "?";
						}

						// After a search, each link carries "&curpage=N", then search_con, orders
						// (if absent) and issubmitlink (if absent). pre and next are curpage-1 and
						// curpage+1. Example: page 2 of 3 gives first 1, pre 1, next 3, last 3.
						if (myissubmitlink!="" || myissubmit!="")//有查询字符串时比较 如果高级搜索混合 则截取search_con重新定义
						{
                           
							// When the base already contains search_con, it is cut off so that the
							// current condition replaces it. Both branches then build the same
							// four links.
							pos =  thepage.IndexOf("search_con");
							if (int.Parse(pos.ToString())>0)
							{
								pos =  thepage.IndexOf("search_con");
								int my_pos_con = int.Parse(pos.ToString()) - 1;
								thepage = thepage.Substring(0,my_pos_con);
								first = thepage + "&curpage=1&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								pre = thepage + "&curpage=" + (curpage - 1) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								next = thepage + "&curpage=" + (curpage + 1) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								last = thepage + "&curpage=" + (myPageNum.ToString()) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";

							}
							else
							{
								first = thepage + "&curpage=1&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								pre = thepage + "&curpage=" + (curpage - 1) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								next = thepage + "&curpage=" + (curpage + 1) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								last = thepage + "&curpage=" + (myPageNum.ToString()) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								
							}

                            
							pos = thepage.IndexOf("orders");
							if (int.Parse(pos.ToString())>0)
							{
							}
							else
							{
								first = first + "&orders=" + HttpUtility.UrlEncode(myOrder.ToString()) + "&";
								pre = pre + "&orders=" + HttpUtility.UrlEncode(myOrder.ToString()) + "&";
								next = next + "&orders=" + HttpUtility.UrlEncode(myOrder.ToString()) + "&";
								last = last + "&orders=" + HttpUtility.UrlEncode(myOrder.ToString()) + "&";
							}



							// The marker is tested on first only, and the result is applied to all
							// four links.
							pos = first.IndexOf("issubmitlink");
					
							if (int.Parse(pos.ToString())>0)
							{
							}
							else
							{
								first = first + "issubmitlink=submit" + "&";
								pre = pre + "issubmitlink=submit" + "&";
								next = next + "issubmitlink=submit" + "&";
								last = last + "issubmitlink=submit" + "&";
							}
						}
						else
						{
							// Without the submit flags, curpage follows the '?' or '&' of the base
							// directly, with no extra '&', and no issubmitlink marker is added.
							pos = thepage.IndexOf("search_con");
							if (int.Parse(pos.ToString())>0)
							{
								pos = thepage.IndexOf("search_con");
								int my_pos_con = int.Parse(pos.ToString()) - 1;
								thepage = thepage.Substring(0,my_pos_con);
								first = thepage + "curpage=1&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								pre = thepage + "curpage=" + (curpage - 1) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								next = thepage + "curpage=" + (curpage + 1) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								last = thepage + "curpage=" + (myPageNum.ToString()) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
							}
							else
							{
								first = thepage + "curpage=1&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								pre = thepage + "curpage=" + (curpage - 1) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								next = thepage + "curpage=" + (curpage + 1) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								last = thepage + "curpage=" + (myPageNum.ToString()) + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&";
								
							}


							pos = thepage.IndexOf("orders");
							if (int.Parse(pos.ToString())>0)
							{
							}
							else
							{
								first = first + "orders=" + HttpUtility.UrlEncode(myOrder.ToString()) + "&";
								pre = pre + "orders=" + HttpUtility.UrlEncode(myOrder.ToString()) + "&";
								next = next + "orders=" + HttpUtility.UrlEncode(myOrder.ToString()) + "&";
								last = last + "orders=" + HttpUtility.UrlEncode(myOrder.ToString()) + "&";
							}

						}


						firstpage = "<a href=\"" + first.ToString() + "\"><img src='images/first.gif' border=0  width='8' height='8'  title='第一页' ></a>&nbsp;";
						prepage = "<a href=\"" + pre.ToString() + "\"><img src='images/pre.gif' border=0  width='8' height='8'  title='上页' ></a>&nbsp;";
						nextpage ="<a href=\"" + next.ToString() + "\"><img src='images/next.gif' border=0  width='8' height='8'  title='下页' ></a>&nbsp;";
						lastpage ="<a href=\"" + last.ToString() + "\"><img src='images/last.gif' border=0  width='8' height='8'  title='最后页' ></a>&nbsp;";

						//判断是否要调整第一页上页
						if (curpage == 1)
						{
							firstpage = "<img src='images/first.gif' border=0  width='8' height='8'  title='第一页' >&nbsp;";
							prepage ="<img src='images/pre.gif' width='8' height='8'   title='上页'>&nbsp;";
						}
						if (myPageNum == curpage)
						{
							nextpage ="<img src='images/next.gif' border=0  width='8' height='8'  title='下页' >&nbsp;";
							lastpage ="<img src='images/last.gif' border=0  width='8' height='8'  title='最后页' >&nbsp;";
						}

						string thepage_page ="";
						// The text box is named curpage, so typing a page and submitting posts it
						// back as the curpage request value. maxlength limits it to 3 digits.
						thepage_page = "&nbsp;第&nbsp;" + curpage + "&nbsp;页&nbsp;转 <input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">页/" + myPageNum + "页";
						show.Append( firstpage.ToString() + "&nbsp;" + prepage.ToString() + "&nbsp;" + nextpage.ToString()+ "&nbsp;" + lastpage.ToString()+ "&nbsp;" + thepage_page.ToString() + "&nbsp;");
						show.Append("</td>");
						show.Append("</tr>");
						show.Append("</table>");
						show.Append("");
					}
				}
				else
				{
                    show.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
					show.Append("<tr class = \"trback\"> ");
					for (int i=0;i<_htItems.Count;i++)
					{
						//把参数分解
						Hashtable myHashtable_x = _htItems[i] as Hashtable;
						
						foreach (DictionaryEntry de in myHashtable_x)
						{
							string key = de.Key.ToString();
							switch(key)
							{
								case "tableWidth":
									tableWidth[i]  = de.Value.ToString();
									break ;
								case "showFieldName":
									showFieldName[i]  = de.Value.ToString();
									break ;
								case "showFieldValue":
									showFieldValue[i]  = de.Value.ToString();
									break ;
								case "linkType":
									linkType[i]  = de.Value.ToString();
									break ;
								case "linkUrl":
									linkUrl[i]  = de.Value.ToString();
									break ;
								case "order":
									order[i]  = de.Value.ToString();
									break ;
								default:
									break ;
							}
						}

						myUrl="";
						pos = _webPath.IndexOf("?");
						if (int.Parse(pos.ToString())>0)
						{
							pos = _webPath.IndexOf("curpage");
							if (int.Parse(pos.ToString())>0)
							{
								pos = _webPath.IndexOf("curpage");
								my_pos = int.Parse(pos.ToString()) -1;
								myUrl = _webPath.Substring(0,my_pos) + "&";
							}
							else
							{
								myUrl = _webPath.ToString() + "&";
							}
						}
						else
						{
							myUrl = _webPath.ToString() + "?";
						}
				
						//是自定义方法
						if (order[i].ToString()!="f")
						{
							pos = myOrder.IndexOf(" " + showFieldValue[i].ToString());
							if (int.Parse(pos.ToString())>0)
							{
								//表示反向
								pos = myOrder.IndexOf("asc"); 
								if (int.Parse(pos.ToString())>0)
								{
									myUrl = myUrl + "&curpage=1" ;
									// Unlike the populated branch, a header link built without the
									// submit flags carries only curpage=1, with no search_con or
									// orders.
									if (myissubmitlink!="" || myissubmit!="")
									{
										// An empty "search_con=&" in the URL is filled in place
										// with the current condition. In that case orders is not
										// appended.
										pos = myUrl.IndexOf("search_con=&");
										if (int.Parse(pos.ToString())>0)
										{
											myUrl = myUrl.Replace("search_con=&","search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&");
										}
										else
										{
											pos = myUrl.IndexOf("search_con");
											if (int.Parse(pos.ToString())>0)
											{
												pos = myUrl.IndexOf("search_con");
												int my_pos_con = int.Parse(pos.ToString()) - 1;
												myUrl = myUrl.Substring(0,my_pos_con);
												myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
												pos = myUrl.IndexOf("orders");
												if (int.Parse(pos.ToString())>0)
												{
												}
												else
												{
													myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " desc");
												}
											}
											else
											{
												myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
											}

											pos = myUrl.IndexOf("orders");
											if (int.Parse(pos.ToString())>0)
											{
											}
											else
											{
												myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " desc");
											}
										}

										pos = myUrl.IndexOf("issubmitlink");
					
										if (int.Parse(pos.ToString())>0)
										{
										}
										else
										{
											myUrl = myUrl + "&issubmitlink=submit";
										}

									}
								

									myUrl = "<a  href=\"" + myUrl + "\">" + showFieldName[i] + "</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{
									pos = myOrder.IndexOf("desc"); 
									if (int.Parse(pos.ToString())>0)
									{
										myUrl = myUrl + "&curpage=1" ;
										if (myissubmitlink!="" || myissubmit!="")
										{
											pos = myUrl.IndexOf("search_con=&");
											if (int.Parse(pos.ToString())>0)
											{
												myUrl = myUrl.Replace("search_con=&","search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&");
											}
											else
											{
												pos = myUrl.IndexOf("search_con");
												if (int.Parse(pos.ToString())>0)
												{
													pos = myUrl.IndexOf("search_con");
													int my_pos_con = int.Parse(pos.ToString()) - 1;
													myUrl = myUrl.Substring(0,my_pos_con);
													myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
													pos = myUrl.IndexOf("orders");
													if (int.Parse(pos.ToString())>0)
													{
													}
													else
													{
														myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
													}
												}
												else
												{
													myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
												}

												pos = myUrl.IndexOf("orders");
												if (int.Parse(pos.ToString())>0)
												{
												}
												else
												{
													myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
												}

											}

											pos = myUrl.IndexOf("issubmitlink");
					
											if (int.Parse(pos.ToString())>0)
											{
											}
											else
											{
												myUrl = myUrl + "&issubmitlink=submit";
											}

										}
										myUrl = "<a  href=\"" + myUrl + "\">" + showFieldName[i] + "</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";

									}
								}
							}
							else//表示第一次排序
							{
								myUrl = myUrl + "&curpage=1" ;
								if (myissubmitlink!="" || myissubmit!="")
								{
									pos = myUrl.IndexOf("search_con=&");
									if (int.Parse(pos.ToString())>0)
									{
										myUrl = myUrl.Replace("search_con=&","search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) + "&");
									}
									else
									{
										pos = myUrl.IndexOf("search_con");
										if (int.Parse(pos.ToString())>0)
										{
											pos = myUrl.IndexOf("search_con");
											int my_pos_con = int.Parse(pos.ToString()) - 1;
											myUrl = myUrl.Substring(0,my_pos_con);
											myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
											pos = myUrl.IndexOf("orders");
											if (int.Parse(pos.ToString())>0)
											{
											}
											else
											{
												myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
											}
										}
										else
										{
											myUrl = myUrl + "&search_con=" + HttpUtility.UrlEncode(mysearch_con.ToString()) ;
										}

										pos = myUrl.IndexOf("orders");
										if (int.Parse(pos.ToString())>0)
										{
										}
										else
										{
											myUrl = myUrl + "&orders=" + HttpUtility.UrlEncode(" order by " + showFieldValue[i].ToString() + " asc");
										}
									}


									pos = myUrl.IndexOf("issubmitlink");
					
									if (int.Parse(pos.ToString())>0)
									{
									}
									else
									{
										myUrl = myUrl + "&issubmitlink=submit";
									}
								}
								myUrl = "<a  href=\"" + myUrl + "\">" + showFieldName[i].ToString() + "</a>";
							}
						}
						else
						{
							//不排序
							myUrl = showFieldName[i];
						}
						if(i==_htItems.Count-1)
						{
							show.Append("<td  width=\"" + tableWidth[i] + "\" height=24 class=\"trwhiteend\" align=center>");
						}
						else
						{
							// The empty branch styles non-last header cells with tdboxblack, where
							// the populated branch uses tdblack.
							show.Append("<td  width=\"" + tableWidth[i] + "\" height=24 class=\"tdboxblack\" align=center>");
						}
						show.Append(myUrl.ToString());

						show.Append("</td>");
					}
					show.Append("</tr> ");
					show.Append("</table>");			

					//内容部份
					show.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");
					show.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
					show.Append("	<tr>");
					show.Append("		<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
					show.Append("	</tr>");
					show.Append("</table> ");
					show.Append("");
					
				}
			
				show.Append("</td>");
				show.Append("</tr>	");
				
				// The current condition is posted back through this hidden field,
				// attribute-encoded, so a form submit rebuilds the same filter from search_con.
				show.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(mysearch_con.ToString()) + "\">");
				show.Append("</table>");
				show.Append("</form>");
				// The output of JavaScript, given the page count and _webPath, is appended after
				// the form.
				show.Append(JavaScript(myPageNum.ToString(),_webPath.ToString()));
				//清理资源
				if (myTableData != null) 
				{ 
					myTableData.Dispose(); 
				}
				if (myDataSet!=null)
				{
					myDataSet.Clear();	
					myDataSet.Dispose();
				}
				if(myDataAdapter!=null)
				{
					myDataAdapter.Dispose();
				}
				if(myselectcmd!=null)
				{
					myselectcmd.Dispose();
				}
				
				// aDB is closed and set to null here, so the finally block does not close it a
				// second time.
				aDB.closeDB();
				aDB = null;
			}
			catch(Exception ex)
			{
				string myErrFile = "显示数据列表";
				// The log records the exception source and message together with the caller's
				// _mySql, not the assembled query. The method then returns whatever HTML had been
				// appended.
				Log.addErrLog(myErrFile,"显示数据列表出错![" + ex.Source + "][" + ex.Message + "]sql语句:" + _mySql.ToString() + "" );
			}
			finally
			{
				// Reached with aDB still set only when an exception interrupted the try block
				// after the connection was created.
				if (aDB != null)
				{
					aDB.closeDB();
				}
			}
			// Returns the full grid, or a partial one when an exception stopped the rendering.
			return show.ToString(); 
		}
	}
}
