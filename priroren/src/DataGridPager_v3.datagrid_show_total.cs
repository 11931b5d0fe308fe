/*
 * Builds one HTML string holding a searchable, sortable data grid with a footer row of column
 * sums, or a registration notice when the licence check fails. Request values become a WHERE
 * condition and an ORDER BY clause that are spliced into the caller's SQL. A count query runs
 * first, because its total feeds the header, the optional banner and the choice of whether rows
 * are read at all. One hashtable per column sets its title, source field and linkType, and
 * linkType picks how each cell is drawn. The active condition and sort travel in URLs, the form
 * action and a hidden search_con field, so the next request can rebuild the same query.
 */
using System;
using System.Collections;
using System.Text;
using System.Data.SqlClient;
using System.Configuration;	
using System.Web;
using System.Data;

namespace priroren
{
	public partial class DataGridPager_v3 
	{
       #region v3.0显示分页数据
       /// <summary>
       /// As used below, _mySql is the base select and _webPath the page URL behind the form action
       /// and sort links. _btnText is raw HTML placed beside the record count, and _htItems is an
       /// ArrayList of Hashtable, one per column in display order. _tableWidth is the grid's width
       /// attribute, and _htItemsRequest holds the request values read by key. The method returns
       /// the grid HTML, or the registration notice, or, after an exception, whatever HTML was
       /// built before it.
       /// </summary>
       public string datagrid_show_total(string _titleName,string _mySql, string _webPath, string _btnText, ArrayList _htItems,string _tableWidth,Hashtable _htItemsRequest)
       {
           //------------------------
           //加入系统保护代码
           larkReg.enCodeClass myEncode = new larkReg.enCodeClass();
           larkLic.LicClass myLic = new larkLic.LicClass();
           bool isReg = false;

           object _driveSerialObject = myEncode.DriveSerial();
           string _driveSerial = myEncode.enCodeValue(ref _driveSerialObject);

           isReg = myLic.IsReg();

           myLic = null;
           myEncode = null;

           // An unregistered install gets a notice with the hardware number in red plus contact
           // text instead of the grid. The method returns here, so no connection is opened and no
           // query is issued.
           if (!isReg)
           {
               return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>" + _driveSerial.ToString() + "</font><br>"
                + "联系人：张先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!";
           }


           //------------------------
           //正式执行方法
           string[] _showFieldWidth = new string[_htItems.Count];//保存列宽
           // Each of these arrays is indexed by column position in _htItems, so slot i in every
           // array describes the same column. They are emptied in the initialisation loop, filled
           // from the column hashtables while the header is written, and read again for every data
           // row and for the footer.
           string[] _showFieldName = new string[_htItems.Count];//保存字段标题
           string[] _showFieldValue = new string[_htItems.Count];//保存字段数据
           string[] _showFieldType = new string[_htItems.Count]; ;//保存字段连接类型
           string[] _showFieldlinkUrl = new string[_htItems.Count]; ;//保存字段连接URL
           string[] _showFieldOrder = new string[_htItems.Count]; ;//保存字段排序标志
           // These are running sums per column. Only cells whose linkType is total add to them,
           // and the footer prints them with two decimals.
           double[] _showFieldTotal = new double[_htItems.Count]; ;//保存字段合计


           //获取请求变量
           int cur_page = 1;
           // Every request value starts as an empty string, so a key absent from _htItemsRequest
           // behaves the same as one sent empty in all the tests below.
           string curpage = "";
           string search_con = "";
           string search_condition = "";
           string search = "";
           string s_field = "";
           string s_condition = "";
           string orders = "";
           string orders_limited = "";
           string issubmitlink = "";
           string issubmit = "";

           // Copies the recognised keys out of the request table and ignores any other key.
           // Iteration order does not matter, because each key writes only its own variable.
           foreach (DictionaryEntry _h in _htItemsRequest)
           {
               String _k = _h.Key.ToString();
               switch (_k)
               {
                   case "issubmitlink":
                       issubmitlink = _h.Value.ToString();
                       break;
                   case "issubmit":
                       issubmit = _h.Value.ToString();
                       break;
                   case "search_con":
                       search_con = _h.Value.ToString();
                       break;
                   case "s_field":
                       // A trailing and is cut off so the text can be wrapped in parentheses as a
                       // complete condition. An empty value leaves s_field empty.
                       if (_h.Value.ToString().Length > 0)
                       {
                           String tempstr = _h.Value.ToString();
                           int strpos = tempstr.IndexOf(" and");
                           // Both tests must hold: the text contains " and" after its first
                           // character, and the part from the last " and", once trimmed, is just
                           // "and". For example, "a=1 and b=2 and" loses its last four characters
                           // and becomes "a=1 and b=2". By contrast, "a=1 and b=2" is kept as is,
                           // because its last segment trims to "and b=2".
                           if (strpos > 0 && tempstr.Substring(tempstr.LastIndexOf(" and")).Trim() == "and")
                           {
                               s_field = _h.Value.ToString().Substring(0, _h.Value.ToString().Length - 4);
                           }
                           else
                           {
                               s_field = _h.Value.ToString();
                           }
                       }
                       break;
                   case "s_condition":
                       s_condition = _h.Value.ToString();
                       break;
                   case "search":
                       search = _h.Value.ToString();
                       break;
                   case "curpage":
                       curpage = _h.Value.ToString();
                       break;
                   case "orders":
                       orders = _h.Value.ToString();
                       break;
               }
           }


           //--------------------------
           //修正where的问题
           if (search_con.ToString() == "")//一开始没有执行，根据s_field的选择
           {
               // No earlier condition came in, so the grid is either unfiltered or filtered by the
               // field tests alone, wrapped as "  Where (...)". For example, s_field "a=1" gives "
               // Where (a=1)".
               if (s_field.ToString() != "")
               {
                   search_condition = "  Where (" + s_field.ToString() + ")";
               }
               else
               {
                   search_condition = "";
               }
           }
           else//已经执行
           {
               // A search was posted on top of an earlier condition, so the new field tests narrow
               // it. For example, search_con "  Where (a=1)" with s_field "b=2" gives "  Where
               // (a=1)   and (b=2)". With no field tests, the condition is dropped entirely rather
               // than kept.
               if (search.ToString() != "")
               {
                   if (s_field.ToString() != "")
                   {
                       search_condition = search_con + "   and (" + s_field.ToString() + ")";
                   }
                   else
                   {
                       search_condition = "";
                   }
               }
               else
               {
                   // With no search flag, an empty issubmit marks a page-turn request. That
                   // request reuses the earlier condition unchanged, so every page shows the same
                   // result set.
                   if (issubmit == "")//翻页
                   {
                       search_condition = search_con.ToString();
                   }
                   else//search 是空值，不是检索点，重新进入列表
                   {

                       // Here issubmit is set but search is not, so the list is rebuilt from the
                       // current field tests only and the earlier condition is discarded.
                       if (s_field.ToString() != "")
                       {
                           search_condition = "   where (" + s_field.ToString() + ")";
                       }
                       else
                       {
                           search_condition = "";
                       }

                   }
               }
           }
           // Whatever was built, including a search_con sent back by the browser, must pass
           // DataGridPager.IsSearchCondition. A rejected condition is replaced by none, so the
           // grid then shows unfiltered rows.
           if (search_condition != "" && !DataGridPager.IsSearchCondition(search_condition))
           {
               search_condition = "";
           }



           //------------------------
           //当前页
           //------------------------
           if (curpage == "")
           {
               cur_page = 1;

           }
           else
           {
               // A non-numeric curpage falls back to page 1; an empty one was already handled by
               // the branch above.
               if (!int.TryParse(curpage, out cur_page)) cur_page = 1;
           }

           //-----------------------
           //排序
           //----------------------
           if (orders.ToString() == "")
           {
               orders_limited = "";
           }
           else
           {
               // orders holds the whole clause text as sent, such as " order by name desc". It
               // replaces the base query's own ordering further down only if
               // DataGridPager.IsOrderBy accepts it.
               orders_limited = orders.ToString();

           }         
           
           
           
           //--------------------
           //处理检索&&排序
           //--------------------
           String mySql_selected = "";
           String mySql_group = "";
           // The base query is cut into a select part, a group by part and an order by part. The
           // clauses are found case-insensitively through a lowercased copy, and only at a
           // position after the first character. mySql_selected takes the lowercased text, while
           // the group and order parts keep the caller's original case.
           int b = _mySql.ToLower().IndexOf("group by ");
           if (b > 0)
           {
               // For example, "select id,name from t where a=1 group by id,name order by id" gives
               // mySql_selected "select id,name from t where a=1 ". After the order part is
               // removed below, mySql_group becomes "group by id,name ".
               mySql_selected = _mySql.ToLower().Substring(0, b);
               mySql_group = _mySql.Substring(b, _mySql.Length - b);
           }

           // order by is located in the whole base query, so mySql_orders runs from the keyword to
           // the end of the text.
           b = _mySql.ToLower().IndexOf("order by ");
           String mySql_orders = "";
           if (b > 0)
           {
               if (mySql_selected.ToString() == "")
               {
                   mySql_selected = _mySql.ToLower().Substring(0, b);
               }

               mySql_orders = _mySql.Substring(b, _mySql.Length - b);
               // The group part was taken up to the end of the query, so it also holds the order
               // by text. Removing it here leaves only the group by clause and keeps the ordering
               // from appearing twice in the composed SQL.
               mySql_group = mySql_group.Replace(mySql_orders, "");
           }
           else
           {
               // With neither clause present, the whole lowercased query is the select part, and
               // the group and order parts stay empty.
               if (mySql_selected.ToString() == "")
               {
                   mySql_selected = _mySql.ToLower().ToString();
               }

           }

           // A validated sort from the request replaces the base query's order by entirely. An
           // empty or rejected one leaves the caller's own ordering in place.
           if (orders_limited.ToString() != "" && DataGridPager.IsOrderBy(orders_limited))
           {
               mySql_orders = orders_limited.ToString();

           }



           //----------------------------
           //合成查询字符串
           b = mySql_selected.IndexOf("where ");
           String _pos_sql_head = "";
           String _pos_sql_foot = "";

           // The select part is split at its first "where ". The head keeps everything before that
           // keyword, and the foot keeps the base filter without the keyword plus a trailing
           // space, so the request condition can go between them. With no where, the head is the
           // whole select part and the foot stays empty.
           if (b > 0)
           {
               _pos_sql_head = mySql_selected.Substring(0, b);
               _pos_sql_foot = mySql_selected.Substring(b + 6, mySql_selected.Length - b - 6) + " ";//空格

           }
           else
           {
               _pos_sql_head = mySql_selected.ToString();

           }

           String mySql = "";
           // For example, take the filtered base "select * from t where a=1" with the condition "
           // Where (b=2)". The head is "select * from t " and the foot "a=1 ", which gives "select
           // * from t   Where (b=2) and a=1 " followed by the group and order parts.
           if (_pos_sql_foot != "")//*加好foot是否为空*
           {
               if (search_condition.ToLower().IndexOf("where ") > 0)
               {
                   // The condition brings its own Where keyword, found after its leading spaces
                   // and hence at a position above 0. The base filter is therefore attached with
                   // and after it.
                   mySql = _pos_sql_head + search_condition.ToString() + " and " + _pos_sql_foot + " " + mySql_group + " " + mySql_orders;
               }
               else
               {
                   // This branch is reached when the condition is empty, or has no "where " after
                   // its first character. The base filter gets its where back, and the condition
                   // text follows it directly.
                   mySql = _pos_sql_head + " where " + _pos_sql_foot + search_condition.ToString() + "  " + mySql_group + " " + mySql_orders;
               }
           }
           else
           {
               // The base query has no filter, so the condition is inserted straight after the
               // head. When not empty, it starts with its own where keyword.
               mySql = _pos_sql_head + search_condition.ToString() + "  " + mySql_group + " " + mySql_orders;
           }

           //------------------------
           //初始化变量
           //------------------------
           for (int i = 0; i < _htItems.Count; i++)
           {

               // Every slot starts empty or at zero. A column hashtable that lacks a key therefore
               // renders with an empty width, title or link type and a zero total.
               _showFieldWidth[i] = "";
               _showFieldName[i] = "";
               _showFieldValue[i] = "";
               _showFieldType[i] = "";
               _showFieldlinkUrl[i] = "";
               _showFieldOrder[i] = "";
               _showFieldTotal[i] = 0;

           }

           //------------------------------

           String myLinkStr = "";
           // Holds the current column's settings while the header loop copies them into the
           // arrays.
           Hashtable htItem;

           StringBuilder sb = new StringBuilder();
           SqlConnection myConnection = null;

           try
           {
               // The connection string comes from the ConnectionString entry in appSettings. One
               // opened connection serves the count query and then the row query, and the count
               // reader is closed before the second command runs.
               String ConnectionString = ConfigurationManager.AppSettings["ConnectionString"];
               myConnection = new SqlConnection();
               myConnection.ConnectionString = ConnectionString;
               myConnection.Open();
               SqlCommand myCommand = new SqlCommand();
               myCommand.Connection = myConnection;




               //检测order by
               String mynewSql = "";
               String mynewSqlSetting = "";
               int _orders = 0;			//排序方式  0=ASC   ,1=DESC
               int _pagesize_default = 1; //默认每页数量
               int _totalsize = 0;		//总计记录数
               int b2 = 0;

               b2 = 0;
               // The composed query is taken apart again to build the count query. Its order by
               // part is split off first, because SQL Server does not accept ORDER BY in a derived
               // table without TOP. The lowercased text before it is what gets counted.
               b2 = mySql.ToLower().IndexOf("order by ");
               if (b2 > 0)
               {
                   mynewSql = mySql.ToLower().Substring(0, b2);
                   // The sort text after "order by " is reduced to its column list, and _orders
                   // records the direction. For example, "id desc" gives "id" and 1.
                   mynewSqlSetting = mySql.Substring(b2 + 9, mySql.Length - b2 - 9);
                   //定位[ASC]
                   //------------------------
                   b2 = mynewSqlSetting.ToLower().IndexOf(" asc");
                   // Only " asc" or " desc" after the first character is recognised. Without
                   // either, the whole sort text is kept and ascending, 0, is assumed.
                   if (b2 > 0)
                   {
                       mynewSqlSetting = mynewSqlSetting.Substring(0, b2);
                       _orders = 0;
                   }
                   else
                   {
                       //定位[DESC]
                       //------------------------
                       b2 = mynewSqlSetting.ToLower().IndexOf(" desc");
                       if (b2 > 0)
                       {
                           mynewSqlSetting = mynewSqlSetting.Substring(0, b2);
                           _orders = 1;
                       }
                       else
                       {
                           //无排序定义
                           //------------------------
                           mynewSqlSetting = mynewSqlSetting.ToString();
                           _orders = 0;
                       }
                   }

               }
               else
               {
                   // With no order by, the whole query is counted, and the sort column defaults to
                   // the first select item. For example, "select id,name from t" gives "id": the
                   // text before the first comma, with "select " removed. Without a comma,
                   // mynewSqlSetting stays empty.
                   mynewSql = mySql.ToLower();
                   b2 = mynewSql.ToLower().IndexOf(",");
                   if (b2 > 0)
                   {
                       mynewSqlSetting = mynewSql.ToLower().Substring(0, b2);
                       b2 = mynewSqlSetting.ToLower().IndexOf("select ");
                       if (b2 == 0)
                       {
                           mynewSqlSetting = mynewSqlSetting.ToLower().Substring(7, mynewSqlSetting.Length - 7);
                       }
                       else
                       {
                           mynewSqlSetting = mynewSqlSetting.ToLower().Substring(b2 + 7, mynewSqlSetting.Length - b2 - 7);
                       }


                   }

                   _orders = 0;
               }



               //查询变量
               b2 = 0;

               // Peels off the filter: mynewSqlSearch takes everything after the first " where ",
               // including any group by that follows. mynewSql keeps the select ... from ... text
               // before it.
               b2 = mynewSql.ToLower().IndexOf(" where ");
               String mynewSqlSearch = "";
               if (b2 > 0)
               {
                   mynewSqlSearch = mynewSql.Substring(b2 + 7, mynewSql.Length - b2 - 7);
                   mynewSql = mynewSql.ToLower().Substring(0, b2);
               }
               else
               {
                   mynewSql = mynewSql.ToLower();
               }




               //检测定位表名from
               b2 = 0;
               // Splits at the first " from ". mynewSqlFrom keeps the select list, still prefixed
               // by select, and mynewSql keeps the table part, which is trimmed afterwards.
               b2 = mynewSql.ToLower().IndexOf(" from ");

               String mynewSqlFrom = "";
               if (b2 > 0)
               {
                   mynewSqlFrom = mynewSql.ToLower().Substring(0, b2);
                   mynewSql = mynewSql.Substring(b2 + 6, mynewSql.Length - b2 - 6);
               }
               else
               {
                   mynewSqlFrom = mynewSql.ToLower();
               }




               //检测主键
               b2 = 0;
               // Removes the leading "select " keyword so only the column list is left; for
               // example, "select id,name" becomes "id,name".
               b2 = mynewSqlFrom.ToLower().IndexOf("select ");
               if (b2 == 0)
               {
                   mynewSqlFrom = mynewSqlFrom.ToLower().Substring(7, mynewSqlFrom.Length - 7);
               }
               else
               {
                   mynewSqlFrom = mynewSqlFrom.ToLower().Substring(b2 + 7, mynewSqlFrom.Length - b2 - 7);
               }


               mynewSql = mynewSql.Trim();
               _pagesize_default = 1;

               myCommand.CommandType = CommandType.Text;



               //计数
               //-----------------------
               if (mynewSqlSearch == "")
               {
                   // The base select is rebuilt and wrapped as derived table aa, so count(*)
                   // counts the rows it would return, and a grouped query is counted per group.
                   // For example, the composed "select * from t where a=1 order by id" becomes,
                   // apart from spacing, "select count(*) as Total from (select * from t where
                   // a=1) aa".
                   myCommand.CommandText = "select count(*) as Total from (select " + mynewSqlFrom + " from " + mynewSql + " ) aa ";
               }
               else
               {
                   myCommand.CommandText = "select count(*) as Total from (select " + mynewSqlFrom + " from " + mynewSql + "  where " + mynewSqlSearch + " ) aa ";
               }



               int totalresult = 0;
               int totalpage = 0;
               SqlDataReader myReader = myCommand.ExecuteReader();
               myCommand.Parameters.Clear();
               // The count query yields one row. If none is read, totalresult stays 0 and the grid
               // shows the no-data message.
               if (myReader.Read())
               {
                   totalresult = int.Parse(myReader["Total"].ToString());
               }
               // The reader is closed here because the same connection runs the row query later.
               // By default, a connection cannot have a second open reader.
               myReader.Close();


               //--------------------------------
               //修正实际下载路径
               //--------------------------------
               String _downloadPath = _webPath;//原始路径
               // The form action is rebuilt only while a search or link submit is in progress;
               // otherwise the page path is used unchanged. For example,
               // "list.aspx?type=1&curpage=3" becomes
               // "list.aspx?type=1&search_con=...&orders=...&issubmitlink=submit".
               if (issubmitlink != "" || issubmit != "")
               {
                   // The character before curpage, its & or ?, is dropped too, along with
                   // everything after curpage. The posted form therefore does not pin the old page
                   // number.
                   int newstr_pos = _webPath.IndexOf("curpage");
                   if (int.Parse(newstr_pos.ToString()) > 0)
                   {
                       newstr_pos = _webPath.IndexOf("curpage");
                       int int_newstr_pos = int.Parse(newstr_pos.ToString()) - 1;
                       _downloadPath = _webPath.Substring(0, int_newstr_pos);
                   }

                   // A path that already carries search_con is cut before it and gets no new one.
                   // Otherwise, the current condition is appended URL-encoded.
                   newstr_pos = _downloadPath.IndexOf("search_con");
                   if (int.Parse(newstr_pos.ToString()) > 0)
                   {
                       newstr_pos = _downloadPath.IndexOf("search_con");
                       int int_newstr_pos = int.Parse(newstr_pos.ToString()) - 1;
                       _downloadPath = _downloadPath.Substring(0, int_newstr_pos);
                   }
                   else
                   {
                       _downloadPath = _downloadPath + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                   }

                   // Either way, a single orders value holding the current request sort is
                   // appended. An existing one is cut off first, together with anything after it.
                   newstr_pos = _downloadPath.IndexOf("orders");
                   if (int.Parse(newstr_pos.ToString()) > 0)
                   {
                       newstr_pos = _downloadPath.IndexOf("orders");
                       int int_newstr_pos = int.Parse(newstr_pos.ToString()) - 1;
                       _downloadPath = _downloadPath.Substring(0, int_newstr_pos);
                       _downloadPath = _downloadPath + "&orders=" + HttpUtility.UrlEncode(orders.ToString());
                   }
                   else
                   {
                       _downloadPath = _downloadPath + "&orders=" + HttpUtility.UrlEncode(orders.ToString());

                   }



                   // issubmitlink=submit is added only once, so the next request arrives with
                   // issubmitlink set and takes this same rebuilding branch.
                   newstr_pos = _downloadPath.IndexOf("issubmitlink");
                   if (int.Parse(newstr_pos.ToString()) > 0)
                   {

                   }
                   else
                   {
                       _downloadPath = _downloadPath + "&issubmitlink=submit";
                   }
               }



               //---------------------------------
               //-添加高级参数查询文字描述说明
               //---------------------------------
               if (searchText != "")//searchText全局变量
               {
                   // This banner appears only when the class-level searchText is set. It quotes
                   // that text and the match count from the count query.
                   sb.Append("  <table width=\"100%\"  border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">");
                   sb.Append(" <tr>");
                   sb.Append(" <td height=\"5\"><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                   sb.Append(" <tr>");
                   sb.Append(" <td height=\"26\" class=\"search_result_title\">&nbsp;&nbsp;&nbsp;<img src=\"images/search_arrow.gif\" width=\"5\" height=\"11\" align=\"absmiddle\">&nbsp;&nbsp;符合查询条件 (<span class=\"search_result_text1\">" + searchText + ";</span>&nbsp;&nbsp;)&nbsp;&nbsp;的信息有" + totalresult.ToString() + "条</td>");
                   sb.Append(" </tr>");
                   sb.Append(" </table></td>");
                   sb.Append(" </tr>");
                   sb.Append(" </table>");
               }


               // Toolbar frame: the left cell shows the record count from the count query, and the
               // right cell the caller's _btnText, inserted as raw HTML.
               sb.Append("<table width=\"100%\"  border=\"0\" cellpadding=\"1\" cellspacing=\"0\" bgcolor=\"#9FD1EB\">");
               sb.Append("<tr>");
               sb.Append("<td><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"1\">");
               sb.Append("<tr>");
               sb.Append("<td bgcolor=\"#FFFFFF\"><table width=\"100%\"  border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">");
               sb.Append("<tr>");
               sb.Append("<td height=\"32\"><table width=\"100%\"  border=\"0\" cellspacing=\"2\" cellpadding=\"0\">");
               sb.Append("<tr><td><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tr><td bgcolor=\"#C1D9F3\">");
               sb.Append("<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");

               sb.Append("<tr>");
               sb.Append("<td width=\"19%\" height=\"36\" align=\"right\" class=\"search_result_title\">&nbsp;&nbsp;&nbsp;&nbsp;[共有" + totalresult.ToString() + "条信息]</td>");
               sb.Append("<td width=\"81%\" height=\"36\" align=\"right\">");
               sb.Append(_btnText);
               sb.Append("</td></tr></table>");
               //---------------------------------------------
               sb.Append("</td>");
               sb.Append("</tr>");

               sb.Append("<tr>");
               sb.Append("<td height=\"1\" bgcolor=\"#FFFFFF\"></td>");
               sb.Append("</tr>");
               sb.Append("<tr>");
               sb.Append("<td height=\"2\" bgcolor=\"#BACEEF\"></td>");
               sb.Append("</tr>");
               sb.Append("</table></td>");
               sb.Append("</tr>");
               sb.Append("</table></td>");
               sb.Append("</tr>");
               sb.Append("</table>                ");

               sb.Append("<table width=\"100%\"  border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">");
               sb.Append("<tr>");
               sb.Append("<td align=\"center\"><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"2\">");
               sb.Append("<tr>");
               sb.Append("<td valign=\"top\">");

               // The grid sits inside a POST form whose action is the rebuilt path, so checkboxes
               // and the hidden search_con reach the same page. Submission first calls check_page,
               // and a false return from it cancels the post.
               sb.Append("<form action=\"" + _downloadPath + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");



               // The inner grid table takes the caller's width, while each column cell takes its
               // own tableWidth value.
               sb.Append(" <table width=\"" + _tableWidth.ToString() + "\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");


               //--------------------------------
               //3.0显示头部
               //--------------------------------
               sb.Append("<tr valign=\"middle\" class=\"datagrid_title\" height=27 >");

               // Header pass: copies each column's settings into the shared arrays, then writes a
               // title cell. The title is a sort link unless the column's order value is "f".
               for (int i0 = 0; i0 < _htItems.Count; i0++)
               {
                   // 设置Hashtable
                   // 设置每一大项
                   //-------------------------------
                   htItem = _htItems[i0] as Hashtable;

                   // 设置子项
                   //-------------------------------
                   foreach (DictionaryEntry sItem in htItem)
                   {
                       // Keys other than these six are ignored. showFieldValue names the reader
                       // column read for every row, linkType chooses the cell renderer, and
                       // linkUrl is that renderer's target.
                       String _k2 = sItem.Key.ToString();
                       switch (_k2)
                       {
                           case "tableWidth":
                               _showFieldWidth[i0] = sItem.Value.ToString();
                               break;
                           case "showFieldName":
                               _showFieldName[i0] = sItem.Value.ToString();
                               break;
                           case "showFieldValue":
                               _showFieldValue[i0] = sItem.Value.ToString();
                               break;
                           case "linkType":
                               _showFieldType[i0] = sItem.Value.ToString();
                               break;
                           case "linkUrl":
                               _showFieldlinkUrl[i0] = sItem.Value.ToString();
                               break;
                           case "order":
                               _showFieldOrder[i0] = sItem.Value.ToString();
                               break;
                       }
                   }


                   //--------------------
                   // 标题排序查询
                   //---------------------

                   myLinkStr = "";

                   // Builds the base URL for sort links. If the page path has a query string, it
                   // is cut before curpage, dropping the preceding separator, and ends with &;
                   // otherwise ? is added. For example, "list.aspx?type=1&curpage=2" gives
                   // "list.aspx?type=1&".
                   int compareIndex = _webPath.IndexOf("?");
                   if (int.Parse(compareIndex.ToString()) > 0)
                   {
                       compareIndex = _webPath.IndexOf("curpage");
                       if (int.Parse(compareIndex.ToString()) > 0)
                       {
                           compareIndex = _webPath.IndexOf("curpage");
                           int c1 = int.Parse(compareIndex.ToString()) - 1;

                           myLinkStr = _webPath.Substring(0, c1) + "&";
                       }
                       else
                       {
                           myLinkStr = _webPath.ToString() + "&";

                       }
                   }
                   else
                   {
                       myLinkStr = _webPath.ToString() + "?";
                   }




                   // Any order value other than "f" makes the title clickable, and an empty value
                   // counts as sortable.
                   if (_showFieldOrder[i0].ToString() != "f")
                   {
                       //检测order by 在orders中的位置
                       compareIndex = orders.IndexOf(" " + _showFieldValue[i0].ToString());
                       // A column is the current sort column when a space followed by its field
                       // name appears in the request's orders text after the first character. For
                       // example, column name matches " order by name desc".
                       if (int.Parse(compareIndex.ToString()) > 0)
                       {
                           //检测asc 或 desc
                           compareIndex = orders.IndexOf("asc");
                           // The direction is read from the whole orders text. If it contains asc,
                           // the order is ascending now, so the link asks for desc and the title
                           // gets an up arrow.
                           if (int.Parse(compareIndex.ToString()) > 0)
                           {
                               // A new sort always starts again on page 1.
                               myLinkStr = myLinkStr + "&curpage=1";
                               //添加原有查询条件信息

                               if (issubmitlink != "" || issubmit != "")
                               {

                                   // If the base URL still carried search_con, it is cut there and
                                   // the current condition appended instead. An orders value that
                                   // sat before search_con survives the cut and is kept. Each link
                                   // thus carries one search_con and at most one orders.
                                   compareIndex = myLinkStr.IndexOf("search_con");
                                   if (int.Parse(compareIndex.ToString()) > 0)
                                   {
                                       compareIndex = myLinkStr.IndexOf("search_con");
                                       int c2 = int.Parse(compareIndex.ToString()) - 1;
                                       myLinkStr = myLinkStr.Substring(0, c2);
                                       myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                                       compareIndex = myLinkStr.IndexOf("orders");
                                       if (int.Parse(compareIndex.ToString()) > 0)
                                       {

                                       }
                                       else
                                       {
                                           // When the cut left no orders, the reverse sort for
                                           // this column, desc, is added here. The check just
                                           // below then finds it and adds nothing more.
                                           myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " desc");
                                       }

                                   }
                                   else
                                   {
                                       myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                                   }

                                   compareIndex = myLinkStr.IndexOf("orders");
                                   if (int.Parse(compareIndex.ToString()) > 0)
                                   {

                                   }
                                   else
                                   {
                                       myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " desc");
                                   }


                                   // During a submit, the link also gets issubmitlink=submit once,
                                   // so the sort request keeps using the posted condition.
                                   compareIndex = myLinkStr.IndexOf("issubmitlink");
                                   if (int.Parse(compareIndex.ToString()) > 0)
                                   {

                                   }
                                   else
                                   {
                                       myLinkStr = myLinkStr + "&issubmitlink=submit";
                                   }


                               }
                               else
                               {
                                   // Same search_con and orders handling as above, but without
                                   // issubmitlink, for plain page views.
                                   compareIndex = myLinkStr.IndexOf("search_con");
                                   if (int.Parse(compareIndex.ToString()) > 0)
                                   {
                                       compareIndex = myLinkStr.IndexOf("search_con");
                                       int c2 = int.Parse(compareIndex.ToString()) - 1;
                                       myLinkStr = myLinkStr.Substring(0, c2);
                                       myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                                       compareIndex = myLinkStr.IndexOf("orders");
                                       if (int.Parse(compareIndex.ToString()) > 0)
                                       {

                                       }
                                       else
                                       {
                                           myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " desc");
                                       }

                                   }
                                   else
                                   {
                                       myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                                   }

                                   compareIndex = myLinkStr.IndexOf("orders");
                                   if (int.Parse(compareIndex.ToString()) > 0)
                                   {

                                   }
                                   else
                                   {
                                       myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " desc");
                                   }

                               }

                               // The title links to the reversed sort; 升序 is the tooltip, and ↑
                               // marks the current ascending order.
                               myLinkStr = "<a " + " class=backlink href=\"" + myLinkStr + "\" title='升序' >" + _showFieldName[i0] + "</a>↑";
                           }
                           else
                           {
                               // When the orders text has no asc, a desc in it makes the link ask
                               // for asc and the title get a down arrow.
                               compareIndex = orders.IndexOf("desc");
                               if (int.Parse(compareIndex.ToString()) > 0)
                               {
                                   myLinkStr = myLinkStr + "&curpage=1";

                                   //添加原有查询条件信息
                                   if (issubmitlink != "" || issubmit != "")
                                   {

                                       compareIndex = myLinkStr.IndexOf("search_con");
                                       if (int.Parse(compareIndex.ToString()) > 0)
                                       {
                                           compareIndex = myLinkStr.IndexOf("search_con");
                                           int c2 = int.Parse(compareIndex.ToString()) - 1;
                                           myLinkStr = myLinkStr.Substring(0, c2);
                                           myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                                           compareIndex = myLinkStr.IndexOf("orders");
                                           if (int.Parse(compareIndex.ToString()) > 0)
                                           {

                                           }
                                           else
                                           {
                                               myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " asc");
                                           }

                                       }
                                       else
                                       {
                                           myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                                       }

                                       compareIndex = myLinkStr.IndexOf("orders");
                                       if (int.Parse(compareIndex.ToString()) > 0)
                                       {

                                       }
                                       else
                                       {
                                           myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " asc");
                                       }


                                       compareIndex = myLinkStr.IndexOf("issubmitlink");
                                       if (int.Parse(compareIndex.ToString()) > 0)
                                       {

                                       }
                                       else
                                       {
                                           myLinkStr = myLinkStr + "&issubmitlink=submit";
                                       }
                                   }
                                   else
                                   {
                                       compareIndex = myLinkStr.IndexOf("search_con");
                                       if (int.Parse(compareIndex.ToString()) > 0)
                                       {
                                           compareIndex = myLinkStr.IndexOf("search_con");
                                           int c2 = int.Parse(compareIndex.ToString()) - 1;
                                           myLinkStr = myLinkStr.Substring(0, c2);
                                           myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                                           compareIndex = myLinkStr.IndexOf("orders");
                                           if (int.Parse(compareIndex.ToString()) > 0)
                                           {

                                           }
                                           else
                                           {
                                               myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " asc");
                                           }

                                       }
                                       else
                                       {
                                           myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                                       }

                                       compareIndex = myLinkStr.IndexOf("orders");
                                       if (int.Parse(compareIndex.ToString()) > 0)
                                       {

                                       }
                                       else
                                       {
                                           myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " asc");
                                       }
                                   }


                                   myLinkStr = "<a " + "  class=backlink href=\"" + myLinkStr + "\" title='降序'>" + _showFieldName[i0] + "</a>↓";

                               }
                           }
                       }
                       else
                       {
                           // This is not the current sort column, so the link asks for this column
                           // ascending, from page 1, with the same condition handling as above.
                           myLinkStr = myLinkStr + "&curpage=1";

                           //添加原有查询条件信息
                           if (issubmitlink != "" || issubmit != "")
                           {

                               compareIndex = myLinkStr.IndexOf("search_con");
                               if (int.Parse(compareIndex.ToString()) > 0)
                               {
                                   compareIndex = myLinkStr.IndexOf("search_con");
                                   int c2 = int.Parse(compareIndex.ToString()) - 1;
                                   myLinkStr = myLinkStr.Substring(0, c2);
                                   myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                                   compareIndex = myLinkStr.IndexOf("orders");
                                   if (int.Parse(compareIndex.ToString()) > 0)
                                   {

                                   }
                                   else
                                   {
                                       myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " asc");
                                   }

                               }
                               else
                               {
                                   myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                               }

                               compareIndex = myLinkStr.IndexOf("orders");
                               if (int.Parse(compareIndex.ToString()) > 0)
                               {

                               }
                               else
                               {
                                   myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " asc");
                               }

                               compareIndex = myLinkStr.IndexOf("issubmitlink");
                               if (int.Parse(compareIndex.ToString()) > 0)
                               {

                               }
                               else
                               {
                                   myLinkStr = myLinkStr + "&issubmitlink=submit";
                               }
                           }
                           else
                           {
                               compareIndex = myLinkStr.IndexOf("search_con");
                               if (int.Parse(compareIndex.ToString()) > 0)
                               {
                                   compareIndex = myLinkStr.IndexOf("search_con");
                                   int c2 = int.Parse(compareIndex.ToString()) - 1;
                                   myLinkStr = myLinkStr.Substring(0, c2);
                                   myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                                   compareIndex = myLinkStr.IndexOf("orders");
                                   if (int.Parse(compareIndex.ToString()) > 0)
                                   {

                                   }
                                   else
                                   {
                                       myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " asc");
                                   }

                               }
                               else
                               {
                                   myLinkStr = myLinkStr + "&search_con=" + HttpUtility.UrlEncode(search_condition.ToString());

                               }

