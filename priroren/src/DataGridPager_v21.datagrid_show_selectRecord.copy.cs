/*
 * Builds the complete HTML for a paged, sortable data list from a SELECT statement, a column
 * description list and the values posted or passed by the client. After a registration check, the
 * request values pick the search condition, page number and sort order, and these are spliced into
 * the statement. The combined statement is then cut into table, field list, where text, sort field
 * and direction for the "Paging" stored procedure. The procedure is run once for the total count
 * and once for the rows of the current page. The HTML gets a header row of sort links, one row per
 * record rendered by each column's link type, and first/previous/next/last links inside a posting
 * form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections;
using System.Text;
using System.Web;

namespace priroren
{
    public partial class DataGridPager_v21 {
        #region 数据列表方法
        /// <summary> 
        /// 生成数据列表方法.
        /// </summary>
        /// <param name="_titleName">数据列表名称</param>
        /// <param name="_mySql">数据sql语句</param>
        /// <param name="_pageSize">每页显示条数</param>
        /// <param name="_webPath">当前返回列表页的路径</param>
        /// <param name="_btnText">按钮组</param>
        /// <param name="_htItems">列表要求显示的栏目</param>
        /// <param name="_tableWidth">表格宽度</param>
        /// <param name="_htItemsRequest">客户端传来的数据</param>
        /// <returns>返回客户端整个数据列表的html代码</returns>
        #endregion
        public string datagrid_show_selectRecord(string _titleName, string _mySql, int _pageSize, string _webPath, string _btnText,  ArrayList _htItems, string _tableWidth,Hashtable _htItemsRequest)
        {
            // The drive serial is passed through enCodeValue, and the result is used only in the
            // message shown to an unregistered user. IsReg alone decides whether the list is
            // built. Both helper objects are dropped before any database work starts.
            larkReg.enCodeClass myEnClass = new larkReg.enCodeClass();
            larkLic.LicClass myRegClass = new larkLic.LicClass();
            bool _isReg = false;
            string driveSerial = myEnClass.DriveSerial();
            Object drive = (object)driveSerial;
            driveSerial = myEnClass.enCodeValue(ref drive);
            _isReg = myRegClass.IsReg();
            myRegClass = null;
            myEnClass = null;
            // When the system is not registered, the method returns this notice in place of the
            // grid and never opens a connection. Callers get a plain string either way and cannot
            // tell the two apart by type.
            if (!_isReg)
            {
                return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>" + driveSerial.ToString() + "</font><br>联系人：王先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!";
            }

            // Six parallel arrays hold one slot per column description in _htItems, and index i
            // means the same column in all of them. The blank fill and the header loop later
            // populate them, and the row loop reads them back by the same index. The last slot of
            // _showFieldValue serves as the record key column.
            string[] _showFieldName = new string[_htItems.Count];
            string[] _showFieldValue = new string[_htItems.Count];
            string[] _showLinkType = new string[_htItems.Count];
            string[] _showLinkUrl = new string[_htItems.Count];
            string[] _showFieldOrder = new string[_htItems.Count];
            string[] _tableWidth1 = new string[_htItems.Count];

            // Request-driven state, each defaulting to empty so that a missing key behaves like an
            // absent value. _tempHtml holds the raw curpage text until it is parsed into _curpage.
            int _curpage = 1;
            string _orders = "";
            string _search_con = "";
            string _s_field = "";
            string _s_condition = "";
            string _search = "";
            string _issubmitlink = "";
            string _issubmit = "";
            string _tempHtml = "";
            // Every request key is matched by exact name; keys not listed in the switch are
            // ignored. A Hashtable holds one value per key, so there is no duplicate handling to
            // worry about.
            foreach (DictionaryEntry requesetKey in _htItemsRequest)
            {
                String _playkeys = requesetKey.Key.ToString();
                switch (_playkeys)
                {
                    case "issubmitlink":
                        _issubmitlink = requesetKey.Value.ToString();
                        break;
                    case "issubmit":
                        _issubmit = requesetKey.Value.ToString();
                        break;
                    case "search_con":
                        _search_con = requesetKey.Value.ToString();
                        break;
                    // When " and" appears after the first character, the last four characters are
                    // cut off, which strips a trailing joiner. For example "age>1 and" becomes
                    // "age>1". The cut is always four characters from the end, wherever the " and"
                    // was found. An empty value leaves _s_field as "".
                    case "s_field":
                        if (requesetKey.Value.ToString().Length > 0)
                        {
                            string _s_fd = requesetKey.Value.ToString();
                            int _ia = _s_fd.IndexOf(" and");
                            if (_ia > 0)
                            {
                                _s_field = requesetKey.Value.ToString().Substring(0, requesetKey.Value.ToString().Length - 4);
                            }
                            else
                            {
                                _s_field = requesetKey.Value.ToString();
                            }
                        }
                        break;
                    case "s_condition":
                        _s_condition = requesetKey.Value.ToString();
                        break;
                    case "search":
                        _search = requesetKey.Value.ToString();
                        break;
                    // The page number arrives as text in _tempHtml and is parsed only after the
                    // search condition has been settled.
                    case "curpage":
                        _tempHtml = requesetKey.Value.ToString();
                        break;
                    case "orders":
                        _orders = requesetKey.Value.ToString();
                        break;
                }
            }
            // This branch decides the final _search_con. With no posted search_con, a non-empty
            // s_field gives "  Where (s_field)", for example "  Where (name='x')". When search_con
            // was posted and search is set, the result is replaced by "   and (s_field)". When
            // search is not set, an empty issubmit keeps the posted condition as it was. A
            // non-empty issubmit rebuilds it as "   where (s_field)". Whenever s_field is empty in
            // a rebuilding branch, the condition becomes "".
            if (_search_con.ToString() == "")
            {
                if (_s_field.ToString() != "")
                {
                    _search_con = "  Where (" + _s_field.ToString() + ")";
                }
                else
                {
                    _search_con = "";
                }
            }
            else
            {
                if (_search.ToString() != "")
                {
                    if (_s_field.ToString() != "")
                    {
                        _search_con = "   and (" + _s_field.ToString() + ")";
                    }
                    else
                    {
                        _search_con = "";
                    }
                }
                else
                {
                    if (_issubmit == "")
                    {
                        _search_con = _search_con.ToString();
                    }
                    else
                    {
                        if (_s_field.ToString() != "")
                        {
                            _search_con = "   where (" + _s_field.ToString() + ")";
                        }
                        else
                        {
                            _search_con = "";
                        }
                    }
                }
            }
            // j is the loop counter shared by the link-parameter loops of the href, href1, href2
            // and href4 column types.
            int j = 0;

            if (_tempHtml.ToString() == "")
            {
                _curpage = 1;
            }
            else
            {
                // This parse runs before the try block. A non-numeric curpage therefore throws
                // FormatException straight out to the caller instead of being logged.
                _curpage = int.Parse(_tempHtml.ToString());
            }
            // Both branches leave _orders with the same value. An empty _orders means the
            // statement's own ORDER BY stays in force.
            if (_orders.ToString() == "")
            {
                _orders = "";
            }
            else
            {
                _orders = _orders.ToString();
            }
            int _test = 0;

            // The search is made on a lowercased copy, and a match at index 0 is ignored because
            // only a positive index counts. _mySql1 is the lowercased text before "group by ".
            // _myGroupby keeps the original case from "group by " to the end, so any ORDER BY
            // after it is included. For example, "select a from t group by a" gives _mySql1
            // "select a from t " and _myGroupby "group by a".
            _test = _mySql.ToLower().IndexOf("group by ");

            string _myGroupby = "";
            string _mySql1 = "";
            if (_test > 0)
            {
                _mySql1 = _mySql.ToLower().Substring(0, _test);
                _myGroupby = _mySql.Substring(_test, (_mySql.Length - _test));
            }
            // When an ORDER BY exists, _mySql1 is set from it only if GROUP BY did not already set
            // it. _myOrder keeps the original-case tail from "order by " onward. Without either
            // clause, _mySql1 is the whole statement in lowercase.
            _test = _mySql.ToLower().IndexOf("order by ");

            string _myOrder = "";


            if (_test > 0)
            {
                if (_mySql1 == "")
                {
                    _mySql1 = _mySql.ToLower().Substring(0, _test);
                }
                _myOrder = _mySql.Substring(_test, (_mySql.Length - _test));
            }
            else
            {
                if (_mySql1 == "")
                {
                    _mySql1 = _mySql.ToLower().ToString();
                }
            }
            // A sort order posted by the client, from a header sort link, replaces the statement's
            // own ORDER BY text.
            if (_orders.ToString() != "")
            {
                _myOrder = _orders.ToString();
            }
            // The base statement is split at the first "where ": the text before it goes into
            // _myOrdertable, and the condition after it goes into _myOrderStr with a trailing
            // space added. For example, "select a from t where b=1 " gives "select a from t " and
            // "b=1  ".
            _test = _mySql1.IndexOf("where ");
            string _myOrdertable = "";
            string _myOrderStr = "";
            if (_test > 0)
            {
                _myOrdertable = _mySql1.Substring(0, _test);
                _myOrderStr = _mySql1.Substring(_test + 6, (_mySql1.Length - _test - 6)) + " ";
            }
            else
            {
                _myOrdertable = _mySql1.ToString();
            }
            // The pieces are reassembled with the search condition placed right after the table
            // part. If the base statement had its own condition and _search_con already contains
            // "where ", the two are joined with " and ". Otherwise " where " is inserted before
            // the base condition. Example: "select a from t " + "  Where (x=1)" + " and " + "b=1 "
            // gives the statement with both conditions, followed by the group and order text.
            string _strExam = "";
            if (_myOrderStr != "")
            {
                if (_search_con.ToLower().IndexOf("where ") > 0)
                {
                    _strExam = _myOrdertable + _search_con.ToString() + " and " + _myOrderStr + " " + _myGroupby + " " + _myOrder;
                }
                else
                {
                    _strExam = _myOrdertable + _search_con.ToString() + " where " + _myOrderStr + "  " + _myGroupby + " " + _myOrder;
                }
            }
            else
            {
                _strExam = _myOrdertable + _search_con.ToString() + "  " + _myGroupby + " " + _myOrder;
            }
            // Every slot starts as "", so a column description that lacks a key yields an empty
            // string later instead of null.
            for (int i = 0; i < _htItems.Count; i++)
            {
                _showFieldName[i] = "";
                _showFieldValue[i] = "";
                _showLinkType[i] = "";
                _showLinkUrl[i] = "";
                _showFieldOrder[i] = "";
                _tableWidth1[i] = "";
            }
            string _str = "";
            StringBuilder _laHtml = new StringBuilder();
            // Everything from opening the connection to emitting the last script is inside this
            // try. Any exception is logged, and whatever HTML was built up to that point is still
            // returned.
            try
            {
            #region pageName
            // The connection string is read from the ConnectionString key in appSettings. The same
            // command object is reused for both procedure calls.
            string connectionString = ConfigurationManager.AppSettings["ConnectionString"];
            SqlConnection myConnection = new SqlConnection();
            myConnection.ConnectionString = connectionString;
            myConnection.Open();
            SqlCommand myCmd = new SqlCommand();
            myCmd.Connection = myConnection;
            myCmd.CommandType = CommandType.StoredProcedure;
            // The "Paging" stored procedure is called twice with the same parameter set. The first
            // call has GetRecordCount=1 and returns the total; the second has GetRecordCount=0 and
            // returns the page rows. Parameters are cleared after each call, so they can be added
            // again by name.
            myCmd.CommandText = "Paging";
            string _strTableName = "";
            string _strShowFields = "";
            string _strOrderField = "";
            string _strWhere = "";
            int _tempPageSize = _pageSize;
            int _getTotalCount = 1;
            int _orderType = 0;
            int _getRecordCount = 0;
            int _totalRecord = 0;
            int _totalPage = 0;
            // When the combined statement has an ORDER BY, everything before it (lowercased)
            // becomes the table text. The words after "order by " become the sort field, with "
            // asc" or " desc" stripped off to set _orderType to 0 or 1. For example, "... order by
            // id desc" gives field "id" and type 1. Without an explicit direction, the type stays
            // 0.
            _getRecordCount = _strExam.ToLower().IndexOf("order by ");
            if (_getRecordCount > 0)
            {
                _strTableName = _strExam.ToLower().Substring(0, _getRecordCount);
                _strOrderField = _strExam.Substring(_getRecordCount + 9, _strExam.Length - _getRecordCount - 9);
                _getRecordCount = _strOrderField.ToLower().IndexOf(" asc");
                if (_getRecordCount > 0)
                {
                    _strOrderField = _strOrderField.Substring(0, _getRecordCount);
                    _orderType = 0;
                }
                else
                {
                    _getRecordCount = _strOrderField.ToLower().IndexOf(" desc");
                    if (_getRecordCount > 0)
                    {
                        _strOrderField = _strOrderField.Substring(0, _getRecordCount);
                        _orderType = 1;
                    }
                    else
                    {
                        _strOrderField = _strOrderField.ToString();
                        _orderType = 0;
                    }
                }
            }
            else
            {
                // Without an ORDER BY, the sort field falls back to the first selected column: the
                // text before the first comma, minus "select ". For example, "select id,name from
                // t" gives "id". With no comma in the statement, the sort field stays "". The
                // direction is always ascending here.
                _strTableName = _strExam.ToLower();
                _getRecordCount = _strTableName.ToLower().IndexOf(",");
                if (_getRecordCount > 0)
                {
                    _strOrderField = _strTableName.ToLower().Substring(0, _getRecordCount);
                    _getRecordCount = _strOrderField.ToLower().IndexOf("select ");
                    if (_getRecordCount == 0)
                    {
                        _strOrderField = _strOrderField.ToLower().Substring(7, _strOrderField.Length - 7);
                    }
                    else
                    {
                        _strOrderField = _strOrderField.ToLower().Substring((_getRecordCount + 7), (_strOrderField.Length - _getRecordCount - 7));
                    }
                }
                _orderType = 0;
            }
            _getRecordCount = 0;
            // The first " where " splits off the condition passed as @strWhere, and the table text
            // is cut back to what precedes it. The search condition is lowercased by now, so a "
            // Where (" prefix from the request is also found here.
            _getRecordCount = _strTableName.ToLower().IndexOf(" where ");
            if (_getRecordCount > 0)
            {
                _strWhere = _strTableName.Substring(_getRecordCount + 7, _strTableName.Length - _getRecordCount - 7);
                _strTableName = _strTableName.ToLower().Substring(0, _getRecordCount);
            }
            else
            {
                _strTableName = _strTableName.ToLower();
            }
            _getRecordCount = 0;
            // The text before " from " is the select list, and the text after it is the table name
            // passed as @tableName. Trailing spaces from the joins above stay on the table name.
            _getRecordCount = _strTableName.ToLower().IndexOf(" from ");
            if (_getRecordCount > 0)
            {
                _strShowFields = _strTableName.ToLower().Substring(0, _getRecordCount);
                _strTableName = _strTableName.Substring(_getRecordCount + 6, _strTableName.Length - _getRecordCount - 6);
            }
            else
            {
                _strShowFields = _strTableName.ToLower();
            }
            _getRecordCount = 0;
            // "select " is removed from the start of the field list. Traced through, "select
            // id,name from users where age>1 order by id desc" ends as table "users" (with
            // trailing spaces), fields "id,name", where "age>1" (with trailing spaces), order
            // field "id" and order type 1.
            _getRecordCount = _strShowFields.ToLower().IndexOf("select ");
            if (_getRecordCount == 0)
            {
                _strShowFields = _strShowFields.ToLower().Substring(7, _strShowFields.Length - 7);
            }
            else
            {
                _strShowFields = _strShowFields.ToLower().Substring((_getRecordCount + 7), (_strShowFields.Length - _getRecordCount - 7));
            }
            _tempPageSize = _pageSize;
            _getTotalCount = 1;
            #endregion pageName
            // The count call sends an empty @idName and GetRecordCount=1. Only the first row's
            // "Total" column is read from its result.
            myCmd.Parameters.Add("@tableName", SqlDbType.VarChar);
            myCmd.Parameters["@tableName"].Value = _strTableName;
            myCmd.Parameters.Add("@showFields", SqlDbType.VarChar);
            myCmd.Parameters["@showFields"].Value = _strShowFields;
            myCmd.Parameters.Add("@orderField", SqlDbType.VarChar);
            myCmd.Parameters["@orderField"].Value = _strOrderField;
            myCmd.Parameters.Add("@PageSize", SqlDbType.Int);
            myCmd.Parameters["@PageSize"].Value = _tempPageSize;
            myCmd.Parameters.Add("@PageIndex", SqlDbType.Int);
            myCmd.Parameters["@PageIndex"].Value = _curpage;
            myCmd.Parameters.Add("@GetRecordCount", SqlDbType.Int);
            myCmd.Parameters["@GetRecordCount"].Value = _getTotalCount;
            myCmd.Parameters.Add("@OrderType", SqlDbType.Int);
            myCmd.Parameters["@OrderType"].Value = _orderType;
            myCmd.Parameters.Add("@strWhere", SqlDbType.VarChar);
            myCmd.Parameters["@strWhere"].Value = _strWhere;
            myCmd.Parameters.Add("@idName", SqlDbType.VarChar);
            myCmd.Parameters["@idName"].Value = "";
            SqlDataReader myReader = myCmd.ExecuteReader();
            myCmd.Parameters.Clear();
            // When the procedure returns no row, _totalRecord stays 0, and the list later shows
            // the no-data message instead of rows.
            if (myReader.Read())
            {
                _totalRecord = int.Parse(myReader["Total"].ToString());
            }
            myReader.Close();
            // This is rounding-up division. For example, 23 records at 10 per page give 3 pages,
            // and 20 records give 2. A page size of 0 throws DivideByZeroException here, which the
            // catch block logs.
            if (_totalRecord % _pageSize > 0)
            {
                _totalPage = _totalRecord / _pageSize + 1;
            }
            else
            {
                _totalPage = _totalRecord / _pageSize;
            }
            // The form's post-back URL starts as the page path. It changes only when a search was
            // submitted, by either the link flag or the form flag.
            string _strUrl = _webPath;
            if (_issubmitlink != "" || _issubmit != "")
            {
                // The cut is taken one character before "curpage", so the "?" or "&" in front of
                // it goes too, along with everything after. For example,
                // "list.aspx?id=5&curpage=2" becomes "list.aspx?id=5".
                _getRecordCount = _webPath.IndexOf("curpage");
                if (int.Parse(_getRecordCount.ToString()) > 0)
                {
                    _getRecordCount = _webPath.IndexOf("curpage");
                    int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                    _strUrl = _webPath.Substring(0, _test1);
                }
                // If the URL already carries search_con, it is cut off at that point and not added
                // back. Otherwise the current condition is appended in URL-encoded form.
                _getRecordCount = _strUrl.IndexOf("search_con");
                if (int.Parse(_getRecordCount.ToString()) > 0)
                {
                    _getRecordCount = _strUrl.IndexOf("search_con");
                    int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                    _strUrl = _strUrl.Substring(0, _test1);
                }
                else
                {
                    _strUrl = _strUrl + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                }
                // Any existing orders part is cut off, and the current sort order is appended in
                // encoded form. Both branches therefore end with the same "&orders=" suffix.
                _getRecordCount = _strUrl.IndexOf("orders");
                if (int.Parse(_getRecordCount.ToString()) > 0)
                {
                    _getRecordCount = _strUrl.IndexOf("orders");
                    int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                    _strUrl = _strUrl.Substring(0, _test1);

                    _strUrl = _strUrl + "&orders=" + HttpUtility.UrlEncode(_orders.ToString());
                }
                else
                {
                    _strUrl = _strUrl + "&orders=" + HttpUtility.UrlEncode(_orders.ToString());
                }
                // The issubmitlink flag is appended only once, so later requests built from this
                // URL still count as a submitted search.
                _getRecordCount = _strUrl.IndexOf("issubmitlink");
                if (int.Parse(_getRecordCount.ToString()) > 0)
                {

                }
                else
                {
                    _strUrl = _strUrl + "&issubmitlink=submit";
                }
            }
            // The top table shows an optional row with the search description, then a row with the
            // total record count next to the caller's button HTML in _btnText.
            _laHtml.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
 		   // The query description row appears only when the searchText member is non-empty.
 		   if (searchText!="")
           {
            _laHtml.Append(" <tr>");
            _laHtml.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;查询条件：&nbsp;"+searchText+"</div></td>");
        	_laHtml.Append("\t<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
            _laHtml.Append(" </tr>"); 
		   }
            _laHtml.Append(" <tr>");		
            _laHtml.Append("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;[共有" + _totalRecord.ToString() + "条信息]</div></td>");
        	_laHtml.Append("\t<td height=\"20\"  valign=\"middle\" width=\"80%\" align=\"right\">"+_btnText+"</TD>");

                    _laHtml.Append(" </tr>");
                        		_laHtml.Append("</table>"); 

                    _laHtml.Append("<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"2\">");

                    _laHtml.Append("<tr>");
                    _laHtml.Append(" <td valign=\"top\" bgcolor=\"#F6F6F6\">");
                    _laHtml.Append("  <table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"1\">");
                    _laHtml.Append("     <tr>");
                  
                _laHtml.Append("       <td bgcolor=\"#CBCBC9\"><table width=\"100%\"  border=\"0\" cellpadding=\"0\" cellspacing=\"0\" bgcolor=\"#FFFFFF\">");
                      _laHtml.Append("             <tr>");
                       _laHtml.Append("               <td>");
                         // The whole grid, including the page-jump box and the hidden search
                         // field, sits inside this form. Posting it goes to the URL built above
                         // and first runs the page's check_page function.
                         _laHtml.Append("<form action=\"" + _strUrl + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
                        _laHtml.Append("<table width=\"" + _tableWidth.ToString() + "\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                    _laHtml.Append("<tr valign=\"middle\" class=\"body_content_subject_detail\" height=27 >");
                    // For each column, the description hashtable is copied into the parallel
                    // arrays by key. The header cell is then built from them: a sort link, a plain
                    // title, a separator image or the check-all box.
                    for (int i = 0; i < _htItems.Count; i++)
                    {
                        Hashtable _htItem = (Hashtable)_htItems[i];
                        foreach (DictionaryEntry requesetKey in _htItem)
                        {
                            String _playkey = requesetKey.Key.ToString();

                            switch (_playkey)
                            {
                                case "tableWidth":
                                    _tableWidth1[i] = requesetKey.Value.ToString();
                                    break;
                                case "showFieldName":
                                    _showFieldName[i] = requesetKey.Value.ToString();
                                    break;
                                case "showFieldValue":
                                    _showFieldValue[i] = requesetKey.Value.ToString();
                                    break;
                                case "linkType":
                                    _showLinkType[i] = requesetKey.Value.ToString();
                                    break;
                                case "linkUrl":
                                    _showLinkUrl[i] = requesetKey.Value.ToString();
                                    break;
                                case "order":
                                    _showFieldOrder[i] = requesetKey.Value.ToString();
                                    break;
                            }
                        }
                        _str = "";
                        // The sort link starts from the page path. When the path has a query
                        // string, any curpage part is cut off and "&" is added; a path without "?"
                        // gets "?" added.
                        _getRecordCount = _webPath.IndexOf("?");
                        if (int.Parse(_getRecordCount.ToString()) > 0)
                        {
                            _getRecordCount = _webPath.IndexOf("curpage");
                            if (int.Parse(_getRecordCount.ToString()) > 0)
                            {
                                _getRecordCount = _webPath.IndexOf("curpage");
                                int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                                _str = _webPath.Substring(0, _test1) + "&";
                            }
                            else
                            {
                                _str = _webPath.ToString() + "&";
                            }
                        }
                        else
                        {
                            _str = _webPath.ToString() + "?";
                        }
                        // A column whose order value is "f" gets a plain title with no sort link.
                        // Any other value, including empty, makes the title clickable.
                        if (_showFieldOrder[i].ToString() != "f")
                        {
                            // The current sort order is searched for a space followed by the
                            // column's field name. For example, " order by name asc" contains "
                            // name", so the name column counts as the active sort. The presence of
                            // "asc" or "desc" anywhere in _orders then decides which way the link
                            // flips.
                            _getRecordCount = _orders.IndexOf(" " + _showFieldValue[i].ToString());
                            if (int.Parse(_getRecordCount.ToString()) > 0)
                            {
                                _getRecordCount = _orders.IndexOf("asc");
                                if (int.Parse(_getRecordCount.ToString()) > 0)
                                {
                                    // A sort link always restarts at page 1, because a new order
                                    // makes the old page number meaningless.
                                    _str = _str + "&curpage=1";
                                    // Both branches carry the current search condition and the
                                    // flipped "order by field desc" into the link, encoded. Only
                                    // the submitted branch adds issubmitlink. Spaces become "+"
                                    // through UrlEncode, giving a link like
                                    // "list.aspx?&curpage=1&search_con=&orders=+order+by+name+desc".
                                    if (_issubmitlink != "" || _issubmit != "")
                                    {
                                        _getRecordCount = _str.IndexOf("search_con");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                            _getRecordCount = _str.IndexOf("search_con");
                                            int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                                            _str = _str.Substring(0, _test1);
                                            _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                            _getRecordCount = _str.IndexOf("orders");
                                            if (int.Parse(_getRecordCount.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " desc");
                                            }
                                        }
                                        else
                                        {
                                            _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                        }
                                        _getRecordCount = _str.IndexOf("orders");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " desc");
                                        }
                                        _getRecordCount = _str.IndexOf("issubmitlink");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            _str = _str + "&issubmitlink=submit";
                                        }
                                    }
                                    else
                                    {
                                        _getRecordCount = _str.IndexOf("search_con");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                            _getRecordCount = _str.IndexOf("search_con");
                                            int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                                            _str = _str.Substring(0, _test1);
                                            _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                            _getRecordCount = _str.IndexOf("orders");
                                            if (int.Parse(_getRecordCount.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " desc");
                                            }
                                        }
                                        else
                                        {
                                            _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                        }
                                        _getRecordCount = _str.IndexOf("orders");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " desc");
                                        }
                                    }
                                    // The up arrow marks a column that is currently sorted
                                    // ascending; clicking the link asks for descending.
                                    _str = "<a  class=backlink href=\"" + _str + "\">" + _showFieldName[i].ToString() + "</a><img src='images/up.gif' border=0  width='8' height='4' align='absmiddle' title='升序' >";
                                }
                                else
                                {
                                // When the active order is descending, the link asks for ascending
                                // and shows the down arrow. If neither word is found, _str keeps
                                // the bare URL text and that is written as the header.
                                _getRecordCount = _orders.IndexOf("desc");
                                if (int.Parse(_getRecordCount.ToString()) > 0)
                                {
                                    _str = _str + "&curpage=1";
                                    if (_issubmitlink != "" || _issubmit != "")
                                    {
                                        _getRecordCount = _str.IndexOf("search_con");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                            _getRecordCount = _str.IndexOf("search_con");
                                            int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                                            _str = _str.Substring(0, _test1);
                                            _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                            _getRecordCount = _str.IndexOf("orders");
                                            if (int.Parse(_getRecordCount.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " asc");
                                            }
                                        }
                                        else
                                        {
                                            _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                        }
                                        _getRecordCount = _str.IndexOf("orders");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " asc");
                                        }
                                        _getRecordCount = _str.IndexOf("issubmitlink");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            _str = _str + "&issubmitlink=submit";
                                        }
                                    }
                                    else
                                    {
                                        _getRecordCount = _str.IndexOf("search_con");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                            _getRecordCount = _str.IndexOf("search_con");
                                            int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                                            _str = _str.Substring(0, _test1);
                                            _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                            _getRecordCount = _str.IndexOf("orders");
                                            if (int.Parse(_getRecordCount.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " asc");
                                            }
                                        }
                                        else
                                        {
                                            _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                        }
                                        _getRecordCount = _str.IndexOf("orders");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " asc");
                                        }
                                    }
                                    _str = "<a   class=backlink href=\"" + _str + "\">" + _showFieldName[i].ToString() + "</a><img src='images/down.gif' border=0  width='8' height='4' align='absmiddle' title='降序' >";
                                }
                                }
                            }
                            else
                            {
                                // A column that is not the current sort gets a link that sorts it
                                // ascending from page 1, still carrying the search condition and,
                                // after a submitted search, the issubmitlink flag.
                                _str = _str + "&curpage=1";
                                if (_issubmitlink != "" || _issubmit != "")
                                {
                                    _getRecordCount = _str.IndexOf("search_con");
                                    if (int.Parse(_getRecordCount.ToString()) > 0)
                                    {
                                        _getRecordCount = _str.IndexOf("search_con");
                                        int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                                        _str = _str.Substring(0, _test1);
                                        _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                        _getRecordCount = _str.IndexOf("orders");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " asc");
                                        }
                                    }
                                    else
                                    {
                                        _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                    }
                                    _getRecordCount = _str.IndexOf("orders");
                                    if (int.Parse(_getRecordCount.ToString()) > 0)
                                    {
                                    }
                                    else
                                    {
                                        _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " asc");
                                    }
                                    _getRecordCount = _str.IndexOf("issubmitlink");
                                    if (int.Parse(_getRecordCount.ToString()) > 0)
                                    {
                                    }
                                    else
                                    {
                                        _str = _str + "&issubmitlink=submit";
                                    }
                                }
                                else
                                {
                                    _getRecordCount = _str.IndexOf("search_con");
                                    if (int.Parse(_getRecordCount.ToString()) > 0)
                                    {
                                        _getRecordCount = _str.IndexOf("search_con");
                                        int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                                        _str = _str.Substring(0, _test1);
                                        _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                        _getRecordCount = _str.IndexOf("orders");
                                        if (int.Parse(_getRecordCount.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " asc");
                                        }
                                    }
                                    else
                                    {
                                        _str = _str + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString());
                                    }
                                    _getRecordCount = _str.IndexOf("orders");
                                    if (int.Parse(_getRecordCount.ToString()) > 0)
                                    {
                                    }
                                    else
                                    {
                                        _str = _str + "&orders=" + HttpUtility.UrlEncode(" order by " + _showFieldValue[i].ToString() + " asc");
                                    }
                                }
                                _str = "<a class=backlink href=\"" + _str + "\">" + _showFieldName[i].ToString() + "</a>";
                            }
                        }
                        else
                        {
                            _str = _showFieldName[i].ToString();
                        }
                        // Only the first header cell is centered, and every cell takes its width
                        // from the column's tableWidth value.
                        if (i == 0)
                        {
                            _laHtml.Append("<td  class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\"" + _tableWidth1[i] + "\" height=27 align=center>");
                        }
                        else
                        {
                            _laHtml.Append("<td   class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\"" + _tableWidth1[i] + "\" height=27 >");
                        }

                        // The vertical separator goes on every column except the first and the
                        // last. With four columns, for example, only indexes 1 and 2 get it.
                        if (i <= _htItems.Count - 2 && i != 0)
                        {
                            _laHtml.Append("<img src=\"images/vline.gif\" width=\"1\" height=\"16\" align=\"absmiddle\">&nbsp;");
                        }

                        // The last column holds the record key, so its header carries a checkbox
                        // that calls the page's CheckAll function for the form.
                        if (i == _htItems.Count - 1)
                        {
                            _laHtml.Append("<input type=checkbox name='chkall'  onclick='CheckAll(this.form)'>");
                        }
                        _laHtml.Append(_str.ToString());
                        _laHtml.Append("</td>");
                    }
                    _laHtml.Append("</tr>");

                    // Data rows and the pager are built only when the count call found records;
                    // otherwise a single no-information panel is written.
                    if (_totalRecord > 0)
                    {
                        // The row call repeats the count call's parameters with GetRecordCount=0,
                        // a trimmed sort field, and @idName set to the last column's field name,
                        // which is the key column.
                        _getTotalCount = 0;
                        myCmd.Parameters.Add("@tableName", SqlDbType.VarChar);
                        myCmd.Parameters["@tableName"].Value = _strTableName;
                        myCmd.Parameters.Add("@showFields", SqlDbType.VarChar);
                        myCmd.Parameters["@showFields"].Value = _strShowFields;
                        myCmd.Parameters.Add("@orderField", SqlDbType.VarChar);
                        myCmd.Parameters["@orderField"].Value = _strOrderField.Trim();
                        myCmd.Parameters.Add("@PageSize", SqlDbType.Int);
                        myCmd.Parameters["@PageSize"].Value = _tempPageSize;
                        myCmd.Parameters.Add("@PageIndex", SqlDbType.Int);
                        myCmd.Parameters["@PageIndex"].Value = _curpage;
                        myCmd.Parameters.Add("@GetRecordCount", SqlDbType.Int);
                        myCmd.Parameters["@GetRecordCount"].Value = _getTotalCount;
                        myCmd.Parameters.Add("@OrderType", SqlDbType.Int);
                        myCmd.Parameters["@OrderType"].Value = _orderType;
                        myCmd.Parameters.Add("@strWhere", SqlDbType.VarChar);
                        myCmd.Parameters["@strWhere"].Value = _strWhere;
                        myCmd.Parameters.Add("@idName", SqlDbType.VarChar);
                        myCmd.Parameters["@idName"].Value = _showFieldValue[_showFieldValue.Length - 1].ToString();
                        myReader = myCmd.ExecuteReader();
                        myCmd.Parameters.Clear();
                        _getRecordCount = 0;
                        while (myReader.Read())
                        {
                            // Each row's click handler calls the page's selectRecord function with
                            // that record's value from the last column.
                            _laHtml.Append("<tr onclick=\"selectRecord('" + myReader[_showFieldValue[_htItems.Count - 1].ToString()] + "')\" class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
                            for (int i = 0; i < _htItems.Count; i++)
                            {

                                if (_getRecordCount == _pageSize - 1)
                                {
                                    if (i == _htItems.Count - 1)
                                    {
                                        _laHtml.Append("<td width=\"" + _tableWidth1[i] + "\"   align='left' height='25' >");
                                    }
                                    else
                                    {
                                        _laHtml.Append("<td width=\"" + _tableWidth1[i] + "\"   align='left' height='25' >");
                                    }
                                }
                                else
                                {
                                    if (i == _htItems.Count - 1)
                                    {
                                        _laHtml.Append("<td width=\"" + _tableWidth1[i] + "\"  align='left' height='25' >");
                                    }
                                    else
                                    {
                                        _laHtml.Append("<td width=\"" + _tableWidth1[i] + "\"   align='left' height='25' >");
                                    }
                                }
                                // The first cell of every row starts with an indent and a small
                                // dot image; every other cell starts with a single space.
                                if (i == 0)
                                {
                                    _laHtml.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;");
                                }
                                else
                                {
                                    _laHtml.Append("&nbsp;");
                                }
                                // Each cell is rendered by its column's linkType. A type not
                                // listed here writes nothing between the cell tags.
                                switch (_showLinkType[i].ToString())
                                {
                                    case "href":
                                        // A linkUrl of the form "base|name*column" builds
                                        // "base?column=value" from the current record, encoded,
                                        // using "&" when base already has "?". For j=1, both the
                                        // parameter name and the reader column come from
                                        // _memo1[1]. For example, "view.aspx|x*id" gives
                                        // "view.aspx?id=" plus the encoded id value. Only the last
                                        // part's URL survives the loop. The search skips the final
                                        // character, and an empty linkUrl gives a count of -1,
                                        // which throws.
                                        if (_showLinkUrl[i].ToString().IndexOf("|", 0, (_showLinkUrl[i].ToString().Length) - 1) > 0)
                                        {
                                            string[] _memo = _showLinkUrl[i].Split('|');
                                            for (j = 1; j < _memo.Length; j++)
                                            {
                                                string[] _memo1 = _memo[j].Split('*');
                                                if (_memo[0].IndexOf("?", 0, (_memo[0].Length - 1)) > 0)
                                                {
                                                    _str = _memo[0].ToString() + "&" + _memo1[j].ToString() + "=" + HttpUtility.UrlEncode(myReader[_memo1[1]].ToString());
                                                }
                                                else
                                                {
                                                    _str = _memo[0].ToString() + "?" + _memo1[j].ToString() + "=" + HttpUtility.UrlEncode(myReader[_memo1[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _str = _showLinkUrl[i].ToString();
                                        }

                                        // The cell shows the column's value as a link opening in
                                        // the same window.
                                        _laHtml.Append(" <A   class=backlink href='" + _str.ToString() + "'>" + myReader[_showFieldValue[i].ToString()] + "</A>&nbsp;");

                                        break;
                                    // href1 builds its URL the same way as href, but the link
                                    // opens in a new browser window through target _blank.
                                    case "href1":
                                        if (_showLinkUrl[i].ToString().IndexOf("|", 0, (_showLinkUrl[i].ToString().Length) - 1) > 0)
                                        {
                                            string[] _memo = _showLinkUrl[i].Split('|');
                                            for (j = 1; j < _memo.Length; j++)
                                            {
                                                string[] _memo1 = _memo[j].Split('*');
                                                if (_memo[0].IndexOf("?", 0, (_memo[0].Length - 1)) > 0)
                                                {
                                                    _str = _memo[0].ToString() + "&" + _memo1[j].ToString() + "=" + HttpUtility.UrlEncode(myReader[_memo1[1]].ToString());
                                                }
                                                else
                                                {
                                                    _str = _memo[0].ToString() + "?" + _memo1[j].ToString() + "=" + HttpUtility.UrlEncode(myReader[_memo1[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _str = _showLinkUrl[i].ToString();
                                        }

                                        _laHtml.Append(" <A   class=backlink href='" + _str.ToString() + "' target='_blank' >" + myReader[_showFieldValue[i].ToString()].ToString() + "</A>&nbsp;");

                                        break;
                                    // The column value is split on commas, and each item becomes
                                    // its own popup label that opens linkUrl followed by that
                                    // item. A trailing comma is added before the split, so the
                                    // last array element is empty and the loop stops before it.
                                    // For example, "a,b" becomes "a,b," and produces two labels,
                                    // the second starting on a new line after a comma.
                                    case "href3":
                                        _str = _showLinkUrl[i].ToString();
                                        string _className = myReader[_showFieldValue[i].ToString()].ToString();
                                        string _strHh = _className.ToString() + ",";
                                        string[] _cmclass = _strHh.Split(',');
                                        if (_cmclass.Length < 1)
                                        {
                                            Random _myRandom = new Random();
                                            String _scriptStr = "window.open('" + _str.ToString() + _className + "','showx" + _myRandom.Next(10).ToString() + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                            _myRandom = null;
                                            _laHtml.Append("&nbsp;<label style='cursor:hand' onclick=\"" + _scriptStr.ToString() + "\" class=\"linkdetail\" >" + myReader[_showFieldValue[i].ToString()].ToString() + "</label>&nbsp;");

                                        }
                                        else
                                        {
                                            // Each popup gets a window name of "showx" plus a
                                            // random digit from 0 to 9, so repeated clicks may
                                            // reuse an already open window.
                                            for (int m = 0; m < _cmclass.Length - 1; m++)
                                            {
                                                Random _myRandom = new Random();
                                                String _scriptStr = "window.open('" + _str.ToString() + _cmclass[m].ToString() + "','showx" + _myRandom.Next(10).ToString() + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                                _myRandom = null;
                                                if (m == 0)
                                                {
                                                    _laHtml.Append("&nbsp;<label style='cursor:hand' onclick=\"" + _scriptStr.ToString() + "\" class=\"linkdetail\" >" + _cmclass[m].ToString() + "</label>&nbsp;");
                                                }
                                                else
                                                {
                                                    _laHtml.Append(",<br>&nbsp;&nbsp;<label style='cursor:hand' onclick=\"" + _scriptStr.ToString() + "\" class=\"linkdetail\" >" + _cmclass[m].ToString() + "</label>&nbsp;");
                                                }
                                            }
                                        }
                                        break;
                                    // href2 builds its URL like href, but opens it in a fixed-size
                                    // 516 by 400 popup with scrollbars instead of following a
                                    // link.
                                    case "href2":
                                        if (_showLinkUrl[i].ToString().IndexOf("|", 0, (_showLinkUrl[i].ToString().Length) - 1) > 0)
                                        {
                                            string[] _memo = _showLinkUrl[i].Split('|');
                                            for (j = 1; j < _memo.Length; j++)
                                            {
                                                string[] _memo1 = _memo[j].Split('*');
                                                if (_memo[0].IndexOf("?", 0, (_memo[0].Length - 1)) > 0)
                                                {
                                                    _str = _memo[0].ToString() + "&" + _memo1[j].ToString() + "=" + HttpUtility.UrlEncode(myReader[_memo1[1]].ToString());
                                                }
                                                else
                                                {
                                                    _str = _memo[0].ToString() + "?" + _memo1[j].ToString() + "=" + HttpUtility.UrlEncode(myReader[_memo1[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _str = _showLinkUrl[i].ToString();
                                        }
                                        Random _myRandom1 = new Random();
                                        String _scriptStr1 = "window.open('" + _str.ToString() + "','showx" + _myRandom1.Next(10).ToString() + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                        _myRandom1 = null;
                                        _laHtml.Append(" <label style='cursor:hand'  onclick=\"" + _scriptStr1.ToString() + "\" class=\"linkdetail\" >" + myReader[_showFieldValue[i].ToString()].ToString() + "</label>&nbsp;");

                                        break;

                                    // href4 uses the same URL building as href2, but opens a
                                    // resizable popup without menu bar, status bar, location bar
                                    // or toolbar.
                                    case "href4":
                                        if (_showLinkUrl[i].ToString().IndexOf("|", 0, (_showLinkUrl[i].ToString().Length) - 1) > 0)
                                        {
                                            string[] _memo = _showLinkUrl[i].Split('|');
                                            for (j = 1; j < _memo.Length; j++)
                                            {
                                                string[] _memo1 = _memo[j].Split('*');
                                                if (_memo[0].IndexOf("?", 0, (_memo[0].Length - 1)) > 0)
                                                {
                                                    _str = _memo[0].ToString() + "&" + _memo1[j].ToString() + "=" + HttpUtility.UrlEncode(myReader[_memo1[1]].ToString());
                                                }
                                                else
                                                {
                                                    _str = _memo[0].ToString() + "?" + _memo1[j].ToString() + "=" + HttpUtility.UrlEncode(myReader[_memo1[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _str = _showLinkUrl[i].ToString();
                                        }
                                        _myRandom1 = new Random();
                                        string _scriptStr2 = "window.open('" + _str.ToString() + "','showx" + _myRandom1.Next(10).ToString() + "','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1');";
                                        _myRandom1 = null;
                                        _laHtml.Append(" <label style='cursor:hand'  onclick=\"" + _scriptStr2.ToString() + "\" class=\"linkdetail\" >" + myReader[_showFieldValue[i].ToString()].ToString() + "</label>&nbsp;");

                                        break;
                                    // The stored value is parsed and printed as year-month-day
                                    // plus "t", the first character of the current culture's AM/PM
                                    // designator. An empty or unparseable value throws, which ends
                                    // the list through the catch block.
                                    case "datetime":
                                        _str = DateTime.Parse(myReader[_showFieldValue[i].ToString()].ToString()).ToString("yyyy-MM-dd t");
                                        _laHtml.Append(_str.ToString() + "&nbsp;");
                                        break;
                                    case "date":
                                        _str = DateTime.Parse(myReader[_showFieldValue[i].ToString()].ToString()).ToString("yyyy-MM-dd");
                                        _laHtml.Append(_str.ToString() + "&nbsp;");
                                        break;
                                    // The checkbox's name is "checkbox" followed by the value, and
                                    // its value is the column's value, so every row's box is
                                    // distinct.
                                    case "checkbox":
                                        _str = "<input type=checkbox name='checkbox" + myReader[_showFieldValue[i].ToString()].ToString() + "' value=\"" + myReader[_showFieldValue[i].ToString()].ToString() + "\">";
                                        _laHtml.Append(_str.ToString() + "&nbsp;");
                                        break;
                                    // For file columns, showAttFile is called with an empty
                                    // string, and its result is not appended to the cell.
                                    case "file":
                                        showAttFile("");
                                        break;
                                    case "new":
                                        // The marker image is added only when the second-to-last
                                        // column holds "未读"; the column's own value follows it.
                                        if (myReader[_showFieldValue[_htItems.Count - 2].ToString()].ToString() == "未读")
                                        {
                                            _laHtml.Append("<img border=0 src=\"images/new_1.gif\"");
                                        }
                                        if (myReader[_showFieldValue[i].ToString()].ToString() != "")
                                        {
                                            _laHtml.Append(myReader[_showFieldValue[i].ToString()].ToString() + "&nbsp;");
                                        }
                                        else
                                        {
                                            _laHtml.Append("&nbsp;");
                                        }
                                        break;
                                    case "attach":
                                        _laHtml.Append("<img border=0 src=\"images/mail.gif\"");
                                        break;
                                    // Status columns print the raw value followed by a space,
                                    // whether or not the value is empty.
                                    case "status":
                                          _laHtml.Append(myReader[_showFieldValue[i].ToString()].ToString() + "&nbsp;");
                                        break;
                                    // A column without a link type prints its value, or only a
                                    // space when the value is empty, so the cell never collapses.
                                    case "":
                                        if (myReader[_showFieldValue[i].ToString()].ToString() != "")
                                        {
                                            _laHtml.Append(myReader[_showFieldValue[i].ToString()].ToString() + "&nbsp;");
                                        }
                                        else
                                        {
                                            _laHtml.Append("&nbsp;");
                                        }
                                        break;
                                }
                                _laHtml.Append("</td>");

                            }
                            // After each record, a one-pixel row spanning every column draws the
                            // separator line.
                            _laHtml.Append("</tr>");
                            _laHtml.Append("<tr>");
                            _laHtml.Append("  <td height=\"1\" colspan=\"" + _htItems.Count + "\" background=\"images/line.gif\"></td>");
                            _laHtml.Append("</tr>");
                        }
                        // The reader is closed before the pager is built so the connection is
                        // free. Nothing else reads from it after this point.
                        myReader.Close();
                        myReader.Dispose();
                        _laHtml.Append("</table>");
                        // The pager table is written only when at least one page exists.
                        if (_totalPage > 0)
                        {
                            _laHtml.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >");
                            _laHtml.Append("<tr> <td>");
                            string _firstPage = "";
                            string _lastPage = "";
                            string _PrevPage = "";
                            string _NextPage = "";
                            string _urlBefore1 = "";
                            string _urlBeofre2 = "";
                            string _urlBeofre3 = "";
                            string _urlBeofre4 = "";

                            // The pager links start from the same base as the sort links: the page
                            // path without its curpage part, followed by "&" or "?".
                            _getRecordCount = _webPath.IndexOf("?");
                            if (int.Parse(_getRecordCount.ToString()) > 0)
                            {
                                _getRecordCount = _webPath.IndexOf("curpage");
                                if (int.Parse(_getRecordCount.ToString()) > 0)
                                {
                                    _getRecordCount = _webPath.IndexOf("curpage");
                                    int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                                    _urlBeofre4 = _webPath.Substring(0, _test1) + "&";
                                }
                                else
                                {
                                    _urlBeofre4 = _webPath.ToString() + "&";
                                }
                            }
                            else
                            {
                                _urlBeofre4 = _webPath.ToString() + "?";
                            }
                            // After a submitted search, all four links are built from the base,
                            // which is cut at any existing search_con. They point to page 1, the
                            // current page minus one, the current page plus one, and the last
                            // page, each carrying the encoded search condition. For example, on
                            // page 2 of 3 the previous link asks for curpage=1 and the next link
                            // for curpage=3.
                            if (_issubmitlink != "" || _issubmit != "")
                            {
                                _getRecordCount = _urlBeofre4.IndexOf("search_con");
                                if (int.Parse(_getRecordCount.ToString()) > 0)
                                {
                                    _getRecordCount = _urlBeofre4.IndexOf("search_con");
                                    int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                                    _urlBeofre4 = _urlBeofre4.Substring(0, _test1);
                                    _firstPage = _urlBeofre4.ToString() + "&curpage=1&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBefore1 = _urlBeofre4.ToString() + "&curpage=" + (_curpage - 1).ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBeofre2 = _urlBeofre4.ToString() + "&curpage=" + (_curpage + 1).ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBeofre3 = _urlBeofre4.ToString() + "&curpage=" + _totalPage.ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                }
                                else
                                {
                                    _firstPage = _urlBeofre4.ToString() + "&curpage=1&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBefore1 = _urlBeofre4.ToString() + "&curpage=" + (_curpage - 1).ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBeofre2 = _urlBeofre4.ToString() + "&curpage=" + (_curpage + 1).ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBeofre3 = _urlBeofre4.ToString() + "&curpage=" + _totalPage.ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                }
                                // The sort order is added only when the base URL does not already
                                // carry orders. That keeps the posted order across page changes.
                                _getRecordCount = _urlBeofre4.IndexOf("orders");
                                if (int.Parse(_getRecordCount.ToString()) > 0)
                                {
                                }
                                else
                                {
                                    _firstPage = _firstPage.ToString() + "&orders=" + HttpUtility.UrlEncode(_orders.ToString()) + "&";
                                    _urlBefore1 = _urlBefore1.ToString() + "&orders=" + HttpUtility.UrlEncode(_orders.ToString()) + "&";
                                    _urlBeofre2 = _urlBeofre2.ToString() + "&orders=" + HttpUtility.UrlEncode(_orders.ToString()) + "&";
                                    _urlBeofre3 = _urlBeofre3.ToString() + "&orders=" + HttpUtility.UrlEncode(_orders.ToString()) + "&";
                                }
                                // issubmitlink is added once to all four links, so following a
                                // pager link keeps the search active.
                                _getRecordCount = _firstPage.IndexOf("issubmitlink");
                                if (int.Parse(_getRecordCount.ToString()) > 0)
                                {
                                }
                                else
                                {
                                    _firstPage = _firstPage.ToString() + "issubmitlink=submit&";
                                    _urlBefore1 = _urlBefore1.ToString() + "issubmitlink=submit&";
                                    _urlBeofre2 = _urlBeofre2.ToString() + "issubmitlink=submit&";
                                    _urlBeofre3 = _urlBeofre3.ToString() + "issubmitlink=submit&";
                                }

                            }
                            else
                            {
                                // Without a submitted search, the same four links are built
                                // without the "&" before curpage and without issubmitlink. They
                                // still carry the encoded search condition and, when the base
                                // lacks it, the sort order.
                                _getRecordCount = _urlBeofre4.IndexOf("search_con");
                                if (int.Parse(_getRecordCount.ToString()) > 0)
                                {
                                    _getRecordCount = _urlBeofre4.IndexOf("search_con");
                                    int _test1 = int.Parse(_getRecordCount.ToString()) - 1;
                                    _urlBeofre4 = _urlBeofre4.Substring(0, _test1);
                                    _firstPage = _urlBeofre4.ToString() + "curpage=1&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBefore1 = _urlBeofre4.ToString() + "curpage=" + (_curpage - 1).ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBeofre2 = _urlBeofre4.ToString() + "curpage=" + (_curpage + 1).ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBeofre3 = _urlBeofre4.ToString() + "curpage=" + _totalPage.ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                }
                                else
                                {
                                    _firstPage = _urlBeofre4.ToString() + "curpage=1&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBefore1 = _urlBeofre4.ToString() + "curpage=" + (_curpage - 1).ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBeofre2 = _urlBeofre4.ToString() + "curpage=" + (_curpage + 1).ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                    _urlBeofre3 = _urlBeofre4.ToString() + "curpage=" + _totalPage.ToString() + "&search_con=" + HttpUtility.UrlEncode(_search_con.ToString()) + "&";
                                }
                                _getRecordCount = _urlBeofre4.IndexOf("orders");
                                if (int.Parse(_getRecordCount.ToString()) > 0)
                                {
                                }
                                else
                                {
                                    _firstPage = _firstPage.ToString() + "orders=" + HttpUtility.UrlEncode(_orders.ToString()) + "&";
                                    _urlBefore1 = _urlBefore1.ToString() + "orders=" + HttpUtility.UrlEncode(_orders.ToString()) + "&";
                                    _urlBeofre2 = _urlBeofre2.ToString() + "orders=" + HttpUtility.UrlEncode(_orders.ToString()) + "&";
                                    _urlBeofre3 = _urlBeofre3.ToString() + "orders=" + HttpUtility.UrlEncode(_orders.ToString()) + "&";
                                }

                            }

                            _firstPage = "<a class=pagelink href=\"" + _firstPage.ToString() + "\">首页</a>&nbsp;";
                            _PrevPage = "<a class=pagelink href=\"" + _urlBefore1.ToString() + "\">上一页</a>&nbsp;";
                            _NextPage = "<a class=pagelink href=\"" + _urlBeofre2.ToString() + "\">下一页</a>&nbsp;";
                            _lastPage = "<a class=pagelink href=\"" + _urlBeofre3.ToString() + "\">末页</a>&nbsp;";
                            // On the first page, first and previous show as plain text; on the
                            // last page, next and last do. With a single page, all four are plain
                            // text.
                            if (_curpage == 1)
                            {
                                _firstPage = "首页&nbsp;";
                                _PrevPage = "上一页&nbsp;";
                            }
                            if (_totalPage == _curpage)
                            {
                                _NextPage = "下一页&nbsp;";
                                _lastPage = "末页&nbsp;";
                            }
                            string _tempHtml1 = "";
                            _laHtml.Append("<div align=\"right\" class=\"body_content_subject_detail\">[&nbsp;" + _firstPage.ToString() + "&nbsp;|&nbsp;" + _PrevPage.ToString() + "&nbsp;|&nbsp;" + _NextPage.ToString() + "&nbsp;|&nbsp;" + _lastPage.ToString() + "&nbsp;] &nbsp;&nbsp;&nbsp;");
                            _laHtml.Append("第&nbsp;" + _curpage.ToString() + "&nbsp;页&nbsp;转");
                            // The jump box is named curpage and starts empty. Posting the form
                            // sends its number as the next page, up to three digits.
                            _laHtml.Append("<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"" + _tempHtml1.ToString() + "\">");
                            _laHtml.Append("/" + _totalPage.ToString() + "页&nbsp; </div>");
                            _laHtml.Append("</table>");
                            _laHtml.Append("");
                        }
                    }
                    else
                    {
                        _laHtml.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
                        _laHtml.Append("<tr class = \"body_content_subject_detail\" height=400px> ");
                        _laHtml.Append("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>");
                        _laHtml.Append("</tr>");
                        _laHtml.Append("</table> ");
                    }
                    // The current search condition travels with any form post through this hidden
                    // field, written unencoded as it stands.
                    _laHtml.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + _search_con.ToString() + "\">");
                    _laHtml.Append("</form>");
                    
                    _laHtml.Append("</td>");
                    _laHtml.Append("             </tr>");
                    _laHtml.Append("           </table></td>");
                    _laHtml.Append("     </tr>");
                    _laHtml.Append("  </table></td>");
                    _laHtml.Append(" </tr>");
                    _laHtml.Append(" </table>");
                    // The script produced by JavaScript from the total record count and page path
                    // is appended after the grid, still on the success path.
                    _laHtml.Append(JavaScript(_totalRecord.ToString(), _webPath.ToString()));
                    // The command and connection are released only here, once the HTML has been
                    // fully built.
                    myCmd.Dispose();
                    myCmd = null;
                    myConnection.Close();
                    myConnection.Dispose();
                    myConnection = null;
            }
            catch (Exception ex)
            {
                // Any failure inside the try is written to the error log with the exception's
                // source, its message and the caller's original SQL text. No message is shown to
                // the user; only the HTML built so far is returned.
                string _logTitle = "显示数据列表";
                Log.addErrLog(_logTitle, "显示数据列表出错![" + ex.Source + "][" + ex.Message + "]sql语句:" + _mySql.ToString() + "");
            }
            
            // The result is the whole list HTML on success, or a partial or empty string after a
            // logged error.
            return _laHtml.ToString();
        }
    }
}
