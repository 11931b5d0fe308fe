/*
 * Renders a sortable, paged HTML list from a SELECT given as text. After a licence check, it reads
 * request values, merges an optional s_field condition into the SQL's WHERE clause, and lets an
 * orders value replace its ORDER BY. The result is cut into table, columns, order field, direction
 * and condition for the "Paging" stored procedure. A first call returns the total; then the header
 * row is built with per-column sort links, a second call returns the page's rows with each cell
 * drawn by its column's linkType, and a pager, hidden search_con field and JavaScript output
 * follow. Exceptions in the database block are logged and the partial HTML returned.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Text;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace priroren
{
	/// <summary>
	/// 数据库表格显示类
	/// </summary>
	public partial class DataGridPager_v21
	{
		public  string datagrid_show(string _titleName,string _mySql,int _pageSize,string _webPath,string _btnText,System.Collections.ArrayList _htItems,string _tableWidth,System.Collections.Hashtable _htItemsRequest)
		{
		    larkReg.enCodeClass je = new larkReg.enCodeClass();
		    larkLic.LicClass lic = new larkLic.LicClass();
		    bool isReg=false;
		    string diskNumber=je.DriveSerial();
		    object temp1=diskNumber;
		    // The serial is boxed for the by-ref call and replaced by the encoded result, which is
		    // the only form shown in the notice.
		    diskNumber=je.enCodeValue(ref temp1);
		    isReg=lic.IsReg(); 
		    lic=null;
		    je=null;
		    // An unregistered install gets only the notice; no request parsing or database access
		    // happens.
		    if (isReg==false)
		    {
				return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+String.Format("{0}", diskNumber) +"</font><br>联系人：王先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13900000000!";
		    }
		    string[] tableWidth=new string[_htItems.Count];
			string[] showFieldName=new string[_htItems.Count];
			string[] showFieldValue=new string[_htItems.Count];
			string[] linkType=new string[_htItems.Count];
			string[] linkUrl=new string[_htItems.Count];
			string[] order=new string[_htItems.Count];
			int curPage=1;
			
			///获取用户传递过来的参数
			string search_con="";
			string search1="";
			string orderBy="";
			string orders="";
			string s_field="";
			string s_condition="";
			string search="";
			string curpage="";
			string submits="";
			// The request key "issubmit" lands in search and the key "search" lands in search1.
			// submits (from "issubmitlink") and search together decide whether links are rebuilt
			// with search_con, orders and issubmitlink.
			foreach (System.Collections.DictionaryEntry myDE in _htItemsRequest) 
			{
				string keyStr=myDE.Key.ToString();
				switch (keyStr)
				{
					case "issubmitlink":
						submits=myDE.Value.ToString();
						break;
					case "issubmit":
						search=myDE.Value.ToString();
						break;
					case "search_con":
						search_con=myDE.Value.ToString();
						break;
                    case "s_field":
						if (myDE.Value.ToString().Length>0)
						{
							string tempxx= myDE.Value.ToString();
							int tempx=tempxx.IndexOf(" and");
							// Whenever " and" occurs after the first character, the last four
							// characters are cut, so "a=1 and" becomes "a=1".
							if (tempx>0)
								s_field=myDE.Value.ToString().Substring(0,myDE.Value.ToString().Length-4);
							else
								s_field=myDE.Value.ToString();
						}
						break;
					case "s_condition":
						s_condition=myDE.Value.ToString();
						break;
					case "search":
						search1=myDE.Value.ToString();
						break;
					case "curpage":
						curpage=myDE.Value.ToString();
						break;
					case "orders":
						orders=myDE.Value.ToString();
						break;			
				}
			}
			// Builds the condition to merge, shown here with s_field "x=1". With no incoming
			// search_con it gives "  Where (x=1)". With an incoming search_con and a "search"
			// value it becomes "   and (x=1)". With neither "search" nor "issubmit", the incoming
			// search_con is kept. With only "issubmit" it becomes "   where (x=1)". Each rebuilt
			// case yields "" when s_field is empty.
			if (search_con.ToString()=="")
			{
				if (s_field.ToString()!="")
					search_con=("  Where ("+ s_field.ToString()+")");
				else
					search_con="";
			}
			else
			{
				if (search1.ToString()!="") 
				{
					if (s_field.ToString()!="")
						search_con=("   and ("+ s_field.ToString()+")");
					else
						search_con="";
				}
				else
				{
					if (search=="")
						search_con=search_con.ToString();
					else
					{
						if (s_field.ToString()!="")
							search_con=("   where ("+ s_field.ToString()+")");
						else
							search_con="";
					}
				}
			}
			// Int32.Parse runs before the try block, so a non-numeric curpage throws
			// FormatException to the caller instead of being logged.
			if (curpage=="")
				curPage=1;
			else
				curPage=Int32.Parse(curpage);
			// A non-empty orders value, such as " order by name desc" produced by the sort links,
			// later replaces the SQL's own ORDER BY clause.
			if (orders.ToString()=="")
				orderBy =("");
			else
				orderBy=orders.ToString();

			/// 分析sql由哪些成分组成
			int position;
			// group_By1 is the lowercased text before "group by ", and group_By the original-case
			// tail from "group by" to the end. An index of 0 counts as absent.
			position=_mySql.ToLower().IndexOf("group by ");
			string group_By="";
			string group_By1="";
			if (position > 0)
			{
				group_By1=_mySql.ToLower().Substring(0, position);
				group_By=_mySql.Substring(position, (_mySql.Length - position));
			}
			// order_By is the original-case tail from "order by". When no GROUP BY was found,
			// group_By1 becomes the lowercased text before ORDER BY, or the whole lowercased SQL.
			position=_mySql.ToLower().IndexOf("order by ");
			string order_By="";
			string sql="";
			if (position >0)
			{
				if (group_By1=="")
					group_By1=_mySql.ToLower().Substring(0, position);
				order_By=_mySql.Substring(position, (_mySql.Length -position));
			}
			else
			{
				if (group_By1=="")
					group_By1=_mySql.ToLower().ToString();
			}
			if (orderBy.ToString()!="")
				order_By=orderBy.ToString();		
			// The base SELECT is split at "where ": l_begin keeps the part before it, and l_wherex
			// the existing condition plus a space.
			position=group_By1.IndexOf("where ");
			string l_begin="";
			string l_wherex="";
			if (position >0)
			{
				l_begin=group_By1.Substring(0, position);
				l_wherex=group_By1.Substring(position+6, (group_By1.Length -position-6))+" ";
			}
			else
				l_begin=group_By1.ToString();
			// Example: "select id,name from t where flag=1 order by id" with s_field "name='a'"
			// gives search_con "  Where (name='a')", l_begin "select id,name from t " and l_wherex
			// "flag=1 ". search_con contains "where " past index 0, so sql becomes, extra spaces
			// aside, "select id,name from t Where (name='a') and flag=1 order by id". With an
			// empty search_con, the original condition is re-added after " where ".
			if (l_wherex!="")
			{
				if (search_con.ToLower().IndexOf("where ")>0)
					sql=l_begin+search_con.ToString()+" and "+l_wherex+" "+group_By+" "+order_By;
				else
					sql=l_begin+search_con.ToString()+" where "+l_wherex+"  "+group_By+" "+order_By;
			}
			else
				sql=l_begin+search_con.ToString()+"  "+group_By+" "+order_By;	
	
			// Every slot starts as "", so a column missing a key reads as an empty string; a
			// missing linkType selects the plain-value case.
			for (int i = 0; i<_htItems.Count; i++) 
			{
				tableWidth[i]="";
				showFieldName[i]="";
				showFieldValue[i]="";
				linkType[i]="";
				linkUrl[i]="";
				order[i]="";
			}
			string webPath="";
		
			System.Text.StringBuilder html = new System.Text.StringBuilder();
			try
			{
				///初始化
				string connectionString=ConfigurationManager.AppSettings["ConnectionString"];
				SqlConnection conn=new SqlConnection();
				conn.ConnectionString=connectionString;
				conn.Open();
				///利用ADO.NET连接数据库
				SqlCommand comm=new SqlCommand();
				comm.Connection=conn;
				///生成一个新的SQL并且指向存储过程,然后调用存储过程
				comm.CommandType = System.Data.CommandType.StoredProcedure;
				comm.CommandText="Paging";
				
				string tableName="";
				string showFields="";
				string orderField="";
				string strWhere="";
				int pageSizex=_pageSize;
				int getRecordCount=1;
				int orderType=0;
				int pos=0;
				
					/// 获得排序的顺序
					pos=sql.ToLower().IndexOf("order by ");
				if (pos > 0)
				{
					tableName=sql.ToLower().Substring(0, pos);
					orderField=sql.Substring(pos+9, (sql.Length - pos-9));
					pos=orderField.ToLower().IndexOf(" asc");
					if( pos > 0)
					{
						orderField=orderField.Substring(0, (pos));
						orderType=0;
					}
					else
					{
						pos=orderField.ToLower().IndexOf(" desc");
						if (pos > 0)
						{
							orderField=orderField.Substring(0, (pos));
							orderType=1;
						}
						else
						{
							orderField=orderField.ToString();
							orderType=0;
						}
					}
				}
				else
				{
					tableName=sql.ToLower();
					// Without ORDER BY, the text before the first comma, minus "select ", becomes
					// the order field, e.g. "id". With no comma it stays empty, and orderType is
					// 0.
					pos=tableName.ToLower().IndexOf(",");
					if (pos >0)
					{
						orderField=tableName.ToLower().Substring(0, (pos));
						pos=orderField.ToLower().IndexOf("select ");
						if (pos==0)
							orderField=orderField.ToLower().Substring(7, (orderField.Length - 7));
						else
							orderField=orderField.ToLower().Substring(pos+7, (orderField.Length - pos-7));
					}
					orderType=0;
				}
					
				pos=0;
				pos=tableName.ToLower().IndexOf(" where ");
				if (pos >0)
				{
					strWhere=tableName.Substring(pos+7, (tableName.Length - pos-7));
					tableName=tableName.ToLower().Substring(0, (pos));
				}
				else
					tableName=tableName.ToLower();
				pos=0;
				pos=tableName.ToLower().IndexOf(" from ");
				if (pos >0)
				{
					showFields=tableName.ToLower().Substring(0, (pos));
					tableName=tableName.Substring(pos+6, (tableName.Length - pos-6));
				}
				else
					showFields=tableName.ToLower();
				pos=0;
				pos=showFields.ToLower().IndexOf("select ");
				if (pos==0)
					showFields=showFields.ToLower().Substring(7, (showFields.Length - 7));
				else
					showFields=showFields.ToLower().Substring(pos+7, (showFields.Length - pos-7));
	
				// The split leaves spaces around the table name, which Trim removes before it is
				// sent.
				tableName=tableName.Trim();
				getRecordCount=1;
				comm.Parameters.Add("@tableName",System.Data.SqlDbType.VarChar);
				comm.Parameters["@tableName"].Value=tableName;
				comm.Parameters.Add("@showFields",System.Data.SqlDbType.VarChar);
				comm.Parameters["@showFields"].Value=showFields;
				comm.Parameters.Add("@orderField",System.Data.SqlDbType.VarChar);
				comm.Parameters["@orderField"].Value=orderField;
				comm.Parameters.Add("@PageSize",System.Data.SqlDbType.Int);
				comm.Parameters["@PageSize"].Value=pageSizex;
				comm.Parameters.Add("@PageIndex",System.Data.SqlDbType.Int);
				comm.Parameters["@PageIndex"].Value=curPage;
				comm.Parameters.Add("@GetRecordCount",System.Data.SqlDbType.Int);
				comm.Parameters["@GetRecordCount"].Value=getRecordCount;
				comm.Parameters.Add("@OrderType",System.Data.SqlDbType.Int);
				comm.Parameters["@OrderType"].Value=orderType;
				comm.Parameters.Add("@strWhere",System.Data.SqlDbType.VarChar);
				comm.Parameters["@strWhere"].Value=strWhere;
				// The count call sends an empty @idName; the row call later sends the last
				// column's field.
				comm.Parameters.Add("@idName",System.Data.SqlDbType.VarChar);
				comm.Parameters["@idName"].Value="";
				int recordCount=0;
				int pageCount=0;
				SqlDataReader myReader = comm.ExecuteReader();
				comm.Parameters.Clear();
				if( myReader.Read())
				{
					recordCount=Int32.Parse(myReader["Total"].ToString());
				}
				myReader.Close();
				// Ceiling division: 23 records at 10 per page gives 3 pages. A _pageSize of 0
				// throws inside the try and is logged.
				if ((recordCount%_pageSize)>0)
					pageCount=(recordCount/_pageSize)+1;
				else
					pageCount=(recordCount/_pageSize);				
				webPath=_webPath;
				// In search mode the form action is rebuilt from _webPath. Text from one character
				// before "curpage" is cut (dropping its ? or &), then likewise before
				// "search_con". search_con is appended only when it was not already present,
				// orders is always re-appended, and issubmitlink=submit is added once.
				// "list.aspx?type=1&curpage=2" becomes
				// "list.aspx?type=1&search_con=...&orders=...&issubmitlink=submit".
				if (submits!="" || search!="")
				{ 
					if (int.Parse(_webPath.IndexOf("curpage").ToString())>0)
					{
						int numx=int.Parse(_webPath.IndexOf("curpage").ToString())-1;
						webPath=_webPath.Substring(0,numx);
					}
					if (int.Parse(webPath.IndexOf("search_con").ToString())>0)
					{
						int numx=int.Parse(webPath.IndexOf("search_con").ToString())-1;
						webPath=webPath.Substring(0,numx);
					}
					else
					{
						webPath=webPath+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
					}
					if (int.Parse(webPath.IndexOf("orders").ToString())>0)
					{
						int numx=int.Parse(webPath.IndexOf("orders").ToString())-1;
						webPath=webPath.Substring(0,numx);
						webPath=webPath+"&orders="+HttpUtility.UrlEncode(orders.ToString());
					}
					else
						webPath=webPath+"&orders="+HttpUtility.UrlEncode(orders.ToString());
					if (int.Parse(webPath.IndexOf("issubmitlink").ToString())>0)
						{}
					else
						webPath+="&issubmitlink=submit";
				}
				html.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
				if (searchText!="")
				{
					html.Append(" <tr>");
					html.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>");
					html.Append("	<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
					html.Append(" </tr>");
				}
				html.Append(" <tr>");
				html.Append("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;[共有"+recordCount.ToString()+"条信息]</div></td>");
				html.Append("	<td height=\"20\"  valign=\"middle\" width=\"80%\" align=\"right\">"+_btnText+"</TD>");
				html.Append(" </tr>");
				html.Append("</table>");
				html.Append("<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"2\">");
				html.Append("<tr>");
				/// 开始拼列表
				html.Append(" <td valign=\"top\" bgcolor=\"#F6F6F6\">");
				html.Append("  <table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"1\">");
				html.Append("     <tr>");
				html.Append("       <td bgcolor=\"#CBCBC9\"><table width=\"100%\"  border=\"0\" cellpadding=\"0\" cellspacing=\"0\" bgcolor=\"#FFFFFF\">");
				html.Append("             <tr>");
				html.Append("               <td>");
				// The form runs check_page() on submit, and the post is cancelled when it returns
				// false. The page-number box in the pager posts with it.
				html.Append("<form action=\""+webPath.ToString()+"\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
				html.Append("<table width=\""+_tableWidth.ToString()+"\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
				html.Append("<tr valign=\"middle\" class=\"body_content_subject_detail\" height=27 >");
				string myfdName="";
				///处理每一个显示的属性
				for (int i = 0; i<_htItems.Count; i++) 
				{
					// Each pass fills the config arrays for column i from its hashtable and then
					// emits that column's header cell, so the arrays are complete once the header
					// row is done.
					System.Collections.Hashtable htItem=_htItems[i] as System.Collections.Hashtable;
					foreach (System.Collections.DictionaryEntry myDE in htItem) 
					{
						string keyStr=myDE.Key.ToString();
						switch (keyStr)
						{
							case "tableWidth":
								tableWidth[i]=myDE.Value.ToString();
								break;
							case "showFieldName":
								showFieldName[i]=myDE.Value.ToString();
								break;
							case "showFieldValue":
								showFieldValue[i]=myDE.Value.ToString();
								break;
							case "linkType":
								linkType[i]=myDE.Value.ToString();
								break;
							case "linkUrl":
								linkUrl[i]=myDE.Value.ToString();
								break;
							case "order":
								order[i]=myDE.Value.ToString();
								break;
				
						}
					}
					myfdName="";
					/// 形成URL
					if (int.Parse(_webPath.IndexOf("?").ToString())>0)
					{
						if (int.Parse(_webPath.IndexOf("curpage").ToString())>0)
						{
							int num=int.Parse(_webPath.IndexOf("curpage").ToString())-1;
							myfdName=_webPath.Substring(0, num)+"&";
						}
						else
							myfdName=_webPath.ToString()+"&";
					}	
					else
						myfdName=_webPath.ToString()+"?";
					// An order value of "f" turns sorting off for a column, whose header is then
					// just its plain name.
					if (order[i].ToString()!="f")
					{
						// A column is the current sort when orders contains a space followed by
						// its field, as " order by name asc" does for "name". If orders holds
						// "asc", the link asks for desc and shows the up arrow. If it holds
						// "desc", the link asks for asc and shows the down arrow. Other sortable
						// columns link to an ascending sort with no arrow.
						if (int.Parse(orders.IndexOf(" "+showFieldValue[i].ToString()).ToString())>0)
						{						
							if (int.Parse(orders.IndexOf("asc").ToString())>0)
								{
							   	 	myfdName+="&curpage=1";  
								    if (submits!="" || search!="")
								    { 
										// An existing search_con in the link is cut off and the
										// current one appended, so the condition appears once.
										// orders is added only when the link has none yet (IndexOf
										// below 1), and issubmitlink=submit only in search mode.
										if (int.Parse(myfdName.IndexOf("search_con").ToString())>0)
										{
											int numx=int.Parse(myfdName.IndexOf("search_con").ToString())-1;
											myfdName=myfdName.Substring(0,numx);
											myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
											if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
											{
												myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
											}
										}
										else
											myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
										
										if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
										{
											myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
										}
										if (int.Parse(myfdName.IndexOf("issubmitlink").ToString())>0)
											{}
										else
											myfdName+="&issubmitlink=submit";
								    }
									else
									{
										if (int.Parse(myfdName.IndexOf("search_con").ToString())>0)
										{
											int numx=int.Parse(myfdName.IndexOf("search_con").ToString())-1;
											myfdName=myfdName.Substring(0,numx);
											myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
											if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
											{
												myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
											}
										}
										else
											myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
										if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
											{
												myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" desc");
											}
									}
									myfdName="<a  class=backlink href=\""+myfdName+"\">"+ showFieldName[i]+ "</a><img src='images/up.gif' border=0  width='8' height='4' align='absmiddle' title='升序' >";
								}
								else
								{
									if (int.Parse(orders.IndexOf("desc").ToString())>0)
									{
										myfdName+="&curpage=1"; 
									   	if (submits!="" || search!="")
									    { 
											if (int.Parse(myfdName.IndexOf("search_con").ToString())>0)
											{
												int numx=int.Parse(myfdName.IndexOf("search_con").ToString())-1;
												myfdName=myfdName.Substring(0,numx);
												myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
												if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
												{
													myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
												}
											}
											else
												myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
											if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
											{
													myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
											}
											if (int.Parse(myfdName.IndexOf("issubmitlink").ToString())>0)
											{}
											else
												myfdName+="&issubmitlink=submit";
									    }
									    else
									    {
											if (int.Parse(myfdName.IndexOf("search_con").ToString())>0)
											{
												int numx=int.Parse(myfdName.IndexOf("search_con").ToString())-1;
												myfdName=myfdName.Substring(0,numx);
												myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
												if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
												{
													myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
												}
											}
											else
												myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
											if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
												{
													myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
												}
									    }
										myfdName="<a   class=backlink href=\""+myfdName+"\">"+ showFieldName[i]+ "</a><img src='images/down.gif' border=0  width='8' height='4' align='absmiddle' title='降序' >";

									}
								}
						}
						else
						{
								// Every sort link resets to page 1, since a new order changes
								// which rows fall on each page.
								myfdName+="&curpage=1"; 
						        if (submits!="" || search!="")
						        { 
									if (int.Parse(myfdName.IndexOf("search_con").ToString())>0)
									{
										int numx=int.Parse(myfdName.IndexOf("search_con").ToString())-1;
										myfdName=myfdName.Substring(0,numx);
										myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
										if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
										{
											myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
										}
									}
									else
										myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
									if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
									{
											myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
									}
									if (int.Parse(myfdName.IndexOf("issubmitlink").ToString())>0)
										{}
									else
										myfdName+="&issubmitlink=submit";
						        }
								else
						        {
									if (int.Parse(myfdName.IndexOf("search_con").ToString())>0)
									{
										int numx=int.Parse(myfdName.IndexOf("search_con").ToString())-1;
										myfdName=myfdName.Substring(0,numx);
										myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
										if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
										{
											myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
										}
									}
									else
										myfdName=myfdName+"&search_con="+HttpUtility.UrlEncode(search_con.ToString());
									if (int.Parse(myfdName.IndexOf("orders").ToString())<1)
									{
											myfdName=myfdName+"&orders="+HttpUtility.UrlEncode(" order by "+showFieldValue[i].ToString()+" asc");
									}
						        }
								myfdName="<a class=backlink href=\""+myfdName+"\">"+ showFieldName[i].ToString()+ "</a>";
						}
					}
					else
					{
						myfdName=showFieldName[i];
					}
					// With four columns: cell 0 is centred, cells 1 and 2 get the vline separator,
					// and cell 3 gets the chkall checkbox that calls CheckAll.
					if (i==0)
					{
						html.Append("<td  class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\""+tableWidth[i]+"\" height=27 align=center>");
					}
					else
					{
						html.Append("<td   class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\""+tableWidth[i]+"\" height=27 >");
					}
					if (i <= _htItems.Count - 2 && i != 0)
						html.Append("<img src=\"images/vline.gif\" width=\"1\" height=\"16\" align=\"absmiddle\">&nbsp;");
					if (i == _htItems.Count - 1)
						html.Append("<input type=checkbox name='chkall'  onclick='CheckAll(this.form)'>");
					html.Append(myfdName.ToString());
					html.Append("</td>");
				}
				html.Append("</tr>");
				///当数据量大于0时生成数据行
				if (recordCount > 0)
				{
					int i1 = 0;
					getRecordCount = 0;
					comm.Parameters.Add("@tableName",System.Data.SqlDbType.VarChar);
					comm.Parameters["@tableName"].Value=tableName;
					comm.Parameters.Add("@showFields",System.Data.SqlDbType.VarChar);
					comm.Parameters["@showFields"].Value=showFields;
					comm.Parameters.Add("@orderField",System.Data.SqlDbType.VarChar);
					comm.Parameters["@orderField"].Value=orderField.Trim();
					comm.Parameters.Add("@PageSize",System.Data.SqlDbType.Int);
					comm.Parameters["@PageSize"].Value=pageSizex;
					comm.Parameters.Add("@PageIndex",System.Data.SqlDbType.Int);
					comm.Parameters["@PageIndex"].Value=curPage;
					comm.Parameters.Add("@GetRecordCount",System.Data.SqlDbType.Int);
					comm.Parameters["@GetRecordCount"].Value=getRecordCount;
					comm.Parameters.Add("@OrderType",System.Data.SqlDbType.Int);
					comm.Parameters["@OrderType"].Value=orderType;
					comm.Parameters.Add("@strWhere",System.Data.SqlDbType.VarChar);
					comm.Parameters["@strWhere"].Value=strWhere;
					comm.Parameters.Add("@idName",System.Data.SqlDbType.VarChar);
					// The last column's field goes out as @idName, the same column that carries
					// the select-all checkbox in the header.
					comm.Parameters["@idName"].Value=showFieldValue[showFieldValue.Length-1].ToString();
				
					myReader = comm.ExecuteReader();
					comm.Parameters.Clear();
					i1=0;
					string strx="";
					while( myReader.Read())
					{
						html.Append("<tr class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
						for(int j=0;j<_htItems.Count;j++)
						{
							// Every data cell opens with its column's configured width,
							// left-aligned at height 25.
							if (i1==_pageSize-1)
							{
								if (j == _htItems.Count - 1)
									html.Append("<td width=\""+tableWidth[j].ToString()+"\"   align='left' height='25' >");
								else
									html.Append("<td width=\""+tableWidth[j].ToString()+"\"   align='left' height='25' >");
							}
							else
							{
								if (j == _htItems.Count - 1)
									html.Append("<td width=\""+tableWidth[j].ToString()+"\"  align='left' height='25' >");
								else
									html.Append("<td width=\""+tableWidth[j].ToString()+"\"   align='left' height='25' >");
							}
							// Only the first column gets the leading dot image; the others start
							// with a single space.
							if (j==0)
								html.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;");
							else
								html.Append("&nbsp;");
							// linkType chooses how a cell renders. A type not matched by any case
							// leaves the cell holding only its leading space or dot.
							switch (linkType[j].ToString())
						{
							case "href":
								// linkUrl may take the form "base|...", where text before the
								// first "|" is the base URL and each later part is split at "*".
								// With one part, e.g. "detail.aspx|x*id", the piece after "*"
								// serves as both the query name and the reader column, giving
								// "detail.aspx?id=" plus the encoded id value. "&" replaces "?"
								// when the base already has a "?". Each pass overwrites myfdName.
								// A linkUrl without "|" is used unchanged.
								if ((linkUrl[j].ToString().IndexOf("|",0,linkUrl[j].ToString().Length-1)>0))
								{
									string[] myAry=linkUrl[j].Split('|');
									for( int i=1;i<myAry.Length;i++)
									{
										string[] myAry1=myAry[i].Split('*');
										if (int.Parse(myAry[0].IndexOf("?",0,myAry[0].Length-1).ToString())>0)
											myfdName=myAry[0].ToString()+"&"+ myAry1[i].ToString()+"=" +HttpUtility.UrlEncode(myReader[myAry1[1]].ToString());
										else
											myfdName=myAry[0].ToString()+"?"+ myAry1[i].ToString()+"=" +HttpUtility.UrlEncode(myReader[myAry1[1]].ToString());
									} 
								}
								else
									myfdName=linkUrl[j].ToString();
								html.Append(" <A   class=backlink href='"+myfdName.ToString()+"'>"+ myReader[showFieldValue[j].ToString()]+"</A>&nbsp;");
								break;
							// href1 builds the URL the same way as href and opens it in a new
							// browser window through target _blank.
							case "href1":
								if ((linkUrl[j].ToString().IndexOf("|",0,linkUrl[j].ToString().Length-1)>0))
								{
									string[] myAry=linkUrl[j].Split('|');
									for( int i=1;i<myAry.Length;i++)
									{ 
										string[] myAry1=myAry[i].Split('*');
										if (int.Parse(myAry[0].IndexOf("?",0,myAry[0].Length-1).ToString())>0)
											myfdName=myAry[0].ToString()+"&"+ myAry1[i].ToString()+"=" +HttpUtility.UrlEncode(myReader[myAry1[1]].ToString());
										else
											myfdName=myAry[0].ToString()+"?"+ myAry1[i].ToString()+"=" +HttpUtility.UrlEncode(myReader[myAry1[1]].ToString());
									} 
								}
								else
									myfdName=linkUrl[j].ToString();
								html.Append(" <A   class=backlink href='"+myfdName.ToString()+"' target='_blank' >"+ myReader[showFieldValue[j].ToString()]+"</A>&nbsp;");
								
								break;
							case "href3":
								myfdName=linkUrl[j].ToString();
								// A comma is appended so Split leaves a trailing empty element:
								// "a,b" becomes ["a","b",""]. The loop up to Length-1 draws "a",
								// then ",<br>" and "b". Each label opens linkUrl followed by its
								// own piece in a 516x400 window.
								strx=myReader[showFieldValue[j].ToString()].ToString();
								string tempxxx=strx+",";
								string[] tempAry=tempxxx.Split(',');
								if ( tempAry.Length < 1)
								{
									
									System.Random randomxx=new System.Random();
									string myStr="window.open('"+myfdName.ToString()+strx+"','showx"+randomxx.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
									randomxx=null;

									html.Append("&nbsp;<label style='cursor:hand' onclick=\""+myStr+"\" class=\"linkdetail\" >"+myReader[showFieldValue[j].ToString()]+"</label>&nbsp;");
								}
								else
								{
									for(int j1=0;j1<tempAry.Length-1;j1++)
									{
										System.Random random=new System.Random();
										string myStr="window.open('"+myfdName.ToString()+tempAry[j1].ToString()+"','showx"+random.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
										random=null;
										if (j1==0)
											html.Append("&nbsp;<label style='cursor:hand' onclick=\""+myStr+"\" class=\"linkdetail\" >"+tempAry[j1].ToString()+"</label>&nbsp;");
										else
											html.Append (",<br>&nbsp;&nbsp;<label style='cursor:hand' onclick=\""+myStr+"\" class=\"linkdetail\" >"+tempAry[j1].ToString()+"</label>&nbsp;");
									}
								}
								break;
							// href2 builds the URL like href and opens it with window.open at
							// 516x400. The window name is "showx" plus a random digit 0-9, so a
							// click may reuse an already open window of the same name.
							case "href2":
								if ((linkUrl[j].ToString().IndexOf("|",0,linkUrl[j].ToString().Length-1)>0))
								{
									string[] myAry=linkUrl[j].Split('|');
									for( int i=1;i<myAry.Length;i++)
									{ 
										string[] myAry1=myAry[i].Split('*');
										if (int.Parse(myAry[0].IndexOf("?",0,myAry[0].Length-1).ToString())>0)
											myfdName=myAry[0].ToString()+"&"+ myAry1[i].ToString()+"=" +HttpUtility.UrlEncode(myReader[myAry1[1]].ToString());
										else
											myfdName=myAry[0].ToString()+"?"+ myAry1[i].ToString()+"=" +HttpUtility.UrlEncode(myReader[myAry1[1]].ToString());
									} 
								}
								else
									myfdName=linkUrl[j].ToString();
								System.Random random1=new System.Random();
								string myStrx="window.open('"+myfdName.ToString()+"','showx"+random1.Next(10)+"','width=516,height=400,scrollbars=yes,top=0,left=0');";
								random1=null;
								html.Append(" <label style='cursor:hand'  onclick=\""+myStrx+"\" class=\"linkdetail\" >"+myReader[showFieldValue[j].ToString()]+"</label>&nbsp;");
								break;
							// href4 differs from href2 only in its window features: no menu,
							// status, location or toolbar, with scrolling and resizing on.
							case "href4":
								if ((linkUrl[j].ToString().IndexOf("|",0,linkUrl[j].ToString().Length-1)>0))
								{
									string[] myAry=linkUrl[j].Split('|');
									for( int i=1;i<myAry.Length;i++)
									{ 
										string[] myAry1=myAry[i].Split('*');
										if (int.Parse(myAry[0].IndexOf("?",0,myAry[0].Length-1).ToString())>0)
											myfdName=myAry[0].ToString()+"&"+ myAry1[i].ToString()+"=" +HttpUtility.UrlEncode(myReader[myAry1[1]].ToString());
										else
											myfdName=myAry[0].ToString()+"?"+ myAry1[i].ToString()+"=" +HttpUtility.UrlEncode(myReader[myAry1[1]].ToString());

									} 
								}
								else
									myfdName=linkUrl[j].ToString();
								random1=new System.Random();
								myStrx="window.open('"+myfdName.ToString()+"','showx"+random1.Next(10)+"','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1');";
								random1=null;
								html.Append(" <label style='cursor:hand'  onclick=\""+myStrx+"\" class=\"linkdetail\" >"+myReader[showFieldValue[j].ToString()]+"</label>&nbsp;");
								break;
							case "datetime":
								// The "t" format adds the first character of the current culture's
								// AM/PM designator. An empty or non-date value makes
								// DateTime.Parse throw, which ends rendering through the catch.
								myfdName=System.DateTime.Parse( myReader[showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd t");
								html.Append(myfdName.ToString()+"&nbsp;");
								break;
							case "date":
								myfdName=System.DateTime.Parse( myReader[showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd");
								html.Append(myfdName.ToString()+"&nbsp;");
								break;
							case "checkbox":
								// The checkbox name and value both carry the field value: id 42
								// gives name "checkbox42" and value "42".
								myfdName="<input type=checkbox name='checkbox" +myReader[showFieldValue[j].ToString()].ToString() +"' value=\"" +myReader[showFieldValue[j].ToString()].ToString() +"\">";
								html.Append(myfdName.ToString()+"&nbsp;");
								break;
							case "file":
								// For "file" columns nothing is appended to html by this method.
								showAttFile("");
								break;
							case "new":
								// The marker compares the second-to-last column's value with the
								// literal "未读" and, on a match, draws new_1.gif before the cell's
								// own value.
								if (myReader[showFieldValue[showFieldValue.Length-2].ToString()].ToString()=="未读")
								{
									html.Append("<img border=0 src=\"images/new_1.gif\"");
								}
								if (myReader[showFieldValue[j].ToString()].ToString()!="")
								   html.Append(myReader[showFieldValue[j].ToString()].ToString()+"&nbsp;");
								else
								   html.Append("&nbsp;");
								break;
							case "attach":
								html.Append("<img border=0 src=\"images/mail.gif\"");
								break;
							case "status":
								html.Append(myReader[showFieldValue[j].ToString()].ToString()+"&nbsp;");
								break;
							// linkType "" (also the initial value) prints the raw value, or a
							// non-breaking space when it is empty.
							case "":
								if (myReader[showFieldValue[j].ToString()].ToString()!="")
									html.Append(myReader[showFieldValue[j].ToString()].ToString()+"&nbsp;");
								else
									html.Append("&nbsp;");
								break;
						}
						html.Append("</td>");
					}
					html.Append("</tr>");
					html.Append("<tr>");
					// A one-pixel separator row spanning all columns follows each data row.
					html.Append ("  <td height=\"1\" colspan=\""+ _htItems.Count+"\" background=\"images/line.gif\"></td>");
					html.Append("</tr>");
					}
					myReader.Close();
					myReader.Dispose();
					html.Append("</table>");
				///生成数据翻页
				if (pageCount>0)
				{
					html.Append("<table width="+_tableWidth.ToString()+" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >");
					html.Append("<tr> <td>");
					string url1="";
					string url2="";
					string url3="";
					string url4="";
					string url5="";
					string url6="";
					string url7="";
					string url8="";
					string ulr9="";
					// ulr9 is built like the sort-link base. In search mode the page URLs continue
					// with "&curpage=", otherwise directly with "curpage=", and every URL ends in
					// "&".
					if (int.Parse(_webPath.IndexOf("?").ToString())>0)
					{
						if (int.Parse(_webPath.IndexOf("curpage").ToString())>0)
						{
							int numx=int.Parse(_webPath.IndexOf("curpage").ToString())-1;
							ulr9=_webPath.Substring(0,numx)+"&";
						}
						else
							ulr9=_webPath.ToString()+"&";
					}	
					else
						ulr9=_webPath.ToString()+"?";
					// Example outside search mode, with _webPath "list.aspx" on page 2 of 5: ulr9
					// is "list.aspx?", and the previous link becomes
					// "list.aspx?curpage=1&search_con=...&orders=...&".
					if (submits!="" || search!="")
					{ 
						if (int.Parse(ulr9.IndexOf("search_con").ToString())>0)
						{
							int numx=int.Parse(ulr9.IndexOf("search_con").ToString())-1;
							ulr9=ulr9.Substring(0,numx);
							url1=ulr9+"&curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url2=ulr9+"&curpage="+ (curPage-1).ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url4=ulr9+"&curpage="+ (curPage+1).ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url5=ulr9+"&curpage="+ pageCount.ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
						}
						else
						{
							url1=ulr9+"&curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url2=ulr9+"&curpage="+ (curPage-1).ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url4=ulr9+"&curpage="+ (curPage+1).ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url5=ulr9+"&curpage="+ pageCount.ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
						}
						// orders is appended only when the base has no orders yet. In search mode,
						// issubmitlink=submit is added once to all four URLs.
						if (int.Parse(ulr9.IndexOf("orders").ToString())>0)
						{}
						else
						{
							url1=url1+"&orders="+HttpUtility.UrlEncode(orders.ToString())+"&";
							url2=url2+"&orders="+HttpUtility.UrlEncode(orders.ToString())+"&";
							url4=url4+"&orders="+HttpUtility.UrlEncode(orders.ToString())+"&";
							url5=url5+"&orders="+HttpUtility.UrlEncode(orders.ToString())+"&";
						}
						if (int.Parse(url1.IndexOf("issubmitlink").ToString())>0)
						{}
						else
						{
							url1+="issubmitlink=submit&";
							url2+="issubmitlink=submit&";
							url4+="issubmitlink=submit&";
							url5+="issubmitlink=submit&";
						}
					}
					else
					{
						if (int.Parse(ulr9.IndexOf("search_con").ToString())>0)
						{
							int numx=int.Parse(ulr9.IndexOf("search_con").ToString())-1;
							ulr9=ulr9.Substring(0,numx);
							url1=ulr9+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url2=ulr9+"curpage="+ (curPage-1).ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url4=ulr9+"curpage="+ (curPage+1).ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url5=ulr9+"curpage="+ pageCount.ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
						}
						else
						{
							url1=ulr9+"curpage=1&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url2=ulr9+"curpage="+ (curPage-1).ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url4=ulr9+"curpage="+ (curPage+1).ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
							url5=ulr9+"curpage="+ pageCount.ToString()+"&search_con="+HttpUtility.UrlEncode(search_con.ToString())+"&";
						}
						if (int.Parse(ulr9.IndexOf("orders").ToString())>0)
						{}
						else
						{
							url1=url1+"orders="+HttpUtility.UrlEncode(orders.ToString())+"&";
							url2=url2+"orders="+HttpUtility.UrlEncode(orders.ToString())+"&";
							url4=url4+"orders="+HttpUtility.UrlEncode(orders.ToString())+"&";
							url5=url5+"orders="+HttpUtility.UrlEncode(orders.ToString())+"&";
						}
					}
					url3="<a class=pagelink href=\""+url1.ToString()+"\">首页</a>&nbsp;";
					url6="<a class=pagelink href=\""+url2.ToString()+"\">上一页</a>&nbsp;";
					url7="<a class=pagelink href=\""+url4.ToString()+"\">下一页</a>&nbsp;";
					url8="<a class=pagelink href=\""+url5.ToString()+"\">末页</a>&nbsp;";
					
					// Page 1 turns first/previous into plain text, hiding the curpage=0 link. The
					// last page does the same for next/last, so a single page disables all four.
					if (curPage == 1 )
					{
						url3="首页&nbsp;";
						url6="上一页&nbsp;";
					}
					
					if (pageCount == curPage )
					{
						 url7="下一页&nbsp;";
						 url8="末页&nbsp;";
					}
				 	html.Append("<div align=\"right\" class=\"body_content_subject_detail\">[&nbsp;"+ url3.ToString()+"&nbsp;|&nbsp;"+ url6.ToString()+ "&nbsp;|&nbsp;"+ url7.ToString()+ "&nbsp;|&nbsp;" + url8.ToString() + "&nbsp;] &nbsp;&nbsp;&nbsp;");
				 	html.Append ("第&nbsp;" +curPage.ToString()+ "&nbsp;页&nbsp;转");
					html.Append ("<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">");
					html.Append ("/"+ pageCount.ToString()+"页&nbsp; </div>");
					html.Append("</table>");
					html.Append("");
				}
				}
				else
				{	
					html.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\""+_tableWidth.ToString()+"\">");
					html.Append("<tr class = \"body_content_subject_detail\" height=400px> ");
					html.Append("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>");
					html.Append("</tr>");
					html.Append("</table> ");
				}
				
				/// 加入hidden隐藏域
				html.Append("<input type=\"hidden\" name=\"search_con\" value=\""+search_con.ToString()+"\">");
				html.Append("</form>");
				html.Append("</td>");
				html.Append("             </tr>");
				html.Append("           </table></td>");
				html.Append("     </tr>");
				html.Append("  </table></td>");
				html.Append(" </tr>");
				html.Append(" </table>");
				/// 加入隐藏域
				html.Append(JavaScript(recordCount.ToString(),_webPath.ToString()));
				comm.Dispose();
				comm=null;
				conn.Close();
				conn.Dispose();
				conn=null;			
		}
		catch(Exception E)
		{
			string tempx="显示数据列表";
			// The log entry records the exception source, message and raw _mySql. The method then
			// returns what html holds, which may be a partial table.
			Log.addErrLog(tempx.ToString(),"显示数据列表出错!["+E.Source+"]["+E.Message+"]"+"sql语句:"+_mySql.ToString()+"");
		
		}
		return html.ToString();
		}
	}
}
