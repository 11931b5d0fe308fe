/*
 * Renders one unpaged HTML listing: it rebuilds the caller's SQL with a filter and a sort order
 * taken from posted request values, runs it once, and writes a form holding a count caption,
 * sortable column headers, one table row per record and a closing totals row. Column display is
 * driven by _htItems, a list of Hashtables whose tableWidth, showFieldName, showFieldValue,
 * linkType, linkUrl and order entries are copied into parallel arrays indexed by column position.
 * Header links, and a hidden field in the form, carry the active filter (search_con) and a sort
 * clause (orders) back to _webPath, so the next request feeds them through the same rebuilding
 * step. An exception inside the query-and-render block is logged, and whatever markup was built
 * before it is returned.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace priroren
{
	/// <summary>
	/// 数据显示列表类 v1.1
	/// 特别功能：支持column查询条件传给search_con
	/// </summary>
    public partial class DataGridPagerCopy
    {

        /// <summary>
        /// Builds the grid markup and returns it as a string. _mySql is the base query and may
        /// contain its own where, group by and order by clauses; _webPath is both the form action
        /// and the base of every header link; _btnText is raw HTML placed at the right of the count
        /// row; _tableWidth becomes the width attribute of the tables; _htItemsRequest supplies the
        /// posted values that are read by key.
        /// </summary>
        public string datagrid_show_nopage(string _titleName, string _mySql, string _webPath, string _btnText, ArrayList _htItems, string _tableWidth, Hashtable _htItemsRequest)
        {

            // Parallel per-column arrays: slot ij of each holds one setting of the ij-th Hashtable
            // in _htItems. They are filled while the header is written and then reused by the data
            // rows and the totals row, so all of them must stay the same length as _htItems.
            string[] htItems_tableWidth = new string[_htItems.Count];
            string[] htItems_showFieldName = new string[_htItems.Count];
            string[] htItems_showFieldValue = new string[_htItems.Count];
            string[] htItems_linkType = new string[_htItems.Count];
            string[] htItems_linkUrl = new string[_htItems.Count];
            string[] htItems_order = new string[_htItems.Count];
            // Running sum for each column whose linkType is "total"; it is added to once per data
            // row and printed in the last row.
            double[] htItems_total = new double[_htItems.Count];


            // Every request value starts as an empty string, so a key missing from _htItemsRequest
            // behaves exactly like an empty posted value in all later tests.
            string search_orders = "";
            string search_con0 = "";
            string search_con = "";
            string curpage = "";
            string search = "";
            string search_condition = "";
            string search_text = "";
            string search_fieldCondition = "";
            string issubmit = "";
            string issubmitlink = "";
            // Only the keys named in the switch are read; any other key falls into default.
            // ToString() is called on the value of each matched key, so each of them must map to a
            // non-null value.
            foreach (DictionaryEntry sHalper in _htItemsRequest)
            {
                string fieldName = sHalper.Key.ToString();
                switch (fieldName)
                {
                    case "issubmitlink":
                        issubmitlink = sHalper.Value.ToString();
                        break;
                    case "issubmit":
                        issubmit = sHalper.Value.ToString();
                        break;
                    case "search_con":
                        search_con = sHalper.Value.ToString();
                        break;
                    case "s_field":
                        // An empty s_field leaves search_text empty and adds no filter.
                        if (sHalper.Value.ToString().Length > 0)
                        {
                            string search1 = sHalper.Value.ToString();
                            int search2 = search1.IndexOf(" and");
                            // When " and" occurs past the first character, the last four
                            // characters are cut off, which removes a trailing connector:
                            // "name='x' and" becomes "name='x'".
                            if (search2 > 0)
                            {
                                search_text = sHalper.Value.ToString().Substring(0, sHalper.Value.ToString().Length - 4);
                            }
                            else
                            {
                                search_text = sHalper.Value.ToString();
                            }
                        }
                        break;
                    // s_condition and curpage are stored here, but only search_text, search_con,
                    // search, issubmit, issubmitlink and orders take part in building the query
                    // below.
                    case "s_condition":
                        search_condition = sHalper.Value.ToString();
                        break;
                    case "search":
                        search = sHalper.Value.ToString();
                        break;
                    case "curpage":
                        curpage = sHalper.Value.ToString();
                        break;
                    case "orders":
                        search_orders = sHalper.Value.ToString();
                        break;
                    default:
                        break;
                }

            }
            // Chooses the filter fragment search_con0 that is spliced into the query. There are
            // four cases: no posted search_con gives a fresh " where <text>"; search_con plus a
            // search value gives "   and (<text>)"; search_con plus issubmit gives a fresh " where
            // <text>"; and search_con alone is reused unchanged.
            if (search_con.ToString() == "")
            {
                if (search_text.ToString() != "")
                {
                    // Leading space and keyword are part of the fragment, so it can be placed
                    // directly after the table part of the query.
                    search_con0 = " where " + search_text.ToString() + "";
                }
                else
                {
                    search_con0 = "";
                }
            }
            else
            {
                // A non-empty search value turns the new text into an additional condition in
                // parentheses; with an empty s_field no filter is produced at all.
                if (search.ToString() != "")
                {
                    if (search_text.ToString() != "")
                    {
                        search_con0 = "   and (" + search_text.ToString() + ")";
                    }
                    else
                    {
                        search_con0 = "";
                    }
                }
                else
                {
                    // issubmit starts the filter again from the new text instead of combining it
                    // with the posted search_con.
                    if (issubmit != "")
                    {
                        if (search_text.ToString() != "")
                        {
                            search_con0 = " where " + search_text.ToString() + "";
                        }
                        else
                        {
                            search_con0 = "";
                        }
                    }
                    else
                    {
                        // Neither a new search nor a submit flag: the posted search_con, which
                        // arrives from a header link or the hidden field, is used as-is. This
                        // keeps a filter in place across sort clicks.
                        search_con0 = search_con.ToString();
                    }
                }
            }



            // A posted orders value later replaces the base query's own order by clause; an empty
            // one keeps it.
            if (search_orders.ToString() == "")
            {
                search_fieldCondition = "";
            }
            else
            {
                search_fieldCondition = search_orders.ToString();
            }


            //号到正确的 group by order by 语句
            int tmpLastInex = _mySql.ToLower().IndexOf("group by ");
            // The base query is cut into a head (tmpLast2), a group by tail (tmpLast) and an order
            // by tail (tmpLast3). The head is lower-cased, so the WHERE search below matches any
            // letter case.
            string tmpLast = "";
            string tmpLast2 = "";

            // IndexOf > 0 means a "group by " at position 0 counts as absent. When it is found,
            // tmpLast2 gets the lower-cased text before it and tmpLast keeps the original-case
            // text from "group by" to the end.
            if (tmpLastInex > 0)
            {
                tmpLast2 = _mySql.ToLower().Substring(0, tmpLastInex);
                tmpLast = _mySql.Substring(tmpLastInex, _mySql.Length - tmpLastInex);
            }
            tmpLastInex = _mySql.ToLower().IndexOf("order by ");
            string tmpLast3 = "";

            if (tmpLastInex > 0)
            {
                // A head already cut at group by is kept, so when group by comes first the head
                // ends there and not at the later order by.
                if (tmpLast2 == "")
                {
                    tmpLast2 = _mySql.ToLower().Substring(0, tmpLastInex);
                }

                // tmpLast3 keeps the original-case text from "order by" to the end of the query.
                tmpLast3 = _mySql.Substring(tmpLastInex, _mySql.Length - tmpLastInex);
            }
            else
            {
                // With neither clause present, the whole lower-cased query is the head.
                if (tmpLast2 == "")
                {
                    tmpLast2 = _mySql.ToLower().ToString();
                }
            }
            // The posted sort clause wins over the query's own order by tail.
            if (search_fieldCondition.ToString() != "")
            {
                tmpLast3 = search_fieldCondition.ToString();
            }

            // Splits the head at its first "where ": tmpMin is everything before it, and tmpMid is
            // the original condition with the keyword removed.
            tmpLastInex = tmpLast2.IndexOf("where ");
            string tmpMin = "";
            string tmpMid = "";
            if (tmpLastInex > 0)
            {
                tmpMin = tmpLast2.Substring(0, tmpLastInex);
                // The +6 skips the six characters of "where "; a space is appended so the next
                // part does not run into the condition.
                tmpMid = tmpLast2.Substring(tmpLastInex + 6, tmpLast2.Length - tmpLastInex - 6) + " ";
            }
            else
            {
                tmpMin = tmpLast2.ToString();
            }
            string mySql = "";
            // Example: base "select * from t where a=1 order by id" with search_con0 " where b=2"
            // gives tmpMin "select * from t ", tmpMid "a=1  " and tmpLast3 "order by id". Because
            // " where" is found at index 1, the result is "select * from t  where b=2 and a=1
            // order by id".
            if (tmpMid != "")
            {
                if (search_con0.ToLower().IndexOf("where ") > 0)
                {
                    mySql = tmpMin + search_con0.ToString() + " and " + tmpMid + " " + tmpLast + " " + tmpLast3;
                }
                else
                {
                    // When search_con0 holds no "where " after index 0, the original condition is
                    // introduced by its own where keyword, placed after search_con0.
                    mySql = tmpMin + search_con0.ToString() + " where " + tmpMid + "  " + tmpLast + " " + tmpLast3;
                }
            }
            else
            {
                // The base query has no where clause, so search_con0 supplies its own where, or
                // nothing at all, before the group by and order by tails.
                mySql = tmpMin + search_con0.ToString() + "  " + tmpLast + " " + tmpLast3;
            }



            // Resets each column slot. A key missing from a column's Hashtable therefore stays as
            // an empty string; for example, a missing linkType selects the plain-text case when
            // the rows are rendered.
            for (int ij = 0; ij < _htItems.Count; ij++)
            {
                htItems_tableWidth[ij] = "";
                htItems_showFieldName[ij] = "";
                htItems_showFieldValue[ij] = "";
                htItems_linkType[ij] = "";
                htItems_linkUrl[ij] = "";
                htItems_order[ij] = "";
                htItems_total[ij] = 0;
            }
            // pagelink is scratch space that is reused for header links, cell links and formatted
            // values in turn.
            string pagelink = "";
            System.Text.StringBuilder sbhtml = new System.Text.StringBuilder();
            try
            {
                DataAccess DB = new DataAccess();
                // The command runs on the connection exposed by DataAccess; the same object is
                // closed at the end of the successful path.
                SqlCommand cmd = new SqlCommand(mySql, DB.Connection);
                cmd.Connection = DB.Connection;
                cmd.CommandText = mySql;
                cmd.CommandTimeout = 60000;//超时设置，时间为秒
                SqlDataAdapter adp = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                // The result table is named "ListTable" and is the only table in ds, which is why
                // Tables[0] is read next.
                adp.Fill(ds, "ListTable");


                DataView dvRow = ds.Tables[0].DefaultView;

                // The count comes from a separate GetRecordCount call on the rebuilt SQL, not from
                // the filled table. It sets the caption, chooses between the rows branch and the
                // empty branch, and is passed to JavaScript at the end.
                int currenttotal = DB.GetRecordCount(mySql);

                // The whole grid sits inside a form that posts back to _webPath; the onsubmit
                // handler calls check_page.
                sbhtml.Append("<form action=\"" + _webPath + "\" Method=\"post\" Name=\"myDataGrid\" OnSubmit=\"javascript:return check_page();\">");
                sbhtml.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                // The extra caption row appears only when searchText is non-empty.
                if (searchText != "")
                {
                    sbhtml.Append(" <tr>");
                    sbhtml.Append("<td width=\"99%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;查询条件：&nbsp;" + searchText + "</div></td>");
                    sbhtml.Append("	<td height=\"22\"  valign=\"middle\" width=\"1%\"></TD>");
                    sbhtml.Append(" </tr>");
                }
                sbhtml.Append(" <tr>");
                // Left cell shows the record count; right cell holds the caller's button HTML.
                sbhtml.Append("<td width=\"20%\" height=\"22\"><div align=\"left\" >&nbsp;&nbsp;共有" + currenttotal.ToString() + "条信息&nbsp;</div></td>");
                sbhtml.Append("	<td height=\"22\"  valign=\"middle\" width=\"80%\"><p align=\"right\">" + _btnText + "    </p></TD>");
                sbhtml.Append(" </tr>");
                sbhtml.Append("</table>");
                // Fixed layout with break-all makes long values wrap inside the declared column
                // widths instead of widening the table.
                sbhtml.Append("<table width=\"" + _tableWidth.ToString() + "\"  style=\"table-layout:fixed;word-break:break-all\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" >");
                sbhtml.Append("<tr>");
                sbhtml.Append("	<td align=left>");
                // With at least one record, the header, the data rows and the totals row are
                // written; otherwise the else branch writes only the header and a no-data message.
                if (currenttotal > 0)
                {
                    sbhtml.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
                    sbhtml.Append("<tr class = \"trback\"> ");

                    for (int ij = 0; ij < _htItems.Count; ij++)
                    {
                        // The as-cast gives null for an element that is not a Hashtable, and the
                        // foreach over it then throws, which the catch below logs.
                        Hashtable htItems = _htItems[ij] as Hashtable;
                        foreach (DictionaryEntry sHalper in htItems)
                        {
                            string fieldName = sHalper.Key.ToString();
                            switch (fieldName.ToString())
                            {
                                case "tableWidth":
                                    htItems_tableWidth[ij] = sHalper.Value.ToString();
                                    break;
                                case "showFieldName":
                                    htItems_showFieldName[ij] = sHalper.Value.ToString();
                                    break;
                                case "showFieldValue":
                                    htItems_showFieldValue[ij] = sHalper.Value.ToString();
                                    break;
                                case "linkType":
                                    htItems_linkType[ij] = sHalper.Value.ToString();
                                    break;
                                case "linkUrl":
                                    htItems_linkUrl[ij] = sHalper.Value.ToString();
                                    break;
                                case "order":
                                    htItems_order[ij] = sHalper.Value.ToString();
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Each header link starts from _webPath with any search_con part removed,
                        // ending in "&" when a query string exists and in "?" when it does not.
                        pagelink = "";
                        int curpagenumber = 0;
                        curpagenumber = _webPath.IndexOf("?");
                        if (int.Parse(curpagenumber.ToString()) > 0)
                        {
                            curpagenumber = _webPath.IndexOf("search_con");
                            if (int.Parse(curpagenumber.ToString()) > 0)
                            {
                                curpagenumber = _webPath.IndexOf("search_con");
                                // The -1 also drops the separator before search_con. For
                                // "list.aspx?id=3&search_con=x", search_con is at index 15, so
                                // Substring(0, 14) gives "list.aspx?id=3" and then "&" is
                                // appended.
                                int curpagenumber2 = int.Parse(curpagenumber.ToString()) - 1;
                                pagelink = _webPath.Substring(0, curpagenumber2) + "&";
                            }
                            else
                            {
                                pagelink = _webPath.ToString() + "&";
                            }
                        }
                        else
                        {
                            pagelink = _webPath.ToString() + "?";
                        }



                        // An order value of "f" turns sorting off for the column, and the header
                        // shows the plain caption.
                        if (htItems_order[ij].ToString() != "f")
                        {
                            // A column counts as currently sorted when " <field>" occurs in the
                            // posted orders after index 0. For orders " order by price asc" and
                            // field "price", " price" is found at index 9.
                            curpagenumber = search_fieldCondition.IndexOf(" " + htItems_showFieldValue[ij].ToString());
                            if (int.Parse(curpagenumber.ToString()) > 0)
                            {
                                // The current order is ascending, so the link asks for descending
                                // and the header shows the down-arrow image.
                                curpagenumber = search_fieldCondition.IndexOf("asc");
                                if (int.Parse(curpagenumber.ToString()) > 0)
                                {
                                    // A sort link always returns to the first page.
                                    pagelink = pagelink + "&curpage=1";
                                    // If this request came from a submit or from a link already
                                    // marked as submitted, the link carries issubmitlink=submit so
                                    // the mark survives the next click.
                                    if (issubmitlink != "" || issubmit != "")
                                    {
                                        // Any search_con already in the link is cut off, together
                                        // with everything after it, before the current filter is
                                        // appended. This prevents an older filter from riding
                                        // along.
                                        curpagenumber = pagelink.IndexOf("search_con");
                                        if (int.Parse(curpagenumber.ToString()) > 0)
                                        {
                                            curpagenumber = pagelink.IndexOf("search_con");
                                            int curpagenumber2 = int.Parse(curpagenumber.ToString()) - 1;
                                            pagelink = pagelink.Substring(0, curpagenumber2);
                                            // The effective filter search_con0, not the raw posted
                                            // value, is URL-encoded into the link, so the next
                                            // request reuses it through the search_con-only case
                                            // at the top.
                                            pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                            curpagenumber = pagelink.IndexOf("orders");
                                            if (int.Parse(curpagenumber.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                // orders is added here only if the cut left no
                                                // orders parameter behind.
                                                pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " desc") + "";
                                            }
                                        }
                                        else
                                        {
                                            pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                        }
                                        // This second check makes sure orders is appended once on
                                        // both paths: after a cut, and when search_con was simply
                                        // appended.
                                        curpagenumber = pagelink.IndexOf("orders");
                                        if (int.Parse(curpagenumber.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " desc") + "";
                                        }
                                        // issubmitlink is appended at most once.
                                        curpagenumber = pagelink.IndexOf("issubmitlink");
                                        if (int.Parse(curpagenumber.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            pagelink = pagelink + "&issubmitlink=submit";
                                        }
                                    }
                                    else
                                    {
                                        // Same link building for a plain request, without the
                                        // issubmitlink mark.
                                        curpagenumber = pagelink.IndexOf("search_con");
                                        if (int.Parse(curpagenumber.ToString()) > 0)
                                        {
                                            curpagenumber = pagelink.IndexOf("search_con");
                                            int curpagenumber2 = int.Parse(curpagenumber.ToString()) - 1;
                                            pagelink = pagelink.Substring(0, curpagenumber2);
                                            pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                            curpagenumber = pagelink.IndexOf("orders");
                                            if (int.Parse(curpagenumber.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {

                                                pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " desc") + "";
                                            }
                                        }
                                        else
                                        {
                                            pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                        }
                                        curpagenumber = pagelink.IndexOf("orders");
                                        if (int.Parse(curpagenumber.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " desc") + "";
                                        }
                                    }
                                    // The caption becomes the link, followed by the down-arrow
                                    // image whose tooltip reads descending.
                                    pagelink = "<a  href=\"" + pagelink + "\">" + htItems_showFieldName[ij] + "</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
                                }
                                else
                                {
                                    // A descending current order produces a link that asks for
                                    // ascending.
                                    curpagenumber = search_fieldCondition.IndexOf("desc");
                                    if (int.Parse(curpagenumber.ToString()) > 0)
                                    {
                                        pagelink = pagelink + "&curpage=1";
                                        if (issubmitlink != "" || issubmit != "")
                                        {
                                            curpagenumber = pagelink.IndexOf("search_con");
                                            if (int.Parse(curpagenumber.ToString()) > 0)
                                            {
                                                curpagenumber = pagelink.IndexOf("search_con");
                                                int curpagenumber2 = int.Parse(curpagenumber.ToString()) - 1;
                                                pagelink = pagelink.Substring(0, curpagenumber2);
                                                pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                                curpagenumber = pagelink.IndexOf("orders");
                                                if (int.Parse(curpagenumber.ToString()) > 0)
                                                {
                                                }
                                                else
                                                {

                                                    // The ascending clause is URL-encoded the same way
                                                    // as the descending one, with a leading space,
                                                    // matching the format that the sorted-column test
                                                    // above looks for.
                                                    pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " asc") + "";
                                                }
                                            }
                                            else
                                            {
                                                pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                            }
                                            curpagenumber = pagelink.IndexOf("orders");
                                            if (int.Parse(curpagenumber.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " asc") + "";
                                            }
                                            curpagenumber = pagelink.IndexOf("issubmitlink");
                                            if (int.Parse(curpagenumber.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {
                                                pagelink = pagelink + "&issubmitlink=submit";
                                            }
                                        }
                                        else
                                        {
                                            curpagenumber = pagelink.IndexOf("search_con");
                                            if (int.Parse(curpagenumber.ToString()) > 0)
                                            {
                                                curpagenumber = pagelink.IndexOf("search_con");
                                                int curpagenumber2 = int.Parse(curpagenumber.ToString()) - 1;
                                                pagelink = pagelink.Substring(0, curpagenumber2);
                                                pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                                curpagenumber = pagelink.IndexOf("orders");
                                                if (int.Parse(curpagenumber.ToString()) > 0)
                                                {
                                                }
                                                else
                                                {

                                                    pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " desc") + "";
                                                }
                                            }
                                            else
                                            {
                                                pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                            }
                                            curpagenumber = pagelink.IndexOf("orders");
                                            if (int.Parse(curpagenumber.ToString()) > 0)
                                            {
                                            }
                                            else
                                            {

                                                pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " desc") + "";
                                            }
                                        }
                                        // The caption becomes the link, followed by the up-arrow
                                        // image whose tooltip reads ascending.
                                        pagelink = "<a  href=\"" + pagelink + "\">" + htItems_showFieldName[ij] + "</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";

                                    }
                                }
                            }
                            else
                            {
                                // The column is not the current sort column: its link sorts
                                // ascending and shows no arrow.
                                pagelink = pagelink + "&curpage=1";
                                if (issubmitlink != "" || issubmit != "")
                                {
                                    curpagenumber = pagelink.IndexOf("search_con");
                                    if (int.Parse(curpagenumber.ToString()) > 0)
                                    {
                                        curpagenumber = pagelink.IndexOf("search_con");
                                        int curpagenumber2 = int.Parse(curpagenumber.ToString()) - 1;
                                        pagelink = pagelink.Substring(0, curpagenumber2);
                                        pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                        curpagenumber = pagelink.IndexOf("orders");
                                        if (int.Parse(curpagenumber.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {
                                            pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " asc") + "";
                                        }
                                    }
                                    else
                                    {
                                        pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                    }
                                    curpagenumber = pagelink.IndexOf("orders");
                                    if (int.Parse(curpagenumber.ToString()) > 0)
                                    {
                                    }
                                    else
                                    {
                                        pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " asc") + "";
                                    }
                                    curpagenumber = pagelink.IndexOf("issubmitlink");
                                    if (int.Parse(curpagenumber.ToString()) > 0)
                                    {
                                    }
                                    else
                                    {
                                        pagelink = pagelink + "&issubmitlink=submit";
                                    }
                                }
                                else
                                {
                                    curpagenumber = pagelink.IndexOf("search_con");
                                    if (int.Parse(curpagenumber.ToString()) > 0)
                                    {
                                        curpagenumber = pagelink.IndexOf("search_con");
                                        int curpagenumber2 = int.Parse(curpagenumber.ToString()) - 1;
                                        pagelink = pagelink.Substring(0, curpagenumber2);
                                        pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                        curpagenumber = pagelink.IndexOf("orders");
                                        if (int.Parse(curpagenumber.ToString()) > 0)
                                        {
                                        }
                                        else
                                        {

                                            pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " asc") + "";
                                        }
                                    }
                                    else
                                    {
                                        pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "";
                                    }
                                    curpagenumber = pagelink.IndexOf("orders");
                                    if (int.Parse(curpagenumber.ToString()) > 0)
                                    {
                                    }
                                    else
                                    {

                                        pagelink = pagelink + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " asc") + "";
                                    }
                                }
                                // Unsorted sortable columns show only the linked caption.
                                pagelink = "<a  href=\"" + pagelink + "\">" + htItems_showFieldName[ij].ToString() + "</a>";
                            }
                        }
                        else
                        {
                            // Non-sortable column: plain caption text, no link.
                            pagelink = htItems_showFieldName[ij];
                        }

                        // The last header cell uses class trwhiteend and the others tdblack, which
                        // lets the stylesheet close the right edge.
                        if (ij == _htItems.Count - 1)
                        {
                            sbhtml.Append("<td  width=\"" + htItems_tableWidth[ij] + "\" height=24 class=\"trwhiteend\" align=center>");
                        }
                        else
                        {
                            sbhtml.Append("<td  width=\"" + htItems_tableWidth[ij] + "\" height=24 class=\"tdblack\" align=center>");
                        }
                        sbhtml.Append(pagelink.ToString());
                        sbhtml.Append("</td>");
                    }
                    sbhtml.Append("</tr> ");
                    // One table row per record in the filled table, with a grey hover highlight.
                    for (int i = 0; i < dvRow.Table.Rows.Count; i++)
                    {
                        sbhtml.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#F0F0F0';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
                        // Loops over the result columns and reads the config arrays at the same
                        // index j. The query must therefore return no more columns than _htItems
                        // has entries, and the order of the result columns decides which width and
                        // linkType each cell gets; the value itself is read by the name in
                        // showFieldValue.
                        for (int j = 0; j < dvRow.Table.Columns.Count; j++)
                        {
                            if (j == dvRow.Table.Columns.Count - 1)
                            {
                                sbhtml.Append("<td width=\"" + htItems_tableWidth[j].ToString() + "\" class='trwhiteend'  align='center' height='20' >");
                            }
                            else
                            {
                                sbhtml.Append("<td width=\"" + htItems_tableWidth[j].ToString() + "\" class='tdblack'  align='center' height='20' >");
                            }
                            // linkType picks how the cell's value is rendered; an unknown type
                            // leaves the cell empty.
                            switch (htItems_linkType[j].ToString())
                            {
                                case "href":
                                    // A '|' after the first character, ignoring the last
                                    // character, marks the form "base|segment". Each segment is
                                    // split on '*', and the element at index 1 names the row
                                    // column whose value is URL-encoded into the query. Example:
                                    // "view.aspx|id*ID" gives sfullpath1 ["id","ID"] on pass 1,
                                    // producing "view.aspx?ID=" plus the encoded ID value.
                                    if (htItems_linkUrl[j].ToString().IndexOf("|", 0, htItems_linkUrl[j].ToString().Length - 1) > 0)
                                    {
                                        string[] sfullpath = htItems_linkUrl[j].Split('|');
                                        for (int jij = 1; jij < sfullpath.Length; jij++)
                                        {
                                            string[] sfullpath1 = sfullpath[jij].Split('*');
                                            // The '?' test chooses the separator, so a base URL
                                            // that already has a query string is extended with
                                            // '&'.
                                            if (sfullpath[0].IndexOf("?", 0, sfullpath[0].Length - 1) > 0)
                                            {
                                                // pagelink is reassigned on each pass, so the link
                                                // that is written comes from the last segment.
                                                pagelink = sfullpath[0].ToString() + "&" + sfullpath1[jij] + "=" + HttpUtility.UrlEncode(dvRow.Table.Rows[i][sfullpath1[1]].ToString()) + "";

                                            }
                                            else
                                            {
                                                pagelink = sfullpath[0].ToString() + "?" + sfullpath1[jij] + "=" + HttpUtility.UrlEncode(dvRow.Table.Rows[i][sfullpath1[1]].ToString()) + "";

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without '|', linkUrl is used unchanged for every row.
                                        pagelink = htItems_linkUrl[j].ToString();
                                    }

                                    // The raw field value becomes the link text.
                                    sbhtml.Append(" <A  href='" + pagelink.ToString() + "'>" + dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()] + "</A>&nbsp;");
                                    break;
                                // Same URL building as "href", but the link opens in a new browser
                                // window.
                                case "href1":
                                    if (htItems_linkUrl[j].ToString().IndexOf("|", 0, htItems_linkUrl[j].ToString().Length - 1) > 0)
                                    {
                                        string[] sfullpath = htItems_linkUrl[j].Split('|');
                                        for (int jij = 1; jij < sfullpath.Length; jij++)
                                        {
                                            string[] sfullpath1 = sfullpath[jij].Split('*');
                                            if (sfullpath[0].IndexOf("?", 0, sfullpath[0].Length - 1) > 0)
                                            {
                                                pagelink = sfullpath[0].ToString() + "&" + sfullpath1[jij] + "=" + HttpUtility.UrlEncode(dvRow.Table.Rows[i][sfullpath1[1]].ToString()) + "";

                                            }
                                            else
                                            {
                                                pagelink = sfullpath[0].ToString() + "?" + sfullpath1[jij] + "=" + HttpUtility.UrlEncode(dvRow.Table.Rows[i][sfullpath1[1]].ToString()) + "";

                                            }
                                        }
                                    }
                                    else
                                    {
                                        pagelink = htItems_linkUrl[j].ToString();
                                    }
                                    sbhtml.Append(" <A  href='" + pagelink.ToString() + "' target='_blank' >" + dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString() + "</A>&nbsp;");
                                    break;
                                // Same URL building again, but the link opens a fixed-size popup
                                // through window.open.
                                case "href2":
                                    if (htItems_linkUrl[j].ToString().IndexOf("|", 0, htItems_linkUrl[j].ToString().Length - 1) > 0)
                                    {
                                        string[] sfullpath = htItems_linkUrl[j].Split('|');
                                        for (int jij = 1; jij < sfullpath.Length; jij++)
                                        {
                                            string[] sfullpath1 = sfullpath[jij].Split('*');
                                            if (sfullpath[0].IndexOf("?", 0, sfullpath[0].Length - 1) > 0)
                                            {
                                                pagelink = sfullpath[0].ToString() + "&" + sfullpath1[jij] + "=" + HttpUtility.UrlEncode(dvRow.Table.Rows[i][sfullpath1[1]].ToString()) + "";

                                            }
                                            else
                                            {
                                                pagelink = sfullpath[0].ToString() + "?" + sfullpath1[jij] + "=" + HttpUtility.UrlEncode(dvRow.Table.Rows[i][sfullpath1[1]].ToString()) + "";

                                            }
                                        }
                                    }
                                    else
                                    {
                                        pagelink = htItems_linkUrl[j].ToString();
                                    }
                                    // The popup window name gets a suffix from Random.Next(10), a
                                    // number from 0 to 9, so different clicks can open different
                                    // windows.
                                    System.Random rd = new System.Random();
                                    var sWindowParam = "window.open('" + pagelink.ToString() + "','showx" + rd.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";

                                    rd = null;

                                    sbhtml.Append(" <A  href=# onclick=\"" + sWindowParam + "\" class=\"linkdetail\" >" + dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString() + "</A>&nbsp;");
                                    break;
                                // The field holds a comma-separated list of names; each name
                                // becomes its own popup label whose URL is linkUrl followed by the
                                // name.
                                case "href3":
                                    pagelink = htItems_linkUrl[j].ToString();
                                    string showfilename = dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString();
                                    // Appending a comma makes the last split element always empty,
                                    // so the loop up to Length - 1 visits each real name once.
                                    // Example: "a.doc,b.doc" splits into ["a.doc","b.doc",""],
                                    // which gives two labels.
                                    string[] tmpSS = (showfilename + ",").Split(',');

                                    if (tmpSS.Length < 1)
                                    {
                                        var rdOne = new System.Random();
                                        var sWindowHref = "window.open('" + pagelink.ToString() + showfilename + "','showx" + rdOne.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                        rdOne = null;

                                        sbhtml.Append("&nbsp;<label style='cursor:hand' onclick=\"" + sWindowHref + "\" class=\"linkdetail\" >" + dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString() + "</label>&nbsp;");
                                    }
                                    else
                                    {
                                        for (int ii = 0; ii < tmpSS.Length - 1; ii++)
                                        {
                                            var rdOne = new System.Random();
                                            var sWindowHref = "window.open('" + pagelink.ToString() + tmpSS[ii].ToString() + "','showx" + rdOne.Next(10) + "','width=516,height=400,scrollbars=yes,top=0,left=0');";
                                            rdOne = null;

                                            if (ii == 0)
                                            {
                                                sbhtml.Append("&nbsp;<label style='cursor:hand' onclick=\"" + sWindowHref + "\" class=\"linkdetail\" >" + tmpSS[ii].ToString() + "</label>&nbsp;");
                                            }
                                            else
                                            {
                                                // Names after the first are preceded by a comma and
                                                // a line break, so each one sits on its own line.
                                                sbhtml.Append(",<br>&nbsp;<label style='cursor:hand' onclick=\"" + sWindowHref + "\" class=\"linkdetail\" >" + tmpSS[ii].ToString() + "</label>&nbsp;");
                                            }
                                        }
                                    }

                                    break;
                                // "datetime" shows the date followed by "t", the first character
                                // of the current culture's AM/PM designator. The value is parsed
                                // from its string form, so an empty or unparsable value throws;
                                // the catch below logs it and the render stops.
                                case "datetime":
                                    pagelink = DateTime.Parse(dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd t");
                                    sbhtml.Append(pagelink.ToString() + "&nbsp;");
                                    break;
                                // "date" shows only the year-month-day part and has the same
                                // parsing rule as "datetime".
                                case "date":
                                    pagelink = DateTime.Parse(dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString()).ToString("yyyy-MM-dd");
                                    sbhtml.Append(pagelink.ToString() + "&nbsp;");
                                    break;
                                // The checkbox name is "checkbox" followed by the field value, and
                                // the value attribute repeats it, so a posted form identifies each
                                // row by that value.
                                case "checkbox":

                                    pagelink = "<input type=checkbox name='checkbox" + dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString() + "' value=\"" + dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString() + "\">";
                                    sbhtml.Append(pagelink.ToString() + "&nbsp;");
                                    break;
                                // The value is shown and added to the column's sum. double.Parse
                                // throws on an empty or non-numeric value, which stops the render
                                // through the catch below.
                                case "total":
                                    sbhtml.Append(dvRow.Table.Rows[i][htItems_showFieldValue[j]].ToString() + "&nbsp;");
                                    htItems_total[j] = htItems_total[j] + double.Parse(dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString());
                                    break;
                                // Calls showAttFile with an empty argument; nothing from this case
                                // is added to sbhtml, so the cell holds only its tags.
                                case "file":
                                    showAttFile("");
                                    break;
                                // "new" and "attach" write a fixed icon instead of the field
                                // value.
                                case "new":
                                    sbhtml.Append("<img border=0 src=\"images/new.gif\"");
                                    break;
                                case "attach":
                                    sbhtml.Append("<img border=0 src=\"images/mail.gif\"");
                                    break;
                                case "status":
                                    sbhtml.Append(dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString() + "&nbsp;");
                                    break;
                                // Plain text; an empty value still gets a non-breaking space so
                                // the cell keeps its height.
                                case "":
                                    if (dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString() != "")
                                    {
                                        sbhtml.Append(dvRow.Table.Rows[i][htItems_showFieldValue[j].ToString()].ToString() + "&nbsp;");
                                    }
                                    else
                                    {
                                        sbhtml.Append("&nbsp;");
                                    }
                                    break;
                                default:
                                    break;
                            }

                            sbhtml.Append("</td>");
                        }
                        sbhtml.Append("</tr>");
                    }
                    // Totals row, built over the _htItems columns rather than the result columns.
                    sbhtml.Append("<tr bgcolor=\"#FFFFFF\" onmouseover=\"this.style.backgroundColor='#F0F0F0';return true;\" onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">");
                    for (int j = 0; j < _htItems.Count; j++)
                    {
                        switch (htItems_linkType[j].ToString())
                        {
                            case "total":
                                sbhtml.Append("<td  class='trboxblack'  align='center' height='20' >");
                                // Sums are printed with two decimals: values 12.5 and 3 in one
                                // column print "15.50".
                                sbhtml.Append(htItems_total[j].ToString("0.00") + "</td>");
                                break;
                            default:
                                // The label meaning total appears only in column 0, and only when
                                // column 0 is not itself a total column; every other non-total
                                // cell is blank.
                                if (j == 0)
                                {
                                    sbhtml.Append("<td class='trboxblack'  align='center' height='20'>合计</td>");
                                }
                                else
                                {
                                    sbhtml.Append("<td class='trboxblack'  align='center' height='20'>&nbsp;</td>");
                                }
                                break;
                        }
                    }
                    sbhtml.Append("</tr>");
                    sbhtml.Append("</table>");

                }
                else
                {
                    // No records: only the header row is written, followed by the no-data message.
                    sbhtml.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"" + _tableWidth.ToString() + "\">");
                    sbhtml.Append("<tr class = \"trback\"> ");

                    for (int ij = 0; ij < _htItems.Count; ij++)
                    {
                        // The column settings are read again here because the rows branch that
                        // normally fills the arrays did not run.
                        Hashtable htItems = _htItems[ij] as Hashtable;
                        foreach (DictionaryEntry sHalper in htItems)
                        {
                            string fieldName = sHalper.Key.ToString();
                            switch (fieldName.ToString())
                            {
                                case "tableWidth":
                                    htItems_tableWidth[ij] = sHalper.Value.ToString();
                                    break;
                                case "showFieldName":
                                    htItems_showFieldName[ij] = sHalper.Value.ToString();
                                    break;
                                case "showFieldValue":
                                    htItems_showFieldValue[ij] = sHalper.Value.ToString();
                                    break;
                                case "linkType":
                                    htItems_linkType[ij] = sHalper.Value.ToString();
                                    break;
                                case "linkUrl":
                                    htItems_linkUrl[ij] = sHalper.Value.ToString();
                                    break;
                                case "order":
                                    htItems_order[ij] = sHalper.Value.ToString();
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Builds the same base link as in the rows branch.
                        pagelink = "";
                        int curpagenumber = 0;
                        curpagenumber = _webPath.IndexOf("?");
                        if (int.Parse(curpagenumber.ToString()) > 0)
                        {
                            curpagenumber = _webPath.IndexOf("search_con");
                            if (int.Parse(curpagenumber.ToString()) > 0)
                            {
                                curpagenumber = _webPath.IndexOf("search_con");
                                int curpagenumber2 = int.Parse(curpagenumber.ToString()) - 1;
                                pagelink = _webPath.Substring(0, curpagenumber2) + "&";
                            }
                            else
                            {
                                pagelink = _webPath.ToString() + "&";
                            }
                        }
                        else
                        {
                            pagelink = _webPath.ToString() + "?";
                        }
                        // In the empty state the sort links are shorter: they carry no curpage and
                        // no issubmitlink.
                        if (htItems_order[ij].ToString() != "f")
                        {
                            curpagenumber = search_fieldCondition.IndexOf(" " + htItems_showFieldValue[ij].ToString());
                            if (int.Parse(curpagenumber.ToString()) > 0)
                            {
                                curpagenumber = search_fieldCondition.IndexOf("asc");
                                if (int.Parse(curpagenumber.ToString()) > 0)
                                {
                                    // From an ascending order, the descending link puts search_con
                                    // right after the base separator and adds the orders text
                                    // without URL encoding.
                                    pagelink = pagelink + "search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "&orders= order by " + htItems_showFieldValue[ij].ToString() + " desc";
                                    pagelink = "<a  href=\"" + pagelink + "\">" + htItems_showFieldName[ij] + "</a><img src='images/--3.gif' border=0  width='10' height='5' align='absmiddle' title='降序' >";
                                }
                                else
                                {
                                    curpagenumber = search_fieldCondition.IndexOf("desc");
                                    if (int.Parse(curpagenumber.ToString()) > 0)
                                    {
                                        // From a descending order, the ascending link is encoded
                                        // the same way as in the rows branch.
                                        pagelink = pagelink + "&search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " asc") + "";
                                        pagelink = "<a  href=\"" + pagelink + "\">" + htItems_showFieldName[ij] + "</a><img src='images/++3.gif' border=0  width='10' height='5' align='absmiddle' title='升序' >";
                                    }
                                }
                            }
                            else
                            {
                                // Columns that are not sorted get an ascending link with no arrow.
                                pagelink = pagelink + "search_con=" + HttpUtility.UrlEncode(search_con0.ToString()) + "&orders=" + HttpUtility.UrlEncode(" order by " + htItems_showFieldValue[ij].ToString() + " asc") + "";
                                pagelink = "<a  href=\"" + pagelink + "\">" + htItems_showFieldName[ij].ToString() + "</a>";
                            }
                        }
                        else
                        {
                            pagelink = htItems_showFieldName[ij];
                        }

                        if (ij == _htItems.Count - 1)
                        {
                            sbhtml.Append("<td  width=\"" + htItems_tableWidth[ij] + "\" height=24 class=\"trwhiteend\" align=center>");
                        }
                        else
                        {
                            sbhtml.Append("<td  width=\"" + htItems_tableWidth[ij] + "\" height=24 class=\"tdblack\" align=center>");
                        }
                        sbhtml.Append(pagelink.ToString());
                        sbhtml.Append("</td>");
                    }
                    sbhtml.Append("</tr> ");
                    sbhtml.Append("</table>");

                    // Centred message, meaning no matching information, shown under the empty
                    // header.
                    sbhtml.Append("<br><div align=center class=nodata>没有你需要的信息</div><br>");
                    sbhtml.Append("<table width=" + _tableWidth.ToString() + " border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
                    sbhtml.Append("	<tr>");
                    // A one-pixel image in a coloured cell draws a horizontal rule under the
                    // message.
                    sbhtml.Append("		<td bgcolor=\"#006ABF\"><img src=\"images/dit.gif\" width=\"1\" height=\"1\"></td>");
                    sbhtml.Append("	</tr>");
                    sbhtml.Append("</table> ");
                    sbhtml.Append("");
                }

                // Closes the outer cell and row that hold the inner grid.
                sbhtml.Append("</td>");
                sbhtml.Append("</tr>	");
                // The hidden field posts the effective filter back as search_con, so a form submit
                // from this page goes through the search_con cases at the top instead of starting
                // with no filter.
                sbhtml.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + search_con0.ToString() + "\">");
                sbhtml.Append("</table>");

                sbhtml.Append("</form>");

                // The markup from JavaScript is appended after the form, with the record count and
                // _webPath as strings.
                sbhtml.Append(JavaScript(currenttotal.ToString(), _webPath.ToString()));
                // Cleanup runs only on this successful path; when an exception is thrown earlier
                // in the try, these disposals and closeDB are skipped.
                if (dvRow != null)
                {
                    dvRow.Dispose();
                }
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                }
                if (adp != null)
                {
                    adp.Dispose();
                }
                if (cmd != null)
                {
                    cmd.Dispose();
                }
                // Closes the DataAccess connection once the data set and command have been
                // released.
                DB.closeDB();
                DB = null;

            }
            catch (Exception e)
            {
                // The log entry holds the exception source and message together with the caller's
                // base _mySql, not the rebuilt query that actually ran.
                Log.addErrLog("显示数据列表", "显示数据列表出错![" + e.Source + "][" + e.Message + "]" + "sql语句:" + _mySql.ToString() + "");
            }
            // On success this is the complete form plus script. After an exception it is whatever
            // had been appended before the failure, which is an empty string if the failure came
            // before the first Append.
            return sbhtml.ToString();



        }
    }
}
