/*
 * Builds the HTML for a paged, sortable data list from a SQL SELECT statement, using a stored
 * procedure named Paging. datagrid_show first runs a registration check through larkReg and
 * larkLic objects and, if that check fails, returns a message in place of the list. Otherwise it
 * merges the request values (page, sort, search text and a carried-over condition) into the
 * caller's SQL. It splits the merged statement into table, field list, where text and order field,
 * and calls Paging once for the total count and, when that count is positive, again for the
 * current page's rows. The column definitions in _htItems drive both the header sort links and the
 * rendering of each cell. The pager links, the page-number box, the hidden search_con field and
 * the output of JavaScript finish the form, and any exception is logged while the HTML built so
 * far is returned.
 */
namespace priroren 
{
	/// <summary>
	/// 列表控制类
	/// </summary>
	public partial class DataGridPager_v3
    {
        /// <summary>
        /// 显示数据列表
        /// </summary>
        /// <param name="_titleName">列表标题</param>
        /// <param name="_mySql">列表Sql查询语句</param>
        /// <param name="_pageSize">当前页面显示数据</param>
        /// <param name="_webPath">浏览路径</param>
        /// <param name="_btnText">浏览路径后面按纽</param>
        /// <param name="_htItems">浏览栏目数据</param>
        /// <param name="_tableWidth">当前列表宽度</param>
        /// <param name="_htItemsRequest">从request中获取的数据</param>
        public string datagrid_show(string _titleName, string _mySql, int _pageSize, string _webPath, string _btnText, System.Collections.ArrayList _htItems, string _tableWidth, System.Collections.Hashtable _htItemsRequest)
        {
            // Registration gate, run on every call before any request or SQL handling; when it
            // fails the method returns a plain message string and never opens a database
            // connection.
            larkReg.enCodeClass enCode = new larkReg.enCodeClass();
            larkLic.LicClass licClass = new larkLic.LicClass();
            bool isTestKey = false;
            // enCodeValue takes an object by ref, so the drive serial is boxed into serial first;
            // the string it returns replaces uniCode and is the code shown to the user when
            // registration is missing.
            string uniCode = enCode.DriveSerial();
            object serial = uniCode;
            uniCode = enCode.enCodeValue(ref serial);
            // The encoded serial is computed whatever IsReg returns; only the message below uses
            // it.
            isTestKey = licClass.IsReg();
            licClass = null;
            enCode = null;
            if (!isTestKey)
            {
                // The returned text contains font and br tags, so a caller that writes the result
                // straight into the page shows it formatted, with the encoded code in red.
                return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>" + uniCode.ToString() + "</font><br>联系人：王先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13000000000!";
            }

            // One slot per column definition in _htItems, so index i refers to the same column in
            // every array; the last column's showFieldValue is also used as the @idName passed to
            // Paging and as the header column that carries the select-all checkbox.
            string[] list_tableWidth = new string[_htItems.Count];
            string[] list_showFieldName = new string[_htItems.Count];
            string[] list_showFieldValue = new string[_htItems.Count];
            string[] list_linkType = new string[_htItems.Count];
            string[] list_linkUrl = new string[_htItems.Count];
            string[] list_order = new string[_htItems.Count];

            // Defaults used when the request lacks a key: page 1, no sort override and no search
            // text, so strWhere stays empty unless search_con supplies a condition.
            int curpage = 1;
            string order = "";
            string search_con = "";
            string orderit = "";
            string search = "";
            string search_field = "";
            string searchtext = "";
            string strWhere = "";
            string submitLink = "";

            // Each recognised request key is copied into a local by name and other keys are
            // ignored; Hashtable keys are unique, so each value is read at most once, in no
            // defined order.
            foreach (System.Collections.DictionaryEntry o_key in _htItemsRequest)
            {
                string skey = o_key.Key.ToString();
                switch (skey)
                {
                    // A non-empty issubmitlink or issubmit marks the request as a search; both
                    // feed the same submitLink or search test used later to decide whether links
                    // re-append search_con, orders and issubmitlink.
                    case "issubmitlink":
                        //标识链接搜索
                        submitLink = o_key.Value.ToString();
                        break;
                    case "issubmit":
                        search = o_key.Value.ToString();
                        break;
                    // search_con brings back a where text built on an earlier request, from the
                    // hidden field or a link, so a condition survives paging and re-sorting.
                    case "search_con":
                        //最初页面加载时的条件
                        search_con = o_key.Value.ToString();
                        break;
                    // A trailing ' and' is dropped. For 'a=1 and b=2 and' the last ' and' trims to
                    // 'and', so the final 4 characters are cut, giving 'a=1 and b=2'. For 'a=1 and
                    // b=2' the last ' and' trims to 'and b=2' and the text is kept whole. An '
                    // and' only at index 0 doesn't qualify, because strTempPos must be above 0.
                    case "s_field":
                        if (o_key.Value.ToString().Length > 0)
                        {
                            string strTemp = o_key.Value.ToString();
                            int strTempPos = strTemp.IndexOf(" and");
                            if (strTempPos > 0 && strTemp.Substring(strTemp.LastIndexOf(" and")).Trim() == "and")
                            {
                                searchtext = o_key.Value.ToString().Substring(0, o_key.Value.ToString().Length - 4);
                            }
                            else
                            {
                                searchtext = o_key.Value.ToString();
                            }
                        }

                        break;
                    case "s_condition":
                        search_field = o_key.Value.ToString();
                        break;
                    // The search key fills orderit. It only matters when search_con is also
                    // present, in which case new search text is appended to the old condition
                    // instead of replacing it.
                    case "search":
                        orderit = o_key.Value.ToString();
                        break;
                    // Non-numeric text falls back to page 1. TryParse leaves 0 on failure, so the
                    // explicit reset keeps numbering one-based; values of 0 or below that do parse
                    // are kept as they are.
                    case "curpage":
                        if (!int.TryParse(o_key.Value.ToString(), out curpage)) curpage = 1;
                        break;
                    // orders holds a whole clause such as ' order by name desc', the form the
                    // header links below produce; it replaces the SQL's own ORDER BY only after
                    // IsOrderBy accepts it.
                    case "orders":
                        if (o_key.Value.ToString() == "")
                        {
                            order = "";
                        }
                        else
                        {
                            order = o_key.Value.ToString();
                        }
                        break;
                }
            }//end of 取得链接参数

            // Choosing the where text. Without search_con, searchtext 'a=1' gives '  Where (a=1)'.
            // With search_con ' where b=2' and orderit set, it gives ' where b=2   and (a=1)'.
            // With search_con but no orderit and no search flag, the old condition is reused
            // unchanged.
            if (search_con.ToString() == "")
            {
                if (searchtext.ToString() != "")
                {
                    strWhere = "  Where (" + searchtext.ToString() + ")";
                }
                else
                {
                    strWhere = "";
                }
            }
            else
            {
                // When a search is combined with an existing condition but no new text was
                // entered, strWhere becomes empty, and the list falls back to the caller's SQL
                // alone.
                if (orderit.ToString() != "")
                {
                    if (searchtext.ToString() != "")
                    {
                        strWhere = search_con + "   and (" + searchtext.ToString() + ")";
                    }
                    else
                    {
                        strWhere = "";
                    }
                }
                else
                {
                    // A new search (issubmit set) without orderit discards search_con and starts a
                    // fresh where from searchtext, or none when searchtext is empty.
                    if (search == "")
                    {
                        strWhere = search_con.ToString();
                    }
                    else
                    {
                        if (searchtext.ToString() != "")
                        {
                            strWhere = "   where (" + searchtext.ToString() + ")";
                        }
                        else
                        {
                            strWhere = "";
                        }
                    }
                }
            }
            // An assembled condition that DataGridPager.IsSearchCondition rejects is dropped
            // entirely, and the list then shows the caller's SQL without the extra filter.
            if (strWhere != "" && !DataGridPager.IsSearchCondition(strWhere))
            {
                strWhere = "";
            }

            //建立sql语句
            int qStart = _mySql.ToLower().IndexOf("group by ");
            // _mySql is cut into three parts: gStr is the lowercased part before GROUP BY or ORDER
            // BY, oStr is the GROUP BY tail and orderString is the ORDER BY tail, both in their
            // original case. A keyword at index 0 is ignored because the tests require > 0.
            string gStr = "", oStr = "";
            if (qStart > 0)
            {
                gStr = _mySql.ToLower().Substring(0, qStart);
                oStr = _mySql.Substring(qStart, _mySql.Length - qStart);
            }

            // Without GROUP BY, gStr ends just before ORDER BY. When neither clause exists, gStr
            // is the whole lowercased statement and oStr and orderString stay empty.
            qStart = _mySql.ToLower().IndexOf("order by ");
            string orderString = "";
            if (qStart > 0)
            {
                if (gStr == "")
                {
                    gStr = _mySql.ToLower().Substring(0, qStart);
                }
                orderString = _mySql.Substring(qStart, _mySql.Length - qStart);
            }
            else
            {
                if (gStr == "")
                {
                    gStr = _mySql.ToLower().ToString();
                }
            }

            // A request sort replaces the SQL's own ORDER BY only when IsOrderBy accepts it;
            // otherwise the original clause stays.
            if (order.ToString() != "" && DataGridPager.IsOrderBy(order))
            {
                orderString = order.ToString();
            }

            // The caller's own WHERE is split off so it can be merged with strWhere. For 'select
            // id,name from t where a=1 ', ssql becomes 'select id,name from t ' and tmpWhere
            // becomes 'a=1  '; the added space keeps the next text apart.
            qStart = gStr.IndexOf("where ");
            string ssql = "", tmpWhere = "";

            if (qStart > 0)
            {
                ssql = gStr.Substring(0, qStart);
                tmpWhere = gStr.Substring(qStart + 6, gStr.Length - qStart - 6) + " ";
            }
            else
            {
                ssql = gStr.ToString();
            }

            string mySql = "";
            // If strWhere contains 'where ' past index 0, it leads and the caller's condition
            // follows after ' and '. Example: '  Where (b=2)' with tmpWhere 'a=1  ' and order
            // 'order by id desc' gives 'select id,name from t   Where (b=2) and a=1    order by id
            // desc'. Otherwise the caller's condition leads, and strWhere, which then starts with
            // 'and' or is empty, is appended after it.
            if (tmpWhere != "")
            {
                if (strWhere.ToLower().IndexOf("where ") > 0)
                {
                    mySql = ssql + strWhere.ToString() + " and " + tmpWhere + " " + oStr + " " + orderString;
                }
                else
                {
                    mySql = ssql + " where " + tmpWhere + strWhere.ToString() + "  " + oStr + " " + orderString;
                }
            }
            else
            {
                // Without a caller WHERE, strWhere, which may start with its own where, goes
                // directly after the FROM part, followed by any GROUP BY and ORDER BY text.
                mySql = ssql + strWhere.ToString() + "  " + oStr + " " + orderString;
            }

            // new string[] fills the arrays with null. Setting every slot to empty lets a column
            // whose definition omits a key still be compared and ToString()-ed below, and a
            // missing linkType then selects the plain-text case.
            for (int i = 0; i < _htItems.Count; i++)
            {
                list_tableWidth[i] = "";
                list_showFieldName[i] = "";
                list_showFieldValue[i] = "";
                list_linkType[i] = "";
                list_linkUrl[i] = "";
                list_order[i] = "";
            }

            string webPath = "";
            string tmpStr = "";
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Data.SqlClient.SqlConnection cnn = null;
            try
            {
                // The connection string is read from the ConnectionString key of appSettings;
                // because the connection and command are created inside try, any failure from here
                // on goes to the catch block's log.
                string connectionString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];

                cnn = new System.Data.SqlClient.SqlConnection();
                cnn.ConnectionString = connectionString;
                cnn.Open();

                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = cnn;
                // Paging is called as a stored procedure with the statement already split into
                // parts, not with mySql itself; the same command object serves both the count call
                // and the row call.
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "Paging";

                string TableName = "";
                string ShowFields = "";
                string OrderField = "";
                string StrWhere = "";
                int PageSize = _pageSize;
                int PageIndex = curpage;

                // GetRecordCount is 1 for the first call, whose first row must hold a Total
                // column, and 0 for the second call, which returns the rows of page PageIndex.
                int GetRecordCount = 1;
                int OrderType = 0;

                int position = 0;

                // With an ORDER BY, everything before it becomes the lowercased working text and
                // the rest of the clause, in its original case, becomes the order field. A
                // following ' asc' or ' desc' is stripped and sets OrderType to 0 or 1: 'id desc'
                // gives OrderField 'id' and OrderType 1.
                position = mySql.ToLower().IndexOf("order by ");
                if (position > 0)
                {
                    TableName = mySql.ToLower().Substring(0, position);
                    OrderField = mySql.Substring(position + 9, mySql.Length - position - 9);

                    // ' asc' is looked for first and only one direction keyword is honoured, with
                    // anything after it discarded: 'name asc, id desc' gives OrderField 'name' and
                    // OrderType 0.
                    position = OrderField.ToLower().IndexOf(" asc");
                    if (position > 0)
                    {
                        OrderField = OrderField.Substring(0, position);
                        OrderType = 0;
                    }
                    else
                    {
                        position = OrderField.ToLower().IndexOf(" desc");
                        if (position > 0)
                        {
                            OrderField = OrderField.Substring(0, position);
                            OrderType = 1;
                        }
                        else
                        {
                            OrderField = OrderField.ToString();
                            OrderType = 0;
                        }
                    }
                }//end of 第一种判断
                else
                {
                    //变形的语句
                    TableName = mySql.ToLower();
                    // Without ORDER BY, the first selected column becomes the order field. For
                    // 'select id,name from t' the text before the first comma is 'select id', and
                    // removing 'select ' leaves 'id', sorted ascending. With no comma at all,
                    // OrderField stays empty.
                    position = TableName.ToLower().IndexOf(",");
                    if (position > 0)
                    {
                        OrderField = TableName.ToLower().Substring(0, position);
                        position = OrderField.ToLower().IndexOf("select ");
                        if (position == 0)
                        {
                            OrderField = OrderField.ToLower().Substring(7, OrderField.Length - 7);
                        }
                        else
                        {
                            OrderField = OrderField.ToLower().Substring(position + 7, OrderField.Length - position - 7);
                        }
                    }
                    OrderType = 0;
                }//end of else
                position = 0;
                // The text is split at ' where ', then ' from ', then 'select ', and each keyword
                // must have its surrounding spaces to match. Continuing the example 'select
                // id,name from t   where (b=2) and a=1    ' gives StrWhere '(b=2) and a=1    ',
                // ShowFields 'id,name' and TableName 't'. These parts come from the lowercased
                // copy; only OrderField keeps its original case.
                position = TableName.ToLower().IndexOf(" where ");
                if (position > 0)
                {
                    StrWhere = TableName.Substring(position + 7, TableName.Length - position - 7);
                    TableName = TableName.ToLower().Substring(0, position);
                }
                else
                {
                    TableName = TableName.ToLower();
                }

                position = 0;
                // ShowFields is the select list before the first ' from ', and TableName is
                // everything after it.
                position = TableName.ToLower().IndexOf(" from ");
                if (position > 0)
                {
                    ShowFields = TableName.ToLower().Substring(0, position);
                    TableName = TableName.Substring(position + 6, TableName.Length - position - 6);
                }
                else
                {
                    ShowFields = TableName.ToLower();
                }

                position = 0;
                // 'select ' is removed from the front of the field list. TableName is trimmed
                // because the earlier concatenations leave spaces around it.
                position = ShowFields.ToLower().IndexOf("select ");
                if (position == 0)
                {
                    ShowFields = ShowFields.ToLower().Substring(7, ShowFields.Length - 7);
                }
                else
                {
                    ShowFields = ShowFields.ToLower().Substring(position + 7, ShowFields.Length - position - 7);
                }

                TableName = TableName.Trim();
                GetRecordCount = 1;

                // First call: GetRecordCount 1 and an empty @idName; only the Total column of the
                // first returned row is read.
                cmd.Parameters.Add("@tableName", System.Data.SqlDbType.VarChar);
                cmd.Parameters["@tableName"].Value = TableName;

                cmd.Parameters.Add("@showFields", System.Data.SqlDbType.VarChar);
                cmd.Parameters["@showFields"].Value = ShowFields;

                cmd.Parameters.Add("@orderField", System.Data.SqlDbType.VarChar);
                cmd.Parameters["@orderField"].Value = OrderField;

                cmd.Parameters.Add("@PageSize", System.Data.SqlDbType.Int);
                cmd.Parameters["@PageSize"].Value = PageSize;

                cmd.Parameters.Add("@PageIndex", System.Data.SqlDbType.Int);
                cmd.Parameters["@PageIndex"].Value = PageIndex;

                cmd.Parameters.Add("@GetRecordCount", System.Data.SqlDbType.Int);
                cmd.Parameters["@GetRecordCount"].Value = GetRecordCount;

                cmd.Parameters.Add("@OrderType", System.Data.SqlDbType.Int);
                cmd.Parameters["@OrderType"].Value = OrderType;

                cmd.Parameters.Add("@strWhere", System.Data.SqlDbType.VarChar);
                cmd.Parameters["@strWhere"].Value = StrWhere;

                cmd.Parameters.Add("@idName", System.Data.SqlDbType.VarChar);
                cmd.Parameters["@idName"].Value = "";

                int recordCount = 0;
                int pageCount = 0;
                System.Data.SqlClient.SqlDataReader dr3 = cmd.ExecuteReader();
                // The parameters are cleared once the reader is open, so the second call starts
                // from an empty collection and adds its own set.
                cmd.Parameters.Clear();
                // If the count call returns no row, recordCount stays 0 and the empty-list message
                // is shown. A Total that isn't an integer throws and ends in the catch block.
                if (dr3.Read())
                {
                    recordCount = int.Parse(dr3["Total"].ToString());
                }
                // The count reader is closed before the row query runs, because a SqlConnection
                // without multiple active result sets allows only one open reader at a time.
                dr3.Close();
                // 是否超上限
                if (recordCount % _pageSize > 0)
                {
                    // The page count rounds up. 23 records at 10 per page give 23 % 10 = 3, so 2 +
                    // 1 = 3 pages; 20 records give exactly 2 and 0 records give 0. A _pageSize of
                    // 0 throws DivideByZeroException, which the catch block logs.
                    pageCount = (recordCount / _pageSize) + 1;
                }
                else
                {
                    pageCount = recordCount / _pageSize;
                }

                // webPath is the form's post target. It starts as the caller's path and, during a
                // search, is rewritten so that a posted form keeps the search state.
                webPath = _webPath;

                // Each parameter is found with IndexOf and the path is cut one character before
                // it, which removes the joining '&' or '?' and everything after. For example
                // 'list.aspx?t=1&curpage=2' becomes 'list.aspx?t=1' and then gains '&search_con=',
                // '&orders=' and '&issubmitlink=submit' with their encoded values.
                if (submitLink != "" || search != "")
                {
                    position = -1;
                    position = _webPath.IndexOf("curpage");
                    if (int.Parse(position.ToString()) > 0)
                    {
                        position = _webPath.IndexOf("curpage");
                        int tempposition = int.Parse(position.ToString()) - 1;
                        webPath = _webPath.Substring(0, tempposition);
                    }

                    // When search_con is already in the path, it is cut off together with what
                    // follows and is not added back; only a path without it receives the current
                    // strWhere, URL-encoded.
                    position = -1;
                    position = webPath.IndexOf("search_con");
                    if (int.Parse(position.ToString()) > 0)
                    {
                        position = webPath.IndexOf("search_con");
                        int tempposition = int.Parse(position.ToString()) - 1;
                        webPath = webPath.Substring(0, tempposition);
                    }
                    else
                    {
                        webPath = webPath + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());
                    }
                    // orders is added with the current request sort in both branches, so the path
                    // ends with the active order even after a cut.
                    position = -1;
                    position = webPath.IndexOf("orders");
                    if (int.Parse(position.ToString()) > 0)
                    {
                        position = webPath.IndexOf("orders");
                        int tempposition = int.Parse(position.ToString()) - 1;

                        webPath = webPath.Substring(0, tempposition);
                        webPath = webPath + "&orders=" + System.Web.HttpUtility.UrlEncode(order.ToString());
                    }
                    else
                    {
                        webPath = webPath + "&orders=" + System.Web.HttpUtility.UrlEncode(order.ToString());
                    }

                    // issubmitlink=submit is appended only when absent, so later posts from this
                    // form count as searches and carry the state again.
                    position = -1;
                    position = webPath.IndexOf("issubmitlink");
                    if (int.Parse(position.ToString()) > 0)
                    {

                    }
                    else
                    {
                        webPath = webPath + "&issubmitlink=submit";
                    }
                }//end of if


