/*
 * Builds the HTML for a paged, sortable list from a SQL query. After a registration check, it
 * reads search, page and order values from a request hashtable, splices a filter and an ORDER BY
 * into the given SELECT, and fills one page of rows. It then writes a form holding a count line, a
 * header of sort links, the data rows and first/previous/next/last links. Column settings come as
 * one hashtable per column, copied into parallel arrays that header and cell code read by index.
 * Errors are logged and the markup built so far is returned.
 */
using System;
using System.Collections;
using System.Data;
using System.Net.Sockets;
using System.Web;
using System.Data.SqlClient;
using System.Text;
using System.Xml.XPath;
/// <summary>
/// 	
/// 	列表画面信息获取与展现。
/// 	
/// </summary>

namespace priroren
{
    public partial class DataGridPagerCopy
    {
        /// <summary>
        /// Returns HTML text in every case: a registration message, the full list, or, after an
        /// exception, whatever markup was built before it. _htItems holds one Hashtable per column,
        /// and _htItemsRequest holds request values under the keys read below. _pageSize must be
        /// above zero for the page arithmetic. _webPath is the page's own URL and is the base of
        /// every sort, page and form link.
        /// </summary>
        public string datagrid_show(string _titleName, string _mySql, int _pageSize, string _webPath, string _btnText, System.Collections.ArrayList _htItems, string _tableWidth, System.Collections.Hashtable _htItemsRequest)
        {
            // Both helper objects serve only the registration check and are dropped before any
            // list work starts.
            larkReg.enCodeClass regEncoder = new larkReg.enCodeClass();
            larkLic.LicClass licChecker = new larkLic.LicClass();
            bool isRegistered = false;
            // The raw drive serial is boxed into an object because enCodeValue takes its argument
            // by ref. Its return value replaces hardwareCode, which is used only in the
            // unregistered message.
            string hardwareCode = regEncoder.DriveSerial();
            object hardwareValue = hardwareCode;
            hardwareCode = regEncoder.enCodeValue(ref hardwareValue);
            // IsReg alone decides which branch runs; the hardware code computed above is not
            // passed to it.
            isRegistered = licChecker.IsReg();
            licChecker = null;
            regEncoder = null;
            if (!isRegistered)
            {
                // When unregistered, no query runs and the caller gets a plain message in place of
                // the grid: the encoded hardware code in red, plus contact details.
                return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>" + hardwareCode.ToString() + "</font><br>联系人：王先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13000000000!";
            }
            else
            {
                // Six parallel arrays sized to the column count. Slot i of each holds one setting
                // of column i: width, caption, field name, link type, link URL and sort flag. They
                // are filled later from the column hashtables.
                string[] htItemsTabWidth = new string[_htItems.Count];
                string[] htItemsTabCaptionName = new string[_htItems.Count];
                string[] htItemsTabfield = new string[_htItems.Count];
                string[] htItemsTabType = new string[_htItems.Count];
                string[] htItemsTablinkUrl = new string[_htItems.Count];
                string[] htItemstagLink = new string[_htItems.Count];
                // With these defaults, a request carrying none of the keys below gives an
                // unfiltered first page in the query's own order.
                int pageCurrent = 1;
                // sqlOrders takes the orders request value, a client ORDER BY clause that later
                // replaces the query's own when it is accepted.
                string sqlOrders = "";
                // sqlConditions holds the search value; in the filter choice below only whether it
                // is empty matters.
                string sqlConditions = "";
                // sqlConditionsSkin is the filter clause finally spliced into the SQL. It is also
                // carried in every sort and page link and in the hidden search_con field.
                string sqlConditionsSkin = "";
                // showSearchORderBy holds the search_con value, the filter carried over from the
                // previous request.
                string showSearchORderBy = "";
                // sqlOrders0 holds issubmit and searchTextStart holds issubmitlink. A non-empty
                // value in either marks a submitted search, which changes how the form and link
                // URLs are rebuilt.
                string sqlOrders0 = "";
                // pageCurrentText is the raw curpage text, parsed further down.
                string pageCurrentText = "";
                // searchField is the s_field value with any trailing " and" removed.
                string searchField = "";
                string searchCondition = "";
                string searchTextStart = "";

                //解析参数值并压入变量
                DictionaryEntry de;
                // de and strKey are reused later when the column hashtables are read.
                string strKey;
                // Each value is turned into text with ToString, so a null value throws here. This
                // happens before the try block below, so the exception reaches the caller.
                foreach (object auto_value in _htItemsRequest)
                {
                    de = (DictionaryEntry)auto_value;
                    strKey = de.Key.ToString();
                    // Keys are matched exactly and case-sensitively; any other key is ignored.
                    switch (strKey)
                    {
                        case "issubmitlink":
                            searchTextStart = de.Value.ToString();
                            break;
                        case "issubmit":
                            sqlOrders0 = de.Value.ToString();
                            break;
                        case "search_con":
                            showSearchORderBy = de.Value.ToString();
                            break;
                        case "s_field":
                            // An empty s_field leaves searchField empty, so no field filter is
                            // added.
                            if (de.Value.ToString().Length > 0)
                            {
                                string tempSearchText;
                                tempSearchText = de.Value.ToString();
                                int tempPos;
                                // tempPos is the first " and", but the end test uses the last one:
                                // the final four characters are cut only when the text from the
                                // last " and" trims to "and". Example: "name='x' and" becomes
                                // "name='x'". "a=1 and b=2" stays whole, because its last " and"
                                // is followed by " b=2". Text that begins with " and" also stays
                                // whole, because tempPos is then 0.
                                tempPos = tempSearchText.IndexOf(" and");
                                if (tempPos > 0 && tempSearchText.Substring(tempSearchText.LastIndexOf(" and")).Trim() == "and")
                                    searchField = de.Value.ToString().Substring(0, de.Value.ToString().Length - 4);
                                else
                                    searchField = de.Value.ToString();
                            }
                            break;
                        case "s_condition":
                            searchCondition = de.Value.ToString();
                            break;
                        case "search":
                            sqlConditions = de.Value.ToString();
                            break;
                        case "curpage":
                            pageCurrentText = de.Value.ToString();
                            break;
                        case "orders":
                            sqlOrders = de.Value.ToString();
                            break;
                    }
                }
                // Filter choice. No carried search_con: a fresh "Where (...)" from searchField, or
                // none. Carried search_con plus a search value: the carried clause with "and
                // (...)" added, or none when searchField is empty. Carried search_con with neither
                // search nor issubmit: the carried clause unchanged, which keeps a filter across
                // page and sort links. Carried search_con with issubmit: a new "where (...)" from
                // searchField alone, or none.
                if (showSearchORderBy.ToString() == "")
                {
                    if (searchField.ToString() != "")
                    {
                        // Example: s_field "name='x' and" with no search_con gives "  Where
                        // (name='x')". The leading spaces put "where " past index 0, which the
                        // splice below requires through its IndexOf > 0 test.
                        sqlConditionsSkin = "  Where (" + searchField.ToString() + ")";
                    }
                    else
                    {
                        sqlConditionsSkin = "";
                    }
                }
                else
                {
                    if (sqlConditions != "")
                    {
                        if (searchField.ToString() != "")
                        {
                            sqlConditionsSkin = showSearchORderBy + "   and (" + searchField.ToString() + ")";
                        }
                        else
                        {
                            sqlConditionsSkin = "";
                        }
                    }
                    else
                    {
                        if (sqlOrders0 == "")
                            sqlConditionsSkin = showSearchORderBy.ToString();
                        else
                        {
                            if (searchField.ToString() != "")
                            {
                                sqlConditionsSkin = "   where (" + searchField.ToString() + ")";
                            }
                            else
                            {
                                sqlConditionsSkin = "";
                            }
                        }
                    }
                }
                // The built clause goes through DataGridPager.IsSearchCondition. When that returns
                // false, the whole filter is dropped: the list runs unfiltered and the empty
                // clause is also written into the links and hidden field.
                if (sqlConditionsSkin != "" && !DataGridPager.IsSearchCondition(sqlConditionsSkin))
                {
                    sqlConditionsSkin = "";
                }
                // A missing or non-numeric curpage means page 1. A parsed 0 or negative number is
                // kept as is; it makes the Fill start record negative, which throws inside the try
                // below and is logged.
                if (pageCurrentText == "")
                {
                    pageCurrent = 1;
                }
                else
                {
                    if (!int.TryParse(pageCurrentText, out pageCurrent))
                    {
                        pageCurrent = 1;
                    }
                }
                if (sqlOrders.ToString() == "")
                {
                    sqlOrders = "";
                }
                else
                {
                    sqlOrders = sqlOrders.ToString();
                }

                // The original SQL is cut into a head, a GROUP BY tail and an ORDER BY tail.
                // Positions are found in the lowercased text and then applied to the original text
                // as well. A match at index 0 does not count.
                int tempSqlOrdersPosition;
                tempSqlOrdersPosition = _mySql.ToLower().IndexOf("group by ");
                string tempSqlGroupBy, tempSqlGroupBy2;
                tempSqlGroupBy = "";
                tempSqlGroupBy2 = "";
                if (tempSqlOrdersPosition > 0)
                {
                    // The head before "group by " is kept in lowercase, while the tail from "group
                    // by " to the end keeps its original case. Example: "SELECT a,COUNT(*) FROM t
                    // WHERE x=1 GROUP BY a ORDER BY a" gives head "select a,count(*) from t where
                    // x=1 " and tail "GROUP BY a ORDER BY a".
                    tempSqlGroupBy = _mySql.ToLower().Substring(0, tempSqlOrdersPosition);
                    tempSqlGroupBy2 = _mySql.Substring(tempSqlOrdersPosition, _mySql.Length - tempSqlOrdersPosition);
                }


                // Second cut at "order by ". tempSqlOrderby gets the ORDER BY tail in its original
                // case, and the head is set here only if no GROUP BY already set it.
                tempSqlOrdersPosition = _mySql.ToLower().IndexOf("order by ");
                string tempSqlOrderby;
                tempSqlOrderby = "";

                if (tempSqlOrdersPosition > 0)
                {
                    if (tempSqlGroupBy == "")
                    {
                        tempSqlGroupBy = _mySql.ToLower().Substring(0, tempSqlOrdersPosition);
                    }
                    tempSqlOrderby = _mySql.Substring(tempSqlOrdersPosition, _mySql.Length - tempSqlOrdersPosition);
                    // When both clauses exist, the ORDER BY part is trimmed off the GROUP BY tail
                    // so it is not written twice. In the example, the tail becomes "GROUP BY a "
                    // and tempSqlOrderby becomes "ORDER BY a".
                    if (tempSqlGroupBy2.ToLower().IndexOf("order by ") > 0)
                    {
                        tempSqlGroupBy2 = tempSqlGroupBy2.Substring(0, tempSqlGroupBy2.ToLower().IndexOf("order by "));
                    }
                }
                else
                {
                    if (tempSqlGroupBy == "")
                    {
                        // With neither clause found, the whole lowercased query becomes the head
                        // and both tails stay empty.
                        tempSqlGroupBy = _mySql.ToLower().ToString();
                    }
                }

                // A requested order replaces the query's own ORDER BY only when
                // DataGridPager.IsOrderBy accepts it. The header links below send complete clauses
                // such as " order by name desc".
                if (sqlOrders.ToString() != "" && DataGridPager.IsOrderBy(sqlOrders))
                {
                    tempSqlOrderby = sqlOrders.ToString();
                }

                // The head is split at its first "where ", even one inside a subquery.
                // tempSqlCondition is the text after those six characters, plus a space. Example:
                // head "select a,count(*) from t where x=1 " gives tempSql "select a,count(*) from
                // t " and condition "x=1  ".
                tempSqlOrdersPosition = tempSqlGroupBy.IndexOf("where ");
                string tempSql, tempSqlCondition;
                tempSql = "";
                tempSqlCondition = "";
                if (tempSqlOrdersPosition > 0)
                {
                    tempSql = tempSqlGroupBy.Substring(0, tempSqlOrdersPosition);
                    tempSqlCondition = tempSqlGroupBy.Substring(tempSqlOrdersPosition + 6, tempSqlGroupBy.Length - tempSqlOrdersPosition - 6) + " ";
                }
                else
                {
                    tempSql = tempSqlGroupBy.ToString();
                }
                string newSql;
                newSql = "";

                // Reassembly. With an original WHERE and a filter containing "where ", the filter
                // comes first and the original condition is joined to it with " and ". With an
                // original WHERE and a filter without "where " (an empty one, for instance), the
                // original WHERE is rebuilt and the filter text follows it directly. With no
                // original WHERE, the filter is placed after the head. In every case the GROUP BY
                // tail and then the ORDER BY tail follow.
                if (tempSqlCondition != "")
                {
                    if (sqlConditionsSkin.ToLower().IndexOf("where ") > 0)
                    {
                        // Example: "select a,count(*) from t " + "  Where (name='x')" + " and " +
                        // "x=1  " + "GROUP BY a " + "ORDER BY a" gives a single WHERE holding both
                        // conditions.
                        newSql = tempSql + sqlConditionsSkin.ToString() + " and " + tempSqlCondition + " " + tempSqlGroupBy2 + " " + tempSqlOrderby;
                    }
                    else
                    {
                        newSql = tempSql + " where " + tempSqlCondition + sqlConditionsSkin.ToString() + "  " + tempSqlGroupBy2 + " " + tempSqlOrderby;
                    }
                }
                else
                {
                    // Example with no original WHERE: "select * from t" followed by "  Where
                    // (name='x')" and then the two tails, each padded with spaces.
                    newSql = tempSql + sqlConditionsSkin.ToString() + "  " + tempSqlGroupBy2 + " " + tempSqlOrderby;
                }

                //初始化数组
                int temphtItemsListCount;
                // Every slot starts as an empty string, so a column hashtable that lacks a key
                // still yields "" rather than null for the many ToString and comparison calls
                // below.
                for (temphtItemsListCount = 0; temphtItemsListCount < _htItems.Count; temphtItemsListCount++)
                {
                    htItemsTabWidth[temphtItemsListCount] = "";
                    htItemsTabCaptionName[temphtItemsListCount] = "";
                    htItemsTabfield[temphtItemsListCount] = "";
                    htItemsTabType[temphtItemsListCount] = "";
                    htItemsTablinkUrl[temphtItemsListCount] = "";
                    htItemstagLink[temphtItemsListCount] = "";
                }
                string newURL;
                newURL = "";

                // Both are declared outside the try so the catch and finally can reach them. After
                // an exception the builder keeps whatever markup was appended, and that markup is
                // still returned.
                StringBuilder sbBuilder = new StringBuilder();
                larkADB myDb = null;
                //变量压入数组
                try
                {
                    // larkADB supplies the connection used by the command, and the count query
                    // below also runs through it.
                    myDb = new larkADB();
                    // The command text is the rebuilt newSql as one string, with no parameters.
                    SqlCommand MyCommand = new SqlCommand(newSql, myDb.Connection);
                    MyCommand.Connection = myDb.Connection;
                    MyCommand.CommandText = newSql;
                    SqlDataAdapter MyDataAdapter = new SqlDataAdapter(MyCommand);
                    DataSet MyDataSet = new DataSet();
                    // Only one page is kept: Fill starts at record (pageCurrent - 1) * _pageSize
                    // and keeps at most _pageSize rows in table ListTable. Example: page 3 at 20
                    // rows per page skips 40 rows and keeps rows 41 to 60. The SQL itself carries
                    // no paging.
                    MyDataAdapter.Fill(MyDataSet, (pageCurrent - 1) * _pageSize, _pageSize, "ListTable");
                    DataView MyDataView = MyDataSet.Tables[0].DefaultView;
                    //一共有记录数
                    int retRecordCount;
                    // The total comes from a separate GetRecordCount call on the same rebuilt SQL.
                    // It drives the summary line, the choice of the empty-list branch and the page
                    // count.
                    retRecordCount = myDb.GetRecordCount(newSql);
                    int numCount;
                    numCount = 0;
                    // Ceiling division for the page count. Example: 45 records at 20 per page
                    // gives 2 full pages plus 1, so 3; 40 records gives 2; 0 records gives 0. A
                    // _pageSize of 0 throws DivideByZeroException here, which the catch logs.
                    if (retRecordCount % _pageSize > 0)
                    {
                        numCount = (retRecordCount / _pageSize) + 1;
                    }
                    else
                    {
                        numCount = retRecordCount / _pageSize;
                    }
                    string newURL_include;
                    newURL_include = _webPath;
                    int tempPosURL;
                    // The form's action URL is rewritten only after a submitted search; otherwise
                    // it stays _webPath unchanged.
                    if (searchTextStart != "" || sqlOrders0 != "")
                    {
                        // Everything from the character before curpage onward is cut, which drops
                        // curpage and any parameters after it. Example:
                        // "list.aspx?id=1&curpage=2&x=1" becomes "list.aspx?id=1".
                        tempPosURL = _webPath.IndexOf("curpage");
                        if (int.Parse(tempPosURL.ToString()) > 0)
                        {
                            tempPosURL = _webPath.IndexOf("curpage");
                            int tempPos2;
                            tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                            newURL_include = _webPath.Substring(0, tempPos2);
                        }
                        // A search_con already in the URL is cut off together with everything
                        // after it. Only when none is present is the current filter appended,
                        // URL-encoded.
                        tempPosURL = newURL_include.IndexOf("search_con");
                        if (int.Parse(tempPosURL.ToString()) > 0)
                        {
                            tempPosURL = newURL_include.IndexOf("search_con");
                            int tempPos2;
                            tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                            newURL_include = newURL_include.Substring(0, tempPos2);
                        }
                        else
                        {
                            newURL_include = newURL_include + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                        }
                        // Afterwards, orders always holds the current order: an existing one is
                        // cut off with its tail and re-added, and a missing one is appended.
                        tempPosURL = newURL_include.IndexOf("orders");
                        if (int.Parse(tempPosURL.ToString()) > 0)
                        {
                            tempPosURL = newURL_include.IndexOf("orders");
                            int tempPos3;
                            tempPos3 = int.Parse(tempPosURL.ToString()) - 1;
                            newURL_include = newURL_include.Substring(0, tempPos3);
                            newURL_include = newURL_include + "&orders=" + HttpUtility.UrlEncode(sqlOrders.ToString());
                        }
                        else
                        {
                            newURL_include = newURL_include + "&orders=" + HttpUtility.UrlEncode(sqlOrders.ToString());
                        }
                        // issubmitlink=submit is appended only when absent, so the next post is
                        // again treated as a submitted search.
                        tempPosURL = newURL_include.IndexOf("issubmitlink");
                        if (int.Parse(tempPosURL.ToString()) > 0)
                        {
                        }
                        else
                        {
                            newURL_include = newURL_include + "&issubmitlink=submit";
                        }
                    }

                    // The form posts back to the rebuilt URL; its fields include the go-to-page
                    // box named curpage and the hidden search_con written near the end. Submitting
                    // first calls the client function check_page. The script from JavaScript(...)
                    // is appended after the form.
                    sbBuilder.Append("<form action=\"" + newURL_include + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
                    sbBuilder.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                    //标题

                    if (searchText != "")
                    {
                        sbBuilder.Append(" <tr>");
                        sbBuilder.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;" + searchText + "</div></td>");
                        sbBuilder.Append("\t<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
                        sbBuilder.Append(" </tr>");
                    }

                    sbBuilder.Append(" <tr>");
                    // The summary shows the total from GetRecordCount, not the number of rows on
                    // this page. _btnText is written unencoded into the right-hand cell, so it can
                    // carry buttons or other markup.
                    sbBuilder.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有" + retRecordCount.ToString() + "条信息</div></td>");
                    sbBuilder.Append("\t<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">" + _btnText + "    </p></TD>");
                    sbBuilder.Append(" </tr>");
                    sbBuilder.Append("</table>");

                    // Fixed table layout with word-break makes long values wrap inside the
                    // configured column widths instead of widening the table.
                    sbBuilder.Append("<table width=\"" + _tableWidth.ToString() + "\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
                    sbBuilder.Append("<tr>");
                    sbBuilder.Append("\t<td align=left>");
                    // A total above zero renders the header, rows and pager; a total of zero
                    // renders the header and a no-data notice.
                    if (retRecordCount > 0)
                    {
                        sbBuilder.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
                        sbBuilder.Append("<tr class = \"trback\"> ");
                        // Header pass. Each column's hashtable is copied into the parallel arrays,
                        // and then its caption cell is built. The as cast gives null for an entry
                        // that is not a Hashtable, and the foreach then throws, which the catch
                        // logs. Keys other than the six listed are ignored.
                        for (temphtItemsListCount = 0; temphtItemsListCount < _htItems.Count; temphtItemsListCount++)
                        {
                            Hashtable tempht3 = _htItems[temphtItemsListCount] as Hashtable;
                            foreach (object auto_value in tempht3)
                            {
                                de = (DictionaryEntry)auto_value;
                                strKey = de.Key.ToString();
                                switch (strKey)
                                {
                                    case "tableWidth":
                                        htItemsTabWidth[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                    case "showFieldName":
                                        htItemsTabCaptionName[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                    case "showFieldValue":
                                        htItemsTabfield[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                    case "linkType":
                                        htItemsTabType[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                    case "linkUrl":
                                        htItemsTablinkUrl[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                    case "order":
                                        htItemstagLink[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                }
                            }
                            // Base for the sort link. A _webPath with a query string gets "&"
                            // after any curpage part is cut; a path without "?" gets "?". Example:
                            // "list.aspx" becomes "list.aspx?", and "list.aspx?id=1&curpage=2"
                            // becomes "list.aspx?id=1&".
                            newURL = "";
                            tempPosURL = _webPath.IndexOf("?");
                            if (int.Parse(tempPosURL.ToString()) > 0)
                            {
                                tempPosURL = _webPath.IndexOf("curpage");
                                if (int.Parse(tempPosURL.ToString()) > 0)
                                {
                                    tempPosURL = _webPath.IndexOf("curpage");
                                    int tempPos2;
                                    tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                    newURL = _webPath.Substring(0, tempPos2) + "&";
                                }
                                else
                                {
                                    newURL = _webPath.ToString() + "&";
                                }
                            }
                            else
                            {
                                newURL = _webPath.ToString() + "?";
                            }
                            //设置排序标志
                            if (htItemstagLink[temphtItemsListCount].ToString() != "f")
                            {
                                // A column whose order flag is "f" keeps a plain caption.
                                // Otherwise it counts as the current sort column when sqlOrders
                                // contains a space plus its field name past index 0. The match is
                                // by substring, so " order by name asc" also matches a field named
                                // "na".
                                tempPosURL = sqlOrders.IndexOf(" " + htItemsTabfield[temphtItemsListCount].ToString());
                                if (int.Parse(tempPosURL.ToString()) > 0)
                                {
                                    // When the current column is sorted ascending ("asc" found
                                    // past index 0), the link asks for the same field descending.
                                    // The caption also gets the arrow image --3.gif, titled 降序.
                                    tempPosURL = sqlOrders.IndexOf("asc");
                                    if (int.Parse(tempPosURL.ToString()) > 0)
                                    {
                                        // curpage=1 comes straight after the base, so every
                                        // re-sort returns to the first page.
                                        newURL = newURL + "&curpage=1";
                                        // After a submitted search, the link also carries the
                                        // current filter and issubmitlink. A search_con found in
                                        // the base is cut off with everything after it, and then
                                        // the filter is re-added.
                                        if (searchTextStart != "" || sqlOrders0 != "")
                                        {
                                            tempPosURL = newURL.IndexOf("search_con");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                                tempPosURL = newURL.IndexOf("search_con");
                                                int tempPos2;
                                                tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                                newURL = newURL.Substring(0, tempPos2);
                                                newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());

                                                tempPosURL = newURL.IndexOf("orders");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " desc");
                                                }
                                            }
                                            else
                                            {
                                                newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                                            }
                                            // This check sees any orders value appended in the
                                            // branch above, so at most one new orders value is
                                            // added. If the base already held orders, that old
                                            // value is kept and no new one is added.
                                            tempPosURL = newURL.IndexOf("orders");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " desc");
                                            }

                                            // issubmitlink=submit is added when absent, so the
                                            // target request rebuilds the filter in the same way.
                                            tempPosURL = newURL.IndexOf("issubmitlink");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                newURL = newURL + "&issubmitlink=submit";
                                            }
                                        }
                                        else
                                        {
                                            // Without a submitted search, the same filter and
                                            // orders rules apply but issubmitlink is not added, so
                                            // the next request reuses the carried filter
                                            // unchanged.
                                            tempPosURL = newURL.IndexOf("search_con");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                                tempPosURL = newURL.IndexOf("search_con");
                                                int tempPos2;
                                                tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                                newURL = newURL.Substring(0, tempPos2);
                                                newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());

                                                tempPosURL = newURL.IndexOf("orders");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " desc");
                                                }
                                            }
                                            else
                                            {
                                                newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                                            }
                                            tempPosURL = newURL.IndexOf("orders");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " desc");
                                            }
                                        }
                                        // The caption is inserted as configured, and the href
                                        // holds the URL assembled above.
                                        newURL = "<a  href=\"" + newURL + "\">" + htItemsTabCaptionName[temphtItemsListCount] + "</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
                                    }
                                    else
                                    {
                                        // When the current column is sorted descending, the link
                                        // asks for ascending order, and the caption gets the arrow
                                        // image ++3.gif, titled 升序.
                                        tempPosURL = sqlOrders.IndexOf("desc");
                                        if (int.Parse(tempPosURL.ToString()) > 0)
                                        {
                                            newURL = newURL + "&curpage=1";
                                            if (searchTextStart != "" || sqlOrders0 != "")
                                            {
                                                tempPosURL = newURL.IndexOf("search_con");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                    tempPosURL = newURL.IndexOf("search_con");
                                                    int tempPos2;
                                                    tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                                    newURL = newURL.Substring(0, tempPos2);
                                                    newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());

                                                    tempPosURL = newURL.IndexOf("orders");
                                                    if (int.Parse(tempPosURL.ToString()) > 0)
                                                    {
                                                    }
                                                    else
                                                    {
                                                        newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                                    }
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                                                }
                                                tempPosURL = newURL.IndexOf("orders");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                                }
                                                tempPosURL = newURL.IndexOf("issubmitlink");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&issubmitlink=submit";
                                                }
                                            }
                                            else
                                            {
                                                tempPosURL = newURL.IndexOf("search_con");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                    tempPosURL = newURL.IndexOf("search_con");
                                                    int tempPos2;
                                                    tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                                    newURL = newURL.Substring(0, tempPos2);
                                                    newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());

                                                    tempPosURL = newURL.IndexOf("orders");
                                                    if (int.Parse(tempPosURL.ToString()) > 0)
                                                    {
                                                    }
                                                    else
                                                    {
                                                        newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                                    }
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                                                }
                                                tempPosURL = newURL.IndexOf("orders");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                                }
                                            }
                                            // Same anchor shape as in the descending case, with
                                            // the other arrow image.
                                            newURL = "<a  href=\"" + newURL + "\">" + htItemsTabCaptionName[temphtItemsListCount] + "</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
                                        }
                                    }
                                }
                                else
                                {
                                    // A sortable column that is not the current sort column links
                                    // to its ascending order on page 1.
                                    newURL = newURL + "&curpage=1";
                                    if (searchTextStart != "" || sqlOrders0 != "")
                                    {
                                        tempPosURL = newURL.IndexOf("search_con");
                                        if (int.Parse(tempPosURL.ToString()) > 0)
                                        {
                                            tempPosURL = newURL.IndexOf("search_con");
                                            int tempPos2;
                                            tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                            newURL = newURL.Substring(0, tempPos2);
                                            newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());

                                            tempPosURL = newURL.IndexOf("orders");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                            }
                                        }
                                        else
                                        {
                                            newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                                        }
                                        tempPosURL = newURL.IndexOf("orders");
                                        if (int.Parse(tempPosURL.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                        }
                                        tempPosURL = newURL.IndexOf("issubmitlink");
                                        if (int.Parse(tempPosURL.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            newURL = newURL + "&issubmitlink=submit";
                                        }
                                    }
                                    else
                                    {
                                        tempPosURL = newURL.IndexOf("search_con");
                                        if (int.Parse(tempPosURL.ToString()) > 0)
                                        {
                                            tempPosURL = newURL.IndexOf("search_con");
                                            int tempPos2;
                                            tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                            newURL = newURL.Substring(0, tempPos2);
                                            newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                                            tempPosURL = newURL.IndexOf("orders");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                            }
                                        }
                                        else
                                        {
                                            newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                                        }
                                        tempPosURL = newURL.IndexOf("orders");
                                        if (int.Parse(tempPosURL.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                        }

                                    }
                                    // Columns that are not currently sorted get no arrow image.
                                    newURL = "<a  href=\"" + newURL + "\">" + htItemsTabCaptionName[temphtItemsListCount].ToString() + "</a>";
                                }
                            }
                            else
                            {
                                // Columns flagged "f" show the caption alone, with no link.
                                newURL = htItemsTabCaptionName[temphtItemsListCount];
                            }

                            // The last header cell uses class trwhiteend and the others tdblack,
                            // so only the right-hand edge gets its own style.
                            if (temphtItemsListCount == _htItems.Count - 1) //判断是否是最后一个值
                            {
                                sbBuilder.Append("<td  width=\"" + htItemsTabWidth[temphtItemsListCount] + "\" height=24 class=\"trwhiteend\" align=center>");
                            }
                            else
                            {
                                sbBuilder.Append("<td  width=\"" + htItemsTabWidth[temphtItemsListCount] + "\" height=24 class=\"tdblack\" align=center>");
                            }
                            sbBuilder.Append(newURL.ToString());
                            sbBuilder.Append("</td>");
                        }

                        // Closes the header row; one table row per filled data row follows.
                        sbBuilder.Append("</tr> ");

                        //输出列表值
                        for (temphtItemsListCount = 0; temphtItemsListCount < MyDataView.Table.Rows.Count; temphtItemsListCount++)
                        {
                            //设置隔行背景
                            sbBuilder.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#F0F0F0';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
                            // The number of cells comes from the result's column count. Settings
                            // come from the arrays at the same index, and each value is read by
                            // its configured field name. A result with more columns than
                            // configured entries throws IndexOutOfRangeException; with fewer
                            // columns, the trailing configured columns are not drawn.
                            for (int htItemsIndex = 0; htItemsIndex < MyDataView.Table.Columns.Count; htItemsIndex++)
                            {
                                // In the last data row, the final cell gets trlineback and the
                                // rest trboxblack. Other rows use trwhiteend and tdblack, so the
                                // final row gets its own bottom styling.
                                if (temphtItemsListCount == MyDataView.Table.Rows.Count - 1) //判断是否是最后一个值
                                {
                                    if (htItemsIndex == MyDataView.Table.Columns.Count - 1)
                                    {
                                        sbBuilder.Append("<td width=\"" + htItemsTabWidth[htItemsIndex].ToString() + "\" class='trlineback'  align='center' height='20' >");
                                    }
                                    else
                                    {
                                        sbBuilder.Append("<td width=\"" + htItemsTabWidth[htItemsIndex].ToString() + "\" class='trboxblack'  align='center' height='20' >");
                                    }
                                }
                                else
                                {
                                    if (htItemsIndex == MyDataView.Table.Columns.Count - 1)
                                    {
                                        sbBuilder.Append("<td width=\"" + htItemsTabWidth[htItemsIndex].ToString() + "\" class='trwhiteend'  align='center' height='20' >");
                                    }
                                    else
                                    {
                                        sbBuilder.Append("<td width=\"" + htItemsTabWidth[htItemsIndex].ToString() + "\" class='tdblack'  align='center' height='20' >");
                                    }
                                }
                                //设置数据类型
                                switch (htItemsTabType[htItemsIndex].ToString())
                                {
                                    // href: linkUrl has the form base|param*column|param*column.
                                    // Each piece after the first appends param=value, with the
                                    // value read from this row's named column and URL-encoded. "?"
                                    // goes before the first pair only when the base has no "?".
                                    // Example: "view.aspx|id*ID|t*Type" with ID 5 and Type A gives
                                    // "view.aspx?id=5&t=A". An empty linkUrl makes the IndexOf
                                    // count -1, which throws and is logged.
                                    case "href":
                                        //判断链接时候存在连接字段,添加当前的链接值到当前连接后,连接字段可以有多个
                                        if (htItemsTablinkUrl[htItemsIndex].ToString().IndexOf("|", 0, htItemsTablinkUrl[htItemsIndex].ToString().Length - 1) > 0)
                                        {
                                            string[] tempStr;
                                            tempStr = htItemsTablinkUrl[htItemsIndex].Split('|');
                                            for (int strIndex = 1; strIndex < tempStr.Length; strIndex++)
                                            {
                                                string[] tempStr1;
                                                tempStr1 = tempStr[strIndex].Split('*');
                                                if (strIndex > 1 || tempStr[0].IndexOf("?", 0, tempStr[0].Length - 1) > 0)
                                                {
                                                    // For the second and later pieces, newURL already
                                                    // holds the URL built so far, so the pairs are
                                                    // chained in order. A piece without "*" has no
                                                    // column name and throws at tempStr1[1].
                                                    newURL = (strIndex > 1 ? newURL : tempStr[0].ToString()) + "&" + tempStr1[0].ToString() + "=" + HttpUtility.UrlEncode(MyDataView.Table.Rows[temphtItemsListCount][tempStr1[1]].ToString());
                                                }
                                                else
                                                {
                                                    newURL = tempStr[0].ToString() + "?" + tempStr1[0].ToString() + "=" + HttpUtility.UrlEncode(MyDataView.Table.Rows[temphtItemsListCount][tempStr1[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A linkUrl without "|" is used unchanged for every
                                            // row.
                                            newURL = htItemsTablinkUrl[htItemsIndex].ToString();
                                        }
                                        // The link text is the HTML-encoded value of this column's
                                        // own field, and the link opens in the same window.
                                        sbBuilder.Append(" <A  href='" + newURL.ToString() + "'>" + System.Web.HttpUtility.HtmlEncode(MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString()) + "</A>&nbsp;");
                                        break;
                                    // href1 builds the URL exactly as href does; the only
                                    // difference is target='_blank', so the link opens a new
                                    // browser window.
                                    case "href1":
                                        //判断链接时候存在连接字段,添加当前的链接值到当前连接后,连接字段可以有多个
                                        if (htItemsTablinkUrl[htItemsIndex].ToString().IndexOf("|", 0, htItemsTablinkUrl[htItemsIndex].ToString().Length - 1) > 0)
                                        {
                                            string[] tempStr;
                                            tempStr = htItemsTablinkUrl[htItemsIndex].Split('|');
                                            for (int strIndex = 1; strIndex < tempStr.Length; strIndex++)
                                            {
                                                string[] tempStr1;
                                                tempStr1 = tempStr[strIndex].Split('*');
                                                if (strIndex > 1 || tempStr[0].IndexOf("?", 0, tempStr[0].Length - 1) > 0)
                                                {
                                                    newURL = (strIndex > 1 ? newURL : tempStr[0].ToString()) + "&" + tempStr1[0].ToString() + "=" + HttpUtility.UrlEncode(MyDataView.Table.Rows[temphtItemsListCount][tempStr1[1]].ToString());
                                                }
                                                else
                                                {
                                                    newURL = tempStr[0].ToString() + "?" + tempStr1[0].ToString() + "=" + HttpUtility.UrlEncode(MyDataView.Table.Rows[temphtItemsListCount][tempStr1[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            newURL = htItemsTablinkUrl[htItemsIndex].ToString();
                                        }
                                        //打开窗口类型为新窗口
                                        sbBuilder.Append(" <A  href='" + newURL.ToString() + "' target='_blank' >" + System.Web.HttpUtility.HtmlEncode(MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString()) + "</A>&nbsp;");
                                        break;
                                    // href3: the cell value is split on commas, and each piece
                                    // becomes a clickable label that opens linkUrl with that piece
                                    // appended, in a 516 by 400 popup. A comma is added before
                                    // splitting, so the last element is always empty and the loop
                                    // stops before it. Example: "A1,B2" gives ["A1", "B2", ""] and
                                    // two labels, the second preceded by ",<br>". An empty value
                                    // gives one empty label.
                                    case "href3":
                                        newURL = htItemsTablinkUrl[htItemsIndex].ToString();
                                        string walk = MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString();
                                        string[] walkstr;
                                        walkstr = (walk + ",").Split(',');
                                        if (walkstr.Length < 1)
                                        {
                                            Random walkRad = new Random();
                                            string walkOpen = "window.open('" + newURL.ToString() + walk + "','showx" + walkRad.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                            walkRad = null;
                                            sbBuilder.Append("&nbsp;<label style='cursor:hand' onclick=\"" + walkOpen + "\" class=\"linkdetail\" >" + System.Web.HttpUtility.HtmlEncode(MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString()) + "</label>&nbsp;");
                                        }
                                        else
                                        {
                                            for (int i = 0; i < walkstr.Length - 1; i++)
                                            {
                                                Random walkRad = new Random();
                                                // Each popup's window name is "showx" followed by
                                                // Random.Next(10), a digit from 0 to 9. The piece
                                                // goes into both the script and the label without
                                                // encoding.
                                                string walkOpen = "window.open('" + newURL.ToString() + walkstr[i].ToString() + "','showx" + walkRad.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                                walkRad = null;
                                                if (i == 0)
                                                {
                                                    sbBuilder.Append("&nbsp;<label style='cursor:hand' onclick=\"" + walkOpen + "\" class=\"linkdetail\" >" + walkstr[i].ToString() + "</label>&nbsp;");
                                                }
                                                else
                                                {
                                                    sbBuilder.Append(",<br>&nbsp;<label style='cursor:hand' onclick=\"" + walkOpen + "\" class=\"linkdetail\" >" + walkstr[i].ToString() + "</label>&nbsp;");
                                                }
                                            }
                                        }
                                        break;
                                    // href2 builds the URL exactly as href does. The anchor's href
                                    // is # instead, and a click runs window.open for the URL in a
                                    // 516 by 400 popup with scrollbars.
                                    case "href2":
                                        //判断链接时候存在连接字段,添加当前的链接值到当前连接后,连接字段可以有多个
                                        if (htItemsTablinkUrl[htItemsIndex].ToString().IndexOf("|", 0, htItemsTablinkUrl[htItemsIndex].ToString().Length - 1) > 0)
                                        {
                                            string[] tempStr;
                                            tempStr = htItemsTablinkUrl[htItemsIndex].Split('|');
                                            for (int strIndex = 1; strIndex < tempStr.Length; strIndex++)
                                            {
                                                string[] tempStr1;
                                                tempStr1 = tempStr[strIndex].Split('*');
                                                if (strIndex > 1 || tempStr[0].IndexOf("?", 0, tempStr[0].Length - 1) > 0)
                                                {
                                                    newURL = (strIndex > 1 ? newURL : tempStr[0].ToString()) + "&" + tempStr1[0].ToString() + "=" + HttpUtility.UrlEncode(MyDataView.Table.Rows[temphtItemsListCount][tempStr1[1]].ToString());
                                                }
                                                else
                                                {
                                                    newURL = tempStr[0].ToString() + "?" + tempStr1[0].ToString() + "=" + HttpUtility.UrlEncode(MyDataView.Table.Rows[temphtItemsListCount][tempStr1[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            newURL = htItemsTablinkUrl[htItemsIndex].ToString();
                                        }

                                        // The window name is "showx" plus a random digit from 0 to
                                        // 9, as in href3.
                                        Random rad3 = new Random();
                                        string newOpen3 = "window.open('" + newURL.ToString() + "','showx" + rad3.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                        rad3 = null;

                                        sbBuilder.Append(" <A  href=# onclick=\"" + newOpen3 + "\" class=\"linkdetail\" >" + System.Web.HttpUtility.HtmlEncode(MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString()) + "</A>&nbsp;");
                                        break;
                                    // datetime: the cell text is parsed with DateTime.Parse and
                                    // written as yyyy-MM-dd HH:mm in 24-hour form, so 2:05 PM
                                    // becomes 14:05. A database null gives an empty string; that,
                                    // or any other non-date text, throws FormatException, which
                                    // ends the list and is logged.
                                    case "datetime":
                                        newURL = (DateTime.Parse(MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString())).ToString("yyyy-MM-dd HH:mm");
                                        sbBuilder.Append(newURL.ToString() + "&nbsp;");
                                        break;
                                    // date: parsed the same way and written as yyyy-MM-dd, with
                                    // the time dropped.
                                    case "date":
                                        newURL = (DateTime.Parse(MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString())).ToString("yyyy-MM-dd");
                                        sbBuilder.Append(newURL.ToString() + "&nbsp;");
                                        break;
                                    // checkbox: the field value becomes both the name suffix and
                                    // the value. Example: value 42 gives name='checkbox42'
                                    // value="42", so each row's box posts under its own name
                                    // within the form.
                                    case "checkbox":
                                        newURL = "<input type=checkbox name='checkbox" + MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString() + "' value=\"" + MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString() + "\">";
                                        sbBuilder.Append(newURL.ToString() + "&nbsp;");
                                        break;
                                    // file: showAttFile is called with an empty string. Its return
                                    // value, if any, is not appended here, so this method writes
                                    // nothing into the cell.
                                    case "file":
                                        showAttFile("");
                                        break;
                                    // new: the unread flag is read from the field of the
                                    // second-to-last configured column (index Columns.Count - 2),
                                    // not from this one. When that value equals 未读, a new-item
                                    // icon comes first, then this column's own encoded value, or a
                                    // space when it is empty. With fewer than two result columns
                                    // the index is -1 and the array access throws.
                                    case "new":
                                        //查看信息时候是否阅读
                                        if (MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[MyDataView.Table.Columns.Count - 2].ToString()].ToString() == "未读")
                                        {
                                            sbBuilder.Append("<img border=0 src=\"images/new_1.gif\">");//未阅读信息
                                        }
                                        if (MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString() != "")
                                        {
                                            sbBuilder.Append(System.Web.HttpUtility.HtmlEncode(MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString()) + "&nbsp;");
                                        }
                                        else
                                        {
                                            sbBuilder.Append("&nbsp;");
                                        }
                                        break;
                                    // attach: the mail icon is written whatever the field holds,
                                    // and the value itself is not shown.
                                    case "attach":
                                        sbBuilder.Append("<img border=0 src=\"images/mail.gif\">");//邮件中附件显示
                                        break;
                                    // status: the value is HTML-encoded and written even when
                                    // empty.
                                    case "status":
                                        sbBuilder.Append(System.Web.HttpUtility.HtmlEncode(MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString()) + "&nbsp;");
                                        break;
                                    // No link type: the HTML-encoded value, or a non-breaking
                                    // space when the value is empty.
                                    case "":
                                        if (MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString() != "")
                                        {
                                            sbBuilder.Append(System.Web.HttpUtility.HtmlEncode(MyDataView.Table.Rows[temphtItemsListCount][htItemsTabfield[htItemsIndex].ToString()].ToString()) + "&nbsp;");
                                        }
                                        else
                                        {
                                            sbBuilder.Append("&nbsp;");
                                        }
                                        break;
                                }
                                sbBuilder.Append("</td>");
                            }
                            sbBuilder.Append("</tr>");
                        }
                        // Closes the data table; the pager follows when there is at least one
                        // page.
                        sbBuilder.Append("</table>");

                        //设置分页显示
                        if (numCount > 0)
                        {
                            // Pager row, right-aligned under the list: first, previous, next and
                            // last links plus a go-to-page box.
                            sbBuilder.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                            sbBuilder.Append("<tr> <td align=\"right\">");
                            string url1 = "";
                            string url2 = "";
                            string url3 = "";
                            string url4 = "";
                            string url5 = "";
                            string url6 = "";
                            string url7 = "";
                            string url8 = "";
                            string url = "";

                            // The pager base is built from _webPath the same way as the sort
                            // links: curpage and anything after it is cut, then "&" or "?" is
                            // added.
                            tempPosURL = _webPath.IndexOf("?");
                            if (int.Parse(tempPosURL.ToString()) > 0)
                            {
                                tempPosURL = _webPath.IndexOf("curpage");
                                if (int.Parse(tempPosURL.ToString()) > 0)
                                {
                                    tempPosURL = _webPath.IndexOf("curpage");
                                    int tempPos2;
                                    tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                    url = _webPath.Substring(0, tempPos2) + "&";
                                }
                                else
                                {
                                    url = _webPath.ToString() + "&";
                                }
                            }
                            else
                            {
                                url = _webPath.ToString() + "?";
                            }
                            // After a submitted search, each link starts with "&curpage=", and
                            // without one with "curpage=". The four targets are page 1,
                            // pageCurrent - 1, pageCurrent + 1 and numCount, each followed by the
                            // URL-encoded filter. Example: page 2 of 3 gives curpage values 1, 1,
                            // 3 and 3.
                            if (searchTextStart != "" || sqlOrders0 != "")
                            {
                                // A base holding search_con is cut off before it, together with
                                // everything after it. Both branches then append the same
                                // parameters.
                                tempPosURL = url.IndexOf("search_con");
                                if (int.Parse(tempPosURL.ToString()) > 0)
                                {
                                    tempPosURL = url.IndexOf("search_con");
                                    int tempPos2;
                                    tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                    url = url.Substring(0, tempPos2);
                                    url1 = url + "&curpage=1&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url2 = url + "&curpage=" + (pageCurrent - 1) + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url3 = url + "&curpage=" + (pageCurrent + 1) + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url4 = url + "&curpage=" + numCount + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                }
                                else
                                {
                                    url1 = url + "&curpage=1&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url2 = url + "&curpage=" + (pageCurrent - 1) + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url3 = url + "&curpage=" + (pageCurrent + 1) + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url4 = url + "&curpage=" + numCount + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                }

                                // orders is tested on the shared base url, not on the four links,
                                // so either all four get the current order or none does.
                                tempPosURL = url.IndexOf("orders");
                                if (int.Parse(tempPosURL.ToString()) > 0)
                                {
                                }
                                else
                                {
                                    url1 = url1 + "&orders=" + HttpUtility.UrlEncode(sqlOrders.ToString()) + "&";
                                    url2 = url2 + "&orders=" + HttpUtility.UrlEncode(sqlOrders.ToString()) + "&";
                                    url3 = url3 + "&orders=" + HttpUtility.UrlEncode(sqlOrders.ToString()) + "&";
                                    url4 = url4 + "&orders=" + HttpUtility.UrlEncode(sqlOrders.ToString()) + "&";
                                }
                                // The four links share one base, so testing url1 alone decides
                                // whether issubmitlink is added to each of them.
                                tempPosURL = url1.IndexOf("issubmitlink");
                                if (int.Parse(tempPosURL.ToString()) > 0)
                                {
                                }
                                else
                                {
                                    url1 = url1 + "issubmitlink=submit&";
                                    url2 = url2 + "issubmitlink=submit&";
                                    url3 = url3 + "issubmitlink=submit&";
                                    url4 = url4 + "issubmitlink=submit&";
                                }

                            }
                            else
                            {
                                // Without a submitted search the parameters are the same, but
                                // issubmitlink is not added. Example: base "list.aspx?" on page 2
                                // of 3, with no filter and no order, gives url3
                                // "list.aspx?curpage=3&search_con=&orders=&".
                                tempPosURL = url.IndexOf("search_con");
                                if (int.Parse(tempPosURL.ToString()) > 0)
                                {
                                    tempPosURL = url.IndexOf("search_con");
                                    int tempPos2;
                                    tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                    url = url.Substring(0, tempPos2);
                                    url1 = url + "curpage=1&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url2 = url + "curpage=" + (pageCurrent - 1) + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url3 = url + "curpage=" + (pageCurrent + 1) + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url4 = url + "curpage=" + numCount + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                }
                                else
                                {
                                    url1 = url + "curpage=1&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url2 = url + "curpage=" + (pageCurrent - 1) + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url3 = url + "curpage=" + (pageCurrent + 1) + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                    url4 = url + "curpage=" + numCount + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&";
                                }


                                tempPosURL = url.IndexOf("orders");
                                if (int.Parse(tempPosURL.ToString()) > 0)
                                {
                                }
                                else
                                {
                                    url1 = url1 + "orders=" + HttpUtility.UrlEncode(sqlOrders.ToString()) + "&";
                                    url2 = url2 + "orders=" + HttpUtility.UrlEncode(sqlOrders.ToString()) + "&";
                                    url3 = url3 + "orders=" + HttpUtility.UrlEncode(sqlOrders.ToString()) + "&";
                                    url4 = url4 + "orders=" + HttpUtility.UrlEncode(sqlOrders.ToString()) + "&";
                                }
                            }
                            // Each link wraps a small arrow image; the image titles read first
                            // page, previous page, next page and last page.
                            url5 = "<a href=\"" + url1.ToString() + "\"><img src='images/first.gif' border=0  width='8' height='8'  title='第一页' ></a>&nbsp;";
                            url6 = "<a href=\"" + url2.ToString() + "\"><img src='images/pre.gif' border=0  width='8' height='8'  title='上页' ></a>&nbsp;";
                            url7 = "<a href=\"" + url3.ToString() + "\"><img src='images/next.gif' border=0  width='8' height='8'  title='下页' ></a>&nbsp;";
                            url8 = "<a href=\"" + url4.ToString() + "\"><img src='images/last.gif' border=0  width='8' height='8'  title='最后页' ></a>&nbsp;";
                            // On page 1, the first and previous images are written without links;
                            // on the last page, the next and last images are. Example: a single
                            // page gives four plain images. A page number beyond numCount leaves
                            // all four linked.
                            if (pageCurrent == 1)
                            {
                                url5 = "<img src='images/first.gif' border=0  width='8' height='8'  title='第一页' >&nbsp;";
                                url6 = "<img src='images/pre.gif' width='8' height='8'   title='上页'>&nbsp;";
                            }
                            if (numCount == pageCurrent)
                            {
                                url7 = "<img src='images/next.gif' border=0  width='8' height='8'  title='下页' >&nbsp;";
                                url8 = "<img src='images/last.gif' border=0  width='8' height='8'  title='最后页' >&nbsp;";
                            }
                            //指定页
                            string go_page;
                            go_page = "";
                            // Shows the current page, an empty text box named curpage (at most
                            // three characters) and the total number of pages. Submitting the form
                            // posts that box to the action URL.
                            go_page = "&nbsp;第&nbsp;" + pageCurrent + "&nbsp;页&nbsp;转 <input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">页/" + numCount + "页";
                            sbBuilder.Append(url5.ToString() + "&nbsp;" + url6.ToString() + "&nbsp;" + url7.ToString() + "&nbsp;" + url8.ToString() + "&nbsp;" + go_page.ToString() + "&nbsp;");
                            sbBuilder.Append("</td>");
                            sbBuilder.Append("</tr>");
                            sbBuilder.Append("</table>");
                            sbBuilder.Append("");
                        }
                    }
                    else
                    {
                        // Empty result: only the header row is drawn, with the same column parsing
                        // and sort links, followed by a no-data notice and a one-pixel divider.
                        sbBuilder.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
                        sbBuilder.Append("<tr class = \"trback\"> ");
                        for (temphtItemsListCount = 0; temphtItemsListCount < _htItems.Count; temphtItemsListCount++)
                        {
                            // As in the data branch, the as cast yields null for an entry that is
                            // not a Hashtable, and the foreach then throws.
                            Hashtable tempht3 = _htItems[temphtItemsListCount] as Hashtable;
                            foreach (object auto_value in tempht3)
                            {
                                de = (DictionaryEntry)auto_value;
                                strKey = de.Key.ToString();
                                switch (strKey)
                                {
                                    case "tableWidth":
                                        htItemsTabWidth[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                    case "showFieldName":
                                        htItemsTabCaptionName[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                    case "showFieldValue":
                                        htItemsTabfield[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                    case "linkType":
                                        htItemsTabType[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                    case "linkUrl":
                                        htItemsTablinkUrl[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                    case "order":
                                        htItemstagLink[temphtItemsListCount] = de.Value.ToString();
                                        break;
                                }
                            }
                            // Same base-URL rule as the data branch header.
                            newURL = "";
                            tempPosURL = _webPath.IndexOf("?");
                            if (int.Parse(tempPosURL.ToString()) > 0)
                            {
                                tempPosURL = _webPath.IndexOf("curpage");
                                if (int.Parse(tempPosURL.ToString()) > 0)
                                {
                                    tempPosURL = _webPath.IndexOf("curpage");
                                    int tempPos2;
                                    tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                    newURL = _webPath.Substring(0, tempPos2) + "&";
                                }
                                else
                                {
                                    newURL = _webPath.ToString() + "&";
                                }
                            }
                            else
                            {
                                newURL = _webPath.ToString() + "?";
                            }
                            //设置排序标志
                            if (htItemstagLink[temphtItemsListCount].ToString() != "f")
                            {
                                // Same test for the current sort column as in the data branch.
                                tempPosURL = sqlOrders.IndexOf(" " + htItemsTabfield[temphtItemsListCount].ToString());
                                if (int.Parse(tempPosURL.ToString()) > 0)
                                {
                                    tempPosURL = sqlOrders.IndexOf("asc");
                                    if (int.Parse(tempPosURL.ToString()) > 0)
                                    {
                                        newURL = newURL + "&curpage=1";
                                        // In this branch, after a submitted search, an empty
                                        // "search_con=&" already in the URL is filled in place
                                        // with the current filter; otherwise the cut-and-append
                                        // rules of the data branch apply. Without a submitted
                                        // search, the link carries only curpage=1, with no filter
                                        // and no orders.
                                        if (searchTextStart != "" || sqlOrders0 != "")
                                        {
                                            tempPosURL = newURL.IndexOf("search_con=&");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                                // Replace changes every "search_con=&" in the URL.
                                                // In this case no orders value is added, only
                                                // issubmitlink below.
                                                newURL = newURL.Replace("search_con=&", "search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&");
                                            }
                                            else
                                            {
                                                tempPosURL = newURL.IndexOf("search_con");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                    tempPosURL = newURL.IndexOf("search_con");
                                                    int tempPos2;
                                                    tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                                    newURL = newURL.Substring(0, tempPos2);
                                                    newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());

                                                    tempPosURL = newURL.IndexOf("orders");
                                                    if (int.Parse(tempPosURL.ToString()) > 0)
                                                    {
                                                    }
                                                    else
                                                    {
                                                        newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " desc");
                                                    }
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                                                }
                                                tempPosURL = newURL.IndexOf("orders");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " desc");
                                                }
                                            }
                                            tempPosURL = newURL.IndexOf("issubmitlink");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                newURL = newURL + "&issubmitlink=submit";
                                            }
                                        }
                                        // Same descending-arrow anchor as in the data branch.
                                        newURL = "<a  href=\"" + newURL + "\">" + htItemsTabCaptionName[temphtItemsListCount] + "</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
                                    }
                                    else
                                    {
                                        tempPosURL = sqlOrders.IndexOf("desc");
                                        if (int.Parse(tempPosURL.ToString()) > 0)
                                        {
                                            newURL = newURL + "&curpage=1";
                                            if (searchTextStart != "" || sqlOrders0 != "")
                                            {
                                                tempPosURL = newURL.IndexOf("search_con=&");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                    newURL = newURL.Replace("search_con=&", "search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&");
                                                }
                                                else
                                                {
                                                    tempPosURL = newURL.IndexOf("search_con");
                                                    if (int.Parse(tempPosURL.ToString()) > 0)
                                                    {
                                                        tempPosURL = newURL.IndexOf("search_con");
                                                        int tempPos2;
                                                        tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                                        newURL = newURL.Substring(0, tempPos2);
                                                        newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());

                                                        tempPosURL = newURL.IndexOf("orders");
                                                        if (int.Parse(tempPosURL.ToString()) > 0)
                                                        {
                                                        }
                                                        else
                                                        {
                                                            newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                                                    }
                                                    tempPosURL = newURL.IndexOf("orders");
                                                    if (int.Parse(tempPosURL.ToString()) > 0)
                                                    {
                                                    }
                                                    else
                                                    {
                                                        newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                                    }
                                                }
                                                tempPosURL = newURL.IndexOf("issubmitlink");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&issubmitlink=submit";
                                                }
                                            }
                                            newURL = "<a  href=\"" + newURL + "\">" + htItemsTabCaptionName[temphtItemsListCount] + "</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
                                        }
                                    }
                                }
                                else
                                {
                                    // A sortable column that is not the current sort column links
                                    // to ascending order on page 1, with the filter rules above
                                    // when a search was submitted.
                                    newURL = newURL + "&curpage=1";
                                    if (searchTextStart != "" || sqlOrders0 != "")
                                    {
                                        tempPosURL = newURL.IndexOf("search_con=&");
                                        if (int.Parse(tempPosURL.ToString()) > 0)
                                        {
                                            newURL = newURL.Replace("search_con=&", "search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString()) + "&");
                                        }
                                        else
                                        {
                                            tempPosURL = newURL.IndexOf("search_con");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                                tempPosURL = newURL.IndexOf("search_con");
                                                int tempPos2;
                                                tempPos2 = int.Parse(tempPosURL.ToString()) - 1;
                                                newURL = newURL.Substring(0, tempPos2);
                                                newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());

                                                tempPosURL = newURL.IndexOf("orders");
                                                if (int.Parse(tempPosURL.ToString()) > 0)
                                                {
                                                }
                                                else
                                                {
                                                    newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                                }
                                            }
                                            else
                                            {
                                                newURL = newURL + "&search_con=" + HttpUtility.UrlEncode(sqlConditionsSkin.ToString());
                                            }
                                            tempPosURL = newURL.IndexOf("orders");
                                            if (int.Parse(tempPosURL.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                newURL = newURL + "&orders=" + HttpUtility.UrlEncode(" order by " + htItemsTabfield[temphtItemsListCount].ToString() + " asc");
                                            }
                                        }
                                        tempPosURL = newURL.IndexOf("issubmitlink");
                                        if (int.Parse(tempPosURL.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            newURL = newURL + "&issubmitlink=submit";
                                        }
                                    }
                                    newURL = "<a  href=\"" + newURL + "\">" + htItemsTabCaptionName[temphtItemsListCount].ToString() + "</a>";
                                }
                            }
                            else
                            {
                                newURL = htItemsTabCaptionName[temphtItemsListCount];
                            }

                            if (temphtItemsListCount == _htItems.Count - 1) //判断是否是最后一个值
                            {
                                sbBuilder.Append("<td  width=\"" + htItemsTabWidth[temphtItemsListCount] + "\" height=24 class=\"trwhiteend\" align=center>");
                            }
                            else
                            {
                                // In this branch, header cells other than the last use class
                                // tdboxblack instead of tdblack.
                                sbBuilder.Append("<td  width=\"" + htItemsTabWidth[temphtItemsListCount] + "\" height=24 class=\"tdboxblack\" align=center>");
                            }
                            sbBuilder.Append(newURL.ToString());
                            sbBuilder.Append("</td>");
                        }
                        sbBuilder.Append("</tr> ");
                        sbBuilder.Append("</table>");
                        // The notice says no matching information was found. The table after it
                        // draws a one-pixel line from images/dit.gif on a blue background.
                        sbBuilder.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");
                        sbBuilder.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                        sbBuilder.Append("\t<tr>");
                        sbBuilder.Append("\t\t<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
                        sbBuilder.Append("\t</tr>");
                        sbBuilder.Append("</table> ");
                        sbBuilder.Append("");
                    }
                    // Closes the outer cell and row that were opened before the branch.
                    sbBuilder.Append("</td>");
                    sbBuilder.Append("</tr>\t");
                    // The current filter is posted back in a hidden search_con field,
                    // attribute-encoded, so a go-to-page submit carries it to the next request.
                    // The field is written after both the data branch and the empty branch.
                    sbBuilder.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(sqlConditionsSkin.ToString()) + "\">");
                    sbBuilder.Append("</table>");
                    sbBuilder.Append("</form>");
                    // The client script from JavaScript gets the page count and the page path, and
                    // it follows the form in the output.
                    sbBuilder.Append(JavaScript(numCount.ToString(), _webPath.ToString()));
                    // On success, objects are disposed and the connection is closed. myDb is then
                    // set to null so the finally block does not close it a second time.
                    MyDataView.Dispose();
                    MyDataSet.Clear();
                    MyDataSet.Dispose();
                    MyDataAdapter.Dispose();
                    MyCommand.Dispose();
                    myDb.closeDB();
                    myDb = null;

                }
                catch (Exception e)
                {
                    // The log entry holds the exception source and message and the caller's
                    // original SQL, not the rebuilt newSql. The exception is not rethrown, and the
                    // method goes on to return the markup built so far.
                    string LogTitle = "显示数据列表";
                    string LogInf = "显示数据列表出错![" + e.Source + "][" + e.Message + "]sql语句:" + _mySql.ToString() + "";
                    Log.addErrLog(LogTitle, LogInf);
                }
                finally
                {
                    // Closes the connection when an exception stopped the success path before it
                    // did so; after success, myDb is already null.
                    if (myDb != null)
                    {
                        myDb.closeDB();
                    }
                }
                // Returns the full list, or after an exception the markup appended up to that
                // point, which can end inside tags that are still open.
                return sbBuilder.ToString();
            }
        }
    }
}
