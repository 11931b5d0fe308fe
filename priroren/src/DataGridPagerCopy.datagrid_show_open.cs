/*
 * Builds the HTML for one page of a SQL query's results, with sort links, row selection and a
 * pager. It first reads the paging, search and sort values from the request table and splices them
 * into the WHERE and ORDER BY of _mySql. It then fetches only the current page of rows and writes
 * a form holding a count row, a header of sort links, the data rows and the page controls. Column
 * layout comes from _htItems, where each entry is a Hashtable unpacked into parallel arrays
 * indexed by column position. The current search_con and orders are written back into every sort
 * and pager link, and search_con also into a hidden field, so the next request can rebuild the
 * same query. If anything throws during fetching or rendering, the error goes to Log.addErrLog and
 * the HTML built so far is still returned.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Timers;

namespace priroren
{
    public partial class DataGridPagerCopy
    {
        /// <summary>
        /// 显示数据列表
        /// _titleName 数据列表标题
        /// _mySql  数据查询语句
        /// _pageSize 每页显示记录条数
        /// _htItems  字段属性
        ///     tableWidth=列宽
        ///     showFieldName=显示字段名称
        ///     showFieldValue=显示字段值
        ///     linkType=连接类型
        ///      href=<a href=\"\">text</a>              
        /// href1=<a href=\"\" target=\"\">text</a>
        /// datetime=日期时间格式化
        /// date=日期格式化
        /// checkbox=checkbox值
        /// file=文件名
        /// new=新图标
        /// attach=附件
        /// status=状态
        ///      linkUrl=连接值
        ///     order=排序(f为不排序)
        /// _htItemsRequest 页面形参:
        ///     curpage
        ///     search_con
        ///     s_field
        ///     search
        ///     s_condition
        ///     orders
        /// </summary>
        /// <returns></returns>
        public string datagrid_show_open(string _titleName, string _mySql, int _pageSize, string _webPath, string _btnText, ArrayList _htItems, string _tableWidth, Hashtable _htItemsRequest)
        {
            // Parallel per-column arrays: index i in each one refers to the same _htItems entry.
            // They are filled from each column's Hashtable only inside the two render branches
            // below, not here.
            string[] cellWidth = new string[_htItems.Count];
            string[] colShowFieldName = new string[_htItems.Count];
            string[] colShowFieldValue = new string[_htItems.Count];
            string[] colLinkType = new string[_htItems.Count];
            string[] colLinkUrl = new string[_htItems.Count];
            string[] orderType = new string[_htItems.Count];

            int curpage = 1;
            string order = "";
            string search_con = "";
            string search = "";
            string orders = "";
            string operators = "";
            string curpageText = "";
            string colWhere = "";
            // Request keys are matched exactly and any other key is ignored. Because a Hashtable
            // holds each key once, every variable here is set at most once.
            foreach (DictionaryEntry myEntry in _htItemsRequest)
            {
                string mykey = myEntry.Key.ToString();
                switch (mykey)
                {
                    case "search_con":
                        search_con = myEntry.Value.ToString();
                        break;
                    case "s_field":
                        // s_field loses its last four characters, so a trailing connector is
                        // dropped: "a=1 and " becomes "a=1 ". Values shorter than four characters
                        // leave colWhere empty.
                        if (myEntry.Value.ToString().Length >= 4)
                            colWhere = myEntry.Value.ToString().Substring(0, myEntry.Value.ToString().Length - 4);

                        break;
                    case "s_condition":
                        operators = myEntry.Value.ToString();
                        break;
                    case "search":
                        search = myEntry.Value.ToString();
                        break;
                    case "curpage":
                        curpageText = myEntry.Value.ToString();
                        break;
                    case "orders":
                        orders = myEntry.Value.ToString();
                        break;
                    default:
                        break;
                }
            }

            //构建条件sql子句
            if (search_con.ToString() == "")
            {
                // With no incoming search_con, the trimmed s_field alone becomes the clause: "a=1
                // " gives " where a=1 ". When both are empty, no filter is applied.
                if (colWhere.ToString() != "")
                {
                    search_con = " where " + colWhere.ToString() + "";
                }
                else
                {
                    search_con = "";
                }
            }
            else
            {
                // With an incoming search_con, a non-empty search flag appends s_field as an extra
                // AND group, e.g. " where b=2" becomes " where b=2   and (a=1 )". If the flag is
                // set but s_field is empty, the whole condition is cleared. Without the flag,
                // search_con passes through unchanged, which is how pager and sort links carry an
                // earlier search forward.
                if (search.ToString() != "")
                {
                    if (colWhere.ToString() != "")
                    {
                        search_con = search_con + "   and (" + colWhere.ToString() + ")";
                    }
                    else
                    {
                        search_con = "";
                    }
                }
                else
                {
                    search_con = search_con.ToString();
                }
            }
            // When DataGridPager.IsSearchCondition rejects the built clause, it is dropped as a
            // whole and the query runs with only its own WHERE, if any.
            if (search_con != "" && !DataGridPager.IsSearchCondition(search_con))
            {
                search_con = "";
            }

            // A missing or non-numeric curpage falls back to page 1: "abc" gives 1, "3" gives 3.
            if (curpageText == "")
            {
                curpage = 1;
            }
            else
            {
                if (!int.TryParse(curpageText, out curpage)) curpage = 1;
            }
            if (orders.ToString() == "")
            {
                order = "";
            }
            else
            {
                order = orders.ToString();
            }

            // The query is split at the first "order by ". The head is lowercased, but the tail
            // keeps its case. A match at index 0 counts as no ORDER BY. For "SELECT * FROM t WHERE
            // a=1 ORDER BY id", execStrOrder becomes "select * from t where a=1 " and execMySql
            // becomes "ORDER BY id".
            int isWhere = _mySql.ToLower().IndexOf("order by ");
            string execMySql = "";
            string execStrOrder = "";
            if (isWhere > 0)
            {
                execStrOrder = _mySql.ToLower().Substring(0, isWhere);
                execMySql = _mySql.Substring(isWhere, _mySql.Length - isWhere);
            }
            else
            {
                execStrOrder = _mySql.ToLower().ToString();
            }

            // A request orders value replaces the query's own ORDER BY tail, but only when
            // DataGridPager.IsOrderBy accepts it. Otherwise the original tail is kept, or there is
            // none.
            if (order.ToString() != "" && DataGridPager.IsOrderBy(order))
            {
                execMySql = order.ToString();
            }

            // The lowercased head is split at its first "where ". execStr1 keeps the SELECT/FROM
            // part, and execStr2 keeps the condition plus a trailing space. Continuing the
            // example, these are "select * from t " and "a=1  ".
            isWhere = execStrOrder.IndexOf("where ");
            string execStr1 = "";
            string execStr2 = "";
            if (isWhere > 0)
            {
                execStr1 = execStrOrder.Substring(0, isWhere);
                execStr2 = execStrOrder.Substring(isWhere + 6, execStrOrder.Length - isWhere - 6) + " ";
            }
            else
            {
                execStr1 = execStrOrder.ToString();
            }
            string execStr = "";
            // The three pieces are joined in one of three ways. If search_con contains "where "
            // past its first character, as the leading-space form built above does, it comes first
            // and the query's own condition is ANDed after it: "select * from t  where b=2 and a=1
            // ORDER BY id". Otherwise the query's condition gets a fresh " where " and search_con
            // is appended directly, so an incoming " and (...)" fragment joins it.
            if (execStr2 != "")
            {
                if (search_con.ToLower().IndexOf("where ") > 0)
                {
                    execStr = execStr1.ToString() + search_con.ToString() + " and " + execStr2.ToString() + " " + execMySql.ToString();
                }
                else
                {
                    execStr = execStr1.ToString() + " where " + execStr2.ToString() + search_con.ToString() + " " + execMySql.ToString();
                }
            }
            else
            {
                // Without an original WHERE, search_con (empty, or starting with " where ") is
                // placed between the FROM part and the ORDER BY tail as it stands.
                execStr = execStr1.ToString() + search_con.ToString() + " " + execMySql.ToString();
            }

            // Every slot starts as an empty string. A column Hashtable that lacks a key therefore
            // reads as "" rather than null, and a missing linkType falls into the plain-text case
            // below.
            for (int i = 0; i < _htItems.Count; i++)
            {
                cellWidth[i] = "";
                colShowFieldName[i] = "";
                colShowFieldValue[i] = "";
                colLinkType[i] = "";
                colLinkUrl[i] = "";
                orderType[i] = "";
            }

            string urls = "";
            StringBuilder sb = new StringBuilder();
            try
            {
                DataAccess adb = new DataAccess();

                // The command runs the rebuilt execStr, not _mySql, on the connection owned by the
                // DataAccess instance.
                SqlCommand cmd = new SqlCommand(execStr, adb.Connection);
                cmd.Connection = adb.Connection;
                cmd.CommandText = execStr;

                //执行sql命令，取得DataSet，为表格输出做准备
                SqlDataAdapter rd = new SqlDataAdapter(cmd);
                // Only the current page is loaded: Fill skips (curpage-1)*_pageSize rows and keeps
                // at most _pageSize. Page 3 with size 20 skips 40 rows and keeps rows 41 to 60.
                DataSet ds = new DataSet();

                //此处可根据记录确定每页显示几行记录
                rd.Fill(ds, (curpage - 1) * _pageSize, _pageSize, "ListTable");

                //为表格视图准备数据
                DataView dr = ds.Tables[0].DefaultView;

                //计算总页数
                int myCount = adb.GetRecordCount(execStr);
                // The page count is the ceiling of myCount/_pageSize. With 20 per page, 45 rows
                // gives 2 plus 1 for the remainder, so 3 pages, and 40 rows gives exactly 2. A
                // _pageSize of 0 throws DivideByZeroException here, which ends in the catch block.
                int myPageCount = 0;
                if (myCount % _pageSize > 0)
                {
                    myPageCount = myCount / _pageSize + 1;
                }
                else
                {
                    myPageCount = myCount / _pageSize;
                }

                // The page-number box and the hidden search_con field written later are posted
                // back to _webPath through this form.
                sb.Append("<form action=\"" + _webPath + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
                sb.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                // searchText is a member of this partial class. Its row is written only when it is
                // non-empty, and it is inserted as markup without encoding.
                if (searchText != "")
                {
                    sb.Append(" <tr>");
                    sb.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;" + searchText + "</div></td>");
                    sb.Append("	<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
                    sb.Append(" </tr>");
                }
                sb.Append(" <tr>");
                // The count shows myCount, the total across all pages, not the number of rows on
                // this page. _btnText is inserted on the right as raw markup.
                sb.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有" + myCount.ToString() + "条信息</div></td>");
                sb.Append("	<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">" + _btnText + "    </p></TD>");
                sb.Append(" </tr>");
                sb.Append("</table>");

                sb.Append("<table width=\"" + _tableWidth.ToString() + "\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
                sb.Append("<tr>");
                sb.Append("	<td align=left>");

                // With records, the header, data rows and pager are written. With none, the else
                // branch writes the same header followed by a no-data notice.
                if (myCount > 0)
                {
                    sb.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
                    sb.Append("<tr class = \"trback\"> ");

                    for (int i = 0; i < _htItems.Count; i++)
                    {
                        // Each _htItems entry must be a Hashtable. Any other object leaves rec
                        // null, and the foreach then throws into the catch block.
                        Hashtable rec = _htItems[i] as Hashtable;
                        foreach (DictionaryEntry myEntry in rec)
                        {
                            string mykey = myEntry.Key.ToString();
                            switch (mykey)
                            {
                                case "tableWidth":
                                    cellWidth[i] = myEntry.Value.ToString();
                                    break;
                                case "showFieldName":
                                    colShowFieldName[i] = myEntry.Value.ToString();
                                    break;
                                case "showFieldValue":
                                    colShowFieldValue[i] = myEntry.Value.ToString();
                                    break;
                                case "linkType":
                                    colLinkType[i] = myEntry.Value.ToString();
                                    break;
                                case "linkUrl":
                                    colLinkUrl[i] = myEntry.Value.ToString();
                                    break;
                                case "order":
                                    orderType[i] = myEntry.Value.ToString();
                                    break;
                                default:
                                    break;
                            }
                        }

                        urls = "";
                        int myindex = 0;
                        //判断是否存在?如果存在则附加参数&符号* 

                        myindex = _webPath.IndexOf("?");
                        // This builds the base URL for the sort link. When _webPath already has a
                        // query string containing curpage past index 0, everything from the
                        // character before "curpage" onward is cut so the old page number is not
                        // repeated. For "list.aspx?id=5&curpage=2", curpage sits at 15, so the cut
                        // at 14 gives "list.aspx?id=5" plus "&". Without "?", a "?" is appended.
                        if (int.Parse(myindex.ToString()) > 0)
                        {
                            //存在参数
                            myindex = _webPath.IndexOf("curpage");
                            if (int.Parse(myindex.ToString()) > 0)
                            {
                                myindex = _webPath.IndexOf("curpage");
                                int len = int.Parse(myindex.ToString()) - 1;
                                urls = _webPath.Substring(0, len) + "&";
                            }
                            else
                            {
                                urls = _webPath.ToString() + "&";
                            }
                        }
                        else
                        {
                            urls = _webPath.ToString() + "?";
                        }

                        // An order value of "f" makes the header plain text. Every other column
                        // gets a link that sorts by its showFieldValue and resets to page 1.
                        if (orderType[i].ToString() != "f")
                        {
                            myindex = order.IndexOf(" " + colShowFieldValue[i].ToString());
                            // A column counts as the current sort when " " plus its field name
                            // occurs in order after index 0. The link then flips the direction,
                            // and the icon shows the direction the link would switch to. For order
                            // " order by name asc" and field "name", the link asks for " order by
                            // name desc". A column that is not the current sort links to ascending
                            // order without an icon.
                            if (int.Parse(myindex.ToString()) > 0)
                            {
                                myindex = order.IndexOf("asc");
                                if (int.Parse(myindex.ToString()) > 0)
                                {
                                    urls = urls + "curpage=1&search_con=" + HttpUtility.UrlEncode(search_con.ToString()) + "&orders=" + HttpUtility.UrlEncode(" order by " + colShowFieldValue[i].ToString() + " desc");
                                    urls = "<a  href=\"" + urls + "\">" + colShowFieldName[i] + "</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
                                }
                                else
                                {
                                    myindex = order.IndexOf("desc");
                                    if (int.Parse(myindex.ToString()) > 0)
                                    {
                                        urls = urls + "curpage=1&search_con=" + HttpUtility.UrlEncode(search_con.ToString()) + "&orders=" + HttpUtility.UrlEncode(" order by " + colShowFieldValue[i].ToString() + " asc");
                                        urls = "<a  href=\"" + urls + "\">" + colShowFieldName[i] + "</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
                                    }
                                }
                            }
                            else
                            {
                                //当前只能是asc
                                urls = urls + "curpage=1&search_con=" + HttpUtility.UrlEncode(search_con.ToString()) + "&orders=" + HttpUtility.UrlEncode(" order by " + colShowFieldValue[i].ToString() + " asc");
                                urls = "<a  href=\"" + urls + "\">" + colShowFieldName[i].ToString() + "</a>";
                            }
                        }
                        else
                        {
                            urls = colShowFieldName[i];
                        }

                        // The last header cell takes class trwhiteend and the others take tdblack,
                        // which lets the stylesheet close the row's right edge.
                        if (i == _htItems.Count - 1)
                        {
                            sb.Append("<td  width=\"" + cellWidth[i] + "\" height=24 class=\"trwhiteend\" align=center>");
                        }
                        else
                        {
                            sb.Append("<td  width=\"" + cellWidth[i] + "\" height=24 class=\"tdblack\" align=center>");

                        }
                        sb.Append(urls.ToString());
                        sb.Append("</td>");
                    }
                    sb.Append("</tr> ");
                    for (int i = 0; i < dr.Table.Rows.Count; i++)
                    {
                        // Clicking a row calls selectRecord with the value of the query's last
                        // selected column. The value is escaped for the JavaScript string and then
                        // for the HTML attribute, so quotes in it stay inside the call.
                        sb.Append("<tr onclick=\"selectRecord('" + System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(dr.Table.Rows[i][dr.Table.Columns.Count - 1].ToString())) + "')\" bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#F0F0F0';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
                        for (int j = 0; j < _htItems.Count; j++)
                        {
                            // Cell classes depend on position: the last row uses trlineback or
                            // trboxblack, other rows use trwhiteend or tdblack, and in each row
                            // the final column takes the first class of its pair.
                            if (i == dr.Table.Rows.Count - 1)
                            {
                                if (j == _htItems.Count - 1)
                                {
                                    sb.Append("<td width=\"" + cellWidth[j].ToString() + "\" class='trlineback'  align=center height=20 >");
                                }
                                else
                                {
                                    sb.Append("<td width=\"" + cellWidth[j].ToString() + "\" class='trboxblack'  align=center height=20 >");
                                }
                            }
                            else
                            {
                                if (j == _htItems.Count - 1)
                                {
                                    sb.Append("<td width=\"" + cellWidth[j].ToString() + "\" class='trwhiteend'  align=center height=20 >");
                                }
                                else
                                {
                                    sb.Append("<td width=\"" + cellWidth[j].ToString() + "\" class='tdblack'  align=center height=20 >");
                                }
                            }

                            #region comment
                            //必须具备相应的项目
                            //linkType=href          <a href=colLinkUrl>colShowValue</a>
                            //linkType=href1         <a href=colLinkUrl target=_blank>colShowValue</a>
                            //colLinkType=datetime   将colShowValue作为datetime的值格式化输出
                            //colLinkType=date   将colShowValue作为datetime的值格式化输出
                            //linkType=checkbox      <input type=checkbox name='checkbox' value='colShowValue'>
                            //linkType=file          <a href=植入附件处理文件,帮助数据列表不需要高度自定义>colShowFieldValue</a>
                            //linkType=new           <new.gif>         
                            //linkType=attach        <attach.gif>
                            //linkType=status        <绿色点></绿色点>     
                            #endregion
                            switch (colLinkType[j].ToString())
                            {
                                case "href":
                                    {
                                        // A "|" after the first character of linkUrl marks a
                                        // parameterised link. The last character is excluded from
                                        // the search, and an empty linkUrl makes that count -1 and
                                        // throws. "view.aspx|id*ID" splits into "view.aspx" and
                                        // ["id","ID"]. With t = 1, result1[1] is "ID", so the URL
                                        // becomes "view.aspx?ID=" plus the URL-encoded value of
                                        // column ID.
                                        if (colLinkUrl[j].ToString().IndexOf("|", 0, colLinkUrl[j].ToString().Length - 1) > 0)
                                        {
                                            //带参数 
                                            char[] charSplit2;
                                            string[] result1;
                                            string[] result;
                                            charSplit2 = new char[1];
                                            charSplit2[0] = '|';
                                            result = colLinkUrl[j].Split(charSplit2);
                                            // Each pass rebuilds urls from result[0], so the
                                            // finished link carries the parameter of the last pass
                                            // only.
                                            for (int t = 1; t < result.Length; t++)
                                            {
                                                charSplit2 = new char[1];
                                                charSplit2[0] = '*';
                                                result1 = result[t].Split(charSplit2);
                                                if (result[0].IndexOf("?", 0, result[0].Length - 1) > 0)
                                                {
                                                    urls = result[0].ToString() + "&" + result1[t].ToString() + "=" + HttpUtility.UrlEncode(dr.Table.Rows[i][result1[1]].ToString());
                                                }
                                                else
                                                {
                                                    urls = result[0].ToString() + "?" + result1[t].ToString() + "=" + HttpUtility.UrlEncode(dr.Table.Rows[i][result1[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            urls = colLinkUrl[j].ToString();
                                        }
                                        // The visible text is the HTML-encoded column value. The
                                        // URL goes into a single-quoted href as built.
                                        sb.Append(" <A  href='" + urls.ToString() + "'>" + System.Web.HttpUtility.HtmlEncode(dr.Table.Rows[i][colShowFieldValue[j].ToString()].ToString()) + "</A>");
                                    }
                                    break;
                                case "href1":
                                    {
                                        // href1 builds its URL exactly as href does. The only
                                        // difference is that the link opens in a new window via
                                        // target='_blank'.
                                        if (colLinkUrl[j].ToString().IndexOf("|", 0, colLinkUrl[j].ToString().Length - 1) > 0)
                                        {
                                            //带参数 
                                            char[] charSplit2;
                                            string[] result1;
                                            string[] result;
                                            charSplit2 = new char[1];
                                            charSplit2[0] = '|';
                                            result = colLinkUrl[j].Split(charSplit2);
                                            for (int t = 1; t < result.Length; t++)
                                            {
                                                charSplit2 = new char[1];
                                                charSplit2[0] = '*';
                                                result1 = result[t].Split(charSplit2);
                                                if (result[0].IndexOf("?", 0, result[0].Length - 1) > 0)
                                                {
                                                    urls = result[0].ToString() + "&" + result1[t].ToString() + "=" + HttpUtility.UrlEncode(dr.Table.Rows[i][result1[1]].ToString());
                                                }
                                                else
                                                {
                                                    urls = result[0].ToString() + "?" + result1[t].ToString() + "=" + HttpUtility.UrlEncode(dr.Table.Rows[i][result1[1]].ToString());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            urls = colLinkUrl[j].ToString();
                                        }
                                        sb.Append(" <A  href='" + urls.ToString() + "' target='_blank' >" + System.Web.HttpUtility.HtmlEncode(dr.Table.Rows[i][colShowFieldValue[j].ToString()].ToString()) + "</A>");
                                    }
                                    break;
                                case "datetime":
                                    // The value is parsed from its string form by DateTime.Parse
                                    // using the current culture. A null column gives "", which
                                    // does not parse and throws into the catch block, ending the
                                    // list there.
                                    urls = DateTime.Parse(dr.Table.Rows[i][colShowFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd HH:mm");
                                    sb.Append(urls.ToString());
                                    break;
                                case "date":
                                    // Same parsing as datetime, printed without the time, e.g.
                                    // 2020-05-01 14:30 prints as 2020-05-01.
                                    urls = DateTime.Parse(dr.Table.Rows[i][colShowFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd");
                                    sb.Append(urls.ToString());
                                    break;
                                case "checkbox":
                                    // The value is used in both the name and the value, so a row
                                    // value of 17 gives name "checkbox17" and value "17".
                                    urls = "<input type=checkbox name='checkbox" + dr.Table.Rows[i][colShowFieldValue[j].ToString()].ToString() + "' value=\"" + dr.Table.Rows[i][colShowFieldValue[j].ToString()].ToString() + "\">";
                                    sb.Append(urls.ToString());
                                    break;
                                case "file":
                                    showAttFile("");
                                    break;
                                case "new":
                                    // The new and attach types write fixed icons and read no row
                                    // data.
                                    sb.Append("<img border=0 src=\"images/new.gif\">");
                                    break;
                                case "attach":
                                    sb.Append("<img border=0 src=\"images/mail.gif\">");
                                    break;
                                case "status":
                                    // The status and "" types both HTML-encode the column value.
                                    // The "" type also writes &nbsp; for an empty value, and any
                                    // unknown linkType leaves the cell empty.
                                    sb.Append(System.Web.HttpUtility.HtmlEncode(dr.Table.Rows[i][colShowFieldValue[j].ToString()].ToString()));
                                    break;
                                case "":
                                    if (dr.Table.Rows[i][colShowFieldValue[j].ToString()].ToString() != "")
                                        sb.Append(System.Web.HttpUtility.HtmlEncode(dr.Table.Rows[i][colShowFieldValue[j].ToString()].ToString()));
                                    else
                                        sb.Append("&nbsp;");
                                    break;
                                default:
                                    break;
                            }
                            sb.Append("</td>");
                        }
                        sb.Append("</tr>");
                    }
                    sb.Append("</table>");

                    // Inside this branch myCount is above zero, so with a positive _pageSize the
                    // pager is always written.
                    if (myPageCount > 0)
                    {
                        //表格分页
                        sb.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                        sb.Append("<tr> <td align=\"right\">");
                        string uri1 = "";
                        string uri2 = "";
                        string uri3 = "";
                        string uri4 = "";

                        string upPage = "";
                        string nextPage = "";
                        string firstPage = "";
                        string lastPage = "";
                        string gMyPath_pages = "";
                        int myindex = 0;

                        //判断是否存在?如果存在则附加参数&符号* 
                        myindex = _webPath.IndexOf("?");
                        // The base URL is built the same way as for the sort links: any existing
                        // curpage parameter and what follows it is cut, then "&" or "?" is
                        // appended.
                        if (int.Parse(myindex.ToString()) > 0)
                        {
                            //存在参数
                            myindex = _webPath.IndexOf("curpage");
                            if (int.Parse(myindex.ToString()) > 0)
                            {
                                myindex = _webPath.IndexOf("curpage");
                                int len = int.Parse(myindex.ToString()) - 1;
                                gMyPath_pages = _webPath.Substring(0, len) + "&";
                            }
                            else
                            {
                                gMyPath_pages = _webPath.ToString() + "&";
                            }
                        }
                        else
                        {
                            gMyPath_pages = _webPath.ToString() + "?";
                        }

                        // All four links carry the URL-encoded search_con and orders, so paging
                        // keeps the current filter and sort. First and last are absolute, while
                        // previous and next step from curpage: on page 3 of 5 they point to 1, 2,
                        // 4 and 5.
                        uri1 = gMyPath_pages + "curpage=1&search_con=" + HttpUtility.UrlEncode(search_con.ToString()) + "&orders=" + HttpUtility.UrlEncode(order.ToString());
                        uri2 = gMyPath_pages + "curpage=" + (curpage - 1) + "&search_con=" + HttpUtility.UrlEncode(search_con.ToString()) + "&orders=" + HttpUtility.UrlEncode(order.ToString());

                        uri3 = gMyPath_pages + "curpage=" + (curpage + 1) + "&search_con=" + HttpUtility.UrlEncode(search_con.ToString()) + "&orders=" + HttpUtility.UrlEncode(order.ToString());
                        uri4 = gMyPath_pages + "curpage=" + myPageCount + "&search_con=" + HttpUtility.UrlEncode(search_con.ToString()) + "&orders=" + HttpUtility.UrlEncode(order.ToString());

                        firstPage = "<a href=\"" + uri1.ToString() + "\"><img src='images/first.gif' border=0  width='8' height='8'  title='第一页' ></a>&nbsp;";
                        upPage = "<a href=\"" + uri2.ToString() + "\"><img src='images/pre.gif' border=0  width='8' height='8'  title='上页' ></a>&nbsp;";
                        nextPage = "<a href=\"" + uri3.ToString() + "\"><img src='images/next.gif' border=0  width='8' height='8'  title='下页' ></a>&nbsp;";
                        lastPage = "<a href=\"" + uri4.ToString() + "\"><img src='images/last.gif' border=0  width='8' height='8'  title='最后页' ></a>&nbsp;";

                        // Page 1 shows first and previous as plain images, and the final page does
                        // the same for next and last. With a single page, all four are plain
                        // images.
                        if (curpage == 1)
                        {
                            firstPage = "<img src='images/first.gif' border=0  width='8' height='8'  title='第一页' >&nbsp;";
                            upPage = "<img src='images/pre.gif' width='8' height='8'   title='上页'>&nbsp;";
                        }
                        if (myPageCount == curpage)
                        {
                            nextPage = "<img src='images/next.gif' border=0  width='8' height='8'  title='下页' >&nbsp;";
                            lastPage = "<img src='images/last.gif' border=0  width='8' height='8'  title='最后页' >&nbsp;";
                        }
                        string pageSelect = "";
                        // The typed page number is posted as curpage by the surrounding form,
                        // together with the hidden search_con field.
                        pageSelect = "&nbsp;第&nbsp;" + curpage + "&nbsp;页&nbsp;转 <input type=\"text\" name=\"curpage\" size='2' maxlength='3'  class='fortxt' value=\"\">页/"
                                    + myPageCount + "页";
                        sb.Append(firstPage.ToString() + "&nbsp;" + upPage.ToString() + "&nbsp;" + nextPage.ToString() + "&nbsp;" + lastPage.ToString() + "&nbsp;" + pageSelect.ToString() + "&nbsp;");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</table>");
                        sb.Append("");
                    }
                }
                else
                {
                    //显示数据表头
                    sb.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
                    // With no records, the header is still built from _htItems with the same sort
                    // links, so the user can change the sort or filter. Non-last header cells here
                    // use class tdboxblack.
                    sb.Append("<tr class = \"trback\"> ");
                    for (int i = 0; i < _htItems.Count; i++)
                    {
                        // Each column's Hashtable is unpacked into the shared arrays exactly as in
                        // the branch with records.
                        Hashtable rec = _htItems[i] as Hashtable;
                        foreach (DictionaryEntry myEntry in rec)
                        {
                            string mykey = myEntry.Key.ToString();
                            switch (mykey)
                            {
                                case "tableWidth":
                                    cellWidth[i] = myEntry.Value.ToString();
                                    break;
                                case "showFieldName":
                                    colShowFieldName[i] = myEntry.Value.ToString();
                                    break;
                                case "showFieldValue":
                                    colShowFieldValue[i] = myEntry.Value.ToString();
                                    break;
                                case "linkType":
                                    colLinkType[i] = myEntry.Value.ToString();
                                    break;
                                case "linkUrl":
                                    colLinkUrl[i] = myEntry.Value.ToString();
                                    break;
                                case "order":
                                    orderType[i] = myEntry.Value.ToString();
                                    break;
                                default:
                                    break;
                            }
                        }

                        urls = "";
                        int myindex = 0;
                        //判断是否存在?如果存在则附加参数&符号* 
                        myindex = _webPath.IndexOf("?");
                        // The base URL rule is the same as in the branch with records.
                        if (int.Parse(myindex.ToString()) > 0)
                        {
                            //存在参数
                            myindex = _webPath.IndexOf("curpage");
                            if (int.Parse(myindex.ToString()) > 0)
                            {
                                myindex = _webPath.IndexOf("curpage");
                                int len = int.Parse(myindex.ToString()) - 1;
                                urls = _webPath.Substring(0, len) + "&";
                            }
                            else
                            {
                                urls = _webPath.ToString() + "&";
                            }
                        }
                        else
                        {
                            urls = _webPath.ToString() + "?";
                        }
                        if (orderType[i].ToString() != "f")
                        {
                            // The direction toggle and icons are the same as in the branch with
                            // records.
                            myindex = order.IndexOf(" " + colShowFieldValue[i].ToString());
                            if (int.Parse(myindex.ToString()) > 0)
                            {
                                myindex = order.IndexOf("asc");
                                if (int.Parse(myindex.ToString()) > 0)
                                {
                                    urls = urls + "curpage=1&search_con=" + HttpUtility.UrlEncode(search_con.ToString()) + "&orders=" + HttpUtility.UrlEncode(" order by " + colShowFieldValue[i].ToString() + " desc");
                                    urls = "<a  href=\"" + urls + "\">" + colShowFieldName[i] + "</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
                                }
                                else
                                {
                                    myindex = order.IndexOf("desc");
                                    if (int.Parse(myindex.ToString()) > 0)
                                    {
                                        urls = urls + "curpage=1&search_con=" + HttpUtility.UrlEncode(search_con.ToString()) + "&orders=" + HttpUtility.UrlEncode(" order by " + colShowFieldValue[i].ToString() + " asc");
                                        urls = "<a  href=\"" + urls + "\">" + colShowFieldName[i] + "</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
                                    }
                                }
                            }
                            else
                            {
                                //当前只能是asc
                                urls = urls + "curpage=1&search_con=" + HttpUtility.UrlEncode(search_con.ToString()) + "&orders=" + HttpUtility.UrlEncode(" order by " + colShowFieldValue[i].ToString() + " asc");
                                urls = "<a  href=\"" + urls + "\">" + colShowFieldName[i].ToString() + "</a>";
                            }
                        }
                        else
                        {
                            urls = colShowFieldName[i];
                        }
                        if (i == _htItems.Count - 1)
                        {
                            sb.Append("<td  width=\"" + cellWidth[i] + "\" height=24 class=\"trwhiteend\" align=center>");
                        }
                        else
                        {
                            sb.Append("<td  width=\"" + cellWidth[i] + "\" height=24 class=\"tdboxblack\" align=center>");
                        }
                        sb.Append(urls.ToString());
                        sb.Append("</td>");
                    }
                    sb.Append("</tr> ");

                    sb.Append("</table>");
                    // This notice stands in place of the data rows, and no pager is written.
                    sb.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");
                    sb.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                    sb.Append("	<tr>");
                    sb.Append("		<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
                    sb.Append("	</tr>");
                    sb.Append("</table> ");

                    sb.Append("");

                }
                sb.Append("</td>");
                sb.Append("</tr>	");
                // search_con is attribute-encoded, so the built clause survives the round trip
                // when the form is posted.
                sb.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(search_con.ToString()) + "\">");

                sb.Append("</table>");
                sb.Append("</form>");
                // The script receives the total page count and _webPath and is appended after the
                // form.
                sb.Append(JavaScript(myPageCount.ToString(), _webPath.ToString()));

                // The view, data set, adapter and command are disposed, and then adb.closeDB() is
                // called on the DataAccess instance.
                if (dr != null)
                {
                    dr.Dispose();
                }

                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                }

                if (rd != null)
                {
                    rd.Dispose();
                }
        
                if (cmd != null)
                {
                    cmd.Dispose();
                }

                adb.closeDB();
                adb = null;
            }

            catch (Exception ex)
            {
                // The log records the caller's _mySql, not the rebuilt execStr. Whatever sb holds
                // at the time of the error, possibly a partial table, is still returned.
                Log.addErrLog("显示数据列表", "显示数据列表出错![" + ex.Source + "][" + ex.Message + "]sql语句:" + _mySql.ToString() + "");
            }

            // On success this is the complete form plus the script. After an error it is whatever
            // was appended before the exception.
            return sb.ToString();
        }
    }
}