                // When search text is present, a result banner above the grid shows that text and
                // the total number of matching records.
                if (searchtext != "")
                {
                    builder.Append("  <table width=\"100%\"  border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">");
                    builder.Append(" <tr>");
                    builder.Append(" <td height=\"5\"><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                    builder.Append(" <tr>");
                    builder.Append(" <td height=\"26\" class=\"search_result_title\">&nbsp;&nbsp;&nbsp;<img src=\"images/search_arrow.gif\" width=\"5\" height=\"11\" align=\"absmiddle\">&nbsp;&nbsp;符合查询条件 (<span class=\"search_result_text1\">" + searchtext + ";</span>&nbsp;&nbsp;)&nbsp;&nbsp;的信息有" + recordCount.ToString() + "条</td>");
                    builder.Append(" </tr>");
                    builder.Append(" </table></td>");
                    builder.Append(" </tr>");
                    builder.Append(" </table>");
                }

                // Toolbar frame: the total count on the left, and on the right the caller's
                // _btnText markup inserted unchanged.
                builder.Append("<table width=\"100%\"  border=\"0\" cellpadding=\"1\" cellspacing=\"0\" bgcolor=\"#9FD1EB\">");
                builder.Append("<tr>");
                builder.Append("<td><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"1\">");
                builder.Append("<tr>");
                builder.Append("<td bgcolor=\"#FFFFFF\"><table width=\"100%\"  border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">");
                builder.Append("<tr>");
                builder.Append("<td height=\"32\"><table width=\"100%\"  border=\"0\" cellspacing=\"2\" cellpadding=\"0\">");
                builder.Append("<tr><td><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tr><td bgcolor=\"#C1D9F3\">");
                builder.Append("<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                builder.Append("<tr>");
                builder.Append("<td width=\"19%\" height=\"36\" align=\"right\" class=\"search_result_title\">&nbsp;&nbsp;&nbsp;&nbsp;[共有" + recordCount.ToString() + "条信息]</td>");
                builder.Append("<td width=\"81%\" height=\"36\" align=\"right\">");

                builder.Append(_btnText);
                builder.Append("</td>");
                builder.Append("</tr></table>");
                builder.Append("</td>");
                builder.Append("</tr>");
                builder.Append("<tr>");
                builder.Append("<td height=\"1\" bgcolor=\"#FFFFFF\"></td>");
                builder.Append("</tr>");
                builder.Append("<tr>");
                builder.Append("<td height=\"2\" bgcolor=\"#BACEEF\"></td>");
                builder.Append("</tr>");
                builder.Append("</table></td>");
                builder.Append("</tr>");
                builder.Append("</table></td>");
                builder.Append("</tr>");
                builder.Append("</table>");
                builder.Append("<table width=\"100%\"  border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">");
                builder.Append("<tr>");
                builder.Append("<td align=\"center\"><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"2\">");
                builder.Append("<tr>");
                builder.Append("<td valign=\"top\">");
                // The grid sits inside a form that posts to webPath and calls check_page on
                // submit; the page-number box and the hidden search_con field near the end of the
                // form are posted with it.
                builder.Append("<form action=\"" + webPath + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");

                builder.Append(" <table width=\"" + _tableWidth.ToString() + "\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                builder.Append("<tr valign=\"middle\" class=\"datagrid_title\" height=27 >");

                // Header row: each column's Hashtable is unpacked into the parallel arrays, with
                // unknown keys ignored, and then a header cell is built. Each entry of _htItems
                // must be a Hashtable; anything else gives null from the as cast and the foreach
                // throws.
                for (int i = 0; i < _htItems.Count; i++)
                {
                    System.Collections.Hashtable htTemp = _htItems[i] as System.Collections.Hashtable;
                    foreach (System.Collections.DictionaryEntry o_key in htTemp)
                    {
                        string skey = o_key.Key.ToString();
                        switch (skey)
                        {
                            case "tableWidth":
                                list_tableWidth[i] = o_key.Value.ToString();
                                break;
                            case "showFieldName":
                                list_showFieldName[i] = o_key.Value.ToString();
                                break;
                            case "showFieldValue":
                                list_showFieldValue[i] = o_key.Value.ToString();
                                break;
                            case "linkType":
                                list_linkType[i] = o_key.Value.ToString();
                                break;
                            case "linkUrl":
                                list_linkUrl[i] = o_key.Value.ToString();
                                break;
                            case "order":
                                list_order[i] = o_key.Value.ToString();
                                break;
                        }
                    }
                    // tmpStr starts as the base of the column's sort link: the caller's path
                    // without its curpage part plus '&', or the path plus '?' when it has no query
                    // string (a '?' at index 0 counts as none).
                    tmpStr = "";
                    position = -1;
                    position = _webPath.IndexOf("?");
                    if (int.Parse(position.ToString()) > 0)
                    {
                        position = _webPath.IndexOf("curpage");
                        if (int.Parse(position.ToString()) > 0)
                        {
                            position = _webPath.IndexOf("curpage");
                            int tempposition = int.Parse(position.ToString()) - 1;
                            tmpStr = _webPath.Substring(0, tempposition) + "&";
                        }
                        else
                        {
                            tmpStr = _webPath.ToString() + "&";
                        }
                    }
                    else
                    {
                        tmpStr = _webPath.ToString() + "?";
                    }
                    // Only a column whose order entry is exactly 'f' gets a plain caption; every
                    // other column, including one with no order key, gets a sort link.
                    if (list_order[i].ToString() != "f")
                    {
                        position = -1;
                        // The column is the current sort when ' ' plus its field occurs past index
                        // 0 in order; ' order by name desc' contains ' name' at index 9. Its link
                        // then reverses the direction, while the link of any other column asks for
                        // ascending.
                        position = order.IndexOf(" " + list_showFieldValue[i].ToString());
                        if (int.Parse(position.ToString()) > 0)
                        {
                            position = -1;
                            // Current sort is ascending: the link asks for ' order by field desc',
                            // and the caption is titled 升序 with an up arrow for the present
                            // direction.
                            position = order.IndexOf("asc");//已经是ASC
                            if (int.Parse(position.ToString()) > 0)
                            {
                                //已经是ASC了
                                tmpStr = tmpStr + "&curpage=1";
                                // The &curpage=1 added just above sends a re-sort back to the
                                // first page. During a search the link also carries search_con,
                                // orders and issubmitlink; an existing search_con is cut out of
                                // the link together with what follows and replaced with the
                                // current strWhere.
                                if (submitLink != "" || search != "")
                                {
                                    position = -1;
                                    position = tmpStr.IndexOf("search_con");

                                    if (int.Parse(position.ToString()) > 0)
                                    {
                                        position = tmpStr.IndexOf("search_con");
                                        int tempposition = int.Parse(position.ToString()) - 1;

                                        tmpStr = tmpStr.Substring(0, tempposition);
                                        tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());

                                        position = -1;
                                        position = tmpStr.IndexOf("orders");
                                        if (int.Parse(position.ToString()) > 0)
                                        {

                                        }
                                        else
                                        {
                                            tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " desc");
                                        }
                                    }
                                    else
                                    {
                                        tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());
                                    }

                                    // orders is added only when the link text doesn't contain
                                    // 'orders' yet, so an orders value that is still in the link
                                    // wins over the new direction.
                                    position = -1;
                                    position = tmpStr.IndexOf("orders");
                                    if (int.Parse(position.ToString()) > 0)
                                    {
                                    }
                                    else
                                    {
                                        tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " desc");
                                    }

                                    // issubmitlink=submit makes the next request count as a
                                    // search, so it rebuilds the same link state.
                                    position = -1;
                                    position = tmpStr.IndexOf("issubmitlink");

                                    if (int.Parse(position.ToString()) > 0)
                                    {
                                    }
                                    else
                                    {
                                        tmpStr = tmpStr + "&issubmitlink=submit";
                                    }
                                }//end of if
                                else
                                {
                                    // Without a search flag the same search_con and orders
                                    // handling applies but issubmitlink is left out, so on the
                                    // next request strWhere is taken straight from search_con.
                                    position = -1;
                                    position = tmpStr.IndexOf("search_con");

                                    if (int.Parse(position.ToString()) > 0)
                                    {
                                        position = tmpStr.IndexOf("search_con");
                                        int tempposition = int.Parse(position.ToString()) - 1;

                                        tmpStr = tmpStr.Substring(0, tempposition);
                                        tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());

                                        position = -1;
                                        position = tmpStr.IndexOf("orders");
                                        if (int.Parse(position.ToString()) > 0)
                                        {

                                        }
                                        else
                                        {
                                            tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " desc");
                                        }
                                    }
                                    else
                                    {
                                        tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());
                                    }

                                    position = -1;
                                    position = tmpStr.IndexOf("orders");
                                    if (int.Parse(position.ToString()) > 0)
                                    {
                                    }
                                    else
                                    {
                                        tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " desc");
                                    }
                                }//end of orther search
                                // The assembled URL becomes the caption's anchor; the up arrow
                                // marks an ascending current sort.
                                tmpStr = "<a  class=backlink href=\"" + tmpStr + "\" title='升序' >" + list_showFieldName[i] + "</a>↑";
                            }
                            else
                            {
                                position = -1;
                                // Current sort is descending: the link asks for ascending, and the
                                // caption is titled 降序 with a down arrow.
                                position = order.IndexOf("desc");//已经是DESC
                                if (int.Parse(position.ToString()) > 0)
                                {
                                    //已经是DESC了
                                    tmpStr = tmpStr + "&curpage=1";
                                    // Mirror of the ascending branch, with ' asc' as the requested
                                    // direction.
                                    if (submitLink != "" || search != "")
                                    {
                                        position = -1;
                                        position = tmpStr.IndexOf("search_con");

                                        if (int.Parse(position.ToString()) > 0)
                                        {
                                            position = tmpStr.IndexOf("search_con");
                                            int tempposition = int.Parse(position.ToString()) - 1;

                                            tmpStr = tmpStr.Substring(0, tempposition);
                                            tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());

                                            position = -1;
                                            position = tmpStr.IndexOf("orders");
                                            if (int.Parse(position.ToString()) > 0)
                                            {

                                            }
                                            else
                                            {
                                                tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " asc");
                                            }
                                        }
                                        else
                                        {
                                            tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());
                                        }

                                        position = -1;
                                        position = tmpStr.IndexOf("orders");
                                        if (int.Parse(position.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " asc");
                                        }
                                        position = -1;
                                        position = tmpStr.IndexOf("issubmitlink");

                                        if (int.Parse(position.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            tmpStr = tmpStr + "&issubmitlink=submit";
                                        }
                                    }//end of if
                                    else
                                    {
                                        position = -1;
                                        position = tmpStr.IndexOf("search_con");

                                        if (int.Parse(position.ToString()) > 0)
                                        {
                                            position = tmpStr.IndexOf("search_con");
                                            int tempposition = int.Parse(position.ToString()) - 1;

                                            tmpStr = tmpStr.Substring(0, tempposition);
                                            tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());

                                            position = -1;
                                            position = tmpStr.IndexOf("orders");
                                            if (int.Parse(position.ToString()) > 0)
                                            {

                                            }
                                            else
                                            {
                                                tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " asc");
                                            }
                                        }
                                        else
                                        {
                                            tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());
                                        }