                               compareIndex = myLinkStr.IndexOf("orders");
                               if (int.Parse(compareIndex.ToString()) > 0)
                               {

                               }
                               else
                               {
                                   myLinkStr = myLinkStr + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i0].ToString() + " asc");
                               }
                           }

                           // A plain link without an arrow, since this column is not the active
                           // sort.
                           myLinkStr = "<a class=backlink href=\"" + myLinkStr + "\">" + _showFieldName[i0].ToString() + "</a>";
                       }
                   }
                   else
                   {
                       // A column whose order is "f" shows only its title text.
                       myLinkStr = _showFieldName[i0];
                   }

                   // The first title cell is centered, and every later one starts with a
                   // vertical-line image as a separator.
                   if (i0 == 0)
                   {
                       sb.Append("<td  class=\"datagrid_title\" bgcolor=\"#EEF5FB\" width=\"" + _showFieldWidth[i0] + "\" height=27 align=center>");
                   }
                   else
                   {
                       sb.Append("<td  class=\"datagrid_title\" bgcolor=\"#EEF5FB\" width=\"" + _showFieldWidth[i0] + "\" height=27 >");
                   }

                   if (i0 != 0)
                   {
                       sb.Append("<img src=\"images/vline.gif\" width=\"1\" height=\"16\" align=\"absmiddle\">&nbsp;");
                   }

                   sb.Append(myLinkStr.ToString());
                   sb.Append("</td>");
               }

               sb.Append("</tr>");

               //修正分页bug
               sb.Append("<tr bgcolor=\"#BACEEF\">");
               // A one-pixel separator row spans every column; its colspan follows the number of
               // configured columns.
               sb.Append("  <td height=\"1\" colspan=\"" + _htItems.Count.ToString() + "\" bgcolor=\"#BACEEF\"></td>");
               sb.Append("</tr>");



               //检查是否有结果集，如果没有不作显示
               if (totalresult > 0)
               {
                   // Rows are read only when the count found matches. The composed query, carrying
                   // condition and sort, is run, and each row it returns is rendered.
                   _pagesize_default = 0;
                   myCommand.CommandType = CommandType.Text;
                   myCommand.CommandText = mySql;
                   myReader = myCommand.ExecuteReader();
                   myCommand.Parameters.Clear();
                   int fieldIndexTable = 0;
                   string myBut = "";
                   while (myReader.Read())
                   {

                       //--------------------------------
                       //每行动态定位
                       //--------------------------------
                       sb.Append("<tr class=datagrid_item onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
                       // Writes one cell per configured column. The first column gets a dot image
                       // before its value, and the others a single space.
                       for (int i = 0; i < _htItems.Count; i++)
                       {
                           if (i == _htItems.Count - 1)
                           {
                               //添加当前类型
                               sb.Append("<td width=\"" + _showFieldWidth[i].ToString() + "\"   align='left' height='25' >");


                               //---------------
                               // 获取值进行显示
                               //---------------

                               if (i == 0)
                               {
                                   sb.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;");
                               }
                               else
                               {
                                   sb.Append("&nbsp;");

                               }
                           }
                           else
                           {
                               //添加当前类型
                               sb.Append("<td width=\"" + _showFieldWidth[i].ToString() + "\"   align='left' height='25' >");


                               //---------------
                               // 获取值进行显示
                               //---------------

                               if (i == 0)
                               {
                                   sb.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;");
                               }
                               else
                               {
                                   sb.Append("&nbsp;");

                               }
                           }
                           // linkType chooses the renderer. A type not listed, including one that
                           // differs only in case, writes nothing between the td tags.
                           switch (_showFieldType[i].ToString())
                           {

                               // linkUrl has the form "base|param*field|param*field". Each segment
                               // after the first adds param=value, with the value read from the
                               // named reader column and URL-encoded. For example,
                               // "view.aspx|id*userId|t*type" with userId 5 and type a gives
                               // "view.aspx?id=5&t=a". Without a | between the first and last
                               // characters, linkUrl is used as is.
                               case "href":
                                   //-------------------------------
                                   //href通用小范围一个或后两个参数
                                   //-------------------------------
                                   if (_showFieldlinkUrl[i].ToString().IndexOf("|", 0, _showFieldlinkUrl[i].ToString().Length - 1) > 0)
                                   {
                                       //|userCode:userCode
                                       String[] _str_field;
                                       String[] values;

                                       // Splitting on | puts the base at index 0 and one
                                       // param*field pair in each later segment. Each pair then
                                       // splits on *: values[0] is the parameter name and
                                       // values[1] the reader column.
                                       _str_field = _showFieldlinkUrl[i].Split('|');
                                       for (int srIndex = 1; srIndex < _str_field.Length; srIndex++)
                                       {
                                           values = _str_field[srIndex].Split('*');
                                           // The first pair starts with ?, unless the base already
                                           // has a ? after its first character and before its
                                           // last, in which case & is used. Later pairs always
                                           // extend the link built so far with &.
                                           if (srIndex > 1 || _str_field[0].IndexOf("?", 0, _str_field[0].Length - 1) > 0)
                                           {
                                               myLinkStr = (srIndex > 1 ? myLinkStr : _str_field[0].ToString()) + "&" + values[0].ToString() + "=" + HttpUtility.UrlEncode(myReader[values[1]].ToString());
                                           }
                                           else
                                           {
                                               myLinkStr = _str_field[0].ToString() + "?" + values[0].ToString() + "=" + HttpUtility.UrlEncode(myReader[values[1]].ToString());

                                           }
                                       }

                                   }
                                   else
                                   {
                                       myLinkStr = _showFieldlinkUrl[i].ToString();

                                   }


                                   //-------v3-------------
                                   sb.Append(" <A   class=backlink href='" + myLinkStr.ToString() + "'>" + myReader[_showFieldValue[i].ToString()] + "</A>");
                                   sb.Append("&nbsp;");
                                   break;

                               // Same link building as href; the only difference is that the
                               // anchor opens in a new window.
                               case "href1":
                                   //-------------------------------
                                   //href通用小范围一个或后两个参数
                                   //-------------------------------
                                   if (_showFieldlinkUrl[i].ToString().IndexOf("|", 0, _showFieldlinkUrl[i].ToString().Length - 1) > 0)
                                   {
                                       //|userCode:userCode
                                       String[] _str_field;
                                       String[] values;

                                       _str_field = _showFieldlinkUrl[i].Split('|');
                                       for (int srIndex = 1; srIndex < _str_field.Length; srIndex++)
                                       {
                                           values = _str_field[srIndex].Split('*');
                                           if (srIndex > 1 || _str_field[0].IndexOf("?", 0, _str_field[0].Length - 1) > 0)
                                           {
                                               myLinkStr = (srIndex > 1 ? myLinkStr : _str_field[0].ToString()) + "&" + values[0].ToString() + "=" + HttpUtility.UrlEncode(myReader[values[1]].ToString());
                                           }
                                           else
                                           {
                                               myLinkStr = _str_field[0].ToString() + "?" + values[0].ToString() + "=" + HttpUtility.UrlEncode(myReader[values[1]].ToString());

                                           }

                                       }

                                   }
                                   else
                                   {
                                       myLinkStr = _showFieldlinkUrl[i].ToString();

                                   }



                                   // The cell text is the row's showFieldValue column, wrapped in
                                   // an anchor with target _blank.
                                   sb.Append(" <A   class=backlink href='" + myLinkStr.ToString() + "' target='_blank' >" + myReader[_showFieldValue[i].ToString()].ToString() + "</A>&nbsp;");


                                   break;

                               case "href3"://使用string replace 定位|userCode:userCode  替换大范围

                                   myLinkStr = _showFieldlinkUrl[i].ToString();
                                   // The field holds a comma-separated list, and each item becomes
                                   // its own popup link to linkUrl plus the item. Adding a comma
                                   // before splitting makes the last array entry empty, so the
                                   // loop stops one short. For example, "A,B" splits to A, B and
                                   // an empty string and yields two links.
                                   string _field3 = myReader[_showFieldValue[i].ToString()].ToString();

                                   //原始批量格式 use ","
                                   string[] sArray3 = (_field3 + ",").Split(',');


                                   if (sArray3.Length < 1)
                                   {//如果结果就一个,直接调用原始显示信息
                                       Random xrand = new Random();
                                       myBut = "window.open('" + myLinkStr.ToString() + _field3 + "','showx" + xrand.Next(10).ToString() + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                       xrand = null;
                                       sb.Append("&nbsp;<label style='cursor:hand' onclick=\"" + myBut + "\" class=\"linkdetail\" >" + myReader[_showFieldValue[i].ToString()].ToString() + "</label>&nbsp;");
                                   }
                                   else
                                   {
                                       //自动计算
                                       for (int k3 = 0; k3 < sArray3.Length - 1; k3++)
                                       {
                                           // Each popup gets the window name showx followed by a
                                           // random digit from 0 to 9, so clicks land in one of
                                           // ten named windows.
                                           Random xrand = new Random();
                                           myBut = "window.open('" + myLinkStr.ToString() + sArray3[k3].ToString() + "','showx" + xrand.Next(10).ToString() + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                           xrand = null;
                                           // Items after the first are preceded by a comma and a
                                           // line break, which stacks the list inside the cell.
                                           if (k3 == 0)
                                           {
                                               sb.Append("&nbsp;<label style='cursor:hand' onclick=\"" + myBut + "\" class=\"linkdetail\" >" + sArray3[k3].ToString() + "</label>&nbsp;");
                                           }
                                           else
                                           {
                                               sb.Append(",<br>&nbsp;&nbsp;<label style='cursor:hand' onclick=\"" + myBut + "\" class=\"linkdetail\" >" + sArray3[k3].ToString() + "</label>&nbsp;");
                                           }
                                       }

                                   }

                                   break;

                               // The link is built as for href, then opened from a label's onclick
                               // in a fixed 516 by 400 scrollable popup at the top left.
                               case "href2":
                                   //-------------------------------
                                   //弹出固定大小窗口
                                   //-------------------------------
                                   if (_showFieldlinkUrl[i].ToString().IndexOf("|", 0, _showFieldlinkUrl[i].ToString().Length - 1) > 0)
                                   {
                                       String[] _str_field;
                                       String[] values;

                                       _str_field = _showFieldlinkUrl[i].Split('|');
                                       for (int srIndex = 1; srIndex < _str_field.Length; srIndex++)
                                       {
                                           values = _str_field[srIndex].Split('*');
                                           if (srIndex > 1 || _str_field[0].IndexOf("?", 0, _str_field[0].Length - 1) > 0)
                                           {
                                               myLinkStr = (srIndex > 1 ? myLinkStr : _str_field[0].ToString()) + "&" + values[0].ToString() + "=" + HttpUtility.UrlEncode(myReader[values[1]].ToString());
                                           }
                                           else
                                           {
                                               myLinkStr = _str_field[0].ToString() + "?" + values[0].ToString() + "=" + HttpUtility.UrlEncode(myReader[values[1]].ToString());

                                           }

                                       }

                                   }
                                   else
                                   {
                                       myLinkStr = _showFieldlinkUrl[i].ToString();

                                   }

                                   // As with href3, the window name is showx plus a random digit,
                                   // so a later click may reuse a window already open under that
                                   // name.
                                   Random xrand1 = new Random();
                                   myBut = "window.open('" + myLinkStr.ToString() + "','showx" + xrand1.Next(10).ToString() + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                   xrand1 = null;
                                   sb.Append(" <label style='cursor:hand'  onclick=\"" + myBut + "\" class=\"linkdetail\" >" + myReader[_showFieldValue[i].ToString()].ToString() + "</label>&nbsp;");
                                   break;

                               // The link is built as for href. The popup has no fixed size and
                               // shows no menu, status, address or tool bars, but it can be
                               // resized and scrolled.
                               case "href4":
                                   //-------------------------------
                                   //href通用小范围一个或后两个参数
                                   //-------------------------------
                                   if (_showFieldlinkUrl[i].ToString().IndexOf("|", 0, _showFieldlinkUrl[i].ToString().Length - 1) > 0)
                                   {
                                       //|userCode:userCode
                                       String[] _str_field;
                                       String[] values;

                                       _str_field = _showFieldlinkUrl[i].Split('|');
                                       for (int srIndex = 1; srIndex < _str_field.Length; srIndex++)
                                       {
                                           values = _str_field[srIndex].Split('*');
                                           if (srIndex > 1 || _str_field[0].IndexOf("?", 0, _str_field[0].Length - 1) > 0)
                                           {
                                               myLinkStr = (srIndex > 1 ? myLinkStr : _str_field[0].ToString()) + "&" + values[0].ToString() + "=" + HttpUtility.UrlEncode(myReader[values[1]].ToString());
                                           }
                                           else
                                           {
                                               myLinkStr = _str_field[0].ToString() + "?" + values[0].ToString() + "=" + HttpUtility.UrlEncode(myReader[values[1]].ToString());

                                           }

                                       }

                                   }
                                   else
                                   {
                                       myLinkStr = _showFieldlinkUrl[i].ToString();

                                   }

                                   Random xrand2 = new Random();
                                   myBut = "window.open('" + myLinkStr.ToString() + "','showx" + xrand2.Next(10).ToString() + "','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1');";
                                   xrand2 = null;
                                   sb.Append(" <label style='cursor:hand'  onclick=\"" + myBut + "\" class=\"linkdetail\" >" + myReader[_showFieldValue[i].ToString()].ToString() + "</label>&nbsp;");
                                   break;
                               //-----------------------
                               // 连接方式，类型，参数
                               case "datetime":
                                   // The column text is parsed with DateTime.Parse and printed as
                                   // year-month-day hours:minutes. A value that does not parse,
                                   // such as the empty text of a NULL, throws and ends rendering
                                   // in the catch block.
                                   myLinkStr = DateTime.Parse(myReader[_showFieldValue[i].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
                                   sb.Append(myLinkStr.ToString() + "&nbsp;");

                                   break;

                               case "date":
                                   // Prints the date only, as year-month-day, and follows the same
                                   // parsing rule as datetime.
                                   myLinkStr = DateTime.Parse(myReader[_showFieldValue[i].ToString()].ToString()).ToString("yyyy-MM-dd");
                                   sb.Append(myLinkStr.ToString() + "&nbsp;");
                                   break;

                               case "total":
                                   sb.Append(myReader[_showFieldValue[i].ToString()].ToString() + "&nbsp;");

                                   // The raw text is shown, then parsed as a double and added to
                                   // this column's sum. For example, values 12.5 and 7 give a
                                   // footer of 19.50. Non-numeric or empty text throws here and
                                   // ends rendering through the catch block.
                                   _showFieldTotal[i] = _showFieldTotal[i] + double.Parse(myReader[_showFieldValue[i].ToString()].ToString());
                                   break;


                               case "checkbox":
                                   // The checkbox is named checkbox plus the field value and
                                   // carries that same value. When the form is posted, each
                                   // checked row therefore arrives as its own checkbox field.
                                   myLinkStr = "<input type=checkbox name='checkbox" + myReader[_showFieldValue[i].ToString()].ToString() + "' value=\"" + myReader[_showFieldValue[i].ToString()].ToString() + "\">";
                                   sb.Append(myLinkStr.ToString() + "&nbsp;");

                                   break;

                               case "file":

                                   // Calls showAttFile with an empty argument; nothing is appended
                                   // to the cell here.
                                   showAttFile("");
                                   break;

                               case "new":
                                   // A new icon is shown when the row's value in the field of the
                                   // second-to-last configured column reads 未读. The cell's own
                                   // value follows, or a space when that value is empty.
                                   if (myReader[_showFieldValue[_htItems.Count - 2].ToString()].ToString() == "未读")
                                   {
                                       sb.Append("<img border=0 src=\"images/new_1.gif\">");
                                   }

                                   if (myReader[_showFieldValue[i].ToString()].ToString() != "")
                                   {
                                       sb.Append(myReader[_showFieldValue[i].ToString()].ToString() + "&nbsp;");
                                   }
                                   else
                                   {
                                       sb.Append("&nbsp;");
                                   }

                                   break;

                               // Shows only a mail icon; the column value itself is not printed.
                               case "attach"://邮件附件

                                   sb.Append("<img border=0 src=\"images/mail.gif\">");

                                   break;

                               case "status":
                                   sb.Append(myReader[_showFieldValue[i].ToString()].ToString() + "&nbsp;");
                                   break;


                               // With no linkType, the value is printed as text, or a space when
                               // empty so the cell keeps its height.
                               case "":
                                   if (myReader[_showFieldValue[i].ToString()].ToString() != "")
                                   {
                                       sb.Append(myReader[_showFieldValue[i].ToString()].ToString() + "&nbsp;");
                                   }
                                   else
                                   {
                                       sb.Append("&nbsp;");
                                   }
                                   break;

                           }

                           //添加终止
                           sb.Append("</td>");
                       }
                       sb.Append("</tr>");


                       // The same one-pixel separator follows every data row.
                       sb.Append("<tr bgcolor=\"#BACEEF\">");
                       sb.Append("  <td height=\"1\" colspan=\"" + _htItems.Count.ToString() + "\" bgcolor=\"#BACEEF\"></td>");
                       sb.Append("</tr>");


                   }
                   // The reader is closed once all rows are written, and by this point every
                   // column sum is final.
                   myReader.Close();
                   myReader.Dispose();

                   //合计栏
                   sb.Append("<tr class=datagrid_item onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
                   // Footer row: total columns print their sum with two decimals, for example 19.5
                   // as 19.50. The first column carries the 合计 label unless it is itself a total
                   // column, and the rest stay blank.
                   for (int i = 0; i < _htItems.Count; i++)
                   {
                       switch (_showFieldType[i].ToString())
                       {

                           case "total":
                               //添加当前类型
                               sb.Append("<td   align='left' height='25' >");
                               sb.Append(_showFieldTotal[i].ToString("0.00") + "</td>");
                               break;
                           default:
                               //添加当前类型
                               if (i == 0)
                               {
                                   // Shows the same dot image as the data rows, so the label lines
                                   // up with the first column's values.
                                   sb.Append("<td  align='left' height='25'>&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;");
                                   sb.Append("合计</td>");

                               }
                               else
                               {
                                   sb.Append("<td   align='left' height='25'>&nbsp;</td>");
                               }

                               break;

                       }
                   }
                   sb.Append("</tr>");

                   sb.Append("<tr bgcolor=\"#BACEEF\">");
                   sb.Append("  <td height=\"1\" colspan=\"" + _htItems.Count.ToString() + "\" bgcolor=\"#BACEEF\"></td>");
                   sb.Append("</tr>");




                   // Closes the grid table opened before the header row.
                   sb.Append("</table>");
               }
               else
               {
                   //如果没有信息
                   sb.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
                   // With no matching rows, a single 400px cell shows the no-data message instead
                   // of data rows and a footer.
                   sb.Append("<tr class = \"datagrid_item\" height=400px> ");
                   sb.Append("<td  align=\"center\" class=\"datagrid_item\"  valign=\"middle\"><div class=datagrid_item>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有信息!</div></td>");
                   sb.Append("</tr>");
                   sb.Append("</table> ");
               }

               // The condition goes back to the browser as an attribute-encoded hidden field.
               // Posting the form sends search_con, so the next request can reuse or extend it.
               sb.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(search_condition.ToString()) + "\">");

               sb.Append("</form>");

               sb.Append("</td></tr></table>");

               sb.Append("</table></td>");
               sb.Append("</tr>");
               sb.Append("</table></td>");
               sb.Append("</tr>");
               // Once the wrappers close, the pager script from JavaScript is appended, built from
               // the total count and the page path.
               sb.Append("</table>");

               //------------------------------
               //分页
               sb.Append(JavaScript(totalresult.ToString(), _webPath.ToString()));

               // Command and connection are released on success and the connection variable set to
               // null. If an exception skipped this step, the finally block closes the connection
               // instead.
               myCommand.Dispose();
               myCommand = null;
               myConnection.Close();
               myConnection.Dispose();
               myConnection = null;

           }
           catch (Exception ex)
           {
               // Any failure in the queries or the rendering is logged with its source, its
               // message and the caller's base SQL. The exception is not rethrown, so the method
               // goes on to return the HTML built so far, which may be empty.
               String _pagecode = "显示数据列表";
               Log.addErrLog(_pagecode, "显示数据列表出错![" + ex.Source + "][" + ex.Message + "]sql语句:" + _mySql.ToString() + "");
           }
           finally
           {
               // After a normal run myConnection is already null, so this only closes a connection
               // left open by an exception.
               if (myConnection != null)
               {
                   myConnection.Close();
               }
           }

           // Every path past the licence check returns this buffer, whether rendering finished or
           // stopped in the catch block.
           return sb.ToString();
       }
       #endregion
    }
}
