/*
 * Renders one page of a SELECT query as an HTML list with sortable headers, clickable rows, a
 * record count and a pager, and returns the markup as a string. If the registration check fails,
 * it returns only a notice carrying the encoded hardware number. Request values become a search
 * fragment and a sort clause, which are spliced into the caller's SQL text. That text is then cut
 * back into table, fields, order column and filter for the stored procedure Paging, called first
 * for the total and then for the page rows. Column definitions in _htItems drive header links and
 * cell rendering, and exceptions are logged before the partial HTML is returned.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Text;
using System.Configuration;
using System.Collections;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using larkReg;
using larkLic;

namespace priroren
{
	public partial class DataGridPager_v21
	{
        /// <summary>
        /// _mySql is a SELECT, optionally with where, group by and order by. _pageSize is both the
        /// page size sent to Paging and the divisor for the page count, so 0 makes that division
        /// throw (if the procedure call has not already failed) before any HTML is written, and an
        /// empty string is returned. _webPath is the list URL every link is built from, and
        /// _btnText is inserted as raw HTML beside the count. _htItems holds one Hashtable per
        /// column, and the last column's showFieldValue must name the key column used in each row's
        /// selectRecord call.
        /// </summary>
        public string datagrid_show_selectRecord(string _titleName, string _mySql, int _pageSize, string _webPath, string _btnText, ArrayList _htItems, string _tableWidth, Hashtable _htItemsRequest)
        {
            enCodeClass my_enCode = new enCodeClass();
            LicClass my_Lic = new LicClass();
            
            bool isReg = false;
            #region "获取硬件号,判断是否注册  "

            // The drive serial goes through enCodeValue, which takes its argument by ref as
            // object, so the string is boxed into temp first. The returned value is only what an
            // unregistered user sees; IsReg alone decides the branch.
            string machinesn = my_enCode.DriveSerial();

            object temp = machinesn;
            machinesn = my_enCode.enCodeValue(ref temp);
            isReg = my_Lic.IsReg();

            my_Lic = null;
            my_enCode = null;
            #endregion
            // When not registered, no request value is read and no database call is made; the
            // caller gets just this notice with the encoded hardware number shown in red.
            if (isReg == false)
            {
                return "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>" + machinesn.ToString() + "</font><br>联系人：王先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!";
            }
            else
            {
                #region "变量声明 (SQL语句)"

                // Six parallel arrays, one slot per column index j of _htItems, hold that column's
                // label, result field name, link spec, width, link type and order flag. The header
                // loop fills them from the column Hashtables after the reset loop has set every
                // slot to an empty string, so a missing key reads as empty.
                string[] sFieldName = new string[_htItems.Count];
                string[] sFieldValue = new string[_htItems.Count];
                string[] sFieldLinkUrl = new string[_htItems.Count];
                string[] sFieldtableWidth = new string[_htItems.Count];
                string[] sFieldLinkType = new string[_htItems.Count];
                string[] sFieldOrder = new string[_htItems.Count];
                // mydatacount is the 1-based page number sent as @PageIndex and used in the pager
                // links; it stays 1 unless curpage parses.
                int mydatacount = 1;
                #endregion

                #region "传入变量"
                // searchTem carries a condition built on an earlier request (search_con), and
                // conditionField is a newly submitted filter (s_field). searchCondition and
                // issubmit matter only as empty or not. searchCon is the final fragment spliced
                // into the SQL and echoed into every link.
                string orders = "";
                string searchCon = "";
                string searchTem = "";
                string conditionField = "";
                string searchCondition = "";
                string searchText = "";
                string curPage = "";
                string strOrders = "";
                string issubmit = "";
                string issubmitlink = "";
                #endregion

                // Only the listed keys are read; others are ignored, and an absent key leaves its
                // variable empty. Values are converted with ToString, so a null value would throw,
                // and since this runs before the try block, that exception reaches the caller.
                foreach (DictionaryEntry newItem in _htItemsRequest)
                {
                    string requestKey = newItem.Key.ToString();
                    switch (requestKey)
                    {
                        case "issubmitlink":
                            issubmitlink = newItem.Value.ToString();
                            break;
                        case "issubmit":
                            issubmit = newItem.Value.ToString();
                            break;
                        case "search_con":
                            searchTem = newItem.Value.ToString();
                            break;
                        case "s_field":
                            // A trailing ' and' is removed so the filter can be wrapped in
                            // parentheses. For 'a=1 and b=2 and', ' and' appears after position 0
                            // and the text from its last occurrence trims to 'and', so the last
                            // four characters are cut, giving 'a=1 and b=2'. A value without a
                            // trailing connector is kept whole.
                            if (newItem.Value.ToString().Length > 0)
                            {
                                string myStr = newItem.Value.ToString();
                                int intI = myStr.IndexOf(" and");
                                if (intI > 0 && myStr.Substring(myStr.LastIndexOf(" and")).Trim() == "and")
                                {
                                    conditionField = newItem.Value.ToString().Substring(0, newItem.Value.ToString().Length - 4);
                                }
                                else
                                {
                                    conditionField = newItem.Value.ToString();
                                }
                            }
                            break;
                        case "s_condition":
                            searchCondition = newItem.Value.ToString();
                            break;
                        case "search":
                            searchText = newItem.Value.ToString();
                            break;
                        case "curpage":
                            curPage = newItem.Value.ToString();
                            break;
                        case "orders":
                            strOrders = newItem.Value.ToString();
                            break;

                    }
                }

                // searchCon is chosen from three inputs. With no carried search_con, a new filter
                // f gives '  Where (f)' and no filter gives nothing. With search_con and an
                // s_condition value, f is added to the carried text as '   and (f)', and without f
                // the whole condition is dropped. With search_con but no s_condition, an empty
                // issubmit keeps the carried text unchanged, as when paging, while a submitted
                // form starts over as '   where (f)' or nothing.
                if (searchTem.ToString() == "")
                {
                    if (conditionField.ToString() != "")
                    {
                        searchCon = "  Where (" + conditionField.ToString() + ")";
                    }
                    else
                    {
                        searchCon = "";
                    }
                }
                else
                {
                    if (searchCondition != "")
                    {
                        if (conditionField.ToString() != "")
                        {
                            searchCon = searchTem + "   and (" + conditionField.ToString() + ")";
                        }
                        else
                        {
                            searchCon = "";
                        }
                    }
                    else
                    {
                        if (issubmit == "")
                        {
                            searchCon = searchTem.ToString();
                        }
                        else
                        {
                            if (conditionField.ToString() != "")
                            {
                                searchCon = "   where (" + conditionField.ToString() + ")";
                            }
                            else
                            {
                                searchCon = "";
                            }
                        }
                    }
                }
                // A non-empty result must pass DataGridPager.IsSearchCondition; if it is rejected,
                // the list is shown unfiltered instead of failing.
                if (searchCon != "" && !DataGridPager.IsSearchCondition(searchCon))
                {
                    searchCon = "";
                }


                // A curpage that does not parse falls back to page 1; any parsed integer,
                // including 0 or a negative one, is passed on unchanged.
                if (curPage == "")
                {
                    mydatacount = 1;
                }
                else
                {
                    if (!int.TryParse(curPage, out mydatacount)) mydatacount = 1;
                }

                // The requested sort clause replaces the query's own order by later, and only if
                // DataGridPager.IsOrderBy accepts it.
                if (strOrders.ToString() == "")
                {
                    orders = "";
                }
                else
                {
                    orders = strOrders.ToString();
                }
                #region "解析非数据库SQL"
                string Order = "";

                int i = -1, j = 0;

                // _mySql is split at the first 'group by ' found case-insensitively. The part
                // before it, lowercased, goes into _mySqlwhere, while the tail from 'group by'
                // keeps its case in _mySqlgroup. A match at position 0 counts as no match, because
                // the test is i > 0.
                i = _mySql.ToLower().IndexOf("group by ");
                string _mySqlgroup = "";
                string _mySqlwhere = "";

                if (i > 0)
                {
                    _mySqlwhere = _mySql.ToLower().Substring(0, i);
                    _mySqlgroup = _mySql.Substring(i, _mySql.Length - i);
                }

                // If group by did not already set the head, an order by splits the query the same
                // way: the lowercased head becomes _mySqlwhere and the original-case tail, such as
                // 'order by id desc', becomes Order. With neither clause, the whole query,
                // lowercased, is the head.
                i = _mySql.ToLower().IndexOf("order by ");

                if (i > 0)
                {
                    if (_mySqlwhere == "")
                    {
                        _mySqlwhere = _mySql.ToLower().Substring(0, i);
                    }
                    Order = _mySql.Substring(i, _mySql.Length - i);
                }
                else
                {
                    if (_mySqlwhere == "")
                    {
                        _mySqlwhere = _mySql.ToLower().ToString();
                    }
                }

                // A request sort that passes IsOrderBy replaces Order entirely, so the query's own
                // order by is dropped for that request.
                if (orders.ToString() != "" && DataGridPager.IsOrderBy(orders))
                {
                    Order = orders.ToString();
                }
                // The head is split at its first 'where '. For 'select id,name from t where a=1 '
                // this gives _Fieldname 'select id,name from t ' and _Where 'a=1  ', which is the
                // text after the keyword plus one space.
                i = _mySqlwhere.IndexOf("where ");
                string _Fieldname = "";
                string _Where = "";
                if (i > 0)
                {
                    _Fieldname = _mySqlwhere.Substring(0, i);
                    _Where = _mySqlwhere.Substring(i + 6, _mySqlwhere.Length - i - 6) + " ";
                }
                else
                {
                    _Fieldname = _mySqlwhere.ToString();
                }
                string _mySql1 = "";
                // If searchCon contains 'where ' after its first character, as the Where/where
                // forms and a carried condition extended with and do, the query filter is joined
                // after it with ' and '. Otherwise searchCon, empty or not, follows the query
                // filter. Example: _Fieldname 'select id,name from t ', searchCon '  Where
                // (name=1)', _Where 'a=1  ' and Order 'order by id desc' give 'select id,name from
                // t   Where (name=1) and a=1    order by id desc'.
                if (_Where != "")
                {
                    if (searchCon.ToLower().IndexOf("where ") > 0)
                    {
                        _mySql1 = _Fieldname + searchCon.ToString() + " and " + _Where + " " + _mySqlgroup + " " + Order;
                    }
                    else
                    {
                        _mySql1 = _Fieldname + " where " + _Where + searchCon.ToString() + "  " + _mySqlgroup + " " + Order;
                    }
                }
                else
                {
                    // When the query has no filter of its own, searchCon alone supplies the where
                    // clause, if there is one.
                    _mySql1 = _Fieldname + searchCon.ToString() + "  " + _mySqlgroup + " " + Order;
                }

                #endregion
                // Every column slot is reset to an empty string before the header loop fills it,
                // so later ToString calls and comparisons on these arrays do not meet null.
                for (j = 0; j < _htItems.Count; j++)
                {
                    sFieldName[j] = "";
                    sFieldValue[j] = "";
                    sFieldLinkUrl[j] = "";
                    sFieldtableWidth[j] = "";
                    sFieldLinkType[j] = "";
                    sFieldOrder[j] = "";
                }

                string nextPageUrl1 = "";
                StringBuilder Sb_html = new StringBuilder();
                // Declared outside the try so the finally block can close a connection left open
                // by an exception. The normal path nulls it after disposing, which makes the
                // finally a no-op.
                SqlConnection MyConnection = null;
                try
                {
                    #region "C#写的连接数据库的类库"

                    // ***** Configuration Settings.
                    string cnStr = ConfigurationManager.AppSettings["ConnectionString"];
                    // The connection string comes from the ConnectionString app setting.
                    MyConnection = new SqlConnection();
                    MyConnection.ConnectionString = cnStr;
                    MyConnection.Open();

                    SqlCommand MyCommand = new SqlCommand();
                    MyCommand.Connection = MyConnection;
                    // One command object serves both calls to the stored procedure Paging. As used
                    // here, with @GetRecordCount 1 its first row must have a Total column, read as
                    // the record count. With 0, the rows it returns are rendered as the list, each
                    // read by the field names in the column settings.
                    MyCommand.CommandType = CommandType.StoredProcedure;
                    MyCommand.CommandText = "Paging";

                    string tableName = "";	//表名
                    string showFields = "";	//字段名（主键在最前面，用“,”符号分开）
                    string orderFields = "";	//升序关键字(除去Order by )
                    string strWhere = "";	//查询条件
                    int pageSize = _pageSize;
                    int GetRecordCount = 1;
                    int orderType = 0;
                    int GetPageCount = 0;
                    int PageCount = 0;
                    int o = 0;

                    // The merged SQL is now taken apart into Paging's parameters. With an order
                    // by, the lowercased text before it becomes the working string and the text
                    // after it becomes the order field. Only the part before the first ' asc' is
                    // kept, with direction 0; failing that, the part before the first ' desc',
                    // with direction 1. For '... order by id desc' this gives orderFields 'id' and
                    // orderType 1.
                    o = _mySql1.ToLower().IndexOf("order by ");
                    if (o > 0)
                    {
                        tableName = _mySql1.ToLower().Substring(0, o);
                        orderFields = _mySql1.Substring(o + 9, _mySql1.Length - o - 9);
                        o = orderFields.ToLower().IndexOf(" asc");
                        if (o > 0)
                        {
                            orderFields = orderFields.Substring(0, o);
                            orderType = 0;
                        }
                        else
                        {
                            o = orderFields.ToLower().IndexOf(" desc");
                            if (o > 0)
                            {
                                orderFields = orderFields.Substring(0, o);
                                orderType = 1;
                            }
                            else
                            {
                                orderFields = orderFields.ToString();
                                orderType = 0;
                            }
                        }
                    }
                    else
                    {
                        // Without an order by, the first selected field becomes the ascending
                        // order column. 'select id,name from t' is cut at its first comma to
                        // 'select id', and the 'select ' prefix is removed, giving 'id'. If the
                        // text has no comma, orderFields stays empty.
                        tableName = _mySql1.ToLower();
                        o = tableName.ToLower().IndexOf(",");
                        if (o > 0)
                        {
                            orderFields = tableName.ToLower().Substring(0, o);
                            o = orderFields.ToLower().IndexOf("select ");
                            if (o == 0)
                            {
                                orderFields = orderFields.ToLower().Substring(7, orderFields.Length - 7);
                            }
                            else
                            {
                                orderFields = orderFields.ToLower().Substring(o + 7, orderFields.Length - o - 7);
                            }
                        }
                        orderType = 0;
                    }

                    o = 0;
                    // The working string is split at its first ' where ' into filter and
                    // remainder; both come from lowercased text, so strWhere is lowercase.
                    // Continuing the example, 'select id,name from t   where (name=1) and a=1    '
                    // yields strWhere '(name=1) and a=1    ' and leaves 'select id,name from t  '.
                    o = tableName.ToLower().IndexOf(" where ");
                    if (o > 0)
                    {
                        strWhere = tableName.Substring(o + 7, tableName.Length - o - 7);
                        tableName = tableName.ToLower().Substring(0, o);
                    }
                    else
                    {
                        tableName = tableName.ToLower();
                    }

                    o = 0;
                    // ' from ' then separates the select list from the table part: 'select id,name
                    // from t  ' gives showFields 'select id,name' and tableName 't  '. The next
                    // step drops the leading 'select ', leaving 'id,name'.
                    o = tableName.ToLower().IndexOf(" from ");

                    if (o > 0)
                    {
                        showFields = tableName.ToLower().Substring(0, o);
                        tableName = tableName.Substring(o + 6, tableName.Length - o - 6);
                    }
                    else
                    {
                        showFields = tableName.ToLower();
                    }

                    o = 0;
                    o = showFields.ToLower().IndexOf("select ");
                    if (o == 0)
                    {
                        showFields = showFields.ToLower().Substring(7, showFields.Length - 7);
                    }
                    else
                    {
                        showFields = showFields.ToLower().Substring(o + 7, showFields.Length - o - 7);
                    }
                    // The first call asks only for the record count.
                    GetRecordCount = 1;

                    MyCommand.Parameters.Add("@tableName", SqlDbType.VarChar);
                    MyCommand.Parameters["@tableName"].Value = tableName;
                    MyCommand.Parameters.Add("@showFields", SqlDbType.VarChar);
                    MyCommand.Parameters["@showFields"].Value = showFields;
                    MyCommand.Parameters.Add("@orderField", SqlDbType.VarChar);
                    MyCommand.Parameters["@orderField"].Value = orderFields;
                    MyCommand.Parameters.Add("@PageSize", SqlDbType.Int);
                    MyCommand.Parameters["@PageSize"].Value = pageSize;
                    MyCommand.Parameters.Add("@PageIndex", SqlDbType.Int);
                    MyCommand.Parameters["@PageIndex"].Value = mydatacount;
                    MyCommand.Parameters.Add("@GetRecordCount", SqlDbType.Int);
                    MyCommand.Parameters["@GetRecordCount"].Value = GetRecordCount;
                    MyCommand.Parameters.Add("@OrderType", SqlDbType.Int);
                    MyCommand.Parameters["@OrderType"].Value = orderType;
                    MyCommand.Parameters.Add("@strWhere", SqlDbType.VarChar);
                    MyCommand.Parameters["@strWhere"].Value = strWhere;

                    GetPageCount = 0;
                    PageCount = 0;
                    // The parameters are cleared right after ExecuteReader so the same command can
                    // be refilled with the same names for the page query.
                    SqlDataReader Reader = MyCommand.ExecuteReader();
                    MyCommand.Parameters.Clear();
                    // GetPageCount holds the total record count, not a page count. If the
                    // procedure returns no row, it stays 0 and the no-data panel is shown. A Total
                    // that is not an integer string makes int.Parse throw into the catch.
                    if (Reader.Read())
                    {
                        GetPageCount = int.Parse(Reader["Total"].ToString());
                    }

                    // The reader must be closed before the command runs again on this connection,
                    // because an open reader blocks further commands on it.
                    Reader.Close();

                    // PageCount is the total divided by the page size, rounded up. 45 records at
                    // 20 per page give 45 % 20 = 5, so 45 / 20 + 1 = 3 pages; 40 records give
                    // exactly 2; 0 records give 0.
                    if ((GetPageCount) % _pageSize > 0)
                    {
                        PageCount = (GetPageCount) / _pageSize + 1;
                    }
                    else
                    {
                        PageCount = (GetPageCount) / _pageSize;
                    }
                    // nextPageUrl starts as the list URL and becomes the form action. Inside the
                    // row loop it is reused as scratch space for cell links, after the form tag
                    // has already been written.
                    string nextPageUrl = _webPath;

                    // With an active search, the action URL is rebuilt from _webPath. Each test
                    // cuts the URL from the character before the parameter name to its end, so
                    // 'list.aspx?a=1&curpage=2' becomes 'list.aspx?a=1'; curpage, search_con and
                    // orders are therefore expected to be the last parameters. A search_con found
                    // this way is removed and not re-added, while the hidden search_con field at
                    // the end of the form posts the condition. orders is re-appended in both
                    // cases.
                    if (searchTem != "" || issubmit != "")
                    {

                        int intpos = _webPath.IndexOf("curpage");
                        if (int.Parse(intpos.ToString()) > 0)
                        {
                            intpos = _webPath.IndexOf("curpage");
                            o = int.Parse(intpos.ToString()) - 1;
                            nextPageUrl = _webPath.Substring(0, o);
                        }

                        intpos = nextPageUrl.IndexOf("search_con");
                        if (int.Parse(intpos.ToString()) > 0)
                        {
                            intpos = nextPageUrl.IndexOf("search_con");
                            o = int.Parse(intpos.ToString()) - 1;
                            nextPageUrl = nextPageUrl.Substring(0, o);
                        }
                        else
                        {
                            nextPageUrl = nextPageUrl + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());
                        }

                        intpos = nextPageUrl.IndexOf("orders");
                        if (int.Parse(intpos.ToString()) > 0)
                        {
                            intpos = nextPageUrl.IndexOf("orders");
                            o = int.Parse(intpos.ToString()) - 1;
                            nextPageUrl = nextPageUrl.Substring(0, o);
                            nextPageUrl = nextPageUrl + "&orders=" + HttpUtility.UrlEncode(orders.ToString());
                        }
                        else
                        {
                            nextPageUrl = nextPageUrl + "&orders=" + HttpUtility.UrlEncode(orders.ToString());
                        }
                        intpos = nextPageUrl.IndexOf("issubmitlink");
                        if (int.Parse(intpos.ToString()) <= 0)
                        {
                            nextPageUrl = nextPageUrl + "&issubmitlink=submit";
                        }

                    }

                    // The top table shows the posted search text, HTML-encoded, when there is one.
                    // It then shows the record count and the caller's _btnText, inserted as is.
                    Sb_html.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                    

                    if (searchText != "")
                    {
                        Sb_html.Append(" <tr>");
                        Sb_html.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;查询条件：&nbsp;" + HttpUtility.HtmlEncode(searchText) + "</div></td>");
                        Sb_html.Append("\t<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
                        Sb_html.Append(" </tr>");
                    }


                    Sb_html.Append(" <tr>");
                    Sb_html.Append("<td width=\"20%\" height=\"22\"><div align=\"left\"  class=head_info >&nbsp;&nbsp;&nbsp;&nbsp;[共有" + GetPageCount.ToString() + "条信息]</div></td>");
                    Sb_html.Append("\t<td height=\"20\"  valign=\"middle\" width=\"80%\" align=\"right\">" + _btnText + "</TD>");
                    Sb_html.Append(" </tr>");

                    Sb_html.Append("</table>");


                    #region "输出页面"

                    Sb_html.Append("<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"2\">");

                    Sb_html.Append("<tr>");
                    Sb_html.Append(" <td valign=\"top\" bgcolor=\"#F6F6F6\">");

                    Sb_html.Append("  <table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"1\">");
                    Sb_html.Append("     <tr>");
                    Sb_html.Append("       <td bgcolor=\"#CBCBC9\"><table width=\"100%\"  border=\"0\" cellpadding=\"0\" cellspacing=\"0\" bgcolor=\"#FFFFFF\">");
                    Sb_html.Append("             <tr>");
                    Sb_html.Append("               <td>");
                    // Everything below sits in one form that posts to the URL built above; its
                    // submit handler returns the result of a client-side check_page function.
                    Sb_html.Append("<form action=\"" + nextPageUrl + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
                    Sb_html.Append("<table width=\"" + _tableWidth.ToString() + "\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");

                    Sb_html.Append("<tr valign=\"middle\" class=\"body_content_subject_detail\" height=27 >");
                    for (j = 0; j < _htItems.Count; j++)
                    {
                        // Each _htItems entry must be a Hashtable; any other object gives null
                        // here, and the foreach throws into the catch. Recognised keys are copied
                        // into column j's slots, and other keys are ignored.
                        Hashtable _htItemJ = _htItems[j] as Hashtable;
                        foreach (DictionaryEntry newItem in _htItemJ)
                        {
                            string _htItemJKey = newItem.Key.ToString();
                            switch (_htItemJKey)
                            {
                                case "tableWidth":
                                    sFieldtableWidth[j] = newItem.Value.ToString();
                                    break;
                                case "showFieldName":
                                    sFieldName[j] = newItem.Value.ToString();
                                    break;
                                case "showFieldValue":
                                    sFieldValue[j] = newItem.Value.ToString();
                                    break;
                                case "linkType":
                                    sFieldLinkType[j] = newItem.Value.ToString();
                                    break;
                                case "linkUrl":
                                    sFieldLinkUrl[j] = newItem.Value.ToString();
                                    break;
                                case "order":
                                    sFieldOrder[j] = newItem.Value.ToString();
                                    break;
                            }

                        }



                        // The sort links start from _webPath with curpage and everything after it
                        // removed, ending in '&', or in '?' when there is no query string. For
                        // 'list.aspx?type=1&curpage=3' this gives 'list.aspx?type=1&'; for
                        // 'list.aspx' it gives 'list.aspx?'.
                        nextPageUrl1 = "";
                        int intpos = _webPath.IndexOf("?");
                        if (int.Parse(intpos.ToString()) > 0)
                        {
                            intpos = _webPath.IndexOf("curpage");
                            if (int.Parse(intpos.ToString()) > 0)
                            {
                                intpos = _webPath.IndexOf("curpage");
                                o = int.Parse(intpos.ToString()) - 1;
                                nextPageUrl1 = _webPath.Substring(0, o) + "&";
                            }
                            else
                            {
                                nextPageUrl1 = _webPath.ToString() + "&";
                            }
                        }
                        else
                        {
                            nextPageUrl1 = _webPath.ToString() + "?";
                        }



                        // A column is sortable unless its order setting is 'f'. It is the current
                        // sort column when orders contains a space followed by its field name
                        // after position 0, as ' order by name asc' does for name. The current
                        // column links to the opposite direction and shows an arrow (asc shows
                        // up.gif and links to desc; desc shows down.gif and links to asc). Every
                        // sort link resets to page 1.
                        if (sFieldOrder[j].ToString() != "f")
                        {
                            intpos = orders.IndexOf(" " + sFieldValue[j].ToString());
                            if (int.Parse(intpos.ToString()) > 0)
                            {
                                intpos = orders.IndexOf("asc");
                                if (int.Parse(intpos.ToString()) > 0)
                                {
                                    nextPageUrl1 = nextPageUrl1 + "&curpage=1";
                                    if (searchTem != "" || issubmit != "")
                                    {
                                        // With an active search, the link carries the current
                                        // searchCon, URL-encoded, in place of any search_con text
                                        // that came from _webPath. It adds the new order unless
                                        // 'orders' is already in the URL and marks the request
                                        // with issubmitlink=submit. The second orders test finds
                                        // any value just added, so it is not repeated.
                                        intpos = nextPageUrl1.IndexOf("search_con");
                                        if (int.Parse(intpos.ToString()) > 0)
                                        {
                                            intpos = nextPageUrl1.IndexOf("search_con");
                                            o = int.Parse(intpos.ToString()) - 1;
                                            nextPageUrl1 = nextPageUrl1.Substring(0, o);

                                            nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());

                                            intpos = nextPageUrl1.IndexOf("orders");
                                            if (int.Parse(intpos.ToString()) <= 0)
                                            {
                                                nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " desc");
                                            }

                                        }
                                        else
                                        {
                                            nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());

                                        }

                                        intpos = nextPageUrl1.IndexOf("orders");
                                        if (int.Parse(intpos.ToString()) <= 0)
                                        {
                                            // Example: for field name while sorted ascending, this
                                            // appends '&orders=' plus the URL-encoded ' order by
                                            // name desc', which IsOrderBy must accept on the next
                                            // request for the new sort to apply.
                                            nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " desc");
                                        }
                                        intpos = nextPageUrl1.IndexOf("issubmitlink");
                                        if (int.Parse(intpos.ToString()) <= 0)
                                        {
                                            nextPageUrl1 = nextPageUrl1 + "&issubmitlink=submit";
                                        }
                                    }
                                    else
                                    {
                                        // Without an active search, the link still carries
                                        // search_con with the encoded searchCon, which is empty or
                                        // the '  Where (f)' filter from s_field, but it gets no
                                        // issubmitlink marker.
                                        intpos = nextPageUrl1.IndexOf("search_con");
                                        if (int.Parse(intpos.ToString()) > 0)
                                        {
                                            intpos = nextPageUrl1.IndexOf("search_con");
                                            o = int.Parse(intpos.ToString()) - 1;
                                            nextPageUrl1 = nextPageUrl1.Substring(0, o);

                                            nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());

                                            intpos = nextPageUrl1.IndexOf("orders");
                                            if (int.Parse(intpos.ToString()) <= 0)
                                            {
                                                nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " desc");
                                            }

                                        }
                                        else
                                        {
                                            nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());
                                        }

                                        intpos = nextPageUrl1.IndexOf("orders");
                                        if (int.Parse(intpos.ToString()) <= 0)
                                        {
                                            nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " desc");
                                        }
                                    }
                                    // The label is wrapped in the link and followed by the up
                                    // arrow, marking the column as sorted ascending.
                                    nextPageUrl1 = "<a  class=backlink href=\"" + nextPageUrl1 + "\">" + sFieldName[j].ToString() + "</a><img src='images/up.gif' border=0  width='8' height='4' align='absmiddle' title='升序' >";
                                }
                                else
                                {
                                    intpos = orders.IndexOf("desc");
                                    if (int.Parse(intpos.ToString()) > 0)
                                    {
                                        nextPageUrl1 = nextPageUrl1 + "&curpage=1";
                                        if (searchTem != "" || issubmit != "")
                                        {
                                            intpos = nextPageUrl1.IndexOf("search_con");
                                            if (int.Parse(intpos.ToString()) > 0)
                                            {
                                                intpos = nextPageUrl1.IndexOf("search_con");
                                                o = int.Parse(intpos.ToString()) - 1;
                                                nextPageUrl1 = nextPageUrl1.Substring(0, o);

                                                nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());

                                                intpos = nextPageUrl1.IndexOf("orders");
                                                if (int.Parse(intpos.ToString()) <= 0)
                                                {
                                                    nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " asc");
                                                }

                                            }
                                            else
                                            {
                                                nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());
                                            }

                                            intpos = nextPageUrl1.IndexOf("orders");
                                            if (int.Parse(intpos.ToString()) <= 0)
                                            {
                                                nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " asc");
                                            }
                                            intpos = nextPageUrl1.IndexOf("issubmitlink");
                                            if (int.Parse(intpos.ToString()) <= 0)
                                            {
                                                nextPageUrl1 = nextPageUrl1 + "&issubmitlink=submit";
                                            }
                                        }
                                        else
                                        {
                                            intpos = nextPageUrl1.IndexOf("search_con");
                                            if (int.Parse(intpos.ToString()) > 0)
                                            {
                                                intpos = nextPageUrl1.IndexOf("search_con");
                                                o = int.Parse(intpos.ToString()) - 1;
                                                nextPageUrl1 = nextPageUrl1.Substring(0, o);

                                                nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());

                                                intpos = nextPageUrl1.IndexOf("orders");
                                                if (int.Parse(intpos.ToString()) <= 0)
                                                {
                                                    nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " asc");
                                                }

                                            }
                                            else
                                            {
                                                nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());

                                            }

                                            intpos = nextPageUrl1.IndexOf("orders");
                                            if (int.Parse(intpos.ToString()) <= 0)
                                            {
                                                nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " asc");
                                            }
                                        }

                                        nextPageUrl1 = "<a   class=backlink href=\"" + nextPageUrl1 + "\">" + sFieldName[j].ToString() + "</a><img src='images/down.gif' border=0  width='8' height='4' align='absmiddle' title='降序' >";
                                    }
                                }
                            }
                            else
                            {
                                // Columns other than the current sort column get the same URL
                                // parts with ascending order and a plain link without an arrow.
                                nextPageUrl1 = nextPageUrl1 + "&curpage=1";
                                if (searchTem != "" || issubmit != "")
                                {
                                    intpos = nextPageUrl1.IndexOf("search_con");
                                    if (int.Parse(intpos.ToString()) > 0)
                                    {
                                        intpos = nextPageUrl1.IndexOf("search_con");
                                        o = int.Parse(intpos.ToString()) - 1;
                                        nextPageUrl1 = nextPageUrl1.Substring(0, o);

                                        nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());

                                        intpos = nextPageUrl1.IndexOf("orders");
                                        if (int.Parse(intpos.ToString()) <= 0)
                                        {
                                            nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " asc");
                                        }

                                    }
                                    else
                                    {
                                        nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());

                                    }

                                    intpos = nextPageUrl1.IndexOf("orders");
                                    if (int.Parse(intpos.ToString()) <= 0)
                                    {
                                        nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " asc");
                                    }
                                    intpos = nextPageUrl1.IndexOf("issubmitlink");
                                    if (int.Parse(intpos.ToString()) <= 0)
                                    {
                                        nextPageUrl1 = nextPageUrl1 + "&issubmitlink=submit";
                                    }
                                }
                                else
                                {
                                    intpos = nextPageUrl1.IndexOf("search_con");
                                    if (int.Parse(intpos.ToString()) > 0)
                                    {
                                        intpos = nextPageUrl1.IndexOf("search_con");
                                        o = int.Parse(intpos.ToString()) - 1;
                                        nextPageUrl1 = nextPageUrl1.Substring(0, o);

                                        nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());

                                        intpos = nextPageUrl1.IndexOf("orders");
                                        if (int.Parse(intpos.ToString()) <= 0)
                                        {
                                            nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " asc");
                                        }

                                    }
                                    else
                                    {
                                        nextPageUrl1 = nextPageUrl1 + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString());

                                    }

                                    intpos = nextPageUrl1.IndexOf("orders");
                                    if (int.Parse(intpos.ToString()) <= 0)
                                    {
                                        nextPageUrl1 = nextPageUrl1 + "&orders=" + HttpUtility.UrlEncode(" order by " + sFieldValue[j].ToString() + " asc");
                                    }
                                }

                                nextPageUrl1 = "<a class=backlink href=\"" + nextPageUrl1 + "\">" + sFieldName[j].ToString() + "</a>";
                            }
                        }
                        else
                        {
                            // Columns whose order setting is 'f' show their label as plain text.
                            nextPageUrl1 = sFieldName[j];
                        }

                        // The first header cell is centred. Columns between the first and the last
                        // get a vertical divider image, and the last column also gets a chkall
                        // checkbox that calls CheckAll on the form. With two columns no divider is
                        // drawn; with one column, that column is both first and last and gets the
                        // checkbox.
                        if (j == 0)
                        {
                            Sb_html.Append("<td  class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\"" + sFieldtableWidth[j] + "\" height=27 align=center>");
                        }
                        else
                        {
                            Sb_html.Append("<td   class=\"body_content_subject_detail\" background=\"images/list_title_dot.gif\" width=\"" + sFieldtableWidth[j] + "\" height=27 >");
                        }
                        if (j <= _htItems.Count - 2 && j != 0)
                        {
                            Sb_html.Append("<img src=\"images/vline.gif\" width=\"1\" height=\"16\" align=\"absmiddle\">&nbsp;");
                        }
                        if (j == _htItems.Count - 1)
                        {
                            Sb_html.Append("<input type=checkbox name='chkall'  onclick='CheckAll(this.form)'>");
                        }
                        Sb_html.Append(nextPageUrl1.ToString());
                        Sb_html.Append("</td>");
                    }
                    Sb_html.Append("</tr>");

                    #region "输出数据"
                    // Rows are fetched only when the count was positive; otherwise the no-data
                    // panel below is written. The second call uses the same parameters except
                    // @GetRecordCount 0 and a trimmed order field.
                    if (GetPageCount > 0)
                    {
                        GetRecordCount = 0;

                        MyCommand.Parameters.Add("@tableName", SqlDbType.VarChar);
                        MyCommand.Parameters["@tableName"].Value = tableName;
                        MyCommand.Parameters.Add("@showFields", SqlDbType.VarChar);
                        MyCommand.Parameters["@showFields"].Value = showFields;
                        MyCommand.Parameters.Add("@orderField", SqlDbType.VarChar);
                        MyCommand.Parameters["@orderField"].Value = orderFields.Trim();
                        MyCommand.Parameters.Add("@PageSize", SqlDbType.Int);
                        MyCommand.Parameters["@PageSize"].Value = pageSize;
                        MyCommand.Parameters.Add("@PageIndex", SqlDbType.Int);
                        MyCommand.Parameters["@PageIndex"].Value = mydatacount;
                        MyCommand.Parameters.Add("@GetRecordCount", SqlDbType.Int);
                        MyCommand.Parameters["@GetRecordCount"].Value = GetRecordCount;
                        MyCommand.Parameters.Add("@OrderType", SqlDbType.Int);
                        MyCommand.Parameters["@OrderType"].Value = orderType;
                        MyCommand.Parameters.Add("@strWhere", SqlDbType.VarChar);
                        MyCommand.Parameters["@strWhere"].Value = strWhere;


                        Reader = MyCommand.ExecuteReader();

                        MyCommand.Parameters.Clear();

                        j = 0;
                        while (Reader.Read())
                        {
                            // Each row's onclick passes the value of the last column's field to
                            // selectRecord, so that field must be in the result. An unknown column
                            // name makes the reader indexer throw into the catch.
                            Sb_html.Append("<tr onclick=\"selectRecord('" + Reader[sFieldValue[_htItems.Count - 1].ToString()] + "')\" class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
                            for (int k = 0; k < _htItems.Count; k++)
                            {
                                // All four branches write the same left-aligned cell, 25 high,
                                // with the column's configured width.
                                if (j == _pageSize - 1)
                                {
                                    if (k == _htItems.Count - 1)
                                    {
                                        Sb_html.Append("<td width=\"" + sFieldtableWidth[k].ToString() + "\"   align='left' height='25' >");
                                    }
                                    else
                                    {
                                        Sb_html.Append("<td width=\"" + sFieldtableWidth[k].ToString() + "\"   align='left' height='25' >");
                                    }
                                }
                                else
                                {
                                    if (k == _htItems.Count - 1)
                                    {
                                        Sb_html.Append("<td width=\"" + sFieldtableWidth[k].ToString() + "\"  align='left' height='25' >");
                                    }
                                    else
                                    {
                                        Sb_html.Append("<td width=\"" + sFieldtableWidth[k].ToString() + "\"   align='left' height='25' >");
                                    }
                                }
                                // The first cell of each row starts with a bullet image; the other
                                // cells start with a single space.
                                if (k == 0)
                                {
                                    Sb_html.Append("&nbsp;&nbsp;&nbsp;<img src=\"images/line_dot.gif\" width=\"3\" height=\"3\" align=\"absmiddle\">&nbsp;");
                                }
                                else
                                {
                                    Sb_html.Append("&nbsp;");
                                }

                                // linkType chooses how the field named by showFieldValue is
                                // rendered. A type not listed here writes nothing beyond the
                                // leading spacing.
                                switch (sFieldLinkType[k].ToString())
                                {
                                    case "href":
                                        // A linkUrl like 'view.aspx|id*ID|t*Type' is a base URL
                                        // followed by name*column pairs. Each pair adds
                                        // name=value, with the value read from that column and
                                        // URL-encoded, joined first by '?' (or '&' if the base has
                                        // '?') and then by '&'. With ID 5 and Type a this gives
                                        // 'view.aspx?id=5&t=a'. A '|' only at position 0 or at the
                                        // end is not seen, so the spec is used as a fixed URL. An
                                        // empty linkUrl makes the search count -1, which throws
                                        // into the catch.
                                        if (sFieldLinkUrl[k].ToString().IndexOf("|", 0, sFieldLinkUrl[k].ToString().Length - 1) > 0)
                                        {

                                            string[] my_Str_a = sFieldLinkUrl[k].ToString().Split('|');
                                            for (int n = 1; n < my_Str_a.Length; n++)
                                            {
                                                string[] my_Str_b = my_Str_a[n].Split('*');
                                                if (n > 1 || my_Str_a[0].IndexOf("?", 0, my_Str_a[0].Length - 1) > 0)
                                                {
                                                    nextPageUrl = (n > 1 ? nextPageUrl : my_Str_a[0].ToString()) + "&" + my_Str_b[0].ToString() + "=" + HttpUtility.UrlEncode(Reader[my_Str_b[1]].ToString());
                                                }

                                                else
                                                {
                                                    nextPageUrl = my_Str_a[0].ToString() + "?" + my_Str_b[0].ToString() + "=" + HttpUtility.UrlEncode(Reader[my_Str_b[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            nextPageUrl = sFieldLinkUrl[k].ToString();
                                        }


                                        Sb_html.Append(" <A   class=backlink href='" + nextPageUrl.ToString() + "'>" + Reader[sFieldValue[k].ToString()] + "</A>&nbsp;");
                                        break;

                                    // href1 builds the URL the same way as href but opens it with
                                    // target _blank.
                                    case "href1":
                                        if (sFieldLinkUrl[k].ToString().IndexOf("|", 0, sFieldLinkUrl[k].ToString().Length - 1) > 0)
                                        {

                                            string[] my_Str_a = sFieldLinkUrl[k].ToString().Split('|');
                                            for (int n = 1; n < my_Str_a.Length; n++)
                                            {
                                                string[] my_Str_b = my_Str_a[n].Split('*');
                                                if (n > 1 || my_Str_a[0].IndexOf("?", 0, my_Str_a[0].Length - 1) > 0)
                                                {
                                                    nextPageUrl = (n > 1 ? nextPageUrl : my_Str_a[0].ToString()) + "&" + my_Str_b[0].ToString() + "=" + HttpUtility.UrlEncode(Reader[my_Str_b[1]].ToString());
                                                }

                                                else
                                                {
                                                    nextPageUrl = my_Str_a[0].ToString() + "?" + my_Str_b[0].ToString() + "=" + HttpUtility.UrlEncode(Reader[my_Str_b[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            nextPageUrl = sFieldLinkUrl[k].ToString();
                                        }


                                        Sb_html.Append(" <A   class=backlink href='" + nextPageUrl.ToString() + "' target='_blank' >" + Reader[sFieldValue[k].ToString()].ToString() + "</A>&nbsp;");

                                        break;

                                    // href3 treats the field as a comma-separated list of file
                                    // names under the linkUrl path, each opening in a popup. A
                                    // comma is appended before splitting, so the array ends with
                                    // an empty element that the loop skips. 'a.doc,b.pdf' becomes
                                    // three parts and two labels, the second written after
                                    // ',<br>'.
                                    case "href3":

                                        nextPageUrl = sFieldLinkUrl[k].ToString();	//文件路径(相对于Web服务目录)
                                        string[] path = (Reader[sFieldValue[k].ToString()].ToString() + ",").Split(',');
                                        if (path.Length < 1)
                                        {
                                            Random myrx = new Random();
                                            string onclickscript = "window.open('" + nextPageUrl.ToString() + Reader[sFieldValue[k].ToString()] + "','showx" + myrx.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                            myrx = null;

                                            Sb_html.Append("&nbsp;<label style='cursor:hand' onclick=\"" + onclickscript + "\" class=\"linkdetail\" >" + Reader[sFieldValue[k].ToString()] + "</label>&nbsp;");

                                        }
                                        else
                                        {
                                            for (int a = 0; a < path.Length - 1; a++)
                                            {
                                                // Next(10) returns 0 to 9, so the popup name is one
                                                // of showx0 to showx9.
                                                Random myrx = new Random();
                                                string onclickscript = "window.open('" + nextPageUrl.ToString() + path[a].ToString() + "','showx" + myrx.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                                myrx = null;
                                                if (a == 0)
                                                {
                                                    Sb_html.Append("&nbsp;<label style='cursor:hand' onclick=\"" + onclickscript + "\" class=\"linkdetail\" >" + path[a].ToString() + "</label>&nbsp;");
                                                }
                                                else
                                                {
                                                    Sb_html.Append(",<br>&nbsp;&nbsp;<label style='cursor:hand' onclick=\"" + onclickscript + "\" class=\"linkdetail\" >" + path[a].ToString() + "</label>&nbsp;");
                                                }

                                            }

                                        }


                                        break;

                                    // href2 builds the URL as href does and opens it from a label,
                                    // not an anchor, in a 516 by 400 scrolling popup at the
                                    // top-left corner.
                                    case "href2":
                                        if (sFieldLinkUrl[k].ToString().IndexOf("|", 0, sFieldLinkUrl[k].ToString().Length - 1) > 0)
                                        {

                                            string[] my_Str_a = sFieldLinkUrl[k].ToString().Split('|');
                                            for (int n = 1; n < my_Str_a.Length; n++)
                                            {
                                                string[] my_Str_b = my_Str_a[n].Split('*');
                                                if (n > 1 || my_Str_a[0].IndexOf("?", 0, my_Str_a[0].Length - 1) > 0)
                                                {
                                                    nextPageUrl = (n > 1 ? nextPageUrl : my_Str_a[0].ToString()) + "&" + my_Str_b[0].ToString() + "=" + HttpUtility.UrlEncode(Reader[my_Str_b[1]].ToString());
                                                }

                                                else
                                                {
                                                    nextPageUrl = my_Str_a[0].ToString() + "?" + my_Str_b[0].ToString() + "=" + HttpUtility.UrlEncode(Reader[my_Str_b[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            nextPageUrl = sFieldLinkUrl[k].ToString();
                                        }

                                        Random myr = new Random();
                                        string onclickscript1 = "window.open('" + nextPageUrl.ToString() + "','showx" + myr.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                        myr = null;

                                        Sb_html.Append(" <label style='cursor:hand'  onclick=\"" + onclickscript1 + "\" class=\"linkdetail\" >" + Reader[sFieldValue[k].ToString()].ToString() + "</label>&nbsp;");
                                        break;
                                    // href4 builds the URL the same way, but its popup has no
                                    // menu, status bar, location bar or toolbar, scrolls, can be
                                    // resized and has no fixed size.
                                    case "href4":
                                        if (sFieldLinkUrl[k].ToString().IndexOf("|", 0, sFieldLinkUrl[k].ToString().Length - 1) > 0)
                                        {

                                            string[] my_Str_a = sFieldLinkUrl[k].ToString().Split('|');
                                            for (int n = 1; n < my_Str_a.Length; n++)
                                            {
                                                string[] my_Str_b = my_Str_a[n].Split('*');
                                                if (n > 1 || my_Str_a[0].IndexOf("?", 0, my_Str_a[0].Length - 1) > 0)
                                                {
                                                    nextPageUrl = (n > 1 ? nextPageUrl : my_Str_a[0].ToString()) + "&" + my_Str_b[0].ToString() + "=" + HttpUtility.UrlEncode(Reader[my_Str_b[1]].ToString());
                                                }

                                                else
                                                {
                                                    nextPageUrl = my_Str_a[0].ToString() + "?" + my_Str_b[0].ToString() + "=" + HttpUtility.UrlEncode(Reader[my_Str_b[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            nextPageUrl = sFieldLinkUrl[k].ToString();
                                        }

                                        Random myr1 = new Random();
                                        string onclickscript11 = "window.open('" + nextPageUrl.ToString() + "','showx" + myr1.Next(10) + "','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1');";
                                        myr1 = null;

                                        Sb_html.Append(" <label style='cursor:hand'  onclick=\"" + onclickscript11 + "\" class=\"linkdetail\" >" + Reader[sFieldValue[k].ToString()].ToString() + "</label>&nbsp;");
                                        break;
                                    // datetime and date reparse the field's text with
                                    // DateTime.Parse, using the current culture, and reformat it
                                    // as year-month-day, adding hours and minutes for datetime. A
                                    // database null converts to an empty string, which makes Parse
                                    // throw into the catch.
                                    case "datetime":
                                        nextPageUrl = DateTime.Parse(Reader[sFieldValue[k].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
                                        Sb_html.Append(nextPageUrl.ToString() + "&nbsp;");

                                        break;
                                    case "date":
                                        nextPageUrl = DateTime.Parse(Reader[sFieldValue[k].ToString()].ToString()).ToString("yyyy-MM-dd");
                                        Sb_html.Append(nextPageUrl.ToString() + "&nbsp;");

                                        break;
                                    // The checkbox name is 'checkbox' plus the field value, and
                                    // its value is the field value, so a key of 17 posts as
                                    // checkbox17=17.
                                    case "checkbox":
                                        nextPageUrl = "<input type=checkbox name='checkbox" + Reader[sFieldValue[k].ToString()].ToString() + "' value=\"" + Reader[sFieldValue[k].ToString()].ToString() + "\">";
                                        Sb_html.Append(nextPageUrl.ToString() + "&nbsp;");

                                        break;
                                    // file calls showAttFile with an empty string; Sb_html is
                                    // local, so nothing is added to the cell here.
                                    case "file":
                                        showAttFile("");

                                        break;
                                    // new shows the new_1.gif marker when the second-to-last
                                    // column's field holds the text 未读, then writes the field
                                    // value, or a non-breaking space when the value is empty. It
                                    // needs at least two columns, because index Count - 2 is read.
                                    case "new":
                                        if (Reader[sFieldValue[_htItems.Count - 2].ToString()].ToString() == "未读")
                                        {
                                            Sb_html.Append("<img border=0 src=\"images/new_1.gif\">");
                                        }

                                        if (Reader[sFieldValue[k].ToString()].ToString() != "")
                                        {
                                            Sb_html.Append(Reader[sFieldValue[k].ToString()].ToString() + "&nbsp;");
                                        }
                                        else
                                        {
                                            Sb_html.Append("&nbsp;");
                                        }
                                        break;
                                    // attach writes only a mail icon and reads no field.
                                    case "attach":
                                        Sb_html.Append("<img border=0 src=\"images/mail.gif\">");
                                        break;
                                    case "status":
                                        Sb_html.Append(Reader[sFieldValue[k].ToString()].ToString() + "&nbsp;");
                                        break;
                                    // An empty linkType writes the raw field value, or a
                                    // non-breaking space when the value is empty.
                                    case "":
                                        if (Reader[sFieldValue[k].ToString()].ToString() != "")
                                        {
                                            Sb_html.Append(Reader[sFieldValue[k].ToString()].ToString() + "&nbsp;");
                                        }
                                        else
                                        {
                                            Sb_html.Append("&nbsp;");
                                        }
                                        break;

                                }
                                Sb_html.Append("</td>");
                            }

                            Sb_html.Append("</tr>");

                            // A one-pixel row spanning all columns separates the records.
                            Sb_html.Append("<tr>");
                            Sb_html.Append("  <td height=\"1\" colspan=\"" + _htItems.Count + "\" background=\"images/line.gif\"></td>");
                            Sb_html.Append("</tr>");

                        }
                        // The reader is closed before the pager is built, and the connection stays
                        // open until the end of the try.
                        Reader.Close();
                        Reader.Dispose();


                        Sb_html.Append("</table>");
                        #endregion
                        //--隔页显示---------------------------------
                        if (PageCount > 0)
                        {
                            // The pager appears when there is at least one page, which follows
                            // from a positive count and a positive page size.
                            Sb_html.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >");
                            Sb_html.Append("<tr> <td>");
                            string nextpage = "";
                            string prepage = "";
                            string thispage = "";
                            string downpage = "";
                            string strFirstFormpage = "";
                            string strPreviousFormpage = "";
                            string strNextFormpage = "";
                            string strLastFormpage = "";
                            string nextPageUrl2 = "";
                            // The pager base URL is built like the header links: _webPath without
                            // curpage and what follows, ending in '&' or '?'.
                            int intpos = _webPath.IndexOf("?");
                            if (int.Parse(intpos.ToString()) > 0)
                            {
                                intpos = _webPath.IndexOf("curpage");
                                if (int.Parse(intpos.ToString()) > 0)
                                {
                                    intpos = _webPath.IndexOf("curpage");
                                    o = int.Parse(intpos.ToString()) - 1;
                                    nextPageUrl2 = _webPath.Substring(0, o) + "&";
                                }
                                else
                                {
                                    nextPageUrl2 = _webPath.ToString() + "&";
                                }
                            }
                            else
                            {
                                nextPageUrl2 = _webPath.ToString() + "?";
                            }

                            // Four links are built: first (page 1), previous (mydatacount - 1),
                            // next (mydatacount + 1) and last (PageCount), each with the encoded
                            // searchCon. With an active search they add '&curpage=' after the
                            // base, giving '&&'; otherwise 'curpage=' follows the base directly.
                            // For 'list.aspx' on page 2 of 3 without a search, the previous link
                            // starts 'list.aspx?curpage=1&search_con=&'.
                            if (searchTem != "" || issubmit != "")
                            {
                                intpos = nextPageUrl2.IndexOf("search_con");
                                if (int.Parse(intpos.ToString()) > 0)
                                {
                                    intpos = nextPageUrl2.IndexOf("search_con");
                                    o = int.Parse(intpos.ToString()) - 1;
                                    nextPageUrl2 = nextPageUrl2.Substring(0, o);

                                    nextpage = nextPageUrl2 + "&curpage=1" + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    prepage = nextPageUrl2 + "&curpage=" + (mydatacount - 1) + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    thispage = nextPageUrl2 + "&curpage=" + (mydatacount + 1) + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    downpage = nextPageUrl2 + "&curpage=" + PageCount + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";

                                }
                                else
                                {

                                    nextpage = nextPageUrl2 + "&curpage=1" + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    prepage = nextPageUrl2 + "&curpage=" + (mydatacount - 1) + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    thispage = nextPageUrl2 + "&curpage=" + (mydatacount + 1) + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    downpage = nextPageUrl2 + "&curpage=" + PageCount + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                }


                                // orders, URL-encoded and possibly empty, is added unless the base
                                // already names it. With an active search, issubmitlink=submit is
                                // added the same way.
                                intpos = nextPageUrl2.IndexOf("orders");
                                if (int.Parse(intpos.ToString()) <= 0)
                                {
                                    nextpage = nextpage + "&orders=" + HttpUtility.UrlEncode(orders.ToString()) + "&";
                                    prepage = prepage + "&orders=" + HttpUtility.UrlEncode(orders.ToString()) + "&";
                                    thispage = thispage + "&orders=" + HttpUtility.UrlEncode(orders.ToString()) + "&";
                                    downpage = downpage + "&orders=" + HttpUtility.UrlEncode(orders.ToString()) + "&";
                                }
                                intpos = nextpage.IndexOf("issubmitlink");
                                if (int.Parse(intpos.ToString()) <= 0)
                                {
                                    nextpage = nextpage + "issubmitlink=submit&";
                                    prepage = prepage + "issubmitlink=submit&";
                                    thispage = thispage + "issubmitlink=submit&";
                                    downpage = downpage + "issubmitlink=submit&";
                                }
                            }
                            else
                            {
                                intpos = nextPageUrl2.IndexOf("search_con");
                                if (int.Parse(intpos.ToString()) > 0)
                                {
                                    intpos = nextPageUrl2.IndexOf("search_con");
                                    o = int.Parse(intpos.ToString()) - 1;
                                    nextPageUrl2 = nextPageUrl2.Substring(0, o);

                                    nextpage = nextPageUrl2 + "curpage=1" + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    prepage = nextPageUrl2 + "curpage=" + (mydatacount - 1) + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    thispage = nextPageUrl2 + "curpage=" + (mydatacount + 1) + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    downpage = nextPageUrl2 + "curpage=" + PageCount + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";

                                }
                                else
                                {
                                    nextpage = nextPageUrl2 + "curpage=1" + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    prepage = nextPageUrl2 + "curpage=" + (mydatacount - 1) + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    thispage = nextPageUrl2 + "curpage=" + (mydatacount + 1) + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                    downpage = nextPageUrl2 + "curpage=" + PageCount + "&search_con=" + HttpUtility.UrlEncode(searchCon.ToString()) + "&";
                                }

                                intpos = nextPageUrl2.IndexOf("orders");
                                if (int.Parse(intpos.ToString()) <= 0)
                                {
                                    nextpage = nextpage + "orders=" + HttpUtility.UrlEncode(orders.ToString()) + "&";
                                    prepage = prepage + "orders=" + HttpUtility.UrlEncode(orders.ToString()) + "&";
                                    thispage = thispage + "orders=" + HttpUtility.UrlEncode(orders.ToString()) + "&";
                                    downpage = downpage + "orders=" + HttpUtility.UrlEncode(orders.ToString()) + "&";
                                }
                            }
                            strFirstFormpage = "<a class=pagelink href=\"" + nextpage.ToString() + "\">" + "首页" + "</a>&nbsp;";
                            strPreviousFormpage = "<a class=pagelink href=\"" + prepage.ToString() + "\">" + "上一页" + "</a>&nbsp;";
                            strNextFormpage = "<a class=pagelink href=\"" + thispage.ToString() + "\">" + "下一页" + "</a>&nbsp;";
                            strLastFormpage = "<a class=pagelink href=\"" + downpage.ToString() + "\">" + "末页" + "</a>&nbsp;";


                            // On page 1, the first and previous entries become plain text, and on
                            // the last page next and last do; with a single page all four are
                            // plain. These are equality tests, so a page number outside 1 to
                            // PageCount leaves all four as links.
                            if (mydatacount == 1)
                            {
                                strFirstFormpage = "首页&nbsp;";
                                strPreviousFormpage = "上一页&nbsp;";
                            }

                            if (PageCount == mydatacount)
                            {
                                strNextFormpage = "下一页&nbsp;";
                                strLastFormpage = "末页&nbsp;";
                            }

                            Sb_html.Append("<div align=\"right\" class=\"body_content_subject_detail\">[&nbsp;" + strFirstFormpage.ToString() + "&nbsp;|&nbsp;" + strPreviousFormpage.ToString() + "&nbsp;|&nbsp;" + strNextFormpage.ToString() + "&nbsp;|&nbsp;" + strLastFormpage.ToString() + "&nbsp;] &nbsp;&nbsp;&nbsp;");

                            Sb_html.Append("第&nbsp;" + mydatacount.ToString() + "&nbsp;页&nbsp;转");


                            // The jump box is named curpage and submits with the form to the
                            // action URL; maxlength 3 limits it to three characters.
                            Sb_html.Append("<input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">");


                            Sb_html.Append("/" + PageCount.ToString() + "页&nbsp; </div>");

                            Sb_html.Append("</table>");

                            Sb_html.Append($"");
                        }
                    }

                    #endregion
                    else
                    {
                        #region "没有信息时处理"

                        // Shown when Total is 0 or when the count call returned no row.
                        Sb_html.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
                        Sb_html.Append("<tr class = \"body_content_subject_detail\" height=400px> ");
                        Sb_html.Append("<td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有你需要的信息!</div></td>");
                        Sb_html.Append("</tr>");

                        Sb_html.Append("</table> ");
                        #endregion
                    }


                    // The final search condition is posted back in a hidden field,
                    // attribute-encoded, so a submit from this page arrives with it as search_con.
                    Sb_html.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(searchCon.ToString()) + "\">");
                    Sb_html.Append("</form>");
                    Sb_html.Append("</td>");
                    Sb_html.Append("             </tr>");
                    Sb_html.Append("           </table></td>");
                    Sb_html.Append("     </tr>");
                    Sb_html.Append("  </table></td>");
                    Sb_html.Append(" </tr>");
                    Sb_html.Append(" </table>");
                    // JavaScript receives the page count and _webPath, and its output is appended
                    // after the closing tables.
                    Sb_html.Append(JavaScript(PageCount.ToString(), _webPath.ToString()));
                    // Disposing here and setting MyConnection to null leaves nothing for the
                    // finally block to close.
                    MyCommand.Dispose();
                    MyCommand = null;
                    MyConnection.Close();
                    MyConnection.Dispose();
                    MyConnection = null;

                    #endregion

                }
                catch (Exception ex)
                {
                    // Any failure inside the try is logged with the exception source and message
                    // plus the caller's original _mySql, not the merged query. The method then
                    // returns whatever HTML had been built, which may end inside an open table or
                    // form.
                    string fom = "显示数据列表";
                    Log.addErrLog(fom, "显示数据列表出错![" + ex.Source + "][" + ex.Message + "]sql语句:" + _mySql.ToString() + "");
                }
                finally
                {
                    // Closes the connection only when the try did not reach its own cleanup.
                    if (MyConnection != null)
                    {
                        MyConnection.Close();
                    }
                }
                // Returns the full markup on success, or the partial markup after a logged error.
                return Sb_html.ToString();

            }
        }
	}		
}
