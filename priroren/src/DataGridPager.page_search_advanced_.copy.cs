/*
 * Builds the HTML for an advanced search form: a posted form holding a table of labelled inputs,
 * one per item of _htItems, placed four to a row, with a search button and a return button,
 * followed by hidden fields that carry the current search state. Each item is a Hashtable, and its
 * linkType picks the kind of input. Items of type select run the SQL held in linkUrl against the
 * configured database and list the name column as dropdown options. Request values from
 * _htRequestItems decide whether the return button shows. They also feed a plain-text summary of
 * the active conditions, which is appended to the class's searchText field instead of being
 * returned.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
namespace priroren
{
    public partial class DataGridPager
    {
        /// <summary>
        /// _webPath becomes the form's action attribute and _tableWidth the table's width
        /// attribute. _htItems must hold one Hashtable per field, read under the keys showFieldName
        /// (the label), showFieldValue (the input's name and id), linkType and linkUrl. An item
        /// that lacks linkType leaves its slot null, and the later ToString call on that slot
        /// throws. _htRequestItems supplies the posted search state. The returned string is the
        /// form markup only.
        /// </summary>
        public string page_search_advanced_(string _webPath, ArrayList _htItems, Hashtable _htRequestItems, string _tableWidth)
        {
            // All markup is appended to this one builder in document order, so the order of the
            // appends below is the order of the cells on the page.
            StringBuilder strSearchHtml = new StringBuilder();
            //搜索条码
            //用form表单
            strSearchHtml.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
            // The form opened just above posts to _webPath and calls the page's checkSubmit script
            // on submit. The table's rows come from the loop below, and the table and form are
            // both closed only after the hidden inputs near the end.
            strSearchHtml.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
            // Parallel arrays with one slot per item of _htItems, indexed by curNum and filled
            // from each item's Hashtable as it is reached. Slots for items not yet read stay null.
            string[] fieldName = new string[_htItems.Count];
            string[] fieldValue = new string[_htItems.Count];
            string[] dateFrom_To = new string[_htItems.Count];
            string[] linkType = new string[_htItems.Count];
            string[] linkUrl = new string[_htItems.Count];
            // Holds the dropdown markup for the current item only. It is reset, or rebuilt, for
            // every item before that item's cell is drawn.
            string selectObject = "";
            string requestSearch_Con = "";
            string requestSearch = "";
            string requestS_field = "";
            string requestS_Condition = "";
            string requestCurpage = "";
            string requestOrders = "";
            // The search condition text taken from the s_field request value. When it is
            // non-empty, it makes the return button visible and drives the summary built after the
            // form.
            string search_con = "";
            int i;
            //添加requestItems,修改了搜索方式，规定传入的datagris的showFieldValue
            //为相应表的字段名，显示漂亮点。
            foreach (DictionaryEntry de in _htRequestItems)
            {
                // Only the keys listed below are picked up. Any other request key is ignored, and
                // a missing key leaves its string empty. Each key sets its own variable, so the
                // unordered enumeration of the Hashtable does not affect the result.
                string key = de.Key.ToString();
                switch (key)
                {
                    // The request's search_con is kept apart from the trimmed s_field text. It
                    // affects the return button's visibility and is posted back in the hidden
                    // search_con field, but the summary uses only the s_field text.
                    case "search_con":
                        requestSearch_Con = de.Value.ToString();
                        break;
                    case "s_field":
                        requestS_field = de.Value.ToString();
                        if (de.Value.ToString().Length > 0)
                        {
                            // Drops the last four characters of s_field, so a ten-character value
                            // keeps its first six. A non-empty value shorter than four characters
                            // makes Substring throw, because the length passed would be negative.
                            search_con = de.Value.ToString().Substring(0, de.Value.ToString().Length - 4);
                        }
                        break;
                    case "s_condition":
                        requestS_Condition = de.Value.ToString();
                        break;
                    case "search":
                        requestSearch = de.Value.ToString();
                        break;
                    case "curpage":
                        requestCurpage = de.Value.ToString();
                        break;
                    case "orders":
                        requestOrders = de.Value.ToString();
                        break;
                }
            }
            // curNum is the index of the item being drawn and i is the loop step. They match until
            // step 4, which draws the button cell instead of an item; from then on curNum runs one
            // behind i.
            int curNum = 0;
            for (i = 0; i < _htItems.Count; i++)
            {
                // Each element is cast with 'as', so an element that is not a Hashtable yields
                // null and the foreach below throws. The arrays are filled for the item at curNum,
                // which after step 4 is not index i.
                Hashtable fieldItems = _htItems[curNum] as Hashtable;
                foreach (DictionaryEntry de in fieldItems)
                {
                    string key = de.Key.ToString();
                    switch (key)
                    {
                        case "showFieldName":
                            fieldName[curNum] = de.Value.ToString();
                            break;
                        case "showFieldValue":
                            fieldValue[curNum] = de.Value.ToString();
                            break;
                        case "DateTime":
                            dateFrom_To[curNum] = de.Value.ToString();
                            break;
                        case "linkType":
                            linkType[curNum] = de.Value.ToString();
                            break;
                        case "linkUrl":
                            linkUrl[curNum] = de.Value.ToString();
                            break;
                    }
                }
                // Cleared so that a dropdown built for an earlier item is never reused when this
                // item is not a select.
                selectObject = "";
                // Only select items touch the database, and each one opens and closes its own
                // connection. At step 4 the item at curNum is read and queried but nothing is
                // drawn for it; the next step reads and queries the same item again and draws it.
                if (linkType[curNum].ToString() == "select")
                {
                    SqlConnection conn = new SqlConnection();
                    // The connection string comes from the appSettings entry named
                    // ConnectionString in the application configuration.
                    String connString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
                    conn.ConnectionString = connString;
                    conn.Open();
                    // The finally block closes the connection even if the command or the reading
                    // throws. Open sits before the try, so if Open fails, no connection is left
                    // open to close.
                    try
                    {
                    string sqlstr = "";
                    // linkUrl holds the SQL text itself, which is run as it stands. An empty value
                    // skips the query and leaves selectObject empty, so the select cell is drawn
                    // blank.
                    sqlstr = linkUrl[curNum].ToString();
                    if (sqlstr != "")
                    {
                        // A new command runs on the connection just opened. The rows arrive in
                        // whatever order the SQL yields, and that order becomes the order of the
                        // options.
                        SqlCommand cmd = new SqlCommand(sqlstr, conn);
                        SqlDataReader dr = cmd.ExecuteReader();
                        // The select uses the item's showFieldValue as both id and name, so its
                        // posted value arrives under that field name. The leading empty option
                        // lets the user leave this condition unset.
                        selectObject = "<select id=\"" + fieldValue[curNum].ToString() + "\" name=\"" + fieldValue[curNum].ToString() + "\"  style=\"font:9pt;width:100%\" >";
                        selectObject += "<option value=\"\"></option>";
                        while (dr.Read())
                        {
                            // Each result row must have a column called name. Its text is
                            // attribute-encoded for the option value and HTML-encoded for the
                            // visible text, so the two match once the browser decodes them.
                            selectObject = selectObject + "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["name"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["name"].ToString()) + "</option>";
                        }
                        selectObject += "</select>";
                        // The reader is closed before the command is disposed, and both happen
                        // only when a query actually ran. The connection is left to the finally
                        // block.
                        dr.Close();
                        dr = null;
                        cmd.Dispose();
                        cmd = null;
                    }
                    }
                    finally
                    {
                    // Runs whether or not the query succeeded, releasing the connection opened for
                    // this single item.
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                    }
                }
                // Step 0 opens the first row and draws the first item. Steps 1 to 3 fall into the
                // else branch below and finish that row, for up to four items.
                if (i == 0)
                {
                    strSearchHtml.Append("<tr>");
                    // Every case writes a right-aligned label cell 14% wide and then an input cell
                    // 8% wide, so each item takes two columns. The cases differ only in the input:
                    // a readonly date box, a text box with a picker icon, the prebuilt dropdown,
                    // or a plain text box.
                    switch (linkType[curNum].ToString())
                    {
                        case "datetime":
                            strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                            // The box is readonly, so a value can only be entered through the
                            // calendar script. The myType attribute marks it as a datetime field
                            // for client-side code.
                            strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                            // The field name is written into the onclick call as a bare
                            // identifier, not a quoted string, so the script receives whatever
                            // that name resolves to in the page.
                            strSearchHtml.Append("<A onclick=\"showCalendar(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        // The picker types share one layout: an editable text box of size 12 and
                        // an icon. The icon's onclick calls the matching page script (showPerson,
                        // showDepartment and so on), passing the field name.
                        case "selectperson":
                            strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                            strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                            strSearchHtml.Append("<A onclick=\"showPerson(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectdepartment":
                            strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                            strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                            strSearchHtml.Append("<A onclick=\"showDepartment(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectcustomer":
                            strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                            strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                            strSearchHtml.Append("<A onclick=\"showCustomer(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectcustomerarea":
                            strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                            strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                            strSearchHtml.Append("<A onclick=\"showCustomerarea(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectfeename":
                            strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                            strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                            strSearchHtml.Append("<A onclick=\"showFeename(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectproduct":
                            strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                            strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                            strSearchHtml.Append("<A onclick=\"showProduct(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectproducttype":
                            strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                            strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\"  myType=\"string\">");
                            strSearchHtml.Append("<A onclick=\"showProductType(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        // Uses the dropdown built above for this same item. It is empty when the
                        // item's linkUrl was empty.
                        case "select":
                            strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                            strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\">" + selectObject + "</td>");
                            break;
                        // Any other linkType, including an empty string, gets a plain text box of
                        // size 14 with no helper icon.
                        default:
                            strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                            strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                            break;
                    }
                    // Moves to the next item. The first row's remaining items are drawn by steps 1
                    // to 3.
                    curNum = curNum + 1;
                }
                else
                {
                    // Step 4 draws no item. Instead it ends the first row with the button cell,
                    // which spans every row so the buttons sit to the right of the whole grid.
                    if (i == 4)
                    {//换行
                        // trNum is the number of rows: the item count divided by four and rounded
                        // up. For example, 8 items give 2 rows and 9 items give 3.
                        int trNum = 0;
                        if (_htItems.Count % 4 == 0)
                        {
                            trNum = _htItems.Count / 4;
                        }
                        else
                        {
                            trNum = _htItems.Count / 4 + 1;
                        }
                        // The rowspan uses trNum so the single button cell stays beside all rows
                        // of inputs.
                        strSearchHtml.Append("<td rowspan=\"" + trNum.ToString() + "\"  valign=\"center\"><div align=\"center\">");
                        // An image input submits the form when clicked, so this image acts as the
                        // search button.
                        strSearchHtml.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
                        string sismyn = "";
                        // The return button shows only when a condition is present, either from
                        // s_field or from search_con. Otherwise it is still rendered, but hidden
                        // with display:none.
                        if (search_con.ToString() != "" || requestSearch_Con.ToString() != "")
                        {
                            sismyn = "";
                        }
                        else
                        {
                            sismyn = "none";
                        }
                        // Clicking the return image runs the page's f_goback script. Because it is
                        // an image input, it also submits the form.
                        strSearchHtml.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + sismyn + "\" onclick=\"f_goback()\">");
                        // Ends the first row and opens the next one for the items that follow.
                        strSearchHtml.Append("</div></td></tr><tr>");
                    }
                    else
                    {
                        // From step 5 on, i and curNum differ by one, so i % 4 == 0 (steps 8, 12
                        // and so on) lands on the fourth item of a row. For example, items 4 to 7
                        // are drawn at steps 5 to 8, and step 8 closes that row.
                        if (i % 4 == 0)
                        {
                            switch (linkType[curNum].ToString())
                            {
                                case "datetime":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                                    strSearchHtml.Append("<A onclick=\"showCalendar(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectperson":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showPerson(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectdepartment":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showDepartment(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectcustomer":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showCustomer(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectcustomerarea":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showCustomerarea(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectfeename":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showFeename(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectproduct":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showProduct(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectproducttype":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\"  myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showProductType(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "select":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\">" + selectObject + "</td>");
                                    break;
                                default:
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                                    break;
                            }
                            // Closes the full row and opens a new one, which is left open even
                            // when no items remain.
                            strSearchHtml.Append("</tr><tr>");
                        }
                        else
                        {
                            // Covers the columns that are not the last in their row. The cell
                            // layouts are the same as above.
                            switch (linkType[curNum].ToString())
                            {
                                case "datetime":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                                    strSearchHtml.Append("<A onclick=\"showCalendar(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectperson":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showPerson(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectdepartment":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showDepartment(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectcustomer":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showCustomer(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectcustomerarea":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showCustomerarea(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectfeename":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showFeename(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectproduct":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showProduct(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "selectproducttype":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\"  myType=\"string\">");
                                    strSearchHtml.Append("<A onclick=\"showProductType(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;
                                case "select":
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\">" + selectObject + "</td>");
                                    break;
                                default:
                                    strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                                    strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                                    break;
                            }
                        }
                        // Runs for steps 1 to 3 and for every step after 4, but never for step 4
                        // itself.
                        curNum = curNum + 1;
                    }
                }
            }
            // With more than four items, the loop ends with curNum equal to Count - 1, because
            // step 4 drew nothing, and this block draws that last item. With four or fewer items,
            // curNum equals Count and the block is skipped. Example with 6 items: steps 0 to 3
            // draw items 0 to 3, step 4 draws the buttons, step 5 draws item 4, and item 5 is
            // drawn here.
            if (_htItems.Count > curNum)
            {
                // Reads the last item's keys into the arrays, the same way as in the loop.
                Hashtable fieldItems = _htItems[curNum] as Hashtable;
                foreach (DictionaryEntry de in fieldItems)
                {
                    string key = de.Key.ToString();
                    switch (key)
                    {
                        case "showFieldName":
                            fieldName[curNum] = de.Value.ToString();
                            break;
                        case "showFieldValue":
                            fieldValue[curNum] = de.Value.ToString();
                            break;
                        case "DateTime":
                            dateFrom_To[curNum] = de.Value.ToString();
                            break;
                        case "linkType":
                            linkType[curNum] = de.Value.ToString();
                            break;
                        case "linkUrl":
                            linkUrl[curNum] = de.Value.ToString();
                            break;
                    }
                }
                // Reset so that a dropdown built for an earlier item does not leak into this last
                // cell.
                selectObject = "";
                // The same dropdown query as in the loop, run for the last item only.
                if (linkType[curNum].ToString() == "select")
                {
                    SqlConnection conn = new SqlConnection();
                    String connString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
                    conn.ConnectionString = connString;
                    conn.Open();
                    try
                    {
                    string sqlstr = "";
                    // An empty linkUrl skips the query here too, leaving the select cell blank.
                    sqlstr = linkUrl[curNum].ToString();
                    if (sqlstr != "")
                    {
                        SqlCommand cmd = new SqlCommand(sqlstr, conn);
                        SqlDataReader dr = cmd.ExecuteReader();
                        selectObject = "<select id=\"" + fieldValue[curNum].ToString() + "\" name=\"" + fieldValue[curNum].ToString() + "\"  style=\"font:9pt;width:100%\" >";
                        selectObject += "<option value=\"\"></option>";
                        while (dr.Read())
                        {
                            selectObject = selectObject + "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["name"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["name"].ToString()) + "</option>";
                        }
                        selectObject += "</select>";
                        dr.Close();
                        dr = null;
                        cmd.Dispose();
                        cmd = null;
                    }
                    }
                    finally
                    {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                    }
                }
                // The same cell layouts as in the loop. The cell joins whichever row is open at
                // this point.
                switch (linkType[curNum].ToString())
                {
                    case "datetime":
                        strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                        strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                        strSearchHtml.Append("<A onclick=\"showCalendar(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectperson":
                        strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                        strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                        strSearchHtml.Append("<A onclick=\"showPerson(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectdepartment":
                        strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                        strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                        strSearchHtml.Append("<A onclick=\"showDepartment(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectcustomer":
                        strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                        strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                        strSearchHtml.Append("<A onclick=\"showCustomer(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectcustomerarea":
                        strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                        strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                        strSearchHtml.Append("<A onclick=\"showCustomerarea(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectfeename":
                        strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                        strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                        strSearchHtml.Append("<A onclick=\"showFeename(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectproduct":
                        strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                        strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\" myType=\"string\">");
                        strSearchHtml.Append("<A onclick=\"showProduct(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectproducttype":
                        strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                        strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"12\"  myType=\"string\">");
                        strSearchHtml.Append("<A onclick=\"showProductType(" + fieldValue[curNum].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "select":
                        strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                        strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\">" + selectObject + "</td>");
                        break;
                    default:
                        strSearchHtml.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + fieldName[curNum].ToString() + "：</div></td>");
                        strSearchHtml.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + fieldValue[curNum].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + fieldValue[curNum].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                        break;
                }
            }
            // Together with the inner test, this passes only for one to four items. With zero
            // items, neither test passes and the table gets no rows.
            if (_htItems.Count % 4 != 0 || _htItems.Count == 4)
            {
                // With four or fewer items, the step-4 button cell was never drawn. The buttons
                // therefore go into a final cell of the single row, which is then closed.
                if (_htItems.Count <= 4)
                {
                    // Four non-breaking spaces set the buttons apart from the last input cell.
                    strSearchHtml.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
                    strSearchHtml.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
                    string sismyn = "";
                    // The same visibility rule for the return button as in the step-4 cell.
                    if (search_con.ToString() != "" || requestSearch_Con.ToString() != "")
                    {
                        sismyn = "";
                    }
                    else
                    {
                        sismyn = "none";
                    }
                    // Here the two buttons sit side by side, without the line break used in the
                    // multi-row layout.
                    strSearchHtml.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + sismyn + "\" onclick=\"f_goback()\">");
                    strSearchHtml.Append("</div></td></tr>");
                }
            }
            // Hidden fields posted with every search. flag_date, s_field and issubmit start empty,
            // while search_con and orders carry the current request values forward, encoded for
            // use in an attribute.
            strSearchHtml.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            // s_field is always written empty here, unlike search_con, which keeps the value it
            // arrived with.
            strSearchHtml.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
            //搜索类型:和高级query类似。
            strSearchHtml.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(requestSearch_Con.ToString()) + "\">");
            strSearchHtml.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
            // The current orders value is echoed back unchanged in the next post.
            strSearchHtml.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlAttributeEncode(requestOrders.ToString()) + "\">");
            // Closes the table and the form opened at the top of the method.
            strSearchHtml.Append("</table></form> ");
            //搜索结果文本部分
            if (search_con != "")
            {
                // Builds a readable summary of the active conditions into searchText. For each
                // item, the conditions in search_con that mention its field are turned into
                // label=value pairs. The text is appended to whatever searchText already holds,
                // since this method never clears it.
                for (int ii = 0; ii < _htItems.Count; ii++)
                {
                    // search_con is split on the literal ' and ', so each piece is one condition.
                    // Because the pattern is a capture group, the ' and ' separators also appear
                    // as elements of heading.
                    Regex reg = new Regex(@"( and )");
                    // The leading space gives a condition at the very start a space before its
                    // field name, like the conditions after a separator.
                    string[] heading = reg.Split(" " + search_con.ToString());
                    // Searching for a space followed by the field name stops a match at the end of
                    // a longer name. For example, ' id' does not match inside 'userid'.
                    string reg_i = " " + fieldValue[ii].ToString();
                    for (int jj = 0; jj <= heading.Length - 1; jj++)
                    {
                        // The two extra spaces push any real match to index 1 or later, so n > 0
                        // works as a found test. A match at index 0 could only occur for a field
                        // name that itself begins with a space.
                        int n = ("  " + heading[jj]).IndexOf(reg_i);
                        if (n > 0)//则表示有这个字符匹配
                        {
                            // tempS is the whole condition piece, without the extra spaces used
                            // only for the match test.
                            string tempS = heading[jj];
                            // A piece containing a space, a quote and a percent sign is treated as
                            // a pattern condition, and its value is taken from the text after
                            // those three characters.
                            int x1 = tempS.IndexOf(" '%");
                            if (x1 > 0)
                            {
                                // Skips the three characters of " '%" and drops the last two
                                // characters of the piece. Example: for name like '%abc%', 17
                                // characters long, x1 is 9, so the value starts at 12 and is 17 -
                                // 12 - 2 = 3 long, giving abc.
                                searchText = searchText + ",&nbsp&nbsp" + fieldName[ii] + "=" + tempS.Substring(x1 + 3, tempS.Length - (x1 + 3) - 2);
                            }
                            else
                            {
                                // Other conditions are shown from just after the first quote. The
                                // 开始日期 label gets special handling, so two conditions on that
                                // field read as a start value and an end value.
                                int iirestext = 0;
                                // Checks whether a 开始日期 entry is already in searchText. Entries
                                // written here always follow ',&nbsp&nbsp', so a match from them
                                // lies past index 0.
                                iirestext = searchText.IndexOf("开始日期");
                                if (iirestext > 0)
                                {//如果开始日期是空的话，则searchText会没有开始日期的值。
                                    // Once a 开始日期 entry exists, a further condition on that field
                                    // is shown under the label 结束日期, and a non-pattern condition
                                    // on any other field adds nothing.
                                    if (fieldName[ii] == "开始日期")
                                    {
                                        // The value starts two characters after " '" and one
                                        // trailing character is dropped. Example: for d <= 'ab', 9
                                        // characters long, " '" is at 4, so the value starts at 6
                                        // and is 9 - 4 - 3 = 2 long, giving ab.
                                        searchText = searchText + ",&nbsp&nbsp" + "结束日期=" + tempS.Substring(tempS.IndexOf(" '") + 2, tempS.Length - tempS.IndexOf(" '") - 3);
                                    }
                                }
                                else
                                {
                                    // The first 开始日期 condition is written under its own label,
                                    // with the same one-character trim.
                                    if (fieldName[ii] == "开始日期")
                                    {
                                        searchText = searchText + ",&nbsp&nbsp" + fieldName[ii] + "=" + tempS.Substring(tempS.IndexOf(" '") + 2, tempS.Length - tempS.IndexOf(" '") - 3);
                                    }
                                    else
                                    {
                                        // Other fields use the same start position but drop two
                                        // characters from the end of the piece instead of one.
                                        searchText = searchText + ",&nbsp&nbsp" + fieldName[ii] + "=" + tempS.Substring(tempS.IndexOf(" '") + 2, tempS.Length - tempS.IndexOf(" '") - 4);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Tidies the finished summary. Substring(1, ...) always removes the first character,
            // which is the comma of the first ',&nbsp&nbsp'.
            if (searchText != "")
            {
                // When the text holds a ' or % past index 0, the last character is removed as
                // well. For example, ',&nbsp&nbspa=b%', 15 characters long, becomes Substring(1,
                // 13), giving '&nbsp&nbspa=b'.
                if (searchText.IndexOf("'") > 0 || searchText.IndexOf("%") > 0)
                {
                    searchText = searchText.Substring(1, searchText.Length - 2);
                }
                else
                {
                    // Otherwise only the leading comma is removed, and the rest of the text is
                    // kept as it is.
                    searchText = searchText.Substring(1, searchText.Length - 1);
                }
            }
            // Only the form markup is returned; the summary stays in searchText.
            return strSearchHtml.ToString();
        }
    }
}
