/*
 * Renders an HTML data grid with a closing totals row from a SQL query, after a registration
 * check. Request values for the search condition, sort and page are merged into a rewritten query.
 * That query is split again to build a count query, and the header cells link back with the
 * current search and a toggled sort direction. Each row is drawn from the per-column settings in
 * _htItems, and the "total" columns add into an array that feeds the last row. Any exception is
 * logged, and the HTML built up to that point is returned.
 */
using System;
using System.Data;
using System.Data .SqlClient;
using System.Collections ;
using System .Text;
using System .Web;
using System.Configuration;
using larkReg;
using larkLic;
namespace priroren
{
	public partial class DataGridPager_v21
	{		
		/// <summary>
		/// _htItems is a list of Hashtables, one per column, read for the keys tableWidth,
		/// showFieldName, showFieldValue, linkType, linkUrl and order. _htItemsRequest carries
		/// request values such as search_con, s_field, search, issubmit, issubmitlink, curpage and
		/// orders. _webPath is the page URL that the sort links and form action are built from.
		/// _btnText is inserted into the header as raw HTML.
		/// </summary>
		public string datagrid_show_total(string _titleName,string _mySql,string _webPath,string _btnText ,ArrayList _htItems,string _tableWidth, Hashtable _htItemsRequest)
		{
			
			//判断是否注册
			enCodeClass myEnCode = new enCodeClass();
			LicClass myLicClass = new LicClass();
			bool isReg = false;
			// The drive serial is encoded only so it can be shown in the unregistered message; the
			// registration result itself comes from IsReg.
			string myComputer=myEnCode.DriveSerial();
			object mystr = myComputer;
			myComputer = myEnCode.enCodeValue(ref mystr); //加密数据
			isReg = myLicClass.IsReg();
			myLicClass=null;			
			myEnCode =null;
			//没有注册
			if(!isReg)
			{
				// When unregistered, the method returns this message with the encoded hardware
				// string, and no database work is done.
				return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+myComputer.ToString()+"</font><br>联系人：李先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：555-0100!";
			}		
			//定义
			string [] showFieldWidth = new string[_htItems.Count];
			string [] showFieldName = new string[_htItems.Count];
			string [] showFieldValue = new string[_htItems.Count];
			string [] linkType = new string[_htItems.Count];
			string [] linkUrl = new string[_htItems.Count];
			string [] order = new string[_htItems.Count];
			double  [] value = new double[_htItems.Count];

			int curPage = 1;
			string pageText = "";
			string myOrders = "";
			string whereList = "";
			string whereSearch = "";
			string submitLink = "";
			string issubmit ="";
			string searchText ="";
			string searchValue = "";
			// Keys not in the switch are ignored. Hashtable keys are unique, so each setting is
			// taken at most once.
			foreach (DictionaryEntry item in _htItemsRequest)
			{
				string myKey = item.Key.ToString ();
				switch (myKey)
				{
					case "issubmitlink":
						submitLink = item.Value.ToString () ;
						break;
					case "issubmit":
						issubmit = item.Value.ToString();
						break;
					case "search_con":
						whereSearch = item.Value.ToString();
						break;
					case "s_field":
						// If the field text contains " and" and ends with it, the trailing 4
						// characters are cut. For example, "a=1 and b=2 and" becomes "a=1 and
						// b=2", while "x and y" is kept as it is.
						if (item.Value.ToString().Length > 0)
						{
							string searField = item.Value.ToString();
							int len = searField.IndexOf(" and");
							if (len > 0 && searField.Substring(searField.LastIndexOf(" and")).Trim() == "and")
							{
								searchText=item.Value.ToString().Substring(0,item.Value.ToString().Length -4);
							}
							else
							{
								searchText=item.Value.ToString();
							}
						}
						break;
					case"s_condition":
						whereList = item.Value.ToString();
						break;
					case"search":
						searchValue = item.Value.ToString();
						break;
					case"curpage":
						pageText = item.Value.ToString();
						break;
					case"orders":
						myOrders = item.Value.ToString();
						break;
					default :

						break;
				}
			}			
			// The effective condition is chosen as follows. Without a previous search_con, it is
			// built from searchText alone. With a new search value, searchText is ANDed onto the
			// previous condition, or everything is cleared if searchText is empty. Otherwise the
			// previous condition is kept unless a submit happened, in which case it is replaced by
			// searchText or cleared.
			if (whereSearch.ToString ()==""){
				if (searchText.ToString()!="")
				{
					whereSearch = "  Where (" +searchText.ToString()+")";
				}
				else
				{
					whereSearch = "";
				}
			}else{				
				if (searchValue.ToString()!="")
				{
					if (searchText.ToString()!="")
					{
						whereSearch = whereSearch + "   and (" + searchText.ToString()+")";
					}
					else
					{
						whereSearch = "";
					}
				}else{	
					if (issubmit=="")
					{
						whereSearch= whereSearch.ToString ();
					}
					else
					{
						if (searchText.ToString()!="")
						{
							whereSearch =  "   where ("  + searchText.ToString()+")";
						}
						else
						{
							whereSearch = "";
						}
					}
				}
			}
			// A condition rejected by DataGridPager.IsSearchCondition is dropped, so the query
			// runs unfiltered.
			if (whereSearch!="" && !DataGridPager.IsSearchCondition(whereSearch))
			{
				whereSearch = "";
			}

			if (pageText=="")
			{	
				curPage = 1;
			}
			else
			{	
				// A page value that is not numeric falls back to page 1.
				if (!int.TryParse(pageText, out curPage)) curPage = 1;
			}
			if (myOrders.ToString()=="")
			{
				myOrders ="";
			}
			else
			{
				myOrders = myOrders.ToString();
			}
			// The search only counts a "group by " found after position 0. sqlGroupby gets the
			// lowercased head before it, and sqlGroup keeps the original-case tail from "group by"
			// to the end.
			int seacl = _mySql.ToLower().IndexOf("group by ");
			string sqlGroup="";
			string sqlGroupby="";
			if (seacl>0)
			{
				sqlGroupby = _mySql.ToLower().Substring(0,seacl);
				sqlGroup = _mySql.Substring(seacl,_mySql.Length-seacl);
			}
			// The head is cut at "order by" only when no group by was found. sqlOrder keeps the
			// original-case tail from "order by" on.
			seacl = _mySql.ToLower().IndexOf("order by ");
			string sqlOrder="";
			if (seacl>0)
			{
				if (sqlGroupby==""){sqlGroupby=_mySql.ToLower().Substring(0,seacl); };
				sqlOrder = _mySql.Substring(seacl,_mySql.Length-seacl);
			}
			else
			{ 
				// With neither clause present, the whole query, lowercased, is the head.
				if (sqlGroupby ==""){sqlGroupby = _mySql.ToLower ().ToString(); };					
			}
			// A requested order replaces the query's own order clause, but only when
			// DataGridPager.IsOrderBy accepts it. The sort links build it as " order by <field>
			// asc|desc".
			if (myOrders.ToString() !="" && DataGridPager.IsOrderBy(myOrders)){sqlOrder=myOrders.ToString(); };

			// The head is split at its first "where ". sql1 keeps "select ... from ..." and sql2
			// keeps the condition plus a trailing space. For example, "select a from t where x=1"
			// gives sql1 "select a from t " and sql2 "x=1 ".
			seacl = sqlGroupby.IndexOf("where ");
			string sql1="";
			string sql2 ="";
			if (seacl>0)
			{
				sql1 = sqlGroupby.Substring(0,seacl);
				sql2 = sqlGroupby.Substring(seacl+6,sqlGroupby.Length-seacl-6)+" ";
			}
			else
			{
				sql1 = sqlGroupby.ToString();
			}

			string sqlNew="";

			if (sql2!="")
			{

				// A condition built here starts with spaces before "where", so its index is above
				// 0. That case gives sql1 + "  Where (b=2)" + " and " + sql2; otherwise the
				// original condition goes first and whereSearch follows it.
				if (whereSearch.ToLower ().IndexOf ("where ")>0) 
				{
					sqlNew= sql1 +whereSearch.ToString ()+" and "+sql2+" "+sqlGroup+" "+sqlOrder;
				}
				else
				{
					sqlNew= sql1 +" where "+sql2+whereSearch.ToString ()+"  "+sqlGroup+" "+sqlOrder;
				}
			}
			else
			{
				// With no original where, the search condition, group and order tails are appended
				// straight after the head.
				sqlNew= sql1 +whereSearch.ToString()+"  "+sqlGroup+" "+sqlOrder;
			}
			

			//设置数组
			for (int i = 0;i<_htItems .Count ;i++)
			{
				showFieldWidth[i]="";
				showFieldName[i]="";
				showFieldValue[i]="";
				linkType[i]="";
				linkUrl[i]="";
				order[i]="";
				value[i]=0;
			}
			 

			string myLink = "";
			StringBuilder sb = new StringBuilder() ;

		
			try 
			{			
				//连接数据库
				string conStr = System.Configuration .ConfigurationManager.AppSettings["ConnectionString"];
				SqlConnection Conn      = new SqlConnection();
                Conn.ConnectionString  = conStr;

				Conn.Open (); 
						
				SqlCommand Comm    = new SqlCommand ();
				Comm.Connection = Conn;

					
				string mySqlStrSQL="";
				string mySqlField="";
				string mySqlTableName ="";
				string mySqlWhereSQL="";
				string mySqlOrderSQL="";
				int mySqlOrders = 0;
				int mySqlPageSize=1;
				int idx = 0;
						

				//分拆SQL语句
				idx = sqlNew.ToLower().IndexOf("order by ");
				if (idx>0)
				{
					mySqlStrSQL =sqlNew.ToLower().Substring(0,idx);
					mySqlOrderSQL =sqlNew.Substring(idx+9,sqlNew.Length-idx-9);
					idx = mySqlOrderSQL.ToLower().IndexOf(" asc");
					if (idx>0)
					{
						mySqlOrderSQL =mySqlOrderSQL.Substring(0,idx);
						mySqlOrders = 0;
					}
					else
					{
						idx = mySqlOrderSQL.ToLower().IndexOf(" desc");
						if (idx>0)
						{
							mySqlOrderSQL =mySqlOrderSQL.Substring(0,idx);
							mySqlOrders = 1;
						}
						else 
						{
							mySqlOrderSQL =mySqlOrderSQL.ToString();
							mySqlOrders=0;
						}
					}
				}
				else
				{
					mySqlStrSQL = sqlNew.ToLower ();
					idx = mySqlStrSQL.ToLower().IndexOf(",");
					if (idx>0)
					{
						mySqlOrderSQL = mySqlStrSQL.ToLower().Substring(0,(idx));
						idx = mySqlOrderSQL.ToLower().IndexOf("select ");
						if (idx==0)
						{
							mySqlOrderSQL = mySqlOrderSQL.ToLower().Substring(7,mySqlOrderSQL.Length-7);
						}
						else
						{
							mySqlOrderSQL = mySqlOrderSQL.ToLower().Substring(idx+7,mySqlOrderSQL.Length-idx-7);
						}
					}
					mySqlOrders=0;
				}
				idx = 0;
				// Everything after " where " becomes the condition, including any group by tail,
				// and the part before it keeps select and from.
				idx = mySqlStrSQL.ToLower().IndexOf(" where ");
				if (idx>0)
				{
					mySqlWhereSQL = mySqlStrSQL.Substring(idx+7,mySqlStrSQL.Length-idx-7);
					mySqlStrSQL =mySqlStrSQL.ToLower().Substring(0,idx);
				}
				else
				{
					mySqlStrSQL =mySqlStrSQL.ToLower ();
				}
				idx = 0;
				// The text before " from " is the field list, and the text after it is the table
				// part.
				idx = mySqlStrSQL.ToLower().IndexOf(" from ");
				if (idx>0)
				{
					mySqlField =mySqlStrSQL.ToLower().Substring(0,idx);
					mySqlStrSQL = mySqlStrSQL.Substring(idx+6,mySqlStrSQL.Length-idx-6);
				}
				else
				{
					mySqlField = mySqlStrSQL.ToLower ();
				}			
				idx = 0;
				// The leading "select " is removed from the field list, whether it sits at the
				// start or further in.
				idx = mySqlField.ToLower().IndexOf("select ");
				if (idx==0)
				{
					mySqlField = mySqlField.ToLower().Substring(7,mySqlField.Length-7);
				}
				else
				{
					mySqlField = mySqlField.ToLower().Substring(idx+7,mySqlField.Length-idx-7);
				}					
				mySqlStrSQL = mySqlStrSQL.Trim ();
				mySqlPageSize=1;

				Comm.CommandType = CommandType.Text; //设置执行命令的类型为Sql语句
						

				if (mySqlWhereSQL=="")
				{
					// The rewritten query is wrapped as a derived table aliased aa, so a grouped
					// query counts groups, not base rows. For example: "select count(*) as Total
					// from (select a,b from t where x=1 ) aa".
					Comm.CommandText = "select count(*) as Total from (select "+ mySqlField+" from "+ mySqlStrSQL +" ) aa ";
				}
				else
				{
					Comm.CommandText = "select count(*) as Total from (select "+ mySqlField+" from "+ mySqlStrSQL +"  where "+mySqlWhereSQL+" ) aa ";
				}
				int totalSearchPage = 0;
				int totalPage =0;
				// Only the first row of the count is read. If no row comes back, totalSearchPage
				// stays 0 and the empty-result table is drawn.
				SqlDataReader Reader=Comm.ExecuteReader(); //调用ExecuteReader()方法执	行查询，并将检索结果返回Reader
				Comm.Parameters .Clear ();	
				if (Reader.Read())  //判断Reader里是否读到了数据 
				{
					totalSearchPage =int.Parse (Reader["Total"].ToString ()) ;	
				}
				Reader.Close ();
						

				string url = _webPath;
				// The form action URL is only rebuilt after a submit or a submit link; otherwise
				// the form posts to _webPath unchanged.
				if (submitLink!=""||issubmit!="")
				{
					// The URL is cut one character before "curpage", which drops its separator
					// along with the page number.
					idx=_webPath.IndexOf("curpage");
					if (int.Parse(idx.ToString())>0)
					{
						idx=_webPath.IndexOf("curpage");
						int j= int.Parse(idx.ToString())-1;
						url	= _webPath.Substring(0,j);	
					}
					// If search_con is already in the URL, the URL is cut before it and the
					// parameter is not added again here. The hidden field at the end of the form
					// posts the condition.
					idx=url.IndexOf("search_con");
					if (int.Parse(idx.ToString())>0)
					{
						idx=url.IndexOf("search_con");
						int j= int.Parse(idx.ToString())-1;
						url	= url.Substring(0,j);	
					}
					else
					{
						url=url +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
					}

					// Any existing orders parameter is cut off, and the current order is appended
					// URL-encoded, so the URL carries exactly one orders value.
					idx=url.IndexOf("orders");
					if (int.Parse(idx.ToString())>0)
					{
						idx=url.IndexOf("orders");
						int j= int.Parse(idx.ToString())-1;
						url	= url.Substring(0,j);

						url=url +"&orders="+HttpUtility.UrlEncode(myOrders.ToString()); 
					}
					else
					{
						url=url +"&orders="+HttpUtility.UrlEncode(myOrders.ToString()); 
					}

					// The issubmitlink=submit marker is added only once, which keeps later
					// requests on the submit path.
					idx=url.IndexOf("issubmitlink");
					if (int.Parse(idx.ToString())>0)
					{
					}
					else
					{
						url=url +"&issubmitlink=submit"; 
					}
				}
						
				sb.Append ("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">"); 
				// This banner reads the instance field searchText, not the local one parsed from
				// the request.
				if (this.searchText!="")
				{
					sb.Append (" <tr>"); 
					sb.Append ("<td width=\"99%\" height=\"22\"><div align=\"left\" class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;查询条件：&nbsp;"+this.searchText+"</div></td>"); 
					sb.Append ("	<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>"); 
					sb.Append (" </tr>");
				}
				sb.Append (" <tr>"); 
				// The record count shown is the result of the count query, not the number of rows
				// on the page.
				sb.Append ("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;[共有"+totalSearchPage.ToString()+"条信息]</div></td>") ; 
				sb.Append ("	<td height=\"20\"  valign=\"middle\" width=\"80%\" align=\"right\">"+_btnText+"</TD>"); 
				sb.Append (" </tr>");
				sb.Append ("</table>"); 
				sb.Append ("<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"2\">"); 
				sb.Append ("<tr>"); 
				sb.Append (" <td valign=\"top\" bgcolor=\"#F6F6F6\">") ;
				sb.Append ("  <table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"1\">");
				sb.Append ("     <tr>"); 
				sb.Append ("       <td bgcolor=\"#CBCBC9\"><table width=\"100%\"  border=\"0\" cellpadding=\"0\" cellspacing=\"0\" bgcolor=\"#FFFFFF\">");
				sb.Append ("             <tr>"); 
				sb.Append ("               <td>") ;		
				sb.Append("<form action=\""+url +"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				sb.Append("<table width=\""+ _tableWidth.ToString()+"\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
				sb.Append("<tr valign=\"middle\" class=\"body_content_subject_detail\" height=27 >"); 
						

				// 显示表格列标题
				for (int i = 0;i<_htItems .Count ;i++)
				{
					// A column entry that is not a Hashtable becomes null, which makes the foreach
					// throw and sends control to the catch block.
					Hashtable htItem =_htItems[i] as Hashtable;
					string key;
					foreach (DictionaryEntry item in htItem)
					{
						key = item.Key.ToString ();
						switch (key )
						{ 
							case "tableWidth":
								showFieldWidth[i] = item.Value.ToString ();
								break;
							case "showFieldName":
								showFieldName[i] = item.Value.ToString();
								break;
							case "showFieldValue":
								showFieldValue[i]=item.Value.ToString();
								break;
							case "linkType":
								linkType[i]=item.Value.ToString();
								break;
							case "linkUrl":
								linkUrl[i]=item.Value.ToString();
								break;
							case "order":
								order[i]=item.Value.ToString();
								break;
							default :
								break;
						}
					}
							


					//排序 
					myLink="";
					// The base sort link is _webPath cut just before curpage, then followed by "&"
					// when a query string exists, or by "?" when it does not.
					idx=_webPath.IndexOf("?");
					if (int.Parse(idx.ToString())>0)
					{
						idx=_webPath.IndexOf("curpage");
						if (int.Parse(idx.ToString())>0)
						{
							idx=_webPath.IndexOf("curpage");
							int j = int.Parse(idx.ToString())-1;
							myLink = _webPath.Substring(0,j)+"&";
						}
						else
						{
							myLink = _webPath.ToString()+"&";
						}
					}
					else
					{
						myLink = _webPath.ToString()+"?";
					}
					// An order value of "f" turns sorting off for the column, and its header shows
					// the plain name.
					if (order[i].ToString () != "f")
					{
						// The column is the current sort when " <field>" appears after position 0
						// in the order text. Whether "asc" or "desc" also appears decides which
						// way the link flips.
						idx=myOrders.IndexOf(" "+showFieldValue[i].ToString ());
						if (int.Parse(idx.ToString())>0)
						{
							idx=myOrders.IndexOf("asc");
							if (int.Parse(idx.ToString())>0)
							{
								// Each sort link starts again at page 1, because the row order
								// changes.
								myLink=myLink+"&curpage=1";
								if (submitLink!="" || issubmit!="")
								{
									// A search_con inherited from the base link is replaced with
									// the current condition, URL-encoded. orders is only appended
									// when the link does not already contain it.
									idx=myLink.IndexOf("search_con");
									if (int.Parse(idx.ToString())>0)
									{
										idx=myLink.IndexOf("search_con");
										int j= int.Parse(idx.ToString())-1;
										myLink	= myLink.Substring(0,j);	
										myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
									
										idx=myLink.IndexOf("orders");
										if (int.Parse(idx.ToString())>0)
										{
										}
										else
										{
											// The column is now ascending, so this link asks for
											// descending.
											myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+" desc"); 
										}
									}
									else
									{
										myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
									}

									idx=myLink.IndexOf("orders");
									if (int.Parse(idx.ToString())>0)
									{
									}
									else
									{
										myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+" desc"); 
									}

									// The submit path also marks the link with issubmitlink, so
									// the next request rebuilds the condition the same way. The
									// branch without a submit differs only in leaving this marker
									// out.
									idx=myLink.IndexOf("issubmitlink");
									if (int.Parse(idx.ToString())>0)
									{
									}
									else
									{
										myLink=myLink +"&issubmitlink=submit"; 
									}
								}
								else
								{
									idx=myLink.IndexOf("search_con");
									if (int.Parse(idx.ToString())>0)
									{
										idx=myLink.IndexOf("search_con");
										int j= int.Parse(idx.ToString())-1;
										myLink	= myLink.Substring(0,j);	
										myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
									
										idx=myLink.IndexOf("orders");
										if (int.Parse(idx.ToString())>0)
										{
										}
										else
										{
											myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+" desc"); 
										}
									}
									else
									{
										myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
									}

									idx=myLink.IndexOf("orders");
									if (int.Parse(idx.ToString())>0)
									{
									}
									else
									{
										myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+" desc"); 
									}
								}

								// The up arrow shows that the current sort is ascending, and the
								// link reverses it.
								myLink="<a  class=backlink href=\""+myLink+"\">" + showFieldName[i]+"</a><img src='images/up.gif' border=0  width='8' height='4' align='absmiddle' title='升序' >";
						
							}
							else
							{
								idx=myOrders.IndexOf("desc");
								if (int.Parse(idx.ToString())>0)
								{
									myLink=myLink+"&curpage=1";
									if (submitLink!="" ||issubmit!="")
									{
										idx=myLink.IndexOf("search_con");
										if (int.Parse(idx.ToString())>0)
										{
											idx=myLink.IndexOf("search_con");
											int j= int.Parse(idx.ToString())-1;
											myLink	= myLink.Substring(0,j);	
											myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
									
											idx=myLink.IndexOf("orders");
											if (int.Parse(idx.ToString())>0)
											{
											}
											else
											{
												// The column is now descending, so the link asks for
												// ascending; the down arrow below marks the current
												// direction.
												myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+ " asc"); 
											}
										}
										else
										{
											myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
										}

										idx=myLink.IndexOf("orders");
										if (int.Parse(idx.ToString())>0)
										{
										}
										else
										{
											myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+ " asc"); 
										}

										idx=myLink.IndexOf("issubmitlink");
										if (int.Parse(idx.ToString())>0)
										{
										}
										else
										{
											myLink=myLink +"&issubmitlink=submit"; 
										}
									}
									else
									{
										idx=myLink.IndexOf("search_con");
										if (int.Parse(idx.ToString())>0)
										{
											idx=myLink.IndexOf("search_con");
											int j= int.Parse(idx.ToString())-1;
											myLink	= myLink.Substring(0,j);	
											myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
									
											idx=myLink.IndexOf("orders");
											if (int.Parse(idx.ToString())>0)
											{
											}
											else
											{
												myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+ " asc"); 
											}
										}
										else
										{
											myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
										}

										idx=myLink.IndexOf("orders");
										if (int.Parse(idx.ToString())>0)
										{
										}
										else
										{
											myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+ " asc"); 
										}
									}

									myLink="<a   class=backlink href=\""+myLink+"\">" + showFieldName[i]+"</a><img src='images/down.gif' border=0  width='8' height='4' align='absmiddle' title='降序' >";
								}
							}
						}
						else
						{
							// A sortable column that is not the current sort gets a link asking
							// for ascending order on it.
							myLink=myLink+"&curpage=1";
							if (submitLink!="" || issubmit!="")
							{
								idx=myLink.IndexOf("search_con");
								if (int.Parse(idx.ToString())>0)
								{
									idx=myLink.IndexOf("search_con");
									int j= int.Parse(idx.ToString())-1;
									myLink	= myLink.Substring(0,j);	
									myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
									
									idx=myLink.IndexOf("orders");
									if (int.Parse(idx.ToString())>0)
									{
									}
									else
									{
										myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+ " asc"); 
									}
								}
								else
								{
									myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
								}

								idx=myLink.IndexOf("orders");
								if (int.Parse(idx.ToString())>0)
								{
								}
								else
								{
									myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+ " asc"); 
								}

								idx=myLink.IndexOf("issubmitlink");
								if (int.Parse(idx.ToString())>0)
								{
								}
								else
								{
									myLink=myLink +"&issubmitlink=submit"; 
								}

							}
							else
							{
								idx=myLink.IndexOf("search_con");
								if (int.Parse(idx.ToString())>0)
								{
									idx=myLink.IndexOf("search_con");
									int j= int.Parse(idx.ToString())-1;
									myLink	= myLink.Substring(0,j);	
									myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
									
									idx=myLink.IndexOf("orders");
									if (int.Parse(idx.ToString())>0)
									{
									}
									else
									{
										myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+ " asc"); 
									}
								}
								else
								{
									myLink=myLink +"&search_con="+HttpUtility.UrlEncode(whereSearch.ToString()); 
								}

								idx=myLink.IndexOf("orders");
								if (int.Parse(idx.ToString())>0)
								{
								}
								else
								{
									myLink=myLink +"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString ()+ " asc"); 
								}
							}

							myLink="<a class=backlink href=\""+myLink+"\">" + showFieldName[i].ToString()+"</a>";
						}
					}
					else
					{
						// A column that cannot be sorted shows its name without a link.
						myLink=showFieldName[i];
					}
					
					//显示列标题
					if (i ==0)
					{
						// Only the first header cell is centred. Every later cell starts with a
						// vertical divider image.
						sb.Append("<td  class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\""+showFieldWidth[i] +"\" height=27 align=center>") ;
					}
					else
					{
						sb.Append("<td   class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\""+showFieldWidth[i] +"\" height=27 >") ;
					}

					if (i!=0)
					{
						sb.Append("<img src=\"images/vline.gif\" width=\"1\" height=\"16\" align=\"absmiddle\">&nbsp;") ;
					}

					sb.Append(myLink.ToString ()); 
					sb.Append("</td>");
				}
				sb.Append("</tr>"); 
						
				//读取数据

				
				if (totalSearchPage>0)
				{
					Comm.CommandType = CommandType.Text; //设置执行命令的类型为Sql语句
					// The full rewritten query runs only when the count is above zero. Every row
					// it returns is written out; curPage does not narrow the results here.
					Comm.CommandText = sqlNew; //设置执行Sql语句的内容
					SqlDataReader Readers=Comm.ExecuteReader (); //调用ExecuteReader()方法执行查询，并将检索结果返回Reader
					Comm.Parameters .Clear ();	
					while (Readers.Read ())  //判断Reader里是否读到了数据 
					{				 	
						sb.Append("<tr class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");	
						for ( int k = 0;k<_htItems .Count ;k++)
						{
							if (k == _htItems .Count - 1)
							{
								sb.Append("<td width=\""+showFieldWidth[k]+"\"   align='left' height='25' >") ;
							}
							else
							{
								sb.Append("<td width=\""+showFieldWidth[k]+"\"   align='left' height='25' >") ;
							}
									
									
							if (k==0)
							{
								// The first cell of each row gets a dot image before its content,
								// and the other cells get a single space.
								sb.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;") ;
							}
							else
							{
								sb.Append("&nbsp;") ;
							}
									
							//处理链接
							switch (linkType[k].ToString () )
							{
								case "href" ://连到URL
									// An href-type linkUrl has the form
									// "base|param*column|param*column". The '|' must come after
									// the first character, and linkUrl must not be empty, because
									// the search count is its length minus one.
									if (linkUrl[k].ToString().IndexOf ("|",0,linkUrl[k].ToString ().Length -1) >0)
									{
										string[] myArray =linkUrl[k].Split ('|');
										string[] linkArray;
										// The first pair is joined with "?" unless the base
										// already contains one, and later pairs with "&". Each
										// value comes from the row and is URL-encoded. For
										// example, "view.aspx|id*ItemId|t*Type" with ItemId 5 and
										// Type a gives "view.aspx?id=5&t=a".
										for(int hh=1;hh<myArray.Length ;hh++)
										{
											linkArray = myArray[hh].Split ('*');
											if (hh > 1 || myArray[0].IndexOf ("?",0,myArray[0].Length -1) >0)
											{
												myLink= (hh > 1 ? myLink : myArray[0].ToString ()) +"&"+linkArray[0].ToString ()+"="+  HttpUtility.UrlEncode(Readers[linkArray[1]].ToString());
											}
											else
											{
												myLink= myArray[0].ToString () +"?"+linkArray[0].ToString ()+"="+  HttpUtility.UrlEncode(Readers[linkArray[1]].ToString());
											}

										}

									}
									else
									{
										myLink=linkUrl[k].ToString ();
									}
									// href opens the link in the same window, and the row value is
									// written as the link text without encoding.
									sb.Append (" <A   class=backlink href='"+myLink.ToString()+"'>"+Readers[showFieldValue[k].ToString ()]+"</A>&nbsp;");
									break;
								case "href1" ://连到URL
									if (linkUrl[k].ToString().IndexOf ("|",0,linkUrl[k].ToString ().Length -1) >0)
									{
										string[] myArray =linkUrl[k].Split ('|');
										string[] linkArray;
										for(int hh=1;hh<myArray.Length ;hh++)
										{
											linkArray = myArray[hh].Split ('*');
											if (hh > 1 || myArray[0].IndexOf ("?",0,myArray[0].Length -1) >0)
											{
												myLink= (hh > 1 ? myLink : myArray[0].ToString ()) +"&"+linkArray[0].ToString ()+"="+  HttpUtility.UrlEncode(Readers[linkArray[1]].ToString());
											}
											else
											{
												myLink= myArray[0].ToString () +"?"+linkArray[0].ToString ()+"="+  HttpUtility.UrlEncode(Readers[linkArray[1]].ToString());
											}
										}
									}
									else
									{
										myLink=linkUrl[k].ToString ();
									}
									// href1 builds its URL the same way but opens it in a new
									// window.
									sb.Append (" <A   class=backlink href='"+myLink +"' target='_blank' >"+Readers[showFieldValue[k].ToString ()].ToString () +"</A>&nbsp;");
									break;
								case "href3" :
									myLink=linkUrl[k].ToString ();
									string fileNameString = Readers[showFieldValue[k].ToString()].ToString ();
									// href3 treats the value as a comma-separated list of file
									// names. Adding a trailing comma leaves an empty last entry,
									// which the loop skips. "a.doc,b.doc" gives two popup labels
									// separated by a line break, and an empty value gives none.
									string[] fn = (fileNameString+",").Split (',');
									if (fn.Length <1)
									{
										Random r = new Random();
										// The window name "showx" plus a random digit from 0 to 9
										// means two links can share a popup window.
										string jsScript = "window.open('"+myLink.ToString()+fileNameString+"','showx"+r.Next (10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";					
										r=null;
										sb.Append("&nbsp;<label style='cursor:hand' onclick=\""+jsScript+"\" class=\"linkdetail\" >"+Readers[showFieldValue[k].ToString()]+"</label>&nbsp;");
									}
									else
									{
										for (int iq=0;iq<fn.Length-1 ;iq++)
										{
											Random r = new Random();
											string jsScript = "window.open('"+myLink.ToString()+fn[iq].ToString()+"','showx"+r.Next (10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";					
											r=null;
											if (iq==0)
											{
												sb.Append("&nbsp;<label style='cursor:hand' onclick=\""+jsScript+"\" class=\"linkdetail\" >"+fn[iq].ToString()+"</label>&nbsp;");
											}
											else
											{
												sb.Append(",<br>&nbsp;&nbsp;<label style='cursor:hand' onclick=\""+jsScript+"\" class=\"linkdetail\" >"+fn[iq].ToString()+"</label>&nbsp;");
											}
										}
									}
									break;
								case "href2" ://连到URL
									if (linkUrl[k].ToString().IndexOf ("|",0,linkUrl[k].ToString ().Length -1) >0)
									{
										string[] myArray =linkUrl[k].Split ('|');
										string[] linkArray;
										for(int hh=1;hh<myArray.Length ;hh++)
										{
											linkArray = myArray[hh].Split ('*');
											if (hh > 1 || myArray[0].IndexOf ("?",0,myArray[0].Length -1) >0)
											{
												myLink= (hh > 1 ? myLink : myArray[0].ToString ()) +"&"+linkArray[0].ToString ()+"="+  HttpUtility.UrlEncode(Readers[linkArray[1]].ToString());
											}
											else
											{
												myLink= myArray[0].ToString () +"?"+linkArray[0].ToString ()+"="+  HttpUtility.UrlEncode(Readers[linkArray[1]].ToString());
											}
										}
									}
									else
									{
										myLink=linkUrl[k].ToString ();
									}
									Random rs = new Random();
									// href2 opens the built URL in a 516x400 scrolling popup.
									// href4 uses a resizable popup without toolbars and with no
									// fixed size.
									string jsScript1 = "window.open('"+myLink.ToString()+"','showx"+rs.Next (10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";					
									rs=null;
									sb.Append (" <label style='cursor:hand'  onclick=\""+jsScript1+"\" class=\"linkdetail\" >"+Readers[showFieldValue[k].ToString ()].ToString () +"</label>&nbsp;");
									break;
								case "href4" ://连到URL
									if (linkUrl[k].ToString().IndexOf ("|",0,linkUrl[k].ToString ().Length -1) >0)
									{
										string[] myArray =linkUrl[k].Split ('|');
										string[] linkArray;
										for(int hh=1;hh<myArray.Length ;hh++)
										{
											linkArray = myArray[hh].Split ('*');
											if (hh > 1 || myArray[0].IndexOf ("?",0,myArray[0].Length -1) >0)
											{
												myLink= (hh > 1 ? myLink : myArray[0].ToString ()) +"&"+linkArray[0].ToString ()+"="+  HttpUtility.UrlEncode(Readers[linkArray[1]].ToString());
											}
											else
											{
												myLink= myArray[0].ToString () +"?"+linkArray[0].ToString ()+"="+  HttpUtility.UrlEncode(Readers[linkArray[1]].ToString());
											}
										}
									}
									else
									{
										myLink=linkUrl[k].ToString ();
									}
									rs = new Random();
									jsScript1 = "window.open('"+myLink.ToString()+"','showx"+rs.Next (10)+"','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1');";					
									rs=null;
									sb.Append (" <label style='cursor:hand'  onclick=\""+jsScript1+"\" class=\"linkdetail\" >"+Readers[showFieldValue[k].ToString ()].ToString () +"</label>&nbsp;");
									break;
								case "datetime":
									
									// The field must hold a date that DateTime.Parse accepts in
									// the server culture. Otherwise the exception ends rendering
									// in the catch block. The result is shown as "yyyy-MM-dd
									// HH:mm", and the date type uses "yyyy-MM-dd".
									myLink=DateTime.Parse (Readers[showFieldValue[k].ToString ()].ToString ()).ToString ("yyyy-MM-dd HH:mm");
									sb.Append(myLink.ToString()+"&nbsp;");
									break;
								case "date":
							
									myLink=DateTime.Parse (Readers[showFieldValue[k].ToString ()].ToString ()).ToString ("yyyy-MM-dd");
									sb.Append(myLink.ToString()+"&nbsp;");
									break;
								case "total":
							
									sb.Append(Readers[showFieldValue[k].ToString ()].ToString()+"&nbsp;");
									// A total value must parse as a double; it is shown as stored
									// and added to this column's sum for the closing row.
									value[k] = value[k]+ double.Parse (Readers[showFieldValue[k].ToString ()].ToString());
									break;
								case "checkbox" :
							
									// The checkbox name and value both come from the field, so
									// each row's box is named "checkbox" plus its key.
									myLink="<input type=checkbox name='checkbox"+Readers[showFieldValue[k].ToString ()].ToString ()+"' value=\""+Readers[showFieldValue[k].ToString ()].ToString ()+"\">";
									sb.Append(myLink.ToString()+"&nbsp;");
									break;
								case "file":
								
									this.showAttFile("");
									break;
								case "new" :
									// The new type reads the second-to-last column of the row and
									// shows a "new" icon when it equals the fixed marker text. It
									// then writes its own field or a space.
									if ( Readers[showFieldValue[_htItems .Count-2].ToString()].ToString () =="未读")
									{
										sb.Append("<img border=0 src=\"images/new_1.gif\">") ;
									}
									if (Readers[showFieldValue[k].ToString()].ToString()!="")
									{
										sb.Append(Readers[showFieldValue[k].ToString()].ToString()+"&nbsp;") ;
									}
									else
									{
										sb.Append("&nbsp;") ;
									}
									break;
								case "attach" :
									
									sb.Append("<img border=0 src=\"images/mail.gif\">") ;
									break;
								case "status" :
							
									sb.Append(Readers[showFieldValue[k].ToString()].ToString()+"&nbsp;") ;
									break;
								// Columns with no linkType show the value, or a space when it is
								// empty. An unknown type leaves the cell empty.
								case "":
							
									if (Readers[showFieldValue[k].ToString()].ToString()!="")
									{
										sb.Append(Readers[showFieldValue[k].ToString()].ToString()+"&nbsp;") ;
									}
									else
									{
										sb.Append("&nbsp;") ;
									}
									break;
								default :
									break;
							}
							sb.Append("</td>");
						}


						sb.Append("</tr>");
						sb.Append("<tr>");
						// A one-pixel divider row spans every column after each data row.
						sb.Append ("  <td height=\"1\" colspan=\"" + _htItems .Count+ "\" background=\"images/line.gif\"></td>");
						sb.Append("</tr>");	
					}
					Readers.Close ();
					Readers.Dispose ();
					// The closing row shows each total column's sum with two decimals, and the
					// first column shows the label when it is not a total. For example, values
					// 12.5 and 7.25 give "19.75".
					sb.Append("<tr class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");	
					for ( int k = 0;k<_htItems .Count ;k++)
					{
								
						if (linkType[k].ToString ()=="total")
						{
							sb.Append ("<td   align='left' height='25' >");
							sb.Append (value[k].ToString("0.00")+"</td>");
						}
						else
						{
							if (k==0)
							{
								sb.Append ("<td  align='left' height='25'>&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;"); 
								sb.Append ("合计</td>");
							}
							else
							{
								sb.Append ("<td   align='left' height='25'>&nbsp;</td>");
							}
						}
					}
					sb.Append("</tr>");
					sb.Append("<tr>");
					sb.Append ("  <td height=\"1\" colspan=\"" + _htItems.Count + "\" background=\"images/line.gif\"></td>");
					sb.Append("</tr>");
					sb.Append("</table>");
				}			
				else
				{
					// With no matching rows, a separate table with a "no information" message
					// replaces the rows and totals.
					sb.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString ()+"\">"); 
					sb.Append("<tr class = \"body_content_subject_detail\" height=400px> "); 
					sb.Append("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>");
					sb.Append("</tr>"); 
					sb.Append("</table> "); 
				}
				// The current condition goes into a hidden field with HTML-attribute encoding, so
				// posting the form sends it back as search_con.
				sb.Append("<input type=\"hidden\" name=\"search_con\" value=\""+HttpUtility.HtmlAttributeEncode(whereSearch.ToString())+"\">");
				sb.Append("</form>"); 
				sb.Append("</td>");
				sb.Append("             </tr>");
				sb.Append("           </table></td>");
				sb.Append("     </tr>");
				sb.Append("  </table></td>");
				sb.Append(" </tr>");
				sb.Append(" </table>");
				// The markup ends with the output of this.JavaScript, which is given the total
				// count and the page path.
				sb.Append(this.JavaScript (totalSearchPage.ToString (),_webPath.ToString ()));
				Comm.Dispose ();
				Comm    = null;
				Conn.Close ();
				Conn.Dispose () ;
				Conn    = null;
			}
			catch (Exception errMsg)
			{
				// Failures are logged together with the caller's original query, and the method
				// still returns the HTML built before the error.
				string mysql="显示数据列表";
				Log.addErrLog(mysql,"显示数据列表出错![" +errMsg.Source+"]["+ errMsg.Message+ "]sql语句:"+_mySql.ToString()+"");
			}

			// The caller receives either the complete grid or the part finished before an
			// exception.
			return sb.ToString();
		}

	}
}
