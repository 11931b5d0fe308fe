/*
 * Builds one page of a sortable, paged HTML data grid from a caller's SQL query, after a license
 * check that returns a notice instead of the grid when it fails. Request values in _htItemsRequest
 * set the search clause, the sort order and the current page. These are spliced into the caller's
 * SQL, and the result is filled for one page only and counted in full through larkADB. The HTML is
 * assembled in one StringBuilder: a form, a header row of sort links, data rows formatted per
 * column type, and first/previous/next/last navigation. Column settings from _htItems are copied
 * into six parallel arrays while the header is built, so the header loop has to run before the row
 * loop reads them. Any exception inside the database and rendering block is logged, and whatever
 * HTML was built up to that point is returned.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace priroren
{
	public partial class DataGridPager
	{
		/// <summary>
		/// _htItems holds one Hashtable per displayed column, read through the keys tableWidth,
		/// showFieldName, showFieldValue, linkType, linkUrl and order. _htItemsRequest holds
		/// request values under keys such as search_con, s_field, search, curpage, orders, issubmit
		/// and issubmitlink. The method returns the finished HTML as a string and writes nothing to
		/// the response itself.
		/// </summary>
		public string datagrid_show(string _titleName,string _mySql,int _pageSize,string _webPath,string _btnText,ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest)
		{
			// The hardware serial from DriveSerial is passed by ref to enCodeValue, and the
			// encoded result replaces it; only that encoded form is shown to the user.
			larkReg.enCodeClass enCode=new larkReg.enCodeClass();
			larkLic.LicClass lic=new larkLic.LicClass();
			bool isRegist=false;
			object myDriveSerial=((object)enCode.DriveSerial());
			myDriveSerial=(object)enCode.enCodeValue(ref myDriveSerial);
			
			// The license answer is read once; after that both helper objects are dropped, because
			// nothing later uses them.
			isRegist=lic.IsReg();
			lic=null;
			enCode=null;
			// When unregistered, the method returns a plain HTML notice containing the encoded
			// hardware code, so no SQL is built or run.
			if(isRegist==false)
			{
				return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+myDriveSerial+"</font><br>联系人：李先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13000000000!";
			}
            
			// These six arrays run in parallel: slot i holds the settings of the i-th entry in
			// _htItems. The same index is used for header column i and for data column j, so the
			// query's result columns must line up one-to-one with the _htItems entries, in the
			// same order.
			string[] myAllTableWidth=new string[_htItems.Count]; //存放所有显示字段名称(width属性)
			string[] myAllShowFieldNames=new string[_htItems.Count]; //存放所有显示字段名称(showFieldName属性)
			string[] myAllShowFilelValue=new string[_htItems.Count]; //存放所有显示字段值(showFieldValue属性)
			string[] myAllLinkType=new string[_htItems.Count]; //存放所有显示超链接名称(linkType属性)
			string[] myAllShowFilelLink=new string[_htItems.Count]; //存放所有显示链接(linkUrl属性)
			string[] myAllShowFilelIsOrder=new string[_htItems.Count]; //存放所有显示字段是否排序(order属性)

			// Default state before the request is read: page 1, no extra sort and no extra
			// condition. Each request key below overwrites only its own variable.
			int cur_page=1;
			string myOrders="";
			string mySearch="";
			
			string search_con="";
			string s_field="";
			string s_condition="";
			string search="";
			string curpage="";
			string orders="";
			string myOrdersTrue="";
			
			// Enumeration order does not matter, because each key writes its own variable. Keys
			// not named in the switch are ignored.
			IDictionaryEnumerator enumerator = _htItemsRequest.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string str1=enumerator.Key.ToString(); 
				switch(str1)
				{
					case "issubmitlink":
						myOrdersTrue=enumerator.Value.ToString();                       
						break;
					case "issubmit":
						orders=enumerator.Value.ToString();                       
						break;
					case "search_con":
						search_con=enumerator.Value.ToString();
						break;
					// An empty s_field leaves the previous empty value, so no condition is added.
					case "s_field":
						if(enumerator.Value.ToString().Length>0)
						{
							string aa=enumerator.Value.ToString();
							int bb=aa.IndexOf(" and");
							
							// If " and" occurs past position 0, the last four characters are
							// removed, whatever they are. For example, "name like '%a%' and"
							// becomes "name like '%a%'". The value is therefore expected to end
							// with a trailing " and".
							if(bb>0)
							{
								s_field=enumerator.Value.ToString().Substring(0,enumerator.Value.ToString().Length-4 );						
							}
							else
							{
								s_field=enumerator.Value.ToString();
							}
						}
								
						break;
					case "s_condition":
						s_condition=enumerator.Value.ToString();
						break;
					case "search":
						search=enumerator.Value.ToString();
						break;
					case "curpage":
						curpage=enumerator.Value.ToString();
						break;
					case "orders":
						myOrders=enumerator.Value.ToString();
						break;
				}
			}
			// mySearch is chosen from four cases. With no search_con, it is " Where (s_field)" or
			// empty. With search_con and search both set, it is "and (s_field)" or empty. With
			// search_con set and neither search nor issubmit set, the previous condition in
			// search_con is reused as is. With search_con and issubmit set, it is " where
			// (s_field)" or empty.
			if(search_con.ToString()=="")
			{
				if (s_field.ToString()!="")
				{
					mySearch=" "+" Where ("+ s_field.ToString() + ")";
				}
				else
				{
					mySearch="";
				}
			} 
			else
			{
				if (search.ToString()!="")
				{
					if (s_field.ToString()!="")
					{
						mySearch="   and ("+ s_field.ToString() + ")";
					}
					else
					{
						mySearch="";
					}
				}
				else
				{
					// Here orders holds the issubmit value, not the sort order. The sort order
					// lives in myOrders.
					if(orders=="")
						mySearch=search_con.ToString()+"";
					else
					{
						if (s_field.ToString()!="")
						{
							mySearch="   where ("+ s_field.ToString() + ")";
						}
						else
						{
							mySearch="";
						}
					}
				}
			}
			// A missing curpage means page 1. A non-numeric curpage makes int.Parse throw before
			// the try block, so that error is not logged here and reaches the caller.
			if(curpage=="")
			{
				cur_page=1;
			}
			else
			{
				cur_page=int.Parse(curpage);
			}
			// The caller's SQL is split into a lowercased head (mysql1) and trailing clauses that
			// keep their original case. A match at index 0 is treated as not found, because the
			// check is m>0.
			int m=_mySql.ToLower().IndexOf("group by ");
			string myGroupBy="";
			string mysql1="";
			if(m>0)
			{
				mysql1=_mySql.ToLower().Substring(0,m);
				myGroupBy=_mySql.Substring(m,_mySql.Length-m);
			}
			// Example: "select a,b from T where x=1 order by b" has no group by, so mysql1 becomes
			// "select a,b from t where x=1 " and myOrderBy becomes "order by b".
			m=_mySql.ToLower().IndexOf("order by ");
			string myOrderBy="";
			if(m>0)
			{
				if(mysql1=="")
				{
					mysql1=_mySql.ToLower().Substring(0,m);
				}
				myOrderBy=_mySql.Substring(m,_mySql.Length-m);
			}
			else
			{
				// With neither clause present, the whole statement, lowercased, is the head.
				if(mysql1=="")
				{
					mysql1=_mySql.ToLower().ToString();
				}
			}
			// A sort order from the request (orders key) replaces the ORDER BY that came with the
			// caller's SQL.
			if(myOrders.ToString()!="")
			{
				myOrderBy=myOrders.ToString();
			}
			// The head is split at its first "where ". Continuing the example, fieldName is
			// "select a,b from t " and mySearch1 is "x=1  ", the caller's own condition without
			// its keyword.
			m=mysql1.IndexOf("where ");
			string fieldName="";
			string mySearch1="";
			if(m>0)
			{
				fieldName=mysql1.Substring(0,m);
				mySearch1=mysql1.Substring(m+6,mysql1.Length-m-6)+" ";
			}
			else
			{
				fieldName=mysql1.ToString();
			}
			string mySql="";

			// Example: with mySearch "  Where (a like '%k%')", "where " is found at index 2, so
			// the caller's condition is joined with " and". The result is "select a,b from t
			// Where (a like '%k%') and x=1 ... order by b". When mySearch has no where, a fresh "
			// where " introduces the caller's condition.
			if(mySearch1 !="")
			{
				if(mySearch.ToLower().IndexOf("where ")>0)
				{
					mySql = fieldName + mySearch.ToString() + " and "+mySearch1+" "+myGroupBy+" "+myOrderBy;
				}
				else
				{
					mySql = fieldName + mySearch.ToString() + " where "+mySearch1+"  "+myGroupBy+" "+myOrderBy;
				}
			}
			else
			{
				// With no caller condition, the request condition (if any) goes straight after the
				// select head.
				mySql =fieldName + mySearch.ToString()+"  "+myGroupBy+" "+myOrderBy;
			}
			// Every slot starts as "", so a column Hashtable that lacks a key reads as empty. For
			// example, a missing linkType lands in the case "" branch and prints the plain value.
			for(int i=0;i<_htItems.Count;i++)
			{
				myAllTableWidth[i]="";
				myAllShowFieldNames[i]="";
				myAllShowFilelValue[i]="";
				myAllLinkType[i]="";
				myAllShowFilelLink[i]="";
				myAllShowFilelIsOrder[i]="";
			}

			string myLinkUrl="";
			StringBuilder myCode=new StringBuilder();
			try
			{
				// dbOperation supplies the connection for the paged fill and also counts the total
				// rows for the same SQL text.
				larkADB dbOperation =new larkADB();
				SqlCommand command=new SqlCommand(mySql,dbOperation.Connection);

				command.Connection=dbOperation.Connection;
				command.CommandText=mySql;
				SqlDataAdapter dataAdapter=new SqlDataAdapter(command);
				DataSet ds=new DataSet();
				// Fill skips (cur_page-1)*_pageSize rows and keeps at most _pageSize into
				// "ListTable". For example, page 3 with page size 20 keeps result rows 40 to 59. A
				// page past the end gives an empty table.
				dataAdapter.Fill(ds,(cur_page-1)* _pageSize,_pageSize,"ListTable");
				DataView myDataView=ds.Tables[0].DefaultView;
				// The total comes from a separate count over the same rewritten SQL, so it
				// reflects every matching row and not just this page.
				int totalCount=dbOperation.GetRecordCount(mySql);
				int totalPage;
				// Ceiling division: 45 rows at 20 per page gives 2+1=3 pages, and 40 rows gives 2.
				// A page size of 0 throws DivideByZeroException here, which the catch below logs.
				if((totalCount % _pageSize)>0)
				{
					totalPage=totalCount/_pageSize+1;
				}
				else
				{
					totalPage=totalCount/_pageSize;
				}
				// pageDo is the form's post target. It is rewritten only when the request came
				// from a sort link or a submitted search, which is when myOrdersTrue or issubmit
				// is set.
				string pageDo=_webPath;
				if(myOrdersTrue!="" || orders!="")
				{
				
					// Cutting at one character before "curpage" also drops its leading separator.
					// For example, "list.aspx?id=5&curpage=2" becomes "list.aspx?id=5".
					int aa=_webPath.IndexOf("curpage");
					if(int.Parse(aa.ToString())>0)
					{
						aa=_webPath.IndexOf("curpage");
						int f=(int.Parse(aa.ToString())-1);
						pageDo=_webPath.Substring(0,f);
					}
					// If search_con is already in the URL it is cut off there and not added again.
					// Otherwise the current condition is appended, URL-encoded.
					aa=pageDo.IndexOf("search_con");
					if(int.Parse(aa.ToString())>0)
					{
						aa=pageDo.IndexOf("search_con");
						int f=(int.Parse(aa.ToString())-1);
						pageDo=pageDo.Substring(0,f);
					}
					else
					{
						pageDo+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
					}
					// Any existing orders parameter and everything after it are removed, and the
					// current myOrders is appended once in either case.
					aa=pageDo.IndexOf("orders");
					if(int.Parse(aa.ToString())>0)
					{
						aa=pageDo.IndexOf("orders");
						int f=(int.Parse(aa.ToString())-1);
						pageDo=pageDo.Substring(0,f);
						pageDo+="&orders="+HttpUtility.UrlEncode(myOrders.ToString());
				
					}
					else
					{
						pageDo+="&orders="+HttpUtility.UrlEncode(myOrders.ToString());
					}
					// issubmitlink=submit is added once, so the next post is again treated as
					// coming from a sort or search.
					aa=pageDo.IndexOf("issubmitlink");
					if(int.Parse(aa.ToString())>0)
					{
				
					}
					else
					{
						pageDo+="&issubmitlink=submit";
					}
				}
				// The form's onsubmit calls check_page(); the script that defines it is expected
				// in the page, and the JavaScript() output is appended after the form.
				myCode.Append("<form action=\""+pageDo+"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				myCode.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				// searchText belongs to the class rather than to this method, and a row describing
				// the current query appears only when it is non-empty.
				if(searchText!="")
				{
					myCode.Append(" <tr>");
					myCode.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>");
					myCode.Append("\t<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
					myCode.Append(" </tr>");
				}
				myCode.Append(" <tr>");
				// The count line shows the full total from GetRecordCount, not the number of rows
				// on this page.
				myCode.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有"+totalCount.ToString()+"条信息</div></td>");
				myCode.Append("\t<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">"+_btnText+"    </p></TD>");
				myCode.Append(" </tr>");
				myCode.Append("</table>");
				myCode.Append("<table width=\"" + _tableWidth.ToString() + "\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
				myCode.Append("<tr>");
				myCode.Append("\t<td align=left>");
				// With rows, the header gets sort links and data rows follow. With none, the else
				// branch draws only the header and a no-data message.
				if(totalCount>0)
				{
					myCode.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
					myCode.Append("<tr class = \"trback\"> ");
					for(int i=0; i < _htItems.Count; i++)
					{
						
						// Each entry is cast with as; an entry that is not a Hashtable gives null,
						// and the enumerator call then throws into the catch below.
						Hashtable headHt = _htItems[i] as Hashtable;
						IDictionaryEnumerator headEnumerator = headHt.GetEnumerator();
						
						while (headEnumerator.MoveNext())
						{
							string str=headEnumerator.Key.ToString();   // 取得 Key。
							switch(str)
							{
								case "tableWidth":
									myAllTableWidth[i]=headEnumerator.Value.ToString();
									break;
                                case "showFieldName":
									myAllShowFieldNames[i]=headEnumerator.Value.ToString();
									break;
								case "showFieldValue":
									myAllShowFilelValue[i]=headEnumerator.Value.ToString();
									break;
								case "linkType":
									myAllLinkType[i]=headEnumerator.Value.ToString();
									break;
								
								case "linkUrl":
									myAllShowFilelLink[i]=headEnumerator.Value.ToString();
									break;
								case "order":
									myAllShowFilelIsOrder[i]=headEnumerator.Value.ToString();
									break;
							}
						}

						string mySearchText="";
						
						// Base URL for the header sort link, ending in "&" or "?" so parameters
						// can follow. For example, "list.aspx" gives "list.aspx?", and
						// "list.aspx?id=5&curpage=2" gives "list.aspx?id=5&".
						int aa=_webPath.IndexOf("?");
						if(int.Parse(aa.ToString())>0)
						{
							aa=_webPath.IndexOf("curpage");
							if(int.Parse(aa.ToString())>0)
							{
								aa=_webPath.IndexOf("curpage");
								int f=(int.Parse(aa.ToString())-1);
								mySearchText=_webPath.Substring(0,f)+"&";
							}
							else
							{
								mySearchText=_webPath.ToString()+"&";
							}

						}
						else
						{
							mySearchText=_webPath.ToString()+"?";
						}
						// An order value of "f" turns sorting off for that column, so the header
						// shows its plain name.
						if(myAllShowFilelIsOrder[i].ToString()!="f")
						{
							// A column counts as the current sort column when " "+field appears
							// past index 0 in myOrders. For example, " order by name asc" contains
							// " name" at index 9.
							aa=myOrders.IndexOf(" "+myAllShowFilelValue[i].ToString() );
					
							if(int.Parse(aa.ToString())>0)
							{
								// Currently ascending: the link offers descending order and shows
								// the descending arrow image. Checking "asc" before "desc" is safe
								// because "desc" does not contain "asc".
								aa=myOrders.IndexOf("asc");
								if(int.Parse(aa.ToString())>0)
								{
									// curpage=1 makes any sort change start from the first page.
									mySearchText+="&curpage=1";
									// For a request that came from a link or a submit, the
									// condition is carried as search_con, orders is added only if
									// the URL does not already contain "orders", and
									// issubmitlink=submit marks the next request.
									if(myOrdersTrue!="" || orders!="")
									{
										// Cutting one character before "search_con" drops its
										// separator before the current, encoded condition is
										// appended again.
										aa=mySearchText.IndexOf("search_con");
										if(int.Parse(aa.ToString())>0)
										{
											aa=mySearchText.IndexOf("search_con");
											int f=(int.Parse(aa.ToString())-1);
											mySearchText=mySearchText.Substring(0,f);
											mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
											aa=mySearchText.IndexOf("orders");
											if(int.Parse(aa.ToString())>0)
											{
				
											}
											else
											{
												mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" desc");
											}
										}
										else
										{
											mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
										}
										aa=mySearchText.IndexOf("orders");
										if(int.Parse(aa.ToString())>0)
										{
				
										}
										else
										{
											mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" desc");
										}
										aa=mySearchText.IndexOf("issubmitlink");
										if(int.Parse(aa.ToString())>0)
										{
										}
										else
										{
											mySearchText+="&issubmitlink=submit";
										}
									}
									else
									{
										// For a plain request the same search_con and orders
										// parameters are built, but issubmitlink is not added.
										aa=mySearchText.IndexOf("search_con");
										if(int.Parse(aa.ToString())>0)
										{
											aa=mySearchText.IndexOf("search_con");
											int f=(int.Parse(aa.ToString())-1);
											mySearchText=mySearchText.Substring(0,f);
											mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
											aa=mySearchText.IndexOf("orders");
											if(int.Parse(aa.ToString())>0)
											{
				
											}
											else
											{
												mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" desc");
											}
										}
										else
										{
											mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
										}
										aa=mySearchText.IndexOf("orders");
										if(int.Parse(aa.ToString())>0)
										{
				
										}
										else
										{
											mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" desc");
										}
									}
									mySearchText="<a  href=\""+mySearchText+"\">"+myAllShowFieldNames[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{
									// Currently descending: the link offers ascending order and
									// shows the ascending arrow image.
									aa=myOrders.IndexOf("desc");
									if(int.Parse(aa.ToString())>0)
									{
										mySearchText+="&curpage=1";
										if(myOrdersTrue!="" || orders!="")
										{
											aa=mySearchText.IndexOf("search_con");
											if(int.Parse(aa.ToString())>0)
											{
												aa=mySearchText.IndexOf("search_con");
												int f=(int.Parse(aa.ToString())-1);
												mySearchText=mySearchText.Substring(0,f);
												mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
												aa=mySearchText.IndexOf("orders");
												if(int.Parse(aa.ToString())>0)
												{
				
												}
												else
												{
													mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
												}
											}
											else
											{
												mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
											}
											aa=mySearchText.IndexOf("orders");
											if(int.Parse(aa.ToString())>0)
											{
				
											}
											else
											{
												mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
											}
											aa=mySearchText.IndexOf("issubmitlink");
											if(int.Parse(aa.ToString())>0)
											{
											}
											else
											{
												mySearchText+="&issubmitlink=submit";
											}
										}
										else
										{
											aa=mySearchText.IndexOf("search_con");
											if(int.Parse(aa.ToString())>0)
											{
												aa=mySearchText.IndexOf("search_con");
												int f=(int.Parse(aa.ToString())-1);
												mySearchText=mySearchText.Substring(0,f);
												mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
												aa=mySearchText.IndexOf("orders");
												if(int.Parse(aa.ToString())>0)
												{
				
												}
												else
												{
													mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
												}
											}
											else
											{
												mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
											}
											aa=mySearchText.IndexOf("orders");
											if(int.Parse(aa.ToString())>0)
											{
				
											}
											else
											{
												mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
											}
										}
										mySearchText="<a  href=\""+mySearchText+"\">"+myAllShowFieldNames[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								// A column that is not the current sort column links to ascending
								// order on that column, again starting from page 1.
								mySearchText+="&curpage=1";
								if(myOrdersTrue!="" || orders!="")
								{
									aa=mySearchText.IndexOf("search_con");
									if(int.Parse(aa.ToString())>0)
									{
										aa=mySearchText.IndexOf("search_con");
										int f=(int.Parse(aa.ToString())-1);
										mySearchText=mySearchText.Substring(0,f);
										mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
										aa=mySearchText.IndexOf("orders");
										if(int.Parse(aa.ToString())>0)
										{
				
										}
										else
										{
											mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
										}
									}
									else
									{
										mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
									}
									aa=mySearchText.IndexOf("orders");
									if(int.Parse(aa.ToString())>0)
									{
				
									}
									else
									{
										mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
									}
									aa=mySearchText.IndexOf("issubmitlink");
									if(int.Parse(aa.ToString())>0)
									{
									}
									else
									{
										mySearchText+="&issubmitlink=submit";
									}
								}
								else
								{
									aa=mySearchText.IndexOf("search_con");
									if(int.Parse(aa.ToString())>0)
									{
										aa=mySearchText.IndexOf("search_con");
										int f=(int.Parse(aa.ToString())-1);
										mySearchText=mySearchText.Substring(0,f);
										mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
										aa=mySearchText.IndexOf("orders");
										if(int.Parse(aa.ToString())>0)
										{
				
										}
										else
										{
											mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
										}
									}
									else
									{
										mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
									}
									aa=mySearchText.IndexOf("orders");
									if(int.Parse(aa.ToString())>0)
									{
				
									}
									else
									{
										mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
									}
								}
								// No arrow image here; only the current sort column shows one.
								mySearchText="<a  href=\""+mySearchText+"\">"+myAllShowFieldNames[i].ToString()+"</a>";
							}
						}
						else
						{
							mySearchText=myAllShowFieldNames[i];
						}
						// The last header cell uses the trwhiteend class, and the others use
						// tdblack.
						if(i==(_htItems.Count-1))
						{
							myCode.Append("<td  width=\""+myAllTableWidth[i]+"\" height=24 class=\"trwhiteend\" align=center>");
						}	
						else
						{
							myCode.Append("<td  width=\""+myAllTableWidth[i]+"\" height=24 class=\"tdblack\" align=center>");
						}
						
						myCode.Append(mySearchText.ToString());
						myCode.Append("</td>");
					}
					myCode.Append("</tr> ");
					// Only this page's rows are in the table, because Fill already applied the
					// page window.
					for(int i=0; i < myDataView.Table.Rows.Count; i++)
					{
						myCode.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#ECF4FF';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
						for(int j=0; j < myDataView.Table.Columns.Count; j++)
						{
							// Cell class depends on position: the last row's last cell uses
							// trlineback, its other cells trboxblack, other rows' last cells
							// trwhiteend, and the rest tdblack.
							if(i == myDataView.Table.Rows.Count - 1)
							{
								if(j == myDataView.Table.Columns.Count - 1)
								{
									myCode.Append("<td width=\""+myAllTableWidth[j].ToString()+"\" class='trlineback'  align='center' height='20' >");
								}
								else
								{
									myCode.Append("<td width=\""+myAllTableWidth[j].ToString()+"\" class='trboxblack'  align='center' height='20' >");
								}
							}
							else
							{
								if(j==myDataView.Table.Columns.Count - 1)
								{
									myCode.Append("<td width=\""+myAllTableWidth[j].ToString()+"\" class='trwhiteend'  align='center' height='20' >");
								}
								else
								{
									myCode.Append("<td width=\""+myAllTableWidth[j].ToString()+"\" class='tdblack'  align='center' height='20' >");
								}
					
							}
					
							// The column's linkType picks the formatting. A value not listed here
							// leaves the cell empty apart from its td tags.
							switch(myAllLinkType[j].ToString())
							{
								case "href":
									// The "|" search covers all but the last character and needs a
									// match past position 0. An empty linkUrl makes the count -1
									// and throws into the catch.
									if(myAllShowFilelLink[j].ToString().IndexOf("|",0,myAllShowFilelLink[j].ToString().Length-1)>0)
									{
										string[] myLinkGroup;
										string[] myLinkValue;
										// The format is "base|name*column". For example,
										// "detail.aspx|id*id" gives "detail.aspx?id=" followed by
										// the row's id value, URL-encoded. Each pass overwrites
										// myLinkUrl, so only the last group ends up in the link.
										myLinkGroup=myAllShowFilelLink[j].Split('|');
									
										for(int bb=1;bb<myLinkGroup.Length;bb++)
										{
											myLinkValue=myLinkGroup[bb].Split('*');
											// The base gets "&" when it already has a query string
											// and "?" otherwise.
											if(myLinkGroup[0].IndexOf("?",0,myLinkGroup[0].Length-1)>0)
											{
												myLinkUrl=myLinkGroup[0].ToString()+"&"+myLinkValue[bb].ToString()+"="+HttpUtility.UrlEncode(myDataView.Table.Rows[i][myLinkValue[1]].ToString())+"";
											}
											else
											{
												myLinkUrl=myLinkGroup[0].ToString()+"?"+myLinkValue[bb].ToString()+"="+HttpUtility.UrlEncode(myDataView.Table.Rows[i][myLinkValue[1]].ToString())+"";
											}
										}
									}
									else
									{
										myLinkUrl=myAllShowFilelLink[j].ToString();
									}
									// The link text is the raw value of the column named by
									// showFieldValue.
									myCode.Append(" <A  href='"+myLinkUrl.ToString()+"'>"+myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()]+"</A>&nbsp;");
									break;
								// Built the same way as href; the only difference is
								// target='_blank'.
								case "href1":
									if(myAllShowFilelLink[j].ToString().IndexOf("|",0,myAllShowFilelLink[j].ToString().Length-1)>0)
									{
										string[] myLinkGroup;
										string[] myLinkValue;
										myLinkGroup=myAllShowFilelLink[j].Split('|');
									
										for(int bb=1;bb<myLinkGroup.Length;bb++)
										{
											myLinkValue=myLinkGroup[bb].Split('*');
											if(myLinkGroup[0].IndexOf("?",0,myLinkGroup[0].Length-1)>0)
											{
												myLinkUrl=myLinkGroup[0].ToString()+"&"+myLinkValue[bb].ToString()+"="+HttpUtility.UrlEncode(myDataView.Table.Rows[i][myLinkValue[1]].ToString())+"";
											}
											else
											{
												myLinkUrl=myLinkGroup[0].ToString()+"?"+myLinkValue[bb].ToString()+"="+HttpUtility.UrlEncode(myDataView.Table.Rows[i][myLinkValue[1]].ToString())+"";
											}
										}
									}
									else
									{
										myLinkUrl=myAllShowFilelLink[j].ToString();
									}
									myCode.Append(" <A  href='"+myLinkUrl.ToString()+"' target='_blank' >"+myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()+"</A>&nbsp;");
									break;
								// The field holds comma-separated file names, and each one becomes
								// a label that opens linkUrl plus that name in a popup.
								case "href3":
									myLinkUrl=myAllShowFilelLink[j].ToString();

									string myFileTemp=myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString();
									// The appended comma makes the split end with an empty piece,
									// so the loop below stops one short of Length. For example,
									// "a.doc,b.pdf" gives two labels, and the second is preceded
									// by ",<br>".
									string[] myFileGroup=(myFileTemp+",").Split(',');
									if(myFileGroup.Length<1)
									{
										Random r=new Random();
										string ShowAttachme="window.open('"+myLinkUrl.ToString() + myFileTemp+"','showx"+r.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
										r=null;
										myCode.Append("&nbsp;<label style='cursor:hand' onclick=\""+ShowAttachme+"\" class=\"linkdetail\" >"+myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()+"</label>&nbsp;");
									}
									else
									{
										for(int kkk=0;kkk<myFileGroup.Length-1;kkk++)
										{
											Random r=new Random();
											string ShowAttachme="window.open('"+myLinkUrl.ToString() + myFileGroup[kkk].ToString()+"','showx"+r.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
											r=null;
											if(kkk==0)
											{
												myCode.Append("&nbsp;<label style='cursor:hand' onclick=\""+ShowAttachme+"\" class=\"linkdetail\" >"+myFileGroup[kkk].ToString()+"</label>&nbsp;");
											}
											else
											{
												myCode.Append(",<br>&nbsp;<label style='cursor:hand' onclick=\""+ShowAttachme+"\" class=\"linkdetail\" >"+myFileGroup[kkk].ToString()+"</label>&nbsp;");
											}
										}
									}
									break;
								// The URL is built the same way as href, but the link opens it
								// with window.open. The popup name gets a random digit 0 to 9, so
								// repeated clicks may reuse one of up to ten windows.
								case "href2":
									if(myAllShowFilelLink[j].ToString().IndexOf("|",0,myAllShowFilelLink[j].ToString().Length-1)>0)
									{
										string[] myLinkGroup;
										string[] myLinkValue;
										myLinkGroup=myAllShowFilelLink[j].Split('|');
									
										for(int bb=1;bb<myLinkGroup.Length;bb++)
										{
											myLinkValue=myLinkGroup[bb].Split('*');
											if(myLinkGroup[0].IndexOf("?",0,myLinkGroup[0].Length-1)>0)
											{
												myLinkUrl=myLinkGroup[0].ToString()+"&"+myLinkValue[bb].ToString()+"="+HttpUtility.UrlEncode(myDataView.Table.Rows[i][myLinkValue[1]].ToString())+"";
											}
											else
											{
												myLinkUrl=myLinkGroup[0].ToString()+"?"+myLinkValue[bb].ToString()+"="+HttpUtility.UrlEncode(myDataView.Table.Rows[i][myLinkValue[1]].ToString())+"";
											}
										}
									}
									else
									{
										myLinkUrl=myAllShowFilelLink[j].ToString();
									}
									Random r1=new Random();
									string aShow="window.open('"+myLinkUrl.ToString()+"','showx"+r1.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
									
									r1=null;
									myCode.Append(" <A  href=# onclick=\""+aShow+"\" class=\"linkdetail\" >"+myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()+"</A>&nbsp;");
								
									break;
								// The value is parsed as text. Format "t" adds the first letter of
								// the AM/PM designator, and an empty or DBNull value fails to
								// parse and throws into the catch.
								case "datetime":
									myLinkUrl=DateTime.Parse(myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()).ToString("yyyy-MM-dd t");
									myCode.Append(myLinkUrl.ToString()+"&nbsp;");
									break;
								case "date":
									myLinkUrl=DateTime.Parse(myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()).ToString("yyyy-MM-dd");
									myCode.Append(myLinkUrl.ToString()+"&nbsp;");
									break;
								// The checkbox name and value both come from the row value, so the
								// posted name is "checkbox" followed by that value.
								case "checkbox":
									myLinkUrl="<input type=checkbox name='checkbox"+myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()+"' value=\""+myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()+"\">";
									myCode.Append(myLinkUrl.ToString()+"&nbsp;");
									break;
								case "file":
									// showAttFile is called with an empty string, and its result
									// is not appended here.
									showAttFile("");
									break;
                                case "new"://显示新文件
									// The unread marker reads the column configured at position
									// Columns.Count-2, not the current one, and shows the new
									// image when that value equals the unread text.
									if(myDataView.Table.Rows[i][myAllShowFilelValue[myDataView.Table.Columns.Count-2].ToString() ].ToString()=="未读")
									{
										myCode.Append("<img border=0 src=\"images/new_1.gif\"");
									}
									if(myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()!="")
									{
										myCode.Append(myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()+"&nbsp;");
									}
									else
									{
										myCode.Append("&nbsp;");
									}
									break;
								case "attach":
									myCode.Append("<img border=0 src=\"images/mail.gif\"");
									break;
                                case "status":
									myCode.Append(myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()+"&nbsp;");
									break;
								// The default type writes the value, or &nbsp; when it is empty,
								// so the cell keeps its height.
								case "":
									if(myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()!="")
									{
										myCode.Append(myDataView.Table.Rows[i][myAllShowFilelValue[j].ToString()].ToString()+"&nbsp;");
									}
									else
									{
										myCode.Append("&nbsp;");
									}
									break;
							}
							myCode.Append("</td>");
						}
						myCode.Append("</tr>");
					}
					myCode.Append("</table>");
					// Navigation is drawn only when at least one page exists.
					if(totalPage>0)
					{
						myCode.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
						myCode.Append("<tr> <td align=\"right\">");
						string firstPage="";
						string prePage="";
						string nextPage="";
						string lastPage="";
						string firstPage_Img="";
						string prePage_Img="";
						string nextPage_Img="";
						string lastPage_Img="";
						string pageDoFirst="";
					
						// The same base-URL rule as for the sort links: drop any curpage and end
						// with "&" or "?".
						int aa=_webPath.IndexOf("?");
						if(int.Parse(aa.ToString())>0)
						{
							aa=_webPath.IndexOf("curpage");
							if(int.Parse(aa.ToString())>0)
							{
								aa=_webPath.IndexOf("curpage");
								int f=(int.Parse(aa.ToString())-1);
								pageDoFirst=_webPath.Substring(0,f)+"&";
							}
							else
							{
								pageDoFirst=_webPath.ToString()+"&";
							}

						}
						else
						{
							pageDoFirst=_webPath.ToString()+"?";
						}
					
						// After a link or submit, each nav URL carries curpage, search_con, orders
						// (unless "orders" is already in the base) and issubmitlink. A plain
						// request gets the same parameters except issubmitlink, and without a
						// leading "&".
						if(myOrdersTrue !="" || orders!="")
						{
							aa=pageDoFirst.IndexOf("search_con");
							if(int.Parse(aa.ToString())>0)
							{
								aa=pageDoFirst.IndexOf("search_con");
								int f=(int.Parse(aa.ToString())-1);
								pageDoFirst=pageDoFirst.Substring(0,f);
								firstPage=pageDoFirst+"&curpage=1&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								// Previous and next are plain cur_page-1 and cur_page+1 with no
								// bounds; the edge pages are handled by replacing the links below.
								prePage=pageDoFirst+"&curpage="+(cur_page-1)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								nextPage=pageDoFirst+"&curpage="+(cur_page+1)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								lastPage=pageDoFirst+"&curpage="+(totalPage)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
							}
							else
							{
								firstPage=pageDoFirst+"&curpage=1&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								prePage=pageDoFirst+"&curpage="+(cur_page-1)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								nextPage=pageDoFirst+"&curpage="+(cur_page+1)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								lastPage=pageDoFirst+"&curpage="+(totalPage)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
							}
							aa=pageDoFirst.IndexOf("orders");
							if(int.Parse(aa.ToString())>0)
							{
				
							}
							else
							{
								firstPage=firstPage+"&orders="+HttpUtility.UrlEncode(myOrders.ToString())+"&";
								prePage=prePage+"&orders="+HttpUtility.UrlEncode(myOrders.ToString())+"&";
								nextPage=nextPage+"&orders="+HttpUtility.UrlEncode(myOrders.ToString())+"&";
								lastPage=lastPage+"&orders="+HttpUtility.UrlEncode(myOrders.ToString())+"&";
							}
							aa=firstPage.IndexOf("issubmitlink");
							if(int.Parse(aa.ToString())>0)
							{
				
							}
							else
							{
								firstPage=firstPage+"issubmitlink=submit&";
								prePage=prePage+"issubmitlink=submit&";
								nextPage=nextPage+"issubmitlink=submit&";
								lastPage=lastPage+"issubmitlink=submit&";
							}
						}
						else
						{
				
							aa=pageDoFirst.IndexOf("search_con");
							if(int.Parse(aa.ToString())>0)
							{
								aa=pageDoFirst.IndexOf("search_con");
								int f=(int.Parse(aa.ToString())-1);
								pageDoFirst=pageDoFirst.Substring(0,f);
								firstPage=pageDoFirst+"curpage=1&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								prePage=pageDoFirst+"curpage="+(cur_page-1)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								nextPage=pageDoFirst+"curpage="+(cur_page+1)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								lastPage=pageDoFirst+"curpage="+(totalPage)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
							}
							else
							{
								firstPage=pageDoFirst+"curpage=1&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								prePage=pageDoFirst+"curpage="+(cur_page-1)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								nextPage=pageDoFirst+"curpage="+(cur_page+1)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
								lastPage=pageDoFirst+"curpage="+(totalPage)+"&search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&";
							}
							aa=pageDoFirst.IndexOf("orders");
							if(int.Parse(aa.ToString())>0)
							{
				
							}
							else
							{
								firstPage=firstPage+"orders="+HttpUtility.UrlEncode(myOrders.ToString())+"&";
								prePage=prePage+"orders="+HttpUtility.UrlEncode(myOrders.ToString())+"&";
								nextPage=nextPage+"orders="+HttpUtility.UrlEncode(myOrders.ToString())+"&";
								lastPage=lastPage+"orders="+HttpUtility.UrlEncode(myOrders.ToString())+"&";
							}
				
						}
						firstPage_Img="<a href=\""+firstPage.ToString()+"\"><img src='images/first.gif' border=0  width='8' height='8'  title='第一页' ></a>&nbsp;";
						prePage_Img="<a href=\""+prePage.ToString()+"\"><img src='images/pre.gif' border=0  width='8' height='8'  title='上页' ></a>&nbsp;";
						nextPage_Img="<a href=\""+nextPage.ToString()+"\"><img src='images/next.gif' border=0  width='8' height='8'  title='下页' ></a>&nbsp;";
						lastPage_Img="<a href=\""+lastPage.ToString()+"\"><img src='images/last.gif' border=0  width='8' height='8'  title='最后页' ></a>&nbsp;";
					
						// On the first page, first and previous are shown as plain images without
						// links. For example, with cur_page=1 and totalPage=3, only next
						// (curpage=2) and last (curpage=3) are links, and a single page leaves all
						// four unlinked.
						if(cur_page==1)
						{
							firstPage_Img="<img src='images/first.gif' border=0  width='8' height='8'  title='第一页' >&nbsp;";
							prePage_Img="<img src='images/pre.gif' width='8' height='8'   title='上页'>&nbsp;";
						}
						if(totalPage==cur_page)
						{
							nextPage_Img="<img src='images/next.gif' border=0  width='8' height='8'  title='下页' >&nbsp;";
							lastPage_Img="<img src='images/last.gif' border=0  width='8' height='8'  title='最后页' >&nbsp;";
						}
						string totalPages="";
						// The jump box is a form field named curpage limited to three digits, so
						// at most page 999 can be typed in.
						totalPages="&nbsp;第&nbsp;"+cur_page+"&nbsp;页&nbsp;转 <input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">页/"+totalPage+"页";
						myCode.Append(firstPage_Img.ToString()+"&nbsp;"+prePage_Img.ToString()+"&nbsp;"+nextPage_Img.ToString()+"&nbsp;"+lastPage_Img.ToString()+"&nbsp;"+totalPages.ToString()+"&nbsp;");
						myCode.Append("</td>");
						myCode.Append("</tr>");
						myCode.Append("</table>");
						myCode.Append("");
					}
				}
				else
				{
					// The no-data branch builds the header in the same way, but the middle cells
					// use tdboxblack.
					myCode.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
					myCode.Append("<tr class = \"trback\"> ");
					for(int i=0; i < _htItems.Count; i++)
					{
						
						Hashtable headHt = _htItems[i] as Hashtable;
						IDictionaryEnumerator headEnumerator = headHt.GetEnumerator();
						
						while (headEnumerator.MoveNext())
						{
							string str=headEnumerator.Key.ToString();   // 取得 Key。
							switch(str)
							{
								case "tableWidth":
									myAllTableWidth[i]=headEnumerator.Value.ToString();
									break;
                                case "showFieldName":
									myAllShowFieldNames[i]=headEnumerator.Value.ToString();
									break;
								case "showFieldValue":
									myAllShowFilelValue[i]=headEnumerator.Value.ToString();
									break;
								case "linkType":
									myAllLinkType[i]=headEnumerator.Value.ToString();
									break;
								
								case "linkUrl":
									myAllShowFilelLink[i]=headEnumerator.Value.ToString();
									break;
								case "order":
									myAllShowFilelIsOrder[i]=headEnumerator.Value.ToString();
									break;
							}
						}

						string mySearchText="";
						
						int aa=_webPath.IndexOf("?");
						if(int.Parse(aa.ToString())>0)
						{
							aa=_webPath.IndexOf("curpage");
							if(int.Parse(aa.ToString())>0)
							{
								aa=_webPath.IndexOf("curpage");
								int f=(int.Parse(aa.ToString())-1);
								mySearchText=_webPath.Substring(0,f)+"&";
							}
							else
							{
								mySearchText=_webPath.ToString()+"&";
							}

						}
						else
						{
							mySearchText=_webPath.ToString()+"?";
						}
						if(myAllShowFilelIsOrder[i].ToString()!="f")
						{
							aa=myOrders.IndexOf(" "+myAllShowFilelValue[i].ToString() );
					
							if(int.Parse(aa.ToString())>0)
							{
								aa=myOrders.IndexOf("asc");
								if(int.Parse(aa.ToString())>0)
								{
									mySearchText+="&curpage=1";
									if(myOrdersTrue!="" || orders!="")
									{
										// If the URL carries an empty "search_con=&", the current
										// condition is filled in place; otherwise it is cut and
										// re-appended as in the data branch.
										aa=mySearchText.IndexOf("search_con=&");
										if(int.Parse(aa.ToString())>0)
										{
											mySearchText=mySearchText.Replace("search_con=&","search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&");
										}
										else
										{
											aa=mySearchText.IndexOf("search_con");
											if(int.Parse(aa.ToString())>0)
											{
												aa=mySearchText.IndexOf("search_con");
												int f=(int.Parse(aa.ToString())-1);
												mySearchText=mySearchText.Substring(0,f);
												mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
												aa=mySearchText.IndexOf("orders");
												if(int.Parse(aa.ToString())>0)
												{
				
												}
												else
												{
													mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" desc");
												}
											}
											else
											{
												mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
											}
											aa=mySearchText.IndexOf("orders");
											if(int.Parse(aa.ToString())>0)
											{
				
											}
											else
											{
												mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" desc");
											}
										}
										aa=mySearchText.IndexOf("issubmitlink");
										if(int.Parse(aa.ToString())>0)
										{
										}
										else
										{
											mySearchText+="&issubmitlink=submit";
										}
									}
									mySearchText="<a  href=\""+mySearchText+"\">"+myAllShowFieldNames[i]+"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{
									aa=myOrders.IndexOf("desc");
									if(int.Parse(aa.ToString())>0)
									{
										mySearchText+="&curpage=1";
										if(myOrdersTrue!="" || orders!="")
										{
											aa=mySearchText.IndexOf("search_con=&");
											if(int.Parse(aa.ToString())>0)
											{
												mySearchText=mySearchText.Replace("search_con=&","search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&");
											}
											else
											{
												aa=mySearchText.IndexOf("search_con");
												if(int.Parse(aa.ToString())>0)
												{
													aa=mySearchText.IndexOf("search_con");
													int f=(int.Parse(aa.ToString())-1);
													mySearchText=mySearchText.Substring(0,f);
													mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
													aa=mySearchText.IndexOf("orders");
													if(int.Parse(aa.ToString())>0)
													{
				
													}
													else
													{
														mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
													}
												}
												else
												{
													mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
												}
												aa=mySearchText.IndexOf("orders");
												if(int.Parse(aa.ToString())>0)
												{
				
												}
												else
												{
													mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
												}
											}
											aa=mySearchText.IndexOf("issubmitlink");
											if(int.Parse(aa.ToString())>0)
											{
											}
											else
											{
												mySearchText+="&issubmitlink=submit";
											}
										}
										mySearchText="<a  href=\""+mySearchText+"\">"+myAllShowFieldNames[i]+"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								// A non-sorted column in the no-data case also gets an
								// ascending-order link from page 1.
								mySearchText+="&curpage=1";
								if(myOrdersTrue!="" || orders!="")
								{
									aa=mySearchText.IndexOf("search_con=&");
									if(int.Parse(aa.ToString())>0)
									{
										mySearchText=mySearchText.Replace("search_con=&","search_con="+HttpUtility.UrlEncode(mySearch.ToString())+"&");
									}
									else
									{
										aa=mySearchText.IndexOf("search_con");
										if(int.Parse(aa.ToString())>0)
										{
											aa=mySearchText.IndexOf("search_con");
											int f=(int.Parse(aa.ToString())-1);
											mySearchText=mySearchText.Substring(0,f);
											mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
											aa=mySearchText.IndexOf("orders");
											if(int.Parse(aa.ToString())>0)
											{
				
											}
											else
											{
												mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
											}
										}
										else
										{
											mySearchText+="&search_con="+HttpUtility.UrlEncode(mySearch.ToString());
										}
										aa=mySearchText.IndexOf("orders");
										if(int.Parse(aa.ToString())>0)
										{
				
										}
										else
										{
											mySearchText=mySearchText+"&orders="+HttpUtility.UrlEncode(" order by "+myAllShowFilelValue[i].ToString()+" asc");
										}
									}
									aa=mySearchText.IndexOf("issubmitlink");
									if(int.Parse(aa.ToString())>0)
									{
									}
									else
									{
										mySearchText+="&issubmitlink=submit";
									}
								}
								mySearchText="<a  href=\""+mySearchText+"\">"+myAllShowFieldNames[i].ToString()+"</a>";
							}
						}
						else
						{
							mySearchText=myAllShowFieldNames[i];
						}
						if(i==(_htItems.Count-1))
						{
							myCode.Append("<td  width=\""+myAllTableWidth[i]+"\" height=24 class=\"trwhiteend\" align=center>");
						}	
						else
						{
							myCode.Append("<td  width=\""+myAllTableWidth[i]+"\" height=24 class=\"tdboxblack\" align=center>");
						}
						
						myCode.Append(mySearchText.ToString());
						myCode.Append("</td>");
					}
					myCode.Append("</tr> ");
					myCode.Append("</table>");
					// The message says that no matching information was found, and it is followed
					// by a one-pixel rule drawn as a table.
					myCode.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");
					myCode.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
					myCode.Append("\t<tr>");
					myCode.Append("\t\t<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
					myCode.Append("\t</tr>");
					myCode.Append("</table> ");
					myCode.Append("");
				}
				myCode.Append("</td>");
				myCode.Append("</tr>\t");
				// The current condition goes into a hidden search_con field, so the next form post
				// can send it back.
				myCode.Append("<input type=\"hidden\" name=\"search_con\" value=\""+mySearch.ToString()+"\">");
				myCode.Append("</table>");
				myCode.Append("</form>");
				// The script from JavaScript() receives the total row count and the original
				// _webPath, and it is placed after the closing form tag.
				myCode.Append(JavaScript(totalCount.ToString() , _webPath.ToString()));
				// Page data, adapter and command are released, and closeDB runs, only when
				// rendering finished without an exception.
				if (myDataView!= null) 
				{
					myDataView.Dispose();
				}
				if (ds != null) 
				{
					ds.Clear();
					ds.Dispose();
				}
				if (dataAdapter != null) 
				{
					dataAdapter.Dispose();
				}
				if (command != null) 
				{
					command.Dispose();
				}
				dbOperation.closeDB();
				dbOperation=null;
			}
			catch (Exception ex)
			{
				
				// The log records the caller's original _mySql, not the rewritten query, together
				// with the exception source and message. The caller then receives whatever HTML
				// was appended before the failure, which may be empty or cut off partway.
				Log.addErrLog("显示数据列表", "显示数据列表出错![" + ex.Source + "][" + ex.Message +"]sql语句:"+_mySql.ToString()+"");
			}
			return myCode.ToString();
		}
	}
}