                                        position = -1;
                                        position = tmpStr.IndexOf("orders");
                                        if (int.Parse(position.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " asc");
                                        }
                                    }//end of orther search
                                    tmpStr = "<a   class=backlink href=\"" + tmpStr + "\" title='降序'>" + list_showFieldName[i] + "</a>↓";
                                }

                            }//end of else 没有DESC标识
                        }
                        else
                        {
                            // Column not currently sorted: the link resets to page 1, asks for '
                            // order by field asc' and is shown without an arrow.
                            tmpStr = tmpStr + "&curpage=1";
                            if (submitLink != "" || search != "")
                            {
                                position = -1;
                                position = tmpStr.IndexOf("search_con");

                                if (int.Parse(position.ToString()) > 0)
                                {
                                    position = tmpStr.IndexOf("search_con");
                                    int tempposition = int.Parse(position.ToString()) - 1;

                                    tmpStr = tmpStr.Substring(0, tempposition);
                                    tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());

                                    position = -1;
                                    position = tmpStr.IndexOf("orders");
                                    if (int.Parse(position.ToString()) > 0)
                                    {

                                    }
                                    else
                                    {
                                        tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " asc");
                                    }
                                }
                                else
                                {
                                    tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());
                                }

                                position = -1;
                                position = tmpStr.IndexOf("orders");
                                if (int.Parse(position.ToString()) > 0)
                                {
                                }
                                else
                                {
                                    tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " asc");
                                }
                                position = -1;
                                position = tmpStr.IndexOf("issubmitlink");

                                if (int.Parse(position.ToString()) > 0)
                                {
                                }
                                else
                                {
                                    tmpStr = tmpStr + "&issubmitlink=submit";
                                }
                            }//end of if
                            else
                            {
                                position = -1;
                                position = tmpStr.IndexOf("search_con");

                                if (int.Parse(position.ToString()) > 0)
                                {
                                    position = tmpStr.IndexOf("search_con");
                                    int tempposition = int.Parse(position.ToString()) - 1;

                                    tmpStr = tmpStr.Substring(0, tempposition);
                                    tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());

                                    position = -1;
                                    position = tmpStr.IndexOf("orders");
                                    if (int.Parse(position.ToString()) > 0)
                                    {

                                    }
                                    else
                                    {
                                        tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " asc");
                                    }
                                }
                                else
                                {
                                    tmpStr = tmpStr + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString());
                                }

                                position = -1;
                                position = tmpStr.IndexOf("orders");
                                if (int.Parse(position.ToString()) > 0)
                                {
                                }
                                else
                                {
                                    tmpStr = tmpStr + "&orders=" + System.Web.HttpUtility.UrlEncode(" order by " + list_showFieldValue[i].ToString() + " asc");
                                }
                            }//end of orther no search
                            tmpStr = "<a class=backlink href=\"" + tmpStr + "\">" + list_showFieldName[i].ToString() + "</a>";
                        }
                    }//end of if list_order[i].ToString() != "f"
                    else
                    {
                        // Columns marked 'f' show the caption as plain text with no link.
                        tmpStr = list_showFieldName[i];
                    }
                    // The first header cell is centred, the middle columns (index 1 to Count-2)
                    // get a divider image before the caption, and the last column gets a
                    // select-all checkbox wired to CheckAll. With three columns, column 0 is
                    // centred, column 1 has the divider and column 2 has the checkbox.
                    if (i == 0)
                    {
                        builder.Append("<td  class=\"datagrid_title\" bgcolor=\"#EEF5FB\" width=\"" + list_tableWidth[i] + "\" height=27 align=center>");
                    }
                    else
                    {
                        builder.Append("<td  class=\"datagrid_title\" bgcolor=\"#EEF5FB\" width=\"" + list_tableWidth[i] + "\" height=27 >");
                    }
                    if (i <= _htItems.Count - 2 && i != 0)
                    {
                        builder.Append("<img src=\"images/vline.gif\" width=\"1\" height=\"16\" align=\"absmiddle\">&nbsp;");
                    }
                    if (i == _htItems.Count - 1)
                    {
                        builder.Append("<input type=checkbox name='chkall'  onclick='CheckAll(this.form)'>");
                    }
                    builder.Append(tmpStr.ToString());
                    builder.Append("</td>");
                }//end of for

                //添加表头
                builder.Append("</tr>");
                builder.Append("<tr bgcolor=\"#BACEEF\">");
                // A 1-pixel separator row spans all columns; colspan is _htItems.Count, so it
                // matches the header width.
                builder.Append("  <td height=\"1\" colspan=\"" + _htItems.Count + "\" bgcolor=\"#BACEEF\"></td>");
                builder.Append("</tr>");
                //end of 添加表头

                if (recordCount > 0)
                {
                    // The second call, made only when the count is positive, uses the same split
                    // parts with GetRecordCount 0, a trimmed OrderField, and @idName set to the
                    // last column's field.
                    GetRecordCount = 0;

                    cmd.Parameters.Add("@tableName", System.Data.SqlDbType.VarChar);
                    cmd.Parameters["@tableName"].Value = TableName;

                    cmd.Parameters.Add("@showFields", System.Data.SqlDbType.VarChar);
                    cmd.Parameters["@showFields"].Value = ShowFields;

                    cmd.Parameters.Add("@orderField", System.Data.SqlDbType.VarChar);
                    cmd.Parameters["@orderField"].Value = OrderField.Trim();

                    cmd.Parameters.Add("@PageSize", System.Data.SqlDbType.Int);
                    cmd.Parameters["@PageSize"].Value = PageSize;

                    cmd.Parameters.Add("@PageIndex", System.Data.SqlDbType.Int);
                    cmd.Parameters["@PageIndex"].Value = PageIndex;

                    cmd.Parameters.Add("@GetRecordCount", System.Data.SqlDbType.Int);
                    cmd.Parameters["@GetRecordCount"].Value = GetRecordCount;

                    cmd.Parameters.Add("@OrderType", System.Data.SqlDbType.Int);
                    cmd.Parameters["@OrderType"].Value = OrderType;

                    cmd.Parameters.Add("@strWhere", System.Data.SqlDbType.VarChar);
                    cmd.Parameters["@strWhere"].Value = StrWhere;

                    cmd.Parameters.Add("@idName", System.Data.SqlDbType.VarChar);
                    // This needs at least one column definition; with an empty _htItems the index
                    // is -1, which throws and ends in the catch block.
                    cmd.Parameters["@idName"].Value = list_showFieldValue[list_showFieldValue.Length - 1].ToString();

                    System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                    // The parameters are cleared once the reader is open; the reader is read to
                    // the end and closed after the loop.
                    cmd.Parameters.Clear();

                    int _RecordCount = 0;//记录数量
                    string linkUrl = "";
                    string onclick = "";
                    string Value = "";
                    // Each returned record gives one table row followed by a 1-pixel separator
                    // row. Every column reads its value by name from the reader, so each
                    // showFieldValue must be a column that Paging returns.
                    while (dr.Read())
                    {
                        builder.Append("<tr class=datagrid_item onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
                        for (int i = 0; i < _htItems.Count; i++)
                        {
                            // Every branch opens the cell with the column's width, left alignment
                            // and a height of 25.
                            if (_RecordCount == (_pageSize - 1))
                            {
                                //最后一行
                                if (i == _htItems.Count - 1)
                                {
                                    builder.Append("<td width=\"" + list_tableWidth[i].ToString() + "\"   align='left' height='25' >");
                                }
                                else
                                {
                                    builder.Append("<td width=\"" + list_tableWidth[i].ToString() + "\"   align='left' height='25' >");
                                }
                            }
                            else
                            {
                                if (i == _htItems.Count - 1)
                                {
                                    builder.Append("<td width=\"" + list_tableWidth[i].ToString() + "\"  align='left' height='25' >");
                                }
                                else
                                {
                                    builder.Append("<td width=\"" + list_tableWidth[i].ToString() + "\"   align='left' height='25' >");
                                }
                            }

                            // The first column gets a dot image and a wider indent; the other
                            // columns get a single space.
                            if (i == 0)
                                builder.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;");
                            else
                                builder.Append("&nbsp;");

                            // linkType selects how the cell is rendered; a value that matches no
                            // case leaves the cell with only its leading spacing.
                            switch (list_linkType[i].ToString())
                            {
                                // The linkUrl format is 'base|name*Column|name*Column'. The base
                                // is the target, and each later part pairs a query name with a
                                // reader column. For 'view.aspx|id*ID|t*Type' and a row with ID 5
                                // and Type 'a b', the loop gives 'view.aspx?id=5' and then
                                // 'view.aspx?id=5&t=a+b'. A base that already holds '?' joins the
                                // first pair with '&'.
                                case "href":
                                    // IndexOf searches only the first Length-1 characters and
                                    // needs an index above 0, so a '|' at the very start or end
                                    // doesn't enable parameters. linkUrl must be non-empty here:
                                    // an empty one makes the count -1 and IndexOf throws.
                                    if (list_linkUrl[i].ToString().IndexOf("|", 0, list_linkUrl[i].ToString().Length - 1) > 0)
                                    {
                                        string[] hf_list_linkUrl = list_linkUrl[i].ToString().Split('|');
                                        for (int hf = 1; hf < hf_list_linkUrl.Length; hf++)
                                        {
                                            string[] hf_list = hf_list_linkUrl[hf].Split('*');

                                            if (hf > 1 || hf_list_linkUrl[0].IndexOf("?", 0, hf_list_linkUrl[0].Length - 1) > 0)
                                            {
                                                // For hf above 1 the previous linkUrl is extended,
                                                // and the first pair starts from the base. linkUrl
                                                // is shared across rows and columns, but the first
                                                // pair always reassigns it before it is extended.
                                                linkUrl = (hf > 1 ? linkUrl : hf_list_linkUrl[0].ToString()) + "&" + hf_list[0].ToString() + "=" + System.Web.HttpUtility.UrlEncode(dr[hf_list[1]].ToString());
                                            }
                                            else
                                            {
                                                linkUrl = hf_list_linkUrl[0].ToString() + "?" + hf_list[0].ToString() + "=" + System.Web.HttpUtility.UrlEncode(dr[hf_list[1]].ToString());
                                            }
                                        }
                                    }//if如果不带参数则直接跳转.
                                    else
                                    {
                                        linkUrl = list_linkUrl[i].ToString();
                                    }
                                    // The anchor opens in the same window, and its text is the
                                    // column's value for the row.
                                    builder.Append(" <A   class=backlink href='" + linkUrl.ToString() + "'>" + dr[list_showFieldValue[i].ToString()] + "</A>&nbsp;");
                                    break;
                                // URL building is the same as for href; the anchor opens in a new
                                // window through target _blank.
                                case "href1":
                                    if (list_linkUrl[i].ToString().IndexOf("|", 0, list_linkUrl[i].ToString().Length - 1) > 0)
                                    {
                                        string[] hf_list_linkUrl = list_linkUrl[i].ToString().Split('|');
                                        for (int hf = 1; hf < hf_list_linkUrl.Length; hf++)
                                        {
                                            string[] hf_list = hf_list_linkUrl[hf].Split('*');

                                            if (hf > 1 || hf_list_linkUrl[0].IndexOf("?", 0, hf_list_linkUrl[0].Length - 1) > 0)
                                            {
                                                linkUrl = (hf > 1 ? linkUrl : hf_list_linkUrl[0].ToString()) + "&" + hf_list[0].ToString() + "=" + System.Web.HttpUtility.UrlEncode(dr[hf_list[1]].ToString());
                                            }
                                            else
                                            {
                                                linkUrl = hf_list_linkUrl[0].ToString() + "?" + hf_list[0].ToString() + "=" + System.Web.HttpUtility.UrlEncode(dr[hf_list[1]].ToString());
                                            }
                                        }
                                    }//if如果不带参数则直接跳转.
                                    else
                                    {
                                        linkUrl = list_linkUrl[i].ToString();
                                    }
                                    builder.Append(" <A   class=backlink href='" + linkUrl.ToString() + "' target='_blank' >" + dr[list_showFieldValue[i].ToString()].ToString() + "</A>&nbsp;");
                                    break;
                                // href3 treats the cell value as a comma-separated list and makes
                                // one popup label per item, with linkUrl prefixed to the item. A
                                // ',' is appended before splitting, so the last element is always
                                // empty and the loop skips it: 'a.doc,b.pdf' gives 'a.doc',
                                // 'b.pdf' and '', which makes two labels, the second after
                                // ',<br>'.
                                case "href3":
                                    linkUrl = list_linkUrl[i].ToString();
                                    string tmpFile = dr[list_showFieldValue[i].ToString()].ToString();
                                    string tmpFire = tmpFile + ",";
                                    string[] splFire = tmpFire.Split(',');
                                    if (splFire.Length < 1)
                                    {
                                        System.Random lr = new System.Random();
                                        onclick = "window.open('" + linkUrl.ToString() + tmpFile + "','showx" + (lr.Next(10)).ToString() + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                        lr = null;
                                        builder.Append("&nbsp;<label style='cursor:hand' onclick=\"" + onclick + "\" class=\"linkdetail\" >" + dr[list_showFieldValue[i].ToString()].ToString() + "</label>&nbsp;");
                                    }
                                    else
                                    {
                                        for (int l = 0; l < splFire.Length - 1; l++)
                                        {
                                            // Each popup's window name is 'showx' plus a digit
                                            // from Random.Next(10), 0 to 9; window.open reuses an
                                            // already open window that has the same name.
                                            System.Random lr = new System.Random();
                                            onclick = "window.open('" + linkUrl.ToString() + splFire[l].ToString() + "','showx" + (lr.Next(10)).ToString() + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                            lr = null;
                                            if (l == 0)
                                            {
                                                builder.Append("&nbsp;<label style='cursor:hand' onclick=\"" + onclick + "\" class=\"linkdetail\" >" + splFire[l].ToString() + "</label>&nbsp;");
                                            }
                                            else
                                            {
                                                builder.Append(",<br>&nbsp;&nbsp;<label style='cursor:hand' onclick=\"" + onclick + "\" class=\"linkdetail\" >" + splFire[l].ToString() + "</label>&nbsp;");
                                            }
                                        }
                                    }
                                    break;

                                // href2 builds the URL as href does but shows a label whose
                                // onclick opens a 516 by 400 popup with scrollbars at the top-left
                                // corner.
                                case "href2":
                                    if (list_linkUrl[i].ToString().IndexOf("|", 0, list_linkUrl[i].ToString().Length - 1) > 0)
                                    {
                                        string[] hf_list_linkUrl = list_linkUrl[i].ToString().Split('|');
                                        for (int hf = 1; hf < hf_list_linkUrl.Length; hf++)
                                        {
                                            string[] hf_list = hf_list_linkUrl[hf].Split('*');

                                            if (hf > 1 || hf_list_linkUrl[0].IndexOf("?", 0, hf_list_linkUrl[0].Length - 1) > 0)
                                            {
                                                linkUrl = (hf > 1 ? linkUrl : hf_list_linkUrl[0].ToString()) + "&" + hf_list[0].ToString() + "=" + System.Web.HttpUtility.UrlEncode(dr[hf_list[1]].ToString());
                                            }
                                            else
                                            {
                                                linkUrl = hf_list_linkUrl[0].ToString() + "?" + hf_list[0].ToString() + "=" + System.Web.HttpUtility.UrlEncode(dr[hf_list[1]].ToString());
                                            }
                                        }
                                    }//if如果不带参数则直接跳转.
                                    else
                                    {
                                        linkUrl = list_linkUrl[i].ToString();
                                    }
                                    System.Random lr2 = new System.Random();
                                    onclick = "window.open('" + linkUrl.ToString() + "','showx" + (lr2.Next(10)).ToString() + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                    lr2 = null;
                                    builder.Append(" <label style='cursor:hand'  onclick=\"" + onclick + "\" class=\"linkdetail\" >" + dr[list_showFieldValue[i].ToString()].ToString() + "</label>&nbsp;");
                                    break;

                                // href4 opens the same kind of popup without a fixed size, with
                                // menubar, status, location and toolbar off and scrollbars and
                                // resizing on.
                                case "href4":
                                    if (list_linkUrl[i].ToString().IndexOf("|", 0, list_linkUrl[i].ToString().Length - 1) > 0)
                                    {
                                        string[] hf_list_linkUrl = list_linkUrl[i].ToString().Split('|');
                                        for (int hf = 1; hf < hf_list_linkUrl.Length; hf++)
                                        {
                                            string[] hf_list = hf_list_linkUrl[hf].Split('*');

                                            if (hf > 1 || hf_list_linkUrl[0].IndexOf("?", 0, hf_list_linkUrl[0].Length - 1) > 0)
                                            {
                                                linkUrl = (hf > 1 ? linkUrl : hf_list_linkUrl[0].ToString()) + "&" + hf_list[0].ToString() + "=" + System.Web.HttpUtility.UrlEncode(dr[hf_list[1]].ToString());
                                            }
                                            else
                                            {
                                                linkUrl = hf_list_linkUrl[0].ToString() + "?" + hf_list[0].ToString() + "=" + System.Web.HttpUtility.UrlEncode(dr[hf_list[1]].ToString());
                                            }
                                        }
                                    }//if如果不带参数则直接跳转.
                                    else
                                    {
                                        linkUrl = list_linkUrl[i].ToString();
                                    }
                                    System.Random lr3 = new System.Random();
                                    onclick = "window.open('" + linkUrl.ToString() + "','showx" + (lr3.Next(10)).ToString() + "','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1');";
                                    lr3 = null;
                                    builder.Append(" <label style='cursor:hand'  onclick=\"" + onclick + "\" class=\"linkdetail\" >" + dr[list_showFieldValue[i].ToString()].ToString() + "</label>&nbsp;");
                                    break;

                                // datetime and date parse the cell text with DateTime.Parse under
                                // the current culture and reformat it. A null cell gives empty
                                // text, which Parse rejects, so these columns need non-null
                                // values.
                                case "datetime":
                                    Value = System.DateTime.Parse(dr[list_showFieldValue[i].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
                                    builder.Append(Value.ToString() + "&nbsp;");
                                    break;
                                case "date":
                                    Value = System.DateTime.Parse(dr[list_showFieldValue[i].ToString()].ToString()).ToString("yyyy-MM-dd");
                                    builder.Append(Value.ToString() + "&nbsp;");
                                    break;
                                // The checkbox is named 'checkbox' followed by the value and also
                                // posts that value, so boxes stay distinct as long as the rows'
                                // values differ.
                                case "checkbox":
                                    Value = "<input type=checkbox name='checkbox" + dr[list_showFieldValue[i].ToString()].ToString() + "' value=\"" + dr[list_showFieldValue[i].ToString()].ToString() + "\">";
                                    builder.Append(Value.ToString() + "&nbsp;");
                                    break;
                                case "file":
                                    // showAttFile is called with an empty string; this branch
                                    // appends nothing to the cell itself.
                                    showAttFile("");
                                    break;
                                case "new":
                                    // 'new' checks the second-to-last column's value, and when it
                                    // equals 未读 an icon comes before the text. This needs at least
                                    // two columns; with one, the index is -1 and throws.
                                    if (dr[list_showFieldValue[_htItems.Count - 2].ToString()].ToString() == "未读")
                                    {
                                        builder.Append("<img border=0 src=\"images/new_1.gif\">");
                                    }
                                    if (dr[list_showFieldValue[i].ToString()].ToString() != "")
                                    {
                                        builder.Append(dr[list_showFieldValue[i].ToString()].ToString() + "&nbsp;");
                                    }
                                    else
                                    {
                                        builder.Append("&nbsp;");
                                    }
                                    break;
                                case "attach":
                                    // attach shows a fixed icon and ignores the cell value.
                                    builder.Append("<img border=0 src=\"images/mail.gif\">");
                                    break;
                                case "status":
                                    builder.Append(dr[list_showFieldValue[i].ToString()].ToString() + "&nbsp;");
                                    break;
                                // An empty linkType, the default after the reset above, prints the
                                // value, or &nbsp; when the value is empty.
                                case "":
                                    if (dr[list_showFieldValue[i].ToString()].ToString() != "")
                                    {
                                        builder.Append(dr[list_showFieldValue[i].ToString()].ToString() + "&nbsp;");
                                    }
                                    else
                                    {
                                        builder.Append("&nbsp;");
                                    }
                                    break;
                            }//end of switch list_linkType[i].ToString()

                            builder.Append("</td>");
                        }//end of for 显示数据
                        builder.Append("</tr>");
                        builder.Append("<tr bgcolor=\"#BACEEF\">");
                        builder.Append("  <td height=\"1\" colspan=\"" + _htItems.Count + "\" bgcolor=\"#BACEEF\"></td>");
                        builder.Append("</tr>");
                    }//end of while
                    // The row reader is closed and disposed before the pager is built.
                    dr.Close(); dr.Dispose();
                    builder.Append("</table>");

                    // pageCount is positive whenever recordCount and _pageSize are, so the pager
                    // follows the rows in that case.
                    if (pageCount > 0)
                    {
                        builder.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >");
                        builder.Append("<tr> <td class=\"search_title\">");

                        string all = "";
                        string ginie = "";
                        string son = "";
                        string chair = "";
                        string headstart = "";
                        string headstart_pre = "";
                        string headstart_next = "";
                        string headstart_last = "";
                        string pageweb = "";


                        //判断是否有联接url
                        position = _webPath.IndexOf("?");
                        // pageweb is the pager's base URL and is built like the sort links: the
                        // path without its curpage part plus '&', or the path plus '?' when there
                        // is no query string.
                        if (int.Parse(position.ToString()) > 0)
                        {
                            position = _webPath.IndexOf("curpage");
                            if (int.Parse(position.ToString()) > 0)
                            {
                                position = _webPath.IndexOf("curpage");
                                int tempposition = int.Parse(position.ToString()) - 1;
                                pageweb = _webPath.Substring(0, tempposition) + "&";
                            }
                            else
                            {
                                pageweb = _webPath.ToString() + "&";
                            }
                        }
                        else
                        {
                            pageweb = _webPath.ToString() + "?";
                        }

                        // Four links: all is the first page, ginie the previous one (curpage-1),
                        // son the next one (curpage+1) and chair the last one (pageCount). On page
                        // 2 of 3 they point to pages 1, 1, 3 and 3. Each link carries the current
                        // strWhere as search_con, so paging keeps the filter.
                        if (submitLink != "" || search != "")
                        {
                            position = -1;
                            position = pageweb.IndexOf("search_con");

                            // If the base already holds search_con it is cut off first; both
                            // branches then add the fresh value.
                            if (int.Parse(position.ToString()) > 0)
                            {
                                position = pageweb.IndexOf("search_con");
                                int tempposition = int.Parse(position.ToString()) - 1;

                                pageweb = pageweb.Substring(0, tempposition);
                                all = pageweb + "&curpage=1&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                ginie = pageweb + "&curpage=" + (curpage - 1) + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                son = pageweb + "&curpage=" + (curpage + 1) + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                chair = pageweb + "&curpage=" + pageCount + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                            }
                            else
                            {
                                all = pageweb + "&curpage=1&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                ginie = pageweb + "&curpage=" + (curpage - 1) + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                son = pageweb + "&curpage=" + (curpage + 1) + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                chair = pageweb + "&curpage=" + pageCount + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                            }

                            // orders with the current sort and issubmitlink=submit are appended
                            // only when the base or the first link lacks them, and each piece ends
                            // with '&'.
                            position = -1;
                            position = pageweb.IndexOf("orders");
                            if (int.Parse(position.ToString()) > 0)
                            {

                            }
                            else
                            {
                                all = all + "&orders=" + System.Web.HttpUtility.UrlEncode(order.ToString()) + "&";
                                ginie = ginie + "&orders=" + System.Web.HttpUtility.UrlEncode(order.ToString()) + "&";
                                son = son + "&orders=" + System.Web.HttpUtility.UrlEncode(order.ToString()) + "&";
                                chair = chair + "&orders=" + System.Web.HttpUtility.UrlEncode(order.ToString()) + "&";
                            }


                            position = -1;
                            position = all.IndexOf("issubmitlink");

                            if (int.Parse(position.ToString()) > 0)
                            {

                            }
                            else
                            {
                                all = all + "issubmitlink=submit&";
                                ginie = ginie + "issubmitlink=submit&";
                                son = son + "issubmitlink=submit&";
                                chair = chair + "issubmitlink=submit&";
                            }
                        }//end of if
                        else
                        {
                            // Non-search branch: when no search_con was cut, pageweb already ends
                            // in '&' or '?', so curpage follows with no leading '&'. issubmitlink
                            // is not added, so the next page takes its condition from search_con.
                            position = -1;
                            position = pageweb.IndexOf("search_con");

                            if (int.Parse(position.ToString()) > 0)
                            {
                                position = pageweb.IndexOf("search_con");
                                int tempposition = int.Parse(position.ToString()) - 1;

                                pageweb = pageweb.Substring(0, tempposition);
                                all = pageweb + "curpage=1&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                ginie = pageweb + "curpage=" + (curpage - 1) + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                son = pageweb + "curpage=" + (curpage + 1) + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                chair = pageweb + "curpage=" + pageCount + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                            }
                            else
                            {
                                all = pageweb + "curpage=1&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                ginie = pageweb + "curpage=" + (curpage - 1) + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                son = pageweb + "curpage=" + (curpage + 1) + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                                chair = pageweb + "curpage=" + pageCount + "&search_con=" + System.Web.HttpUtility.UrlEncode(strWhere.ToString()) + "&";
                            }

                            position = -1;
                            position = pageweb.IndexOf("orders");
                            if (int.Parse(position.ToString()) > 0)
                            {

                            }
                            else
                            {
                                all = all + "orders=" + System.Web.HttpUtility.UrlEncode(order.ToString()) + "&";
                                ginie = ginie + "orders=" + System.Web.HttpUtility.UrlEncode(order.ToString()) + "&";
                                son = son + "orders=" + System.Web.HttpUtility.UrlEncode(order.ToString()) + "&";
                                chair = chair + "orders=" + System.Web.HttpUtility.UrlEncode(order.ToString()) + "&";
                            }
                        }//end of 普通搜索

                        // The four anchors are replaced by plain text on the first page (first and
                        // previous) and on the last page (next and last), so a one-page list shows
                        // all four as text.
                        headstart = "<a class=pagelink href=\"" + all.ToString() + "\">首页</a>&nbsp;";
                        headstart_pre = "<a class=pagelink href=\"" + ginie.ToString() + "\">上一页</a>&nbsp;";
                        headstart_next = "<a class=pagelink href=\"" + son.ToString() + "\">下一页</a>&nbsp;";
                        headstart_last = "<a class=pagelink href=\"" + chair.ToString() + "\">末页</a>&nbsp;";

                        if (curpage == 1)
                        {
                            headstart = "首页&nbsp;";
                            headstart_pre = "上一页&nbsp;";
                        }
                        if (pageCount == curpage)
                        {
                            headstart_next = "下一页&nbsp;";
                            headstart_last = "末页&nbsp;";
                        }

                        //功能按纽
                        //建立按纽页面
                        builder.Append("<div align=\"right\" class=\"search_title\">[&nbsp;" + headstart.ToString() + "&nbsp;|&nbsp;" + headstart_pre.ToString() + "&nbsp;|&nbsp;" + headstart_next.ToString() + "&nbsp;|&nbsp;" + headstart_last.ToString() + "&nbsp;] &nbsp;&nbsp;&nbsp;");
                        // Pager line: the current page, a text box named curpage of at most 3
                        // characters that posts with the form to jump to a page, and the total
                        // page count.
                        builder.Append("第&nbsp;" + curpage.ToString() + "&nbsp;页&nbsp;转");
                        builder.Append("<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">");
                        builder.Append("/" + pageCount.ToString() + "页&nbsp; </div>");
                        builder.Append("</table>");
                        builder.Append("");
                    }//end of if int(pageCount)>0
                }//end of if recordcount>0
                else
                {   //没有记录
                    // With no records, only a table holding the 没有信息 message is shown, with no
                    // pager.
                    builder.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
                    builder.Append("<tr class = \"datagrid_item\" height=400px> ");
                    builder.Append("<td  align=\"center\" class=\"datagrid_item\"  valign=\"middle\"><div class=datagrid_item>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有信息!</div></td>");
                    builder.Append("</tr>");
                    builder.Append("</table> ");
                }//end of 没有记录

                // The hidden search_con field posts strWhere back, HTML-attribute-encoded, so a
                // form submit such as a page jump keeps the current condition.
                builder.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + System.Web.HttpUtility.HtmlAttributeEncode(strWhere.ToString()) + "\">");
                builder.Append("</form>");
                builder.Append("</td></tr></table>");//完成显示
                builder.Append("</table></td>");
                builder.Append("</tr>");
                builder.Append("</table></td>");
                builder.Append("</tr>");
                builder.Append("</table>");

                // JavaScript receives the page count and the caller's original path rather than
                // webPath; its output follows the closed table structure.
                builder.Append(JavaScript(pageCount.ToString(), _webPath.ToString()));

                //释放资源
                cmd.Dispose();
                // cnn is set to null after closing so the finally block doesn't close it a second
                // time.
                cmd = null;

                cnn.Close();
                cnn.Dispose();
                cnn = null;

            }
            catch (System.Exception ex)
            {
                // An exception from SQL, parsing or rendering after the registration check is
                // logged with its source, its message and the caller's _mySql; the method then
                // returns the HTML built so far, which can be empty or stop partway through a
                // table.
                string LogTitle = "显示数据列表";
                Log.addErrLog(LogTitle, "显示数据列表出错![" + ex.Source + "][" + ex.Message + "]sql语句:" + _mySql.ToString() + "");
            }
            finally
            {
                // Runs on both paths; after success cnn is already null, so this only closes a
                // connection left open by an exception.
                if (cnn != null)
                {
                    cnn.Close();
                }
            }
            // Returns the full HTML on success or the partial HTML after a logged error; a failed
            // registration check has already returned its own message.
            return (builder.ToString());
        }//end of datagrid_show
    }//end of class
}//end of namespace
