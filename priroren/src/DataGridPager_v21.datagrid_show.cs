/*
 * Builds an HTML paged data grid from a caller's SELECT statement. It first runs a registration
 * check. It then merges request values (search condition, sort order, page number) into the SQL
 * and splits the result into table, field list, where-condition and order field. Those go to the
 * "Paging" stored procedure twice: once for a total count, once for one page of rows. The column
 * descriptions in _htItems drive both the sortable header links and the per-cell rendering. The
 * curpage, search_con, orders and issubmitlink values are carried through header links, pager
 * links and a posted form, so the next request can rebuild the same query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration; 
using System.Collections;

namespace priroren
{
	/// <summary>
	/// 视图数据列表
	/// </summary>
	public partial class DataGridPager_v21
	{
		/// <summary>
		/// 显示数据列表
		/// </summary>
		/// <param name="_titleName">显示标题</param>
		/// <param name="_mySql">查询的语句</param>
		/// <param name="_pageSize">一页显示的记录数</param>        
		/// <param name="_webPath">当前的脚本文件路径和名称</param>
		/// <param name="_btnText">增加一个提交按扭</param>
		/// <param name="_htItems">将要显示的项目</param>
		/// <param name="_tableWidth">表格的宽度</param>
		/// <param name="_htItemsRequest">要传递的值</param>
		/// <returns>返回一个字符串</returns>
		public string datagrid_show(string _titleName, string _mySql, int _pageSize, string _webPath, string _btnText, ArrayList _htItems, string _tableWidth, Hashtable _htItemsRequest)
		{
			// The registration check runs before any query work; both helper objects are used only
			// here and are released right after.
			larkReg.enCodeClass mytest = new larkReg.enCodeClass() ;
			larkLic.LicClass mytest1=new larkLic.LicClass();
			bool IsReg=false;

			// The value from DriveSerial is passed by reference to enCodeValue, and the encoded
			// string is used only in the message shown when registration fails.
			Object zszxSerial=mytest.DriveSerial();

			string productRegCode=mytest.enCodeValue(ref zszxSerial);
			IsReg=mytest1.IsReg();

			mytest=null;
			mytest1=null;

			// When IsReg reports false, a plain message with the encoded code and contact text is
			// returned instead of a grid, and no database call is made.
			if (IsReg==false)
			{
				return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+productRegCode.ToString()+"</font><br>联系人：张先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13000000000!";
				
			}


			// Six parallel arrays, one slot per column description in _htItems, so index i means
			// the same column in each; they are filled in the header loop and read again for every
			// data row.
			string[] textFieldArray = new string[_htItems.Count]; //列宽
			string[] showFieldNameArray = new string[_htItems.Count]; //显示的标题
			string[] showFieldValueArray = new string[_htItems.Count]; //显示的字段
			string[] linkTypeArray = new string[_htItems.Count]; //链接类型
			string[] linkUrlArray = new string[_htItems.Count]; //链接地址
			string[] orderArray = new string[_htItems.Count]; //是否排序
			int curpage=1;
			string  orders="";
			string  search_con="";
			string  s_field="";
			string  s_condition="";
			string  search="";
			string  curpageStr="";  
			string  issubmit="";
			string  issubmitlink="";
			const string  datagridWidth="width=\"100%\"";

			// Only the listed keys are taken from _htItemsRequest and all others are ignored; each
			// matched value must be non-null because ToString is called on it.
			foreach(DictionaryEntry verItem in _htItemsRequest)  
            {  
                string key =verItem.Key.ToString();  
               
				switch(key)
				{
					case "issubmitlink":
						issubmitlink=verItem.Value.ToString();
						break;
					case "issubmit":
						issubmit=verItem.Value.ToString();
						break;
					case "search_con":
						search_con=verItem.Value.ToString(); 
						break;
					case "s_field":
						// An empty s_field value leaves s_field empty. A trailing " and" is cut
						// off: for "name like '%a%' and", LastIndexOf finds " and" and the tail
						// trims to "and", so the last four characters are removed, leaving "name
						// like '%a%'". The index must be above 0, so a value that starts with "
						// and" is kept whole.
						if (verItem.Value.ToString().Length > 0)
						{
							string strWhere = verItem.Value.ToString();
							int iIndex = strWhere.LastIndexOf(" and");
							if (iIndex > 0 && strWhere.Substring(iIndex).Trim() == "and")
							{
								s_field = verItem.Value.ToString().Substring(0, verItem.Value.ToString().Length - 4);
							}
							else
							{
								s_field = verItem.Value.ToString();
							}
						}
						
						break;
					case "s_condition":
						s_condition=verItem.Value.ToString(); 
						break;
					case "search": 
						search=verItem.Value.ToString();
						break;
					case "curpage": 
						curpageStr=verItem.Value.ToString(); 
						break;
					case "orders": 
						orders=verItem.Value.ToString(); 
						break; 
				}
			}  

			// Without an incoming search_con, s_field becomes a fresh "  Where (...)" clause.
			// Otherwise a non-empty search appends s_field with "and", and an empty s_field clears
			// the condition. Without search, the condition is kept unless issubmit is set, in
			// which case it is rebuilt from s_field alone.
			if (search_con.ToString()=="")
			{
				if (s_field.ToString() != "")
				{
					search_con = "  Where (" + s_field.ToString() + ")" ;
				}
				else
				{
					search_con = "";
				}
			}
			else
			{
				if (search.ToString() != "")
				{
					if (s_field.ToString() != "")
					{
						search_con = search_con + "   and (" + s_field.ToString() +")"; ;
					}
					else
					{
						search_con="" ;
					}
					
				}
				else
				{
					if (issubmit == "")
					{
						search_con = search_con.ToString();
					}
					else
					{
						if (s_field.ToString() != "")
						{
							search_con = "   where (" + s_field.ToString() + ")";
						}
						else
						{
							search_con = "";
						}
						
					}
				}
			}
			// A non-empty condition that DataGridPager.IsSearchCondition rejects is dropped, so
			// the list is then shown unfiltered rather than failing.
			if (search_con!="" && !DataGridPager.IsSearchCondition(search_con))
			{
				search_con="";
			}

			if (curpageStr=="")
			{
				curpage= 1;
			}
			else
			{
				// Text that is not a whole number falls back to page 1.
				if (!int.TryParse(curpageStr, out curpage)) curpage=1;
			}

			if (orders.ToString()=="")
			{
				orders="";
			}
			else
			{
				orders=orders.ToString();
			}

			// Splits _mySql at "group by " found case-insensitively, with index above 0 required.
			// selectStrOrg is the lowercased text before it, and groupStr keeps the original case
			// minus any trailing "order by" part. Example: "SELECT a FROM t GROUP BY a ORDER BY a"
			// gives "select a from t " and "GROUP BY a ".
			int fromID=_mySql.ToLower().IndexOf("group by ");
			string groupStr="";
			string selectStrOrg="";

			if (fromID >0)
			{
				selectStrOrg=_mySql.ToLower().Substring(0,fromID);
				groupStr=_mySql.Substring(fromID,_mySql.Length-fromID);
				if (groupStr.ToLower().IndexOf("order by ") > 0) groupStr = groupStr.Substring(0, groupStr.ToLower().IndexOf("order by "));
			}

			// The order clause is cut from the original text. selectStrOrg is taken here only if
			// the group split did not already set it, and with neither clause it is the whole
			// lowercased statement.
			fromID=_mySql.ToLower().IndexOf("order by ");
			string orderStr="";
			if (fromID > 0)
			{
				if (selectStrOrg=="")
				{
					selectStrOrg=_mySql.ToLower().Substring(0,fromID);
				}
				orderStr=_mySql.Substring(fromID,_mySql.Length-fromID);
			}
			else
			{
				if (selectStrOrg=="")
				{
					selectStrOrg=_mySql.ToLower().ToString();
				}
			}

			// A request sort string replaces the statement's own order clause only when
			// DataGridPager.IsOrderBy accepts it. It must carry the "order by" words itself, as
			// the header links build it like " order by name asc".
			if (orders.ToString()!="" && DataGridPager.IsOrderBy(orders))
			{
				orderStr=orders.ToString();
			}

			// Splits the lowercased select at its first "where ": strWhere2 holds the text before
			// it, and strWhere3 the condition after the keyword plus a trailing space.
			fromID=selectStrOrg.IndexOf("where ");

			string strWhere2="";
			string strWhere3="";


			if (fromID >0)
			{
				strWhere2=selectStrOrg.Substring(0,fromID);
				strWhere3=selectStrOrg.Substring(fromID+6,selectStrOrg.Length-fromID-6)+" ";
			}
			else
			{
				strWhere2=selectStrOrg.ToString();
			}


			string selectStr="";
			if (strWhere3 !="")
			{
				// The generated search clause starts with spaces before "Where", so its index is
				// above 0 and it goes first, with the original condition joined by "and". Example:
				// "select * from t where x=1" plus "  Where (y=2)" gives "select * from t   Where
				// (y=2) and x=1".
				if (search_con.ToLower().IndexOf("where ")>0)
				{
					selectStr=strWhere2+search_con.ToString() +" and "+ strWhere3+" "+ groupStr + " "+ orderStr;
				}
				else
				{
					// A condition without its own "where", such as the "and (...)" form or an
					// empty one, is appended after the original where-condition.
					selectStr=strWhere2+" where "+ strWhere3 +search_con.ToString()+"  "+ groupStr + " "+ orderStr;
				}
			}
			else
			{
				selectStr=strWhere2+search_con.ToString() +"  "+ groupStr + " "+ orderStr;
			}
			
			// Slots start as empty strings, so a column description missing a key compares as ""
			// in later checks instead of causing a null reference.
			for (int i = 0; i <_htItems.Count; i++)
			{
				textFieldArray[i]="";
				showFieldNameArray[i]="";
				showFieldValueArray[i]="";
				linkTypeArray[i]="";
				linkUrlArray[i]="";
				orderArray[i]="";
			}
			string linkt="";



			System.Text.StringBuilder prn = new System.Text.StringBuilder();
			SqlConnection conn=null;
			
			try
			{
						
				// The connection string comes from the "ConnectionString" app setting. conn is
				// declared outside the try so the finally block can close it.
				string connStr=ConfigurationManager.AppSettings["ConnectionString"];
				conn =new SqlConnection();
				conn.ConnectionString=connStr;
				conn.Open();

				SqlCommand comm=new SqlCommand();
				comm.Connection=conn;
				// The same command is used for both procedure calls with the same eight
				// parameters; only @GetRecordCount differs, 1 for the count and 0 for the rows.
				comm.CommandType = CommandType.StoredProcedure;
				comm.CommandText = "Paging";


				string tableName = "";
				string showFields = "";
				string orderField = "";
				string strWhere = "";
				int    PageSize=_pageSize;
				int    GetRecordCount=1;
				int    OrderType=0;


				int intstr;
				// Takes the combined statement apart again. With an order clause, tableName is the
				// lowercased text before it and orderField the text after "order by ". A " asc"
				// suffix gives OrderType 0 and " desc" gives 1, with 0 if neither is found.
				// Example: "... order by id desc" gives orderField "id" and OrderType 1.
				intstr=selectStr.ToLower().IndexOf("order by ");
				if (intstr>0)
				{
					tableName=selectStr.ToLower().Substring(0,intstr);
					orderField=selectStr.Substring(intstr+9,selectStr.Length-intstr-9);

					intstr=orderField.ToLower().IndexOf(" asc");
					if  (intstr>0)
					{
						orderField=orderField.Substring(0,intstr);
						OrderType=0;
					}
					else
					{
						intstr=orderField.ToLower().IndexOf(" desc");
						if (intstr>0)
						{
							orderField=orderField.Substring(0,intstr);
							OrderType=1;
						}
						else
						{
							orderField=orderField.ToString();
							OrderType=0;
						}
					}
				}
				else
				{
					tableName=selectStr.ToLower();

					// Without an order clause, the first select-list item becomes the order field.
					// Example: "select id, name from t" gives "select id" before the comma, and
					// stripping "select " leaves "id". Without any comma, orderField stays empty.
					intstr=tableName.ToLower().IndexOf(",");
					if (intstr>0)
					{
						orderField= tableName.ToLower().Substring( 0, intstr);
						intstr=orderField.ToLower().IndexOf("select ");
						if (intstr==0)
						{
							orderField= orderField.ToLower().Substring( 7, orderField.Length-7);
						}
						else
						{
							orderField= orderField.ToLower().Substring( intstr+7, orderField.Length - intstr-7);
						}
						
					}
					OrderType=0;

				}

				//查询条件解析
				intstr=0;
				// The lowercase search also finds the generated "Where (" clause, so the search
				// condition and the original condition both end up in strWhere, leaving tableName
				// as the part before it.
				intstr=tableName.ToLower().IndexOf(" where ");
				if (intstr>0)
				{
					strWhere=tableName.Substring(intstr+7,tableName.Length-intstr-7);
					tableName=tableName.ToLower().Substring(0,intstr);
				}
				else
				{
					tableName=tableName.ToLower();
				}

				//初始的字段解析
				intstr=0;
				// Example: "select id, name from users" gives showFields "id, name" after "select
				// " is stripped below, and tableName "users" after trimming; tableName is already
				// lowercased at this point.
				intstr=tableName.ToLower().IndexOf(" from ");
				if (intstr>0)
				{
					showFields=tableName.ToLower().Substring(0,intstr);
					tableName=tableName.Substring(intstr+6,tableName.Length-intstr-6);
				}
				else
				{
					showFields=tableName.ToLower();
				}

				intstr=0;
				intstr=showFields.ToLower().IndexOf("select ");
				if (intstr==0)
				{
					showFields= showFields.ToLower().Substring( 7, showFields.Length - 7);
				}
				else
				{
					showFields= showFields.ToLower().Substring( intstr+7, showFields.Length - intstr-7);
				}


				tableName=tableName.Trim();
				// With GetRecordCount set to 1, the first result row is read for its "Total"
				// column; text that is not an integer makes int.Parse throw into the catch below.
				GetRecordCount=1;


				comm.Parameters.Add("@tableName", SqlDbType.VarChar);
				comm.Parameters["@tableName"].Value = tableName;


				comm.Parameters.Add("@showFields", SqlDbType.VarChar);
				comm.Parameters["@showFields"].Value = showFields;


				comm.Parameters.Add("@orderField", SqlDbType.VarChar);
				comm.Parameters["@orderField"].Value = orderField;


				comm.Parameters.Add("@PageSize", SqlDbType.Int);
				comm.Parameters["@PageSize"].Value = PageSize;


				comm.Parameters.Add("@PageIndex", SqlDbType.Int);
				comm.Parameters["@PageIndex"].Value = curpage;



				comm.Parameters.Add("@GetRecordCount", SqlDbType.Int);
				comm.Parameters["@GetRecordCount"].Value = GetRecordCount;


				comm.Parameters.Add("@OrderType", SqlDbType.Int);
				comm.Parameters["@OrderType"].Value = OrderType;


				comm.Parameters.Add("@strWhere", SqlDbType.VarChar);
				comm.Parameters["@strWhere"].Value = strWhere;

				int iCount=0;
				int totalPages=0;
				SqlDataReader dr=comm.ExecuteReader();
				// Parameters are cleared right after execution so the same command can be refilled
				// for the row query without duplicate-name errors.
				comm.Parameters.Clear();
				// No result row leaves iCount at 0, which later selects the "no information"
				// message instead of data rows.
				if (dr.Read())
				{
					iCount=int.Parse(dr["Total"].ToString());
				}
				dr.Close();

				// Ceiling division: 45 records at 20 per page gives 45 % 20 = 5, so 2 + 1 = 3
				// pages, while 40 records give exactly 2. A _pageSize of 0 throws here and ends
				// rendering through the catch.
				if(iCount % _pageSize >0) 
				{
					totalPages=(iCount / _pageSize) + 1;   
				}
				else
				{
					totalPages=iCount / _pageSize;
				}

				// The form action starts as _webPath. When either submit flag is set, everything
				// from the character before "curpage" and before "search_con" is cut off; the "-1"
				// removes the preceding '&' or '?'. The current orders and issubmitlink=submit are
				// then appended.
				string queryPath=_webPath;
				// The non-short-circuit '|' on two plain comparisons gives the same result as
				// '||'.
				if (issubmitlink!=""|issubmit!="")
				{
					intstr=_webPath.IndexOf("curpage");
					// Parsing intstr.ToString() back gives intstr itself, so this is just a check
					// that "curpage" occurs after position 0.
					if (int.Parse(intstr.ToString())>0)
					{
						intstr=_webPath.IndexOf("curpage");
						int intstr2=int.Parse(intstr.ToString())-1;
						queryPath=_webPath.Substring(0,intstr2);
					}
					intstr=queryPath.IndexOf("search_con");
					if (int.Parse(intstr.ToString())>0)
					{
						intstr=queryPath.IndexOf("search_con");
						int intstr2=int.Parse(intstr.ToString())-1;
						queryPath=queryPath.Substring(0,intstr2);
					}
					else
					{
						// search_con goes into the action URL only when it was not already there.
						// When it was cut off, the hidden search_con field at the end of the form
						// carries the value on post.
						queryPath=queryPath+(queryPath.IndexOf("?")<0?"?":"&")+"search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());
					}


					// Any existing orders parameter is cut off, together with everything after it,
					// and the current orders is appended either way, so the action holds only one
					// sort.
					intstr=queryPath.IndexOf("orders");
					if (int.Parse(intstr.ToString())>0)
					{
						intstr=queryPath.IndexOf("orders");
						int intstr2=int.Parse(intstr.ToString())-1;
						queryPath=queryPath.Substring(0,intstr2);
						queryPath=queryPath+"&orders="+System.Web.HttpUtility.UrlEncode(orders.ToString());
					}
					else
					{
						queryPath=queryPath+"&orders="+System.Web.HttpUtility.UrlEncode(orders.ToString());
					}


					// issubmitlink=submit is added once, marking the next request as coming from
					// this grid.
					intstr=queryPath.IndexOf("issubmitlink");
					if (int.Parse(intstr.ToString())>0)
					{
						

					}
					else
					{
						queryPath=queryPath+"&issubmitlink=submit";
					}


				}

				prn.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				// searchText is a member of the class; when non-empty, a caption row showing it
				// appears above the count row.
				if (searchText!="")
				{
					prn.Append(" <tr>");
					prn.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>");
					prn.Append("\t<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
					prn.Append(" </tr>");
				}
				prn.Append(" <tr>");
				// The count row also inserts _btnText as raw markup, so callers pass ready HTML
				// such as buttons.
				prn.Append("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;[共有"+iCount+"条信息]</div></td>");
				prn.Append("\t<td height=\"20\"  valign=\"middle\" width=\"80%\" align=\"right\">"+_btnText+"</TD>");
				prn.Append(" </tr>");
				prn.Append("</table>");
				prn.Append("<table "+datagridWidth+"  border=\"0\" cellspacing=\"0\" cellpadding=\"2\">");
				prn.Append("<tr>");
				prn.Append(" <td valign=\"top\" bgcolor=\"#F6F6F6\">");
				prn.Append("  <table "+datagridWidth+"  border=\"0\" cellspacing=\"0\" cellpadding=\"1\">");
				prn.Append("     <tr>");
				prn.Append("       <td bgcolor=\"#CBCBC9\"><table "+datagridWidth+"  border=\"0\" cellpadding=\"0\" cellspacing=\"0\" bgcolor=\"#FFFFFF\">");
				prn.Append("             <tr>");
				prn.Append("               <td>");
				// The form posts to queryPath and calls check_page() on submit; the page-jump box
				// and row checkboxes further down sit inside this form.
				prn.Append("<form action=\""+queryPath+"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				prn.Append("<table width=\""+_tableWidth.ToString()+"\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
				prn.Append("<tr valign=\"middle\" class=\"body_content_subject_detail\" height=27 >");


				for (int i = 0; i <_htItems.Count; i++)
				{
					// Each _htItems entry must be a Hashtable. Any other type gives null from
					// 'as', and the foreach then throws into the catch.
					Hashtable htItem=_htItems[i] as Hashtable;
					foreach(DictionaryEntry verItem in htItem)  
					{  
						string key =verItem.Key.ToString();  
               
						switch(key)
						{
							case "tableWidth":
								textFieldArray[i]=verItem.Value.ToString(); 
								break;
							case "showFieldName":
								showFieldNameArray[i]=verItem.Value.ToString(); 
								break;
							case "showFieldValue":
								showFieldValueArray[i]=verItem.Value.ToString();
								break;
							case "linkType":
								linkTypeArray[i]=verItem.Value.ToString();
								break;
							case "linkUrl":
								linkUrlArray[i]=verItem.Value.ToString();
								break;
							case "order":
								orderArray[i]=verItem.Value.ToString();
								break;
						}
					}

					linkt="";

					// Base URL for sort links: _webPath cut just before "curpage" with '&' added,
					// or '&' or '?' appended depending on whether it already has a query string.
					intstr=_webPath.IndexOf("?");
					if (int.Parse(intstr.ToString())>0)
					{
						intstr=_webPath.IndexOf("curpage");
						if (int.Parse(intstr.ToString())>0)
						{
							intstr=_webPath.IndexOf("curpage");
							int intstr2=int.Parse(intstr.ToString())-1;
							linkt=_webPath.Substring(0,intstr2)+"&";
						}
						else
						{
							linkt  = _webPath.ToString()+"&";
						}
					}
					else
					{
						linkt = _webPath.ToString()+"?";
					}




                    // Columns are sortable unless their "order" value is "f". A column counts as
                    // the current sort column when " " plus its field name occurs in orders after
                    // position 0. Example: orders " order by name asc" with field "name" matches,
                    // and "asc" is found, so the link asks for " order by name desc" and shows the
                    // up arrow.
                    if (orderArray[i].ToString()!="f")
					{
						intstr=orders.IndexOf(" "+showFieldValueArray[i].ToString());
						if (int.Parse(intstr.ToString())>0)
						{
							intstr=orders.IndexOf("asc");
							if (int.Parse(intstr.ToString())>0)
							{
								// Every sort link resets to page 1, because the row window changes
								// with a new order.
								linkt=linkt+"&curpage=1";
								// With a submit flag, sort links also carry issubmitlink=submit.
								// In both branches any old search_con is cut and the current one
								// is appended. The first orders check adds orders only when
								// search_con was cut, and the second adds it only if still absent,
								// so one orders value is added.
								if (issubmitlink!="" | issubmit!="")
								{
									intstr=linkt.IndexOf("search_con");
									if (int.Parse(intstr.ToString())>0)
									{
										intstr=linkt.IndexOf("search_con");
										int intstr2=int.Parse(intstr.ToString())-1;
										linkt=linkt.Substring(0,intstr2);
										linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());

										intstr=linkt.IndexOf("orders");
										if (int.Parse(intstr.ToString())>0)
										{
										}
										else
										{
											linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" desc");
										}
									}
									else
									{
										linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());
									}

									intstr=linkt.IndexOf("orders");
									if (int.Parse(intstr.ToString())>0)
									{
									}
									else
									{
										linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" desc");
									}

									intstr=linkt.IndexOf("issubmitlink");
									if (int.Parse(intstr.ToString())>0)
									{
									}
									else
									{
										linkt=linkt+"&issubmitlink=submit";
									}
								}
								else
								{
									intstr=linkt.IndexOf("search_con");
									if (int.Parse(intstr.ToString())>0)
									{
										intstr=linkt.IndexOf("search_con");
										int intstr2=int.Parse(intstr.ToString())-1;
										linkt=linkt.Substring(0,intstr2);
										linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());

										intstr=linkt.IndexOf("orders");
										if (int.Parse(intstr.ToString())>0)
										{
										}
										else
										{
											linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" desc");
										}


									}
									else
									{
										linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());

									}


									intstr=linkt.IndexOf("orders");
									if (int.Parse(intstr.ToString())>0)
									{
									}
									else
									{
										linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" desc");
									}
								}
								
								linkt="<a  class=backlink href=\""+linkt+"\">"+showFieldNameArray[i]+"</a>"+"<img src='images/up.gif' border=0  width='8' height='4' align='absmiddle' title='升序' >";


							}
							else
							{
								// If the current sort is descending, the link asks for ascending
								// and shows the down arrow; the rest of the URL is built the same
								// way as above.
								intstr=orders.IndexOf("desc");
								if (int.Parse(intstr.ToString())>0)
								{
									linkt=linkt+"&curpage=1";

									if (issubmitlink!="" | issubmit!="")
									{
										intstr=linkt.IndexOf("search_con");
										if (int.Parse(intstr.ToString())>0)
										{
											intstr=linkt.IndexOf("search_con");
											int intstr2=int.Parse(intstr.ToString())-1;
											linkt=linkt.Substring(0,intstr2);
											linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());

											intstr=linkt.IndexOf("orders");
											if (int.Parse(intstr.ToString())>0)
											{
											}
											else
											{
												linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" asc");
											}
										}
										else
										{
											linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());
										}

										intstr=linkt.IndexOf("orders");
										if (int.Parse(intstr.ToString())>0)
										{
										}
										else
										{
											linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" asc");
										}

										intstr=linkt.IndexOf("issubmitlink");
										if (int.Parse(intstr.ToString())>0)
										{
										}
										else
										{
											linkt=linkt+"&issubmitlink=submit";
										}
									}
									else
									{
										intstr=linkt.IndexOf("search_con");
										if (int.Parse(intstr.ToString())>0)
										{
											intstr=linkt.IndexOf("search_con");
											int intstr2=int.Parse(intstr.ToString())-1;
											linkt=linkt.Substring(0,intstr2);
											linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());


											intstr=linkt.IndexOf("orders");
											if (int.Parse(intstr.ToString())>0)
											{
											}
											else
											{
												linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" asc");
											}

										}
										else
										{
											linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());

										}
										intstr=linkt.IndexOf("orders");
										if (int.Parse(intstr.ToString())>0)
										{
										}
										else
										{
											linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" asc");
										}
									}


									linkt="<a   class=backlink href=\""+linkt+"\">"+showFieldNameArray[i]+"</a>"+"<img src='images/down.gif' border=0  width='8' height='4' align='absmiddle' title='降序' >";

								}
								

							}
						}
						else
						{
							// For a sortable column that is not the current sort column, the link
							// sorts ascending by that column and shows no arrow.
							linkt=linkt+"&curpage=1";


							if (issubmitlink!="" | issubmit!="")
							{
								intstr=linkt.IndexOf("search_con");
								if (int.Parse(intstr.ToString())>0)
								{
									intstr=linkt.IndexOf("search_con");
									int intstr2=int.Parse(intstr.ToString())-1;
									linkt=linkt.Substring(0,intstr2);
									linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());


									intstr=linkt.IndexOf("orders");
									if (int.Parse(intstr.ToString())>0)
									{
									}
									else
									{
										linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" asc");
									}
								}
								else
								{
									linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());
								}
								intstr=linkt.IndexOf("orders");
								if (int.Parse(intstr.ToString())>0)
								{
								}
								else
								{
									linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" asc");
								}

								intstr=linkt.IndexOf("issubmitlink");
								if (int.Parse(intstr.ToString())>0)
								{
								}
								else
								{
									linkt=linkt+"&issubmitlink=submit";
								}
							}
							else
							{
								intstr=linkt.IndexOf("search_con");
								if (int.Parse(intstr.ToString())>0)
								{
									intstr=linkt.IndexOf("search_con");
									int intstr2=int.Parse(intstr.ToString())-1;
									linkt=linkt.Substring(0,intstr2);
									linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());


									intstr=linkt.IndexOf("orders");
									if (int.Parse(intstr.ToString())>0)
									{
									}
									else
									{
										linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" asc");
								    }
								}
								else
								{
									linkt=linkt+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString());
								}
								intstr=linkt.IndexOf("orders");
								if (int.Parse(intstr.ToString())>0)
								{
								}
								else
								{
									linkt=linkt+"&orders="+System.Web.HttpUtility.UrlEncode(" order by "+showFieldValueArray[i].ToString()+" asc");
								}
							}



							linkt="<a class=backlink href=\""+linkt+"\">"+showFieldNameArray[i].ToString()+"</a>";

						}
					}
					else
					{
						// A column marked "f" shows its title as plain text with no link.
						linkt=showFieldNameArray[i];
					}

					

					// The first header cell is centred. Middle cells get a divider image, and the
					// last cell gets the "chkall" checkbox that calls CheckAll(this.form). A
					// single column is both first and last, so it is centred and gets the
					// checkbox.
					if (i == 0)
					{
						prn.Append("<td  class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\""+textFieldArray[i]+"\" height=27 align=center>");
					}
					else
					{
						prn.Append("<td   class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\""+textFieldArray[i]+"\" height=27 >");
					}
					if (i <= _htItems.Count-2 && i !=0 )
					{
						prn.Append("<img src=\"images/vline.gif\" width=\"1\" height=\"16\" align=\"absmiddle\">&nbsp;");

					}

					if (i == _htItems.Count-1)
					{
						prn.Append("<input type=checkbox name='chkall'  onclick='CheckAll(this.form)'>");

					}
					prn.Append(linkt.ToString());
					prn.Append("</td>");

			    }

				prn.Append("</tr>");
				//数据内容
				if (iCount > 0)
				{
					// The second call with GetRecordCount 0 fetches the rows of page curpage; only
					// this call trims orderField.
					GetRecordCount=0;
					comm.Parameters.Add("@tableName", SqlDbType.VarChar);
					comm.Parameters["@tableName"].Value = tableName;


					comm.Parameters.Add("@showFields", SqlDbType.VarChar);
					comm.Parameters["@showFields"].Value = showFields;


					comm.Parameters.Add("@orderField", SqlDbType.VarChar);
					comm.Parameters["@orderField"].Value = orderField.Trim();


					comm.Parameters.Add("@PageSize", SqlDbType.Int);
					comm.Parameters["@PageSize"].Value = PageSize;


					comm.Parameters.Add("@PageIndex", SqlDbType.Int);
					comm.Parameters["@PageIndex"].Value = curpage;


					comm.Parameters.Add("@GetRecordCount", SqlDbType.Int);
					comm.Parameters["@GetRecordCount"].Value = GetRecordCount;


					comm.Parameters.Add("@OrderType", SqlDbType.Int);
					comm.Parameters["@OrderType"].Value = OrderType;


					comm.Parameters.Add("@strWhere", SqlDbType.VarChar);
					comm.Parameters["@strWhere"].Value = strWhere;

					dr=comm.ExecuteReader();
					comm.Parameters.Clear();


					// intstr is set to 0 and not changed inside the loop. Both branches of the
					// check below, and both branches of the last-column check, write the same cell
					// opening, so every cell starts alike.
					intstr=0;
					// Each record becomes one table row with one cell per column description.
					// After each row comes a one-pixel separator row spanning all columns.
					while (dr.Read())
					{
						prn.Append("<tr class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
						
						for (int i = 0 ;i<_htItems.Count;i++)
						{
							if (intstr == _pageSize-1 )
							{
								if (i == _htItems.Count-1)
								{
									prn.Append("<td width=\""+textFieldArray[i].ToString()+"\"   align='left' height='25' >");
								}
								else
								{
									prn.Append("<td width=\""+textFieldArray[i].ToString()+"\"   align='left' height='25' >");
								}
							}
							else
							{

								if (i == _htItems.Count-1)
								{
									prn.Append("<td width=\""+textFieldArray[i].ToString()+"\"  align='left' height='25' >");
								}
								else
								{
									prn.Append("<td width=\""+textFieldArray[i].ToString()+"\"   align='left' height='25' >");
								}
							}

							if (i == 0)
							{
								prn.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;");
							}
							else
							{
								prn.Append("&nbsp;");
							}

							// The column's linkType picks the rendering. Types not listed below
							// produce an empty cell apart from the leading spacing.
							string href=linkTypeArray[i].ToString();
							switch(href)
							{

								case "href":
									// linkUrl uses the form "base|param*column|param*column". The
									// search skips the last character and needs an index above 0,
									// so a lone trailing or leading "|" leaves the URL as is. Each
									// pair adds param set to the URL-encoded column value of this
									// row. Example: "edit.aspx|id*ID" with ID 7 gives
									// "edit.aspx?id=7". An empty linkUrl makes the count -1, which
									// throws into the catch.
									if(linkUrlArray[i].ToString().IndexOf("|",0,linkUrlArray[i].ToString().Length-1)>0)
									{
										string[] linkUrlArrays=linkUrlArray[i].Split('|');
										linkt=linkUrlArrays[0].ToString();
										for (int k=1 ;k<linkUrlArrays.Length ;k++)
										{
											string[] linkUrlArrays2=linkUrlArrays[k].Split('*');
											if (linkt.IndexOf("?")>0)
											{
												linkt=linkt+"&"+linkUrlArrays2[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dr[linkUrlArrays2[1]].ToString());
											}
											else
											{
												linkt=linkt+"?"+linkUrlArrays2[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dr[linkUrlArrays2[1]].ToString());
											}
										}
									}
									else
									{
										linkt=linkUrlArray[i].ToString();
									}
									prn.Append(" <A   class=backlink href='"+linkt.ToString()+"'>"+dr[showFieldValueArray[i].ToString()]+"</A>"+"&nbsp;");
									break;
								// Same parameter syntax as href, but the link opens in a new
								// browser window through target _blank.
								case "href1":
									if(linkUrlArray[i].ToString().IndexOf("|",0,linkUrlArray[i].ToString().Length-1)>0)
									{
										string[] linkUrlArrays=linkUrlArray[i].Split('|');
										for (int k=1 ;k<linkUrlArrays.Length ;k++)
										{
											string[] linkUrlArrays2=linkUrlArrays[k].Split('*');
											if (k > 1 || linkUrlArrays[0].IndexOf("?",0,linkUrlArrays[0].Length-1)>0)
											{
												// From the second pair on, building continues from
												// the previous result. For the first pair it starts
												// from the base, with '&' chosen only when the base
												// already holds a '?'.
												linkt = (k > 1 ? linkt : linkUrlArrays[0].ToString()) + "&" + linkUrlArrays2[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dr[linkUrlArrays2[1]].ToString());
											}
											else
											{
												linkt = linkUrlArrays[0].ToString() + "?" + linkUrlArrays2[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dr[linkUrlArrays2[1]].ToString());
											}
										}
									}
									else
									{
										linkt=linkUrlArray[i].ToString();
									}

									prn.Append(" <A   class=backlink href='"+linkt.ToString()+"' target='_blank' >"+dr[showFieldValueArray[i].ToString()].ToString()+"</A>"+"&nbsp;");
									break;
								// The cell value is treated as a comma-separated list of names.
								// The added "," guarantees an empty last element that the loop
								// stops before. Example: "a.doc,b.pdf" splits into "a.doc",
								// "b.pdf" and "", giving two labels, the second prefixed with
								// ",<br>". Each label opens linkUrl plus the name in a 516x400
								// pop-up.
								case "href3":


									linkt=linkUrlArray[i].ToString();
									string  tempStr=dr[showFieldValueArray[i].ToString()].ToString(); 
									string[] files=(tempStr+",").Split(',');

									if (files.Length <1)
									{
										Random ran=new Random();
										string   url="window.open('" + linkt.ToString()+tempStr+ "','showx"+ran.Next(10)+ "','width=516,height=400,scrollbars=yes,top=0,left=0');";
										ran=null;
										prn.Append("&nbsp;<label style='cursor:hand' onclick=\""+url+"\" class=\"linkdetail\" >"+dr[showFieldValueArray[i].ToString()].ToString()+"</label>&nbsp;");

									}
									else
									{

										for (int j = 0; j <files.Length-1; j++)
										{
											Random ran=new Random();
											// Next(10) returns 0 to 9, so the pop-up window name
											// is one of ten "showx" names.
											string  url="window.open('" + linkt.ToString()+files[j].ToString()+ "','showx"+ran.Next(10)+ "','width=516,height=400,scrollbars=yes,top=0,left=0');";
											ran=null;

											if (j  == 0)
											{
												prn.Append("&nbsp;<label style='cursor:hand' onclick=\""+url+"\" class=\"linkdetail\" >"+files[j].ToString()+"</label>&nbsp;");

											}
											else
											{
												prn.Append(",<br>&nbsp;&nbsp;<label style='cursor:hand' onclick=\""+url+"\" class=\"linkdetail\" >"+files[j].ToString()+"</label>&nbsp;");
											}


										}

									}

									break;
								// Builds the URL as in href1, then shows the value as a clickable
								// label that opens it in a fixed 516x400 scrollable pop-up.
								case "href2":
									if(linkUrlArray[i].ToString().IndexOf("|",0,linkUrlArray[i].ToString().Length-1)>0)
									{
										string[] linkUrlArrays=linkUrlArray[i].Split('|');
										for (int k=1 ;k<linkUrlArrays.Length ;k++)
										{
											string[] linkUrlArrays2=linkUrlArrays[k].Split('*');
											if (k > 1 || linkUrlArrays[0].IndexOf("?",0,linkUrlArrays[0].Length-1)>0)
											{
												linkt = (k > 1 ? linkt : linkUrlArrays[0].ToString()) + "&" + linkUrlArrays2[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dr[linkUrlArrays2[1]].ToString());
											}
											else
											{
												linkt = linkUrlArrays[0].ToString() + "?" + linkUrlArrays2[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dr[linkUrlArrays2[1]].ToString());
											}
										}
									}
									else
									{
										linkt=linkUrlArray[i].ToString();
									}


									Random ran1=new Random();
									string   url1="window.open('" + linkt.ToString()+ "','showx"+ran1.Next(10)+ "','width=516,height=400,scrollbars=yes,top=0,left=0');";
									ran1=null;
									prn.Append(" <label style='cursor:hand'  onclick=\""+url1+"\" class=\"linkdetail\" >"+dr[showFieldValueArray[i].ToString()].ToString()+"</label>&nbsp;");
									break;
								// Same URL building as href1, but the pop-up gets no fixed size
								// and is resizable, without menu, status, location or tool bars.
								case "href4":
									if(linkUrlArray[i].ToString().IndexOf("|",0,linkUrlArray[i].ToString().Length-1)>0)
									{
										string[] linkUrlArrays=linkUrlArray[i].Split('|');
										for (int k=1 ;k<linkUrlArrays.Length ;k++)
										{
											string[] linkUrlArrays2=linkUrlArrays[k].Split('*');
											if (k > 1 || linkUrlArrays[0].IndexOf("?",0,linkUrlArrays[0].Length-1)>0)
											{
												linkt = (k > 1 ? linkt : linkUrlArrays[0].ToString()) + "&" + linkUrlArrays2[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dr[linkUrlArrays2[1]].ToString());
											}
											else
											{
												linkt = linkUrlArrays[0].ToString() + "?" + linkUrlArrays2[0].ToString()+"="+System.Web.HttpUtility.UrlEncode(dr[linkUrlArrays2[1]].ToString());
											}
										}
									}
									else
									{
										linkt=linkUrlArray[i].ToString();
									}

									Random ran2=new Random();
									string   url2="window.open('" + linkt.ToString()+ "','showx"+ran2.Next(10)+ "','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1');";
									ran2=null;
									prn.Append(" <label style='cursor:hand'  onclick=\""+url2+"\" class=\"linkdetail\" >"+dr[showFieldValueArray[i].ToString()].ToString()+"</label>&nbsp;");
									break;
								// DateTime.Parse uses the current culture. An empty or non-date
								// value throws into the catch, ending the grid at that cell.
								case "datetime":
									linkt = System.DateTime.Parse(dr[showFieldValueArray[i].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
									prn.Append(linkt.ToString()+"&nbsp;");
									break;
								case "date":
									linkt = System.DateTime.Parse(dr[showFieldValueArray[i].ToString()].ToString()).ToString("yyyy-MM-dd");
									prn.Append(linkt.ToString()+"&nbsp;");
									break;                            
								// Each row checkbox is named "checkbox" plus the column value and
								// carries that value, so a posted form lists the ticked keys.
								case "checkbox":
									linkt = "<input type=checkbox name='checkbox"+dr[showFieldValueArray[i].ToString()].ToString()+"' value=\""+dr[showFieldValueArray[i].ToString()].ToString()+"\">";
									prn.Append(linkt.ToString()+"&nbsp;");

									break;
								case "file": 
                                    // Calls showAttFile with an empty string and adds nothing to
                                    // the cell here.
                                    showAttFile("");  
								break;
								case "new": 
									
                                    // The column at index Count-2, the second to last, is read as
                                    // a status. When it equals the literal status text, the "new"
                                    // image comes before this cell's value.
                                    if (dr[showFieldValueArray[_htItems.Count-2].ToString()].ToString()=="未读")
									{
										prn.Append("<img border=0 src=\"images/new_1.gif\">");   
									}
                                    if(dr[showFieldValueArray[i].ToString()].ToString()!="") 
									{
										prn.Append(dr[showFieldValueArray[i].ToString()].ToString()+"&nbsp;");  
									}
								    else
									{
										prn.Append("&nbsp;"); 
									}

								break;
								case "attach":
									// Shows only the mail icon and ignores the column value.
									prn.Append("<img border=0 src=\"images/mail.gif\">"); 
								break;
								case "status":

									prn.Append( dr[showFieldValueArray[i].ToString()].ToString()+"&nbsp;"  );

									break;

								case "":
									// An empty value still gets a non-breaking space, so the cell
									// keeps its height.
									if(dr[showFieldValueArray[i].ToString()].ToString()!="") 
									{
										prn.Append(dr[showFieldValueArray[i].ToString()].ToString()+"&nbsp;");  
									}
								    else
									{
										prn.Append("&nbsp;"); 
									}

								break;

							}
						    prn.Append("</td>");
							
						}
						prn.Append("</tr>");
						prn.Append("<tr>"); 
						prn.Append("  <td height=\"1\" colspan=\""+_htItems.Count+"\" background=\"images/line.gif\"></td>");
						prn.Append("</tr>");
						
					}
					// The reader is closed before the pager is built, leaving the connection free
					// for the explicit close below.
					dr.Close();
					dr.Dispose();

					prn.Append("</table>");
					//页码信息
					if (totalPages > 0 )
					{
						prn.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >");
						prn.Append("<tr> <td>");



						string PageFirst="";
						string PageLast="";
						string PageNext="";
						string PageEnd="";
						string xvar="";
						string Firsts="";
						string Lasts="";
						string Nexts="";
						string Ends="";

						// Base URL for the pager is built the same way as for sort links: cut
						// before "curpage" or suffixed with '&' or '?'.
						intstr=_webPath.IndexOf("?");
						if (int.Parse(intstr.ToString())>0)
						{
							intstr=_webPath.IndexOf("curpage");
							if (int.Parse(intstr.ToString())>0)
							{
								intstr=_webPath.IndexOf("curpage");
								int intstr2=int.Parse(intstr.ToString())-1;
								xvar=_webPath.Substring(0,intstr2)+"&";
							}
							else
							{
								xvar  = _webPath.ToString()+"&";
							}
						}
						else
						{
							xvar = _webPath.ToString()+"?";
						}



						if (issubmitlink!="" | issubmit!="")
						{
							intstr=xvar.IndexOf("search_con");
							if (int.Parse(intstr.ToString())>0)
							{
								intstr=xvar.IndexOf("search_con");
								int intstr2=int.Parse(intstr.ToString())-1;
								xvar=xvar.Substring(0,intstr2);

								// With curpage 2 of 3 pages, the first, previous, next and last
								// links point to pages 1, 1, 3 and 3. All four carry the current
								// URL-encoded search_con.
								PageFirst=xvar+"&curpage=1&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageLast =xvar+"&curpage="+ (curpage-1)+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageNext =xvar+"&curpage="+ (curpage+1)+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageEnd  =xvar+"&curpage="+totalPages+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";

							}
							else
							{
								
								PageFirst=xvar+"&curpage=1&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageLast =xvar+"&curpage="+ (curpage-1)+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageNext =xvar+"&curpage="+ (curpage+1)+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageEnd  =xvar+"&curpage="+totalPages+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
							}



							// orders is added to all four links unless the base URL already holds
							// an orders parameter.
							intstr=xvar.IndexOf("orders");
							if (int.Parse(intstr.ToString())>0)
							{
							}
							else
							{
								PageFirst=PageFirst+"&orders="+System.Web.HttpUtility.UrlEncode(orders.ToString())+"&";
								PageLast =PageLast +"&orders="+System.Web.HttpUtility.UrlEncode(orders.ToString())+"&";
								PageNext =PageNext +"&orders="+System.Web.HttpUtility.UrlEncode(orders.ToString())+"&";								
								PageEnd  =PageEnd  +"&orders="+System.Web.HttpUtility.UrlEncode(orders.ToString())+"&";
							}


							// issubmitlink=submit is added once to each link, so later pages keep
							// the submitted condition.
							intstr=PageFirst.IndexOf("issubmitlink");
							if (int.Parse(intstr.ToString())>0)
							{
							}
							else
							{
								PageFirst=PageFirst+"issubmitlink=submit&";
								PageLast =PageLast +"issubmitlink=submit&";
								PageNext =PageNext +"issubmitlink=submit&";
								PageEnd  =PageEnd  +"issubmitlink=submit&";
							}


						}
						else
						{
							// Without a submit flag, the links get no issubmitlink, and curpage
							// follows the base's own '&' or '?' directly.
							intstr=xvar.IndexOf("search_con");
							if (int.Parse(intstr.ToString())>0)
							{
								intstr=xvar.IndexOf("search_con");
								int intstr2=int.Parse(intstr.ToString())-1;
								xvar=xvar.Substring(0,intstr2);

								PageFirst=xvar+"curpage=1&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageLast =xvar+"curpage="+ (curpage-1)+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageNext =xvar+"curpage="+ (curpage+1)+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageEnd  =xvar+"curpage="+totalPages+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";

							}
							else
							{
								
								PageFirst=xvar+"curpage=1&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageLast =xvar+"curpage="+ (curpage-1)+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageNext =xvar+"curpage="+ (curpage+1)+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
								PageEnd  =xvar+"curpage="+totalPages+"&search_con="+System.Web.HttpUtility.UrlEncode(search_con.ToString())+"&";
							}


							intstr=xvar.IndexOf("orders");
							if (int.Parse(intstr.ToString())>0)
							{
							}
							else
							{
								PageFirst=PageFirst+"orders="+System.Web.HttpUtility.UrlEncode(orders.ToString())+"&";
								PageLast =PageLast +"orders="+System.Web.HttpUtility.UrlEncode(orders.ToString())+"&";								
								PageNext =PageNext +"orders="+System.Web.HttpUtility.UrlEncode(orders.ToString())+"&";								
								PageEnd  =PageEnd  +"orders="+System.Web.HttpUtility.UrlEncode(orders.ToString())+"&";								
							}
						}


						Firsts = "<a class=pagelink href=\""+PageFirst.ToString()+"\">首页</a>"+"&nbsp;";
						Lasts = "<a class=pagelink href=\""+PageLast.ToString()+"\">上一页</a>"+"&nbsp;";
						Nexts = "<a class=pagelink href=\""+PageNext.ToString()+"\">下一页</a>"+"&nbsp;";
						Ends = "<a class=pagelink href=\""+PageEnd.ToString()+"\">末页</a>"+"&nbsp;";

						// On page 1, the first and previous items become plain text, and on the
						// last page so do next and last; a single page disables all four.
						if (curpage == 1)
						{
							Firsts = "首页"+"&nbsp;";
							Lasts = "上一页"+"&nbsp;";							
						}
						if ( totalPages == curpage)
						{
							Nexts = "下一页"+"&nbsp;";							
							Ends = "末页"+"&nbsp;";
						}

						prn.Append("<div align=\"right\" class=\"body_content_subject_detail\">[&nbsp;"+Firsts.ToString()+"&nbsp;|&nbsp;"+Lasts.ToString()+"&nbsp;|&nbsp;"+Nexts.ToString()+"&nbsp;|&nbsp;"+Ends.ToString()+"&nbsp;] &nbsp;&nbsp;&nbsp;");
						prn.Append("第&nbsp;"+curpage+"&nbsp;页&nbsp;转");
						// Posting the form sends the typed number as curpage; maxlength 3 limits
						// the entry to three digits.
						prn.Append("<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">");
						prn.Append("/"+totalPages+"页&nbsp; </div>");
						prn.Append("</table>");
						prn.Append("");
					}
				}
				else
				{


					//显示信息
					prn.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					prn.Append("<tr class = \"body_content_subject_detail\" height=400px> ");
					prn.Append("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>");
					prn.Append("</tr>");
					prn.Append("</table> ");
				}
				// The hidden field carries the current condition in a posted form,
				// attribute-encoded, even when the action URL dropped search_con.
				prn.Append("<input type=\"hidden\" name=\"search_con\" value=\""+System.Web.HttpUtility.HtmlAttributeEncode(search_con.ToString())+"\">");

				prn.Append("</form>");
				prn.Append("</td>");
				prn.Append("             </tr>");
				prn.Append("           </table></td>");
				prn.Append("     </tr>");
				prn.Append("  </table></td>");
				prn.Append(" </tr>");
				prn.Append(" </table>");

				// The output of JavaScript, called with the page count and _webPath, is appended
				// after the grid markup.
				prn.Append(JavaScript(totalPages.ToString(),_webPath.ToString()));

				// conn is set to null after this normal close, so the finally block acts only when
				// an exception skipped it.
				comm.Dispose();
				comm=null;
				conn.Close();
				conn.Dispose();
				conn=null;




			}
			catch (Exception ex)
			{
				// The exception is logged through Log.addErrLog with its source, message and the
				// caller's SQL, then swallowed. The markup built so far is returned, possibly with
				// unclosed tables.
				string methodName="显示数据列表";
				Log.addErrLog(methodName,"显示数据列表出错!["+ex.Source+"]["+ex.Message+"]" +"sql语句:"+_mySql.ToString()+"");
			}
			finally
			{
				if (conn!=null)
				{
					conn.Close();
				}
			}



			// The result is the HTML text, or an empty string if the error came before any markup
			// was appended.
			return prn.ToString();
		}


	}//end class
}//end namespace
