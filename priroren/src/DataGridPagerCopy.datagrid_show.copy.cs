/*
 * Builds one HTML string that shows a paged, sortable list for a SQL query. datagrid_show first
 * checks registration. It then turns the request values in _htItemsRequest into a filter clause
 * (searchConNeed) and an order clause (searchOrders), and splices both into _mySql by cutting it
 * at "where ", "group by " and "order by ". Only the rows of the current page are filled. The
 * column descriptors in _htItems drive the header sort links, how each cell is drawn and the
 * first/previous/next/last links, which carry search_con, orders and issubmitlink forward. Any
 * exception inside the main block is logged and the HTML built so far is returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Collections;
using System.Text;
namespace priroren
{
	public partial class DataGridPagerCopy 
	{
		/// <summary>
		/// Returns either the registration message or the list markup. _htItems holds one Hashtable
		/// per displayed column, and _htItemsRequest holds the request values read by key. A
		/// curpage value that is not an integer makes int.Parse throw before the try block, so that
		/// exception leaves the method instead of being logged.
		/// </summary>
		public string datagrid_show(string _titleName,string _mySql,int _pageSize,string _webPath,string _btnText,ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest)
		{
			#region 验证程序是否注册
			// Registration gate. The drive serial is encoded by myReg and is shown to the user
			// only when myLic.IsReg() returns false. In that case the message is returned and no
			// query runs.
			larkReg.enCodeClass myReg=new larkReg.enCodeClass();
			larkLic.LicClass   myLic=new larkLic.LicClass();
			bool newCheck=false;
			string Reginfo=myReg.DriveSerial();
			object regSerial=Reginfo;
			// Reginfo is replaced by its encoded form, and that encoded form is what the message
			// shows.
			Reginfo=myReg.enCodeValue(ref regSerial);
			newCheck=myLic.IsReg();
			myLic=null;
			myReg=null;
			if(!newCheck)
			{return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+Reginfo.ToString()+"</font><br>联系人：李先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!";}
			#endregion
			// These six parallel arrays hold one slot per column descriptor in _htItems. Index i
			// means the same column in every array, and the data cells later index these arrays by
			// DataTable column position.
			string[] tdWidth=new string[_htItems.Count];
			string[] tdShowFieldName=new string[_htItems.Count];
			string[] tdShowFieldValue=new string[_htItems.Count];
			string[] tdShowLinkType=new string[_htItems.Count];
			string[] tdShowLinkUrl=new string[_htItems.Count];
			string[] tdShowOrder=new string[_htItems.Count];
			int curpage=1;			
			string searchOrders="";
			string searchConNeed="";
			string searchOrdersCon="";
			string searchText="";
			string searchCondition="";
			string searchOrdersRequest="";
			string searchCurpage="";
			string searchField="";
			string searchIssubmit="";
			string issubmitlink="";
			// Only the listed keys are copied. Any other request key is ignored, and a missing key
			// leaves its variable as an empty string.
			foreach(DictionaryEntry de in _htItemsRequest)
			{
				string key= de.Key.ToString();
				switch(key)
				{
					case "issubmitlink":
						issubmitlink=de.Value.ToString();
						break;
					case "issubmit":
						searchIssubmit=de.Value.ToString();
						break;
					case "search_con":
						searchOrdersCon=de.Value.ToString();
						break;						
					// When " and" occurs after the first character, the last four characters are
					// removed. So "name='x' and" becomes "name='x'", which lets the field be
					// wrapped in parentheses below.
					case "s_field":
						if(de.Value.ToString().Length>0)
						{
							string myTmp=de.Value.ToString();
							int myIndex;
							myIndex=myTmp.IndexOf(" and");
							if(myIndex>0)
							{
								searchField=de.Value.ToString().Substring(0,de.Value.ToString().Length-4);
							}
							else
							{
								searchField=de.Value.ToString();
							}
						}
						break;
					case "s_condition":
						searchCondition=de.Value.ToString();
						break;
					case "search":
						searchText=de.Value.ToString();
						break;
					case "curpage":
						searchCurpage=de.Value.ToString();
						break;
					case "orders":
						searchOrdersRequest=de.Value.ToString();
						break;					
					default:
						break;
				}
			}
			//取得查询条件
			if(searchOrdersCon.ToString()=="")
			{
				if(searchField.ToString()!="")
				{
				      // The leading spaces matter: the check further down looks for "where " at an
				      // index greater than 0, and lower-casing turns "Where" into "where".
				      searchConNeed="  Where ("+searchField.ToString()+")";
				}
				else
				{
					searchConNeed="";
				}
			}
			else
			{
				if(searchText.ToString()!="")
				{
					if(searchField.ToString()!="")
					{
					    searchConNeed="   and ("+searchField.ToString()+")";
					}
					else
					{
					    searchConNeed="";
					}

				}
				else
				{
					if(searchIssubmit=="")
					{
					     searchConNeed=searchOrdersCon.ToString();
					}
					else
					{
						if(searchField.ToString()!="")
						{
							searchConNeed="   where ("+searchField.ToString()+")";
						}
						else
						{
							searchConNeed="";
						}
					}
				}
			}
			// Page numbers start at 1. A value of 0 or less gives a negative start record for
			// Fill, which throws inside the try and ends in the log.
			if(searchCurpage=="")
				curpage=1;
			else
				curpage=int.Parse(searchCurpage);
			//取得当前页数			
			if(searchOrdersRequest.ToString()=="")
			{
				searchOrders="";
			}
			else
			{
				searchOrders=searchOrdersRequest.ToString();
			}
			//取得排序变量为前台显示格式；
			int myindex= _mySql.ToLower().IndexOf("group by ");
			string mysql_2="";
			string mysql_1="";
			if(myindex>0)
			{
				mysql_1=_mySql.ToLower().Substring(0,myindex);
				mysql_2=_mySql.Substring(myindex,_mySql.Length-myindex);
			}
			// mysql_3 keeps the original text from "order by " to the end. If there is no group
			// by, mysql_1 becomes the text before it.
			myindex= _mySql.ToLower().IndexOf("order by ");
			string mysql_3="";
			if(myindex>0)
			{
				if(mysql_1=="")
				{
					mysql_1=_mySql.ToLower().Substring(0,myindex);
				}
				mysql_3=_mySql.Substring(myindex,_mySql.Length-myindex);
			}
			else
			{
				// With neither clause present, the whole query is lower-cased into mysql_1.
				if(mysql_1=="")
				{mysql_1=_mySql.ToLower().ToString();}
			}
			// An order clause sent with the request replaces the query's own order by.
			if(searchOrders.ToString()!="")
			{
				mysql_3=searchOrders.ToString();
			}
			// Splits the head at "where ". mysql_3_1 is the select/from part, and mysql_1_1 is the
			// query's own condition without the six characters "where ".
			myindex= mysql_1.IndexOf("where ");
			string mysql_3_1="";
			string mysql_1_1="";
			if(myindex>0)
			{
				mysql_3_1=mysql_1.Substring(0,myindex);
				mysql_1_1=mysql_1.Substring(myindex+6,mysql_1.Length-myindex-6)+" ";
			}
			else
			{
				mysql_3_1=mysql_1.ToString();
			}
			string mysql="";
			// Example: for "select id,name from t where a=1 order by id" with searchField "name
			// like '%x%'" and no search_con, the filter is "  Where (name like '%x%')". "where "
			// is found at index 2, so the result is "select id,name from t   Where (name like
			// '%x%') and a=1 ... order by id".
			if(mysql_1_1!="")
			{
				if(searchConNeed.ToLower().IndexOf("where ")>0)
				{
					mysql=mysql_3_1+searchConNeed.ToString()+" and "+mysql_1_1+" "+mysql_2+" "+mysql_3;
				}
				else
				{
					mysql=mysql_3_1+searchConNeed.ToString()+" where "+mysql_1_1+"  "+mysql_2+" "+mysql_3;
				}
			}
			else
			{
				// When the query has no own condition, the filter is appended directly after the
				// select/from part.
				mysql=mysql_3_1+searchConNeed.ToString()+"  "+mysql_2+" "+mysql_3;
			}
			// Blanks every slot so that keys missing from a descriptor read as "" rather than
			// null. The .ToString() calls and comparisons below rely on this.
			for(int i=0;i<_htItems.Count;i++)
			{
				tdWidth[i]="";
				tdShowFieldName[i]="";
				tdShowFieldValue[i]="";
				tdShowLinkType[i]="";
				tdShowLinkUrl[i]="";
				tdShowOrder[i]="";
			}
			string mySttr="";
			StringBuilder sb=new StringBuilder();
			try
			{
				int i=0;
				int x=0;
				int y=0;
				DataAccess myADB=new DataAccess();
				SqlCommand myCommand=new SqlCommand(mysql,myADB.Connection );
				myCommand.Connection=myADB.Connection;
				myCommand.CommandText=mysql;           
				SqlDataAdapter myDataAdapter =new SqlDataAdapter(myCommand);
				DataSet myDataSet=new DataSet();
				// Fill keeps only the window for the current page. For example, page 3 with size
				// 20 keeps records 40 to 59 under the table name ListTable.
				myDataAdapter.Fill(myDataSet,(curpage-1)*_pageSize,_pageSize,"ListTable");
				DataView myDV=myDataSet.Tables[0].DefaultView;
				// The total is counted with a separate call on the same assembled SQL, so it
				// covers all pages and not just the filled window.
				int vmyDVCount=myADB.GetRecordCount(mysql);
				int myTotalPage=0;
				// This is ceiling division. 45 rows with page size 20 give 2 pages with a
				// remainder of 5, so 3 pages. 40 rows give 2 pages. A page size of 0 throws here
				// and ends in the catch.
				if(vmyDVCount%_pageSize>0)
				{
					myTotalPage=(vmyDVCount/_pageSize)+1;
				}
				else
				{
					myTotalPage=(vmyDVCount/_pageSize);
				}

				// ch becomes the form action. Outside search mode it is _webPath unchanged.
				string ch=_webPath.ToString();
				if(issubmitlink!=""||searchIssubmit!="")
				{
					// Cutting at the index minus one also drops the separator before "curpage". So
					// "list.aspx?id=5&curpage=2" becomes "list.aspx?id=5".
					i=_webPath.IndexOf("curpage");
					
					if(int.Parse(i.ToString())>0)
					{
						i=_webPath.IndexOf("curpage");
						x=int.Parse(i.ToString())-1;
						ch=_webPath.Substring(0,x);
					}
					// If search_con is already in the URL, it is cut off and not re-added here;
					// the hidden search_con field at the end of the form carries it instead.
					// Otherwise the current filter is appended URL-encoded.
					i=ch.IndexOf("search_con");
					if(int.Parse(i.ToString())>0)
					{
						i=ch.IndexOf("search_con");
						x=int.Parse(i.ToString())-1;
						ch=ch.Substring(0,x);
					}
					else
					{
						ch=ch+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
					}
					// The current orders value is always re-appended, whether or not an earlier
					// one was cut away.
					i=ch.IndexOf("orders");
					if(int.Parse(i.ToString())>0)
					{
						i=ch.IndexOf("orders");
						x=int.Parse(i.ToString())-1;
						ch=ch.Substring(0,x);
						ch=ch+"&orders="+HttpUtility.UrlEncode(searchOrders.ToString());
					}
					else
					{
						ch=ch+"&orders="+HttpUtility.UrlEncode(searchOrders.ToString());
					}
					// issubmitlink=submit is added once, so that later requests keep taking the
					// search-mode branches.
					i=ch.IndexOf("issubmitlink");
					if(int.Parse(i.ToString())>0)
					{}
					else
					{
						ch=ch+"&issubmitlink=submit";
					}
				}
				// The form posts back to the rebuilt URL, and the go-to-page box below is
				// submitted with it.
				sb.Append("<form action=\""+ch+"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				sb.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				// The search text is echoed above the grid only when one was sent.
				if(searchText!="")
				{
					sb.Append(" <tr>");
					sb.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>");
					sb.Append("	<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
					sb.Append(" </tr>");
				}
				sb.Append(" <tr>");
				// The total count comes from GetRecordCount. _btnText is inserted as raw markup.
				sb.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有"+vmyDVCount.ToString()+"条信息</div></td>");
				sb.Append("	<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">"+_btnText+"    </p></TD>");
				sb.Append(" </tr>");
				sb.Append("</table>");
				sb.Append("<table width=\""+_tableWidth.ToString()+"\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
				sb.Append("<tr>");
				sb.Append("	<td align=left>");
				//显示列表标题头
				if(vmyDVCount>0)
				{
					sb.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
				    sb.Append("<tr class = \"trback\"> ");

					// Reads each column descriptor by key. A descriptor that is not a Hashtable
					// makes ht null, and the foreach then throws into the catch.
					for(i=0;i<_htItems.Count;i++)
					{
						Hashtable ht=(_htItems[i] as Hashtable);
						foreach(DictionaryEntry de in ht)
						{
							string key= de.Key.ToString();
							switch(key)
							{
								case "tableWidth":
									tdWidth[i]=de.Value.ToString();
									break;
								case "showFieldName":
									tdShowFieldName[i]=de.Value.ToString();
									break;
								case "showFieldValue":
									tdShowFieldValue[i]=de.Value.ToString();
									break;
								case "linkType":
									tdShowLinkType[i]=de.Value.ToString();
									break;
								case "linkUrl":
									tdShowLinkUrl[i]=de.Value.ToString();
									break;
								case "order":
									tdShowOrder[i]=de.Value.ToString();
									break;
								default:
									break;
							}
						}
						mySttr="";
						// Base link for a header: _webPath without its curpage part followed by
						// "&", or _webPath followed by "?" when it has no query string.
						x=_webPath.IndexOf("?");
						if(int.Parse(x.ToString())>0)
						{
							x=_webPath.IndexOf("curpage");
						    if(int.Parse(x.ToString())>0)
						    {
							    x=_webPath.IndexOf("curpage");
							    y=int.Parse(x.ToString())-1;
							    mySttr=_webPath.Substring(0,y)+"&";
						    }
						    else
						    {
							    mySttr=_webPath.ToString()+"&";
						    }
						}
						else
						{
						    mySttr=_webPath.ToString()+"?";
						}
						// An "order" value of "f" shows plain header text. For any other value the
						// header links back to page 1 with a new sort order.
						if(tdShowOrder[i].ToString()!="f")
						{
							// The column counts as the current sort column when " "+field occurs
							// in searchOrders. For example, " order by name asc" matches field
							// "name", so the link requests " order by name desc" and shows the
							// down arrow.
							x=searchOrders.IndexOf(" "+tdShowFieldValue[i].ToString());
							if(int.Parse(x.ToString())>0)
							{
								// "asc" is searched in the whole clause, so the direction is taken
								// from searchOrders as a whole, not per column.
								x=searchOrders.IndexOf("asc");
								if(int.Parse(x.ToString())>0)
								{
									mySttr=mySttr+"&curpage=1";
									// An existing search_con is cut off and replaced with the
									// current filter. The orders value is appended only when the
									// URL has none.
									x=mySttr.IndexOf("search_con");
									if(int.Parse(x.ToString())>0)
									{
										x=mySttr.IndexOf("search_con");
										y=int.Parse(x.ToString())-1;
										mySttr=mySttr.Substring(0,y);
										mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
										x=mySttr.IndexOf("orders");
										if(int.Parse(x.ToString())>0)
										{}
										else
										{
											mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" desc");
										}
									}
									else
									{
										mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
									}
									x=mySttr.IndexOf("orders");
									if(int.Parse(x.ToString())>0)
									{}
									else
									{
										mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" desc");
									}
									// issubmitlink is carried only while in search mode and only
									// if the URL lacks it.
									if(issubmitlink!=""||searchIssubmit!="")
									{
										x=mySttr.IndexOf("issubmitlink");
										if(int.Parse(x.ToString())>0)
										{}
										else
										{
											mySttr=mySttr+"&issubmitlink=submit";
										}
									}
									mySttr=@"<a  href=""" + mySttr + @""">" + tdShowFieldName[i] + @"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{
									// Current order is descending, so the link requests ascending
									// and shows the up arrow.
									x=searchOrders.IndexOf("desc");
									if(int.Parse(x.ToString())>0)
									{
										mySttr=mySttr+"&curpage=1";
										x=mySttr.IndexOf("search_con");
										if(int.Parse(x.ToString())>0)
										{
											x=mySttr.IndexOf("search_con");
											y=int.Parse(x.ToString())-1;
											mySttr=mySttr.Substring(0,y);
											mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
											x=mySttr.IndexOf("orders");
											if(int.Parse(x.ToString())>0)
											{}
											else
											{
												mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" asc");
											}
										}
										else
										{
											mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
										}
										x=mySttr.IndexOf("orders");
										if(int.Parse(x.ToString())>0)
										{}
										else
										{
											mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" asc");
										}
										if(issubmitlink!=""||searchIssubmit!="")
										{
											x=mySttr.IndexOf("issubmitlink");
											if(int.Parse(x.ToString())>0)
											{}
											else
											{
												mySttr=mySttr+"&issubmitlink=submit";
											}
										}
										mySttr=@"<a  href=""" + mySttr + @""">" + tdShowFieldName[i] + @"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								// A sortable column that is not the current sort column always
								// links to an ascending sort on its own field.
								mySttr=mySttr+"&curpage=1";
								x=mySttr.IndexOf("search_con");
								if(int.Parse(x.ToString())>0)
								{
									x=mySttr.IndexOf("search_con");
									y=int.Parse(x.ToString())-1;
									mySttr=mySttr.Substring(0,y);
									mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
									x=mySttr.IndexOf("orders");
									if(int.Parse(x.ToString())>0)
									{}
									else
									{
										mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" asc");
									}
								}
								else
								{
									mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
								}
								x=mySttr.IndexOf("orders");
								if(int.Parse(x.ToString())>0)
								{}
								else
								{
									mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" asc");
								}
								if(issubmitlink!=""||searchIssubmit!="")
								{
									x=mySttr.IndexOf("issubmitlink");
									if(int.Parse(x.ToString())>0)
									{}
									else
									{
										mySttr=mySttr+"&issubmitlink=submit";
									}
								}
								mySttr=@"<a  href=""" + mySttr + @""">" + tdShowFieldName[i].ToString() + @"</a>";
							}
						}
						else
						{
							mySttr=tdShowFieldName[i];
						}
						// The last header cell uses class trwhiteend, and all others use tdblack.
						if(i==_htItems.Count-1)
						{
							sb.Append(@"<td  width=""" + tdWidth[i] + @""" height=24 class=""trwhiteend"" align=center>");
						}
						else
						{
							sb.Append(@"<td  width=""" + tdWidth[i] + @""" height=24 class=""tdblack"" align=center>");
						}
					    sb.Append(mySttr.ToString());
					    sb.Append("</td>");
					}
					sb.Append("</tr> ");
					//生成数据行
					for(int mi=0;mi<myDV.Table.Rows.Count;mi++)
					{
						sb.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#F0F0F0';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");

						// Cells follow the DataTable's column order and use that index into the
						// descriptor arrays. _htItems therefore needs at least as many entries as
						// the result has columns; otherwise the exception reaches the catch.
						for(int myi=0;myi<myDV.Table.Columns.Count;myi++)
						{
							// The last row uses trlineback and trboxblack so that it gets
							// different borders. Its last cell is also styled separately, just as
							// the header's last cell is.
							if(mi==myDV.Table.Rows.Count-1)
							{
								if(myi==myDV.Table.Columns.Count-1)
								{
									sb.Append("<td width=\"" + tdWidth[myi].ToString() + "\" class='trlineback'  align='center' height='20' >");}
								else
								{
									sb.Append("<td width=\"" + tdWidth[myi].ToString() + "\" class='trboxblack'  align='center' height='20' >");}
							}
							else
							{
								if(myi==myDV.Table.Columns.Count-1)
								{
									sb.Append("<td width=\"" + tdWidth[myi].ToString() + "\" class='trwhiteend'  align='center' height='20' >");}
								else
								{
									sb.Append("<td width=\"" + tdWidth[myi].ToString() + "\" class='tdblack'  align='center' height='20' >");}
							}
							// linkType selects how the cell is drawn. An unknown type leaves the
							// cell empty.
							switch (tdShowLinkType[myi].ToString())
							{
								// A linkUrl containing "|" after its first character is treated as
								// "base|name*field". For "view.aspx|id*id", mfi is 1, so both the
								// parameter name and the column are element 1 of the "*" split,
								// giving view.aspx?id=<that row's id, URL-encoded>. Each pass
								// overwrites mySttr, so the last segment decides the link.
								case "href":
									//检测是否有多条链接
									
									if(tdShowLinkUrl[myi].ToString().IndexOf("|",0,tdShowLinkUrl[myi].ToString().Length-1)>0)
									{

										string[] myLinkUrlMore=tdShowLinkUrl[myi].Split('|');
										for(int mfi=1;mfi<myLinkUrlMore.Length;mfi++)
										{
											string[] myLinkUrlMore1=myLinkUrlMore[mfi].Split('*');
											if(myLinkUrlMore[0].IndexOf("?",0,myLinkUrlMore[0].Length-1)>0)
											{
												mySttr=myLinkUrlMore[0].ToString()+"&"+myLinkUrlMore1[mfi].ToString()+"="+HttpUtility.UrlEncode(myDV.Table.Rows[mi][myLinkUrlMore1[1]].ToString());
											}
											else
											{
                                              mySttr=myLinkUrlMore[0].ToString()+"?"+myLinkUrlMore1[mfi].ToString()+"="+HttpUtility.UrlEncode(myDV.Table.Rows[mi][myLinkUrlMore1[1]].ToString());
											}
										}
									}
									else
									{
										// Without "|", the link is the fixed linkUrl. An empty
										// linkUrl makes the count argument -1, which throws into
										// the catch.
										mySttr=tdShowLinkUrl[myi].ToString();
									}
									sb.Append(" <A  href='"+mySttr.ToString()+"'>"+myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()]+"</A>&nbsp;");

									break;
								// Same link rules as "href", but the anchor opens in a new window.
								case "href1":
									//检测是否有多条链接
									
									if(tdShowLinkUrl[myi].ToString().IndexOf("|",0,tdShowLinkUrl[myi].ToString().Length-1)>0)
									{

										string[] myLinkUrlMore=tdShowLinkUrl[myi].Split('|');
										for(int mfi=1;mfi<myLinkUrlMore.Length;mfi++)
										{
											string[] myLinkUrlMore1=myLinkUrlMore[mfi].Split('*');
											if(myLinkUrlMore[0].IndexOf("?",0,myLinkUrlMore[0].Length-1)>0)
											{
												mySttr=myLinkUrlMore[0].ToString()+"&"+myLinkUrlMore1[mfi].ToString()+"="+HttpUtility.UrlEncode(myDV.Table.Rows[mi][myLinkUrlMore1[1]].ToString());
											}
											else
											{
												mySttr=myLinkUrlMore[0].ToString()+"?"+myLinkUrlMore1[mfi].ToString()+"="+HttpUtility.UrlEncode(myDV.Table.Rows[mi][myLinkUrlMore1[1]].ToString());
											}
										}
									}
									else
									{
										mySttr=tdShowLinkUrl[myi].ToString();
									}
									sb.Append(" <A  href='"+mySttr.ToString()+"' target='_blank' >"+myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()+"</A>&nbsp;");

									break;
								// The cell value is split on commas and each item becomes its own
								// popup label that opens linkUrl plus that item. For "a,b",
								// splitting "a,b," gives a, b and an empty string, and the loop
								// stops before the empty one.
								case "href3":
									mySttr=tdShowLinkUrl[myi].ToString();
									string myhtatVal=myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString();
									string[] arrayLinkUrl=(myhtatVal+",").Split(',');
									if(arrayLinkUrl.Length<1)
									{
										System.Random vRd = new Random();
										string myJsString="window.open('"+mySttr.ToString()+myhtatVal+"','showx"+vRd.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
										vRd=null;
										sb.Append("&nbsp;<label style='cursor:hand' onclick=\""+myJsString+"\" class=\"linkdetail\" >"+myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()+"</label>&nbsp;");
									}
									else
									{
										for(int myJi=0;myJi<arrayLinkUrl.Length-1;myJi++)
										{
											System.Random vRd = new Random();
											// The window name is "showx" plus a random digit from
											// 0 to 9, so a popup may reuse a window opened
											// earlier.
											string myJsString="window.open('"+mySttr.ToString()+arrayLinkUrl[myJi].ToString()+"','showx"+vRd.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
											vRd=null;
											if(myJi==0)
											{
												sb.Append("&nbsp;<label style='cursor:hand' onclick=\""+myJsString+"\" class=\"linkdetail\" >"+arrayLinkUrl[myJi].ToString()+"</label>&nbsp;");
											}
											else
											{
												// Items after the first are separated by a comma and
												// a line break.
												sb.Append(",<br>&nbsp;<label style='cursor:hand' onclick=\""+myJsString+"\" class=\"linkdetail\" >"+arrayLinkUrl[myJi].ToString()+"</label>&nbsp;");
											}
										}
									}
									break;
								// Same link rules as "href", but the URL opens through window.open
								// in a 516x400 popup instead of being followed.
								case "href2":
									if(tdShowLinkUrl[myi].ToString().IndexOf("|",0,tdShowLinkUrl[myi].ToString().Length-1)>0)
									{

										string[] myLinkUrlMore=tdShowLinkUrl[myi].Split('|');
										for(int mfi=1;mfi<myLinkUrlMore.Length;mfi++)
										{
											string[] myLinkUrlMore1=myLinkUrlMore[mfi].Split('*');
											if(myLinkUrlMore[0].IndexOf("?",0,myLinkUrlMore[0].Length-1)>0)
											{
												mySttr=myLinkUrlMore[0].ToString()+"&"+myLinkUrlMore1[mfi].ToString()+"="+HttpUtility.UrlEncode(myDV.Table.Rows[mi][myLinkUrlMore1[1]].ToString());
											}
											else
											{
												mySttr=myLinkUrlMore[0].ToString()+"?"+myLinkUrlMore1[mfi].ToString()+"="+HttpUtility.UrlEncode(myDV.Table.Rows[mi][myLinkUrlMore1[1]].ToString());
											}
										}
									}
									else
									{
										mySttr=tdShowLinkUrl[myi].ToString();
									}
									System.Random myRd = new Random();
									string myJsString3="window.open('"+mySttr.ToString()+"','showx"+myRd.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
									myRd=null;
									sb.Append(" <A  href=# onclick=\""+myJsString3+"\" class=\"linkdetail\" >"+myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()+"</A>&nbsp;");
									break;
								// DateTime.Parse uses the current culture, and a value it cannot
								// read throws into the catch. The "t" format gives the first
								// character of the AM/PM designator.
								case "datetime":
									mySttr=System.DateTime.Parse(myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()).ToString("yyyy-MM-dd t");
									sb.Append(mySttr.ToString()+"&nbsp;");
									break;
								case "date":
									mySttr=System.DateTime.Parse(myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()).ToString("yyyy-MM-dd");
									sb.Append(mySttr.ToString()+"&nbsp;");
									break;
								// The checkbox name is "checkbox" followed by the field value, and
								// the value attribute repeats that field value.
								case "checkbox":
									mySttr="<input type=checkbox name='checkbox"+myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()+"' value=\""+myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()+"\">";
									sb.Append(mySttr.ToString()+"&nbsp;");
									break;
								// showAttFile is called with an empty string, and nothing is
								// written into sb for this cell here.
								case "file":
									showAttFile("");
									break;
								case "new":
									// The marker image depends on the column whose field sits at
									// position Columns.Count-2 in the descriptors, compared with
									// the literal "未读".
									if(myDV.Table.Rows[mi][tdShowFieldValue[myDV.Table.Columns.Count-2].ToString()].ToString()=="未读")
									{
										sb.Append("<img border=0 src=\"images/new_1.gif\"");
									}
									if(myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()!="")
									{
										sb.Append(myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()+"&nbsp;");
									}
									else
									{
										sb.Append("&nbsp;");
									}
									break;
								// The attachment icon is drawn for every row, whatever the field
								// holds.
								case "attach":

									sb.Append("<img border=0 src=\"images/mail.gif\"");
									break;
								case "status":
									sb.Append(myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()+"&nbsp;");
									break;
								// A descriptor without linkType lands here: the value is shown as
								// text, and an empty value gives a non-breaking space.
								case "":
									if(myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()!="")
									{
										sb.Append(myDV.Table.Rows[mi][tdShowFieldValue[myi].ToString()].ToString()+"&nbsp;");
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
					// The pager is drawn only when there is at least one page.
					if(myTotalPage>0)
					{
						sb.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
						sb.Append("<tr> <td align=\"right\">");
						string linkAddstr3="";
						string linkAddstr4="";
						string linkAddstr1="";
						string linkAddstr2="";
						string oldStr="";
						string oldStrPre="";
						string oldStrNext="";
						string oldStrLast="";
						string oldPage="";
						// oldPage is built the same way as the header base link: _webPath without
						// curpage, ending in "&" or "?".
						i=_webPath.IndexOf("?");
						if(int.Parse(i.ToString())>0)
						{
							i=_webPath.IndexOf("curpage");
							if(int.Parse(i.ToString())>0)
							{
								i=_webPath.IndexOf("curpage");
								x=int.Parse(i.ToString())-1;
								oldPage=_webPath.Substring(0,x)+"&";
							}
							else
							{
								oldPage=_webPath.ToString()+"&";
							}
						}
						else
						{
							oldPage=_webPath.ToString()+"?";
						}
						// In search mode, all four links start with "&curpage=". The current
						// filter replaces any search_con already in the URL, orders is added when
						// the URL lacks it, and issubmitlink is added when missing.
						if(issubmitlink!=""||searchIssubmit!="")
						{
							x=oldPage.IndexOf("search_con");
							if(int.Parse(x.ToString())>0)
							{
								x=oldPage.IndexOf("search_con");
								y=int.Parse(x.ToString())-1;
								oldPage=oldPage.Substring(0,y);
								linkAddstr3=oldPage+"&curpage=1&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								// For example, with curpage 2 and 5 pages, the first, previous,
								// next and last links request pages 1, 1, 3 and 5.
								linkAddstr1=oldPage+"&curpage="+(curpage-1)+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr2=oldPage+"&curpage="+(curpage+1)+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr4=oldPage+"&curpage="+myTotalPage+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
							}
							else
							{
								linkAddstr3=oldPage+"&curpage=1&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr1=oldPage+"&curpage="+(curpage-1)+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr2=oldPage+"&curpage="+(curpage+1)+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr4=oldPage+"&curpage="+myTotalPage+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
							}
							x=oldPage.IndexOf("orders");
							if(int.Parse(x.ToString())>0)
							{}
							else
							{
								linkAddstr3=linkAddstr3+"&orders="+HttpUtility.UrlEncode(searchOrders.ToString())+"&";
								linkAddstr1=linkAddstr1+"&orders="+HttpUtility.UrlEncode(searchOrders.ToString())+"&";
								linkAddstr2=linkAddstr2+"&orders="+HttpUtility.UrlEncode(searchOrders.ToString())+"&";
								linkAddstr4=linkAddstr4+"&orders="+HttpUtility.UrlEncode(searchOrders.ToString())+"&";
							}
							x=linkAddstr3.IndexOf("issubmitlink");
							if(int.Parse(x.ToString())>0)
							{}
							else
							{
								linkAddstr3=linkAddstr3+"issubmitlink=submit&";
								linkAddstr1=linkAddstr1+"issubmitlink=submit&";
								linkAddstr2=linkAddstr2+"issubmitlink=submit&";
								linkAddstr4=linkAddstr4+"issubmitlink=submit&";
							}
						}
						else
						{
							// Outside search mode the links have the same shape, but there is no
							// leading "&" and no issubmitlink.
							x=oldPage.IndexOf("search_con");
							if(int.Parse(x.ToString())>0)
							{
								x=oldPage.IndexOf("search_con");
								y=int.Parse(x.ToString())-1;
								oldPage=oldPage.Substring(0,y);
								linkAddstr3=oldPage+"curpage=1&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr1=oldPage+"curpage="+(curpage-1)+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr2=oldPage+"curpage="+(curpage+1)+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr4=oldPage+"curpage="+myTotalPage+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
							}
							else
							{
								linkAddstr3=oldPage+"curpage=1&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr1=oldPage+"curpage="+(curpage-1)+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr2=oldPage+"curpage="+(curpage+1)+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
								linkAddstr4=oldPage+"curpage="+myTotalPage+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&";
							}
							x=oldPage.IndexOf("orders");
							if(int.Parse(x.ToString())>0)
							{}
							else
							{
								linkAddstr3=linkAddstr3+"orders="+HttpUtility.UrlEncode(searchOrders.ToString())+"&";
								linkAddstr1=linkAddstr1+"orders="+HttpUtility.UrlEncode(searchOrders.ToString())+"&";
								linkAddstr2=linkAddstr2+"orders="+HttpUtility.UrlEncode(searchOrders.ToString())+"&";
								linkAddstr4=linkAddstr4+"orders="+HttpUtility.UrlEncode(searchOrders.ToString())+"&";
							}
						}
						oldStr="<a href=\""+linkAddstr3.ToString()+"\"><img src='images/first.gif' border=0  width='8' height='8'  title='第一页' ></a>&nbsp;";
						oldStrPre="<a href=\""+linkAddstr1.ToString()+"\"><img src='images/pre.gif' border=0  width='8' height='8'  title='上页' ></a>&nbsp;";
						oldStrNext="<a href=\""+linkAddstr2.ToString()+"\"><img src='images/next.gif' border=0  width='8' height='8'  title='下页' ></a>&nbsp;";
						oldStrLast="<a href=\""+linkAddstr4.ToString()+"\"><img src='images/last.gif' border=0  width='8' height='8'  title='最后页' ></a>&nbsp;";
						// On page 1 the first and previous icons are shown without links. On the
						// last page next and last lose theirs, and a single page disables all
						// four.
						if(curpage==1)
						{
							oldStr="<img src='images/first.gif' border=0  width='8' height='8'  title='第一页' >&nbsp;";
							oldStrPre="<img src='images/pre.gif' width='8' height='8'   title='上页'>&nbsp;";
						}
						if(myTotalPage==curpage)
						{
							oldStrNext="<img src='images/next.gif' border=0  width='8' height='8'  title='下页' >&nbsp;";
							oldStrLast="<img src='images/last.gif' border=0  width='8' height='8'  title='最后页' >&nbsp;";
						}
						String goStr="";
						// The text box is named curpage, so submitting the form sends the typed
						// page number. The maxlength of 3 limits input to page 999.
						goStr="&nbsp;第&nbsp;"+curpage+"&nbsp;页&nbsp;转 <input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">页/"+myTotalPage+"页";
						sb.Append(oldStr.ToString()+"&nbsp;"+oldStrPre.ToString()+"&nbsp;"+oldStrNext.ToString()+"&nbsp;"+oldStrLast.ToString()+"&nbsp;"+goStr.ToString()+"&nbsp;");
						sb.Append("</td>");
						sb.Append("</tr>");
						sb.Append("</table>");
						sb.Append("");
					}
				}
				else
				{
					// With no rows, only the header row, a no-data notice and a one-pixel rule are
					// drawn. The header links are still built so that the sort order can be
					// changed.
					sb.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					sb.Append("<tr class = \"trback\"> ");

					for(i=0;i<_htItems.Count;i++)
					{
						Hashtable ht=(_htItems[i] as Hashtable);
						foreach(DictionaryEntry de in ht)
						{
							string key= de.Key.ToString();
							switch(key)
							{
								case "tableWidth":
									tdWidth[i]=de.Value.ToString();
									break;
								case "showFieldName":
									tdShowFieldName[i]=de.Value.ToString();
									break;
								case "showFieldValue":
									tdShowFieldValue[i]=de.Value.ToString();
									break;
								case "linkType":
									tdShowLinkType[i]=de.Value.ToString();
									break;
								case "linkUrl":
									tdShowLinkUrl[i]=de.Value.ToString();
									break;
								case "order":
									tdShowOrder[i]=de.Value.ToString();
									break;
								default:
									break;
							}
						}
						mySttr="";
						x=_webPath.IndexOf("?");
						if(int.Parse(x.ToString())>0)
						{
							x=_webPath.IndexOf("curpage");
							if(int.Parse(x.ToString())>0)
							{
								x=_webPath.IndexOf("curpage");
								y=int.Parse(x.ToString())-1;
								mySttr=_webPath.Substring(0,y)+"&";
							}
							else
							{
								mySttr=_webPath.ToString()+"&";
							}
						}
						else
						{
							mySttr=_webPath.ToString()+"?";
						}
						if(tdShowOrder[i].ToString()!="f")
						{
							x=searchOrders.IndexOf(" "+tdShowFieldValue[i].ToString());
							if(int.Parse(x.ToString())>0)
							{
								x=searchOrders.IndexOf("asc");
								if(int.Parse(x.ToString())>0)
								{
									mySttr=mySttr+"&curpage=1";
									// In this branch the search_con and orders handling runs only
									// in search mode. An empty "search_con=&" is filled in place
									// with the current filter.
									if(issubmitlink!=""||searchIssubmit!="")
									{
										x=mySttr.IndexOf("search_con=&");
										if(int.Parse(x.ToString())>0)
										{
											mySttr=mySttr.Replace("search_con=&","search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&");
										}
										else
										{
											x=mySttr.IndexOf("search_con");
											if(int.Parse(x.ToString())>0)
											{
												x=mySttr.IndexOf("search_con");
												y=int.Parse(x.ToString())-1;
												mySttr=mySttr.Substring(0,y);
												mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
												x=mySttr.IndexOf("orders");
												if(int.Parse(x.ToString())>0)
												{}
												else
												{
													mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" desc");
												}
											}
											else
											{
												mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
											}
											x=mySttr.IndexOf("orders");
											if(int.Parse(x.ToString())>0)
											{}
											else
											{
												mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" desc");
											}
										}
										x=mySttr.IndexOf("issubmitlink");
										if(int.Parse(x.ToString())>0)
										{}
										else
										{
											mySttr=mySttr+"&issubmitlink=submit";
										}
									}
									mySttr=@"<a  href=""" + mySttr + @""">" + tdShowFieldName[i] + @"</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
								}
								else
								{
									x=searchOrders.IndexOf("desc");
									if(int.Parse(x.ToString())>0)
									{
										mySttr=mySttr+"&curpage=1";
										if(issubmitlink!=""||searchIssubmit!="")
										{
											x=mySttr.IndexOf("search_con=&");
											if(int.Parse(x.ToString())>0)
											{
												mySttr=mySttr.Replace("search_con=&","search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&");
											}
											else
											{
												x=mySttr.IndexOf("search_con");
												if(int.Parse(x.ToString())>0)
												{
													x=mySttr.IndexOf("search_con");
													y=int.Parse(x.ToString())-1;
													mySttr=mySttr.Substring(0,y);
													mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
													x=mySttr.IndexOf("orders");
													if(int.Parse(x.ToString())>0)
													{}
													else
													{
														mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" asc");
													}
												}
												else
												{
													mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
												}
												x=mySttr.IndexOf("orders");
												if(int.Parse(x.ToString())>0)
												{}
												else
												{
													mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" asc");
												}
											}
											x=mySttr.IndexOf("issubmitlink");
											if(int.Parse(x.ToString())>0)
											{}
											else
											{
												mySttr=mySttr+"&issubmitlink=submit";
											}
										}
										mySttr=@"<a  href=""" + mySttr + @""">" + tdShowFieldName[i] + @"</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
									}
								}
							}
							else
							{
								mySttr=mySttr+"&curpage=1";
								if(issubmitlink!=""||searchIssubmit!="")
								{
									x=mySttr.IndexOf("search_con=&");
									if(int.Parse(x.ToString())>0)
									{
										mySttr=mySttr.Replace("search_con=&","search_con="+HttpUtility.UrlEncode(searchConNeed.ToString())+"&");
									}
									else
									{
										x=mySttr.IndexOf("search_con");

										if(int.Parse(x.ToString())>0)
										{
											x=mySttr.IndexOf("search_con");
											y=int.Parse(x.ToString())-1;
											mySttr=mySttr.Substring(0,y);
											mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
											x=mySttr.IndexOf("orders");
											if(int.Parse(x.ToString())>0)
											{}
											else
											{
												mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" asc");
											}
										}
										else
										{
											mySttr=mySttr+"&search_con="+HttpUtility.UrlEncode(searchConNeed.ToString());
										}
										x=mySttr.IndexOf("orders");
										if(int.Parse(x.ToString())>0)
										{}
										else
										{
											mySttr=mySttr+"&orders="+HttpUtility.UrlEncode(" order by "+tdShowFieldValue[i].ToString()+" asc");
										}
									}
									x=mySttr.IndexOf("issubmitlink");
									if(int.Parse(x.ToString())>0)
									{}
									else
									{
										mySttr=mySttr+"&issubmitlink=submit";
									}
								}
								mySttr=@"<a  href=""" + mySttr + @""">" + tdShowFieldName[i].ToString() + @"</a>";
							}
						}
						else
						{
							mySttr=tdShowFieldName[i];
						}

						if(i==_htItems.Count-1)
						{
							sb.Append(@"<td  width=""" + tdWidth[i] + @""" height=24 class=""trwhiteend"" align=center>");
						}
						else
						{
							// In this branch the header cells that are not last use class
							// tdboxblack.
							sb.Append(@"<td  width=""" + tdWidth[i] + @""" height=24 class=""tdboxblack"" align=center>");
						}
						sb.Append(mySttr.ToString());
						sb.Append("</td>");
					}
					sb.Append("</tr> ");
					sb.Append("</table>");
					//显示没有数据信息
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
					// The current filter is posted back in this hidden field, including when the
					// form action URL had its search_con cut off.
					sb.Append("<input type=\"hidden\" name=\"search_con\" value=\""+searchConNeed.ToString()+"\">");
				sb.Append("</table>");
				sb.Append("</form>");
				// The appended script receives the total count and the unchanged _webPath.
				sb.Append(JavaScript(vmyDVCount.ToString(),_webPath.ToString()));
				// These disposals and closeDB run only when no exception occurred, because the
				// catch does not reach them.
				if(myDV!=null){myDV.Dispose();}
				if(myDataSet!=null){myDataSet.Clear();myDataSet.Dispose();}
				if(myDataAdapter!=null){myDataAdapter.Dispose();}
				if(myCommand!=null){myCommand.Dispose();}
				myADB.closeDB();
				myADB=null;

			}
			catch(Exception e)
			{
				#region 记录当前错误
				// The log records the caller's original _mySql, not the assembled query that was
				// run.
				string oplogTitle="显示数据列表";
			    Log.addErrLog(oplogTitle,"显示数据列表出错!["+e.Source+"]["+e.Message+"]sql语句:"+_mySql.ToString()+"");
				#endregion
			}
			// Returns whatever was built. After an exception this may be partial markup, or an
			// empty string if nothing had been appended yet.
			return sb.ToString();
		}
	}
}
