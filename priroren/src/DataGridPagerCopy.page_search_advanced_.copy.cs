/*
 * Builds the HTML for an advanced search form and, as a side effect, adds a readable summary of
 * the previous search conditions to searchText. Each element of the item list is a Hashtable that
 * describes one field: its label, its input name, its kind and, for dropdowns, a SQL query. The
 * request table supplies the earlier condition strings and the sort order, which are written back
 * into the form. Fields are laid out four per table row. With more than four fields, the search
 * and back buttons sit in a cell at the end of the first row that spans all rows; with one to four
 * fields, they follow the last field. After the form is built, the posted s_field condition is
 * split into pieces and matched against each field to produce label=value pairs; the method
 * returns only the form markup.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;

namespace priroren
{
    public partial class DataGridPagerCopy
    {
        /// <summary>
        /// _webPath becomes the form action and _tableWidth the table width, both inserted as
        /// given. Every element of _htItems must be a Hashtable. linkType is dereferenced for every
        /// item that is laid out, so an item without that key throws NullReferenceException.
        /// showFieldName and showFieldValue are dereferenced when cells are written. Only the six
        /// keys named in the first switch are read from _htRequestItems; any other keys are
        /// ignored.
        /// </summary>
        public string page_search_advanced_(string _webPath, ArrayList _htItems, Hashtable _htRequestItems, string _tableWidth)
        {
            // str collects only the markup that is returned. The condition summary is written to
            // searchText instead.
            StringBuilder str = new StringBuilder();
            str.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
            str.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");

            //查询条件
            string[] showFieldName = new string[_htItems.Count];	//显示字段名称
            // These arrays, and showFieldName above, are indexed by item position and sized to the
            // item count. A slot is filled only when the layout loop loads that item, so it is
            // null until then.
            string[] showFieldValue = new string[_htItems.Count];	//显示字段值名称 
            string[] fieldDateTime = new string[_htItems.Count];	//日期设置

            string[] linkType = new string[_htItems.Count];	//链接方式
            string[] linkUrl = new string[_htItems.Count];		//链接URL

            // Holds the finished select markup for the dropdown item currently being written. It
            // is cleared before each item, so a non-dropdown item, or a dropdown with an empty
            // query, gets an empty string.
            string flag_select_ = "";		//select语句

            //用户请求
            string search = "";
            string search_con = "";
            string s_condition = "";
            string curpage = "";
            string s_count = "";
            string orders = "";
            // The previous condition string, taken from s_field without its last four characters.
            // When it is non-empty it shows the back button and drives the condition summary after
            // the form.
            string _findcon = "";

            //用来记住条件设置            
            foreach (DictionaryEntry de in _htRequestItems)
            {
                // Keys are matched by exact, case-sensitive string comparison.
                string key = de.Key.ToString();
                switch (key)
                {
                    case "search_con":
                        {
                            search_con = de.Value.ToString();
                            break;
                        }
                    case "s_field":
                        {
                            if (de.Value.ToString().Length > 0)
                            {
                                // Keeps everything except the last four characters; for example, a
                                // 12-character value keeps its first 8. A non-empty value shorter
                                // than four characters makes Substring throw
                                // ArgumentOutOfRangeException. An empty value leaves _findcon
                                // empty.
                                _findcon = de.Value.ToString().Substring(0, de.Value.ToString().Length - 4);
                            }
                            break;
                        }
                    case "s_condition":
                        {
                            s_condition = de.Value.ToString();
                            break;
                        }
                    case "search":
                        {
                            search = de.Value.ToString();
                            break;
                        }
                    case "curpage":
                        {
                            curpage = de.Value.ToString();
                            break;
                        }
                    case "orders":
                        {
                            orders = de.Value.ToString();
                            break;
                        }
                }
            }

            //查询条件

            int m = 0;
            // Layout loop: i counts passes and m is the next item to write. Up to pass 3, m equals
            // i. Pass 4 writes the button cell instead of an item and leaves m at 4, so from then
            // on m is i - 1, and the item at index Count - 1 is left for the block after the loop.
            // Trace for 6 items: passes 0 to 3 write items 0 to 3, pass 4 writes the buttons, pass
            // 5 writes item 4, and item 5 is written after the loop.
            for (int i = 0; i < _htItems.Count; i++)
            {
                //显示属性
                Hashtable htPageProperty = (Hashtable)_htItems[m];
                // Copies the item's properties into slot m of the arrays. On pass 4 this loads
                // item 4, which is loaded again and written on pass 5.
                foreach (DictionaryEntry de in htPageProperty)
                {
                    string key = de.Key.ToString();
                    switch (key)
                    {
                        case "linkUrl":
                            {
                                linkUrl[m] = de.Value.ToString();
                                break;
                            }
                        case "linkType":
                            {
                                linkType[m] = de.Value.ToString();
                                break;
                            }
                        case "DateTime":
                            {
                                fieldDateTime[m] = de.Value.ToString();
                                break;
                            }
                        case "showFieldName":
                            {
                                showFieldName[m] = de.Value.ToString();
                                break;
                            }
                        case "showFieldValue":
                            {
                                showFieldValue[m] = de.Value.ToString();
                                break;
                            }
                    }
                }

                flag_select_ = "";
                // Dropdown items take their options from the database. A new connection is opened
                // for each such item, linkUrl is run as the SQL command text, and the "name"
                // column of each row becomes one option, HTML-encoded as both its value and its
                // text. The result set must have a column called name, or the reader's indexer
                // throws.
                if (linkType[m].ToString() == "select")
                {
                    SqlConnection _cn = new SqlConnection();
                    try
                    {
                    // The connection string comes from the ConnectionString app setting. If that
                    // setting is absent or invalid, Open throws, and the exception leaves this
                    // method after the finally below has run.
                    string _cnStr = ConfigurationManager.AppSettings["ConnectionString"];
                    _cn.ConnectionString = _cnStr;
                    _cn.Open();

                    string _link = "";
                    _link = linkUrl[m].ToString();
                    // With an empty linkUrl no query runs, flag_select_ stays empty, and the
                    // dropdown cell is written without a control.
                    if (_link != "")
                    {
                        SqlCommand _cmd = new SqlCommand(_link, _cn);
                        SqlDataReader _drs = null;
                        try
                        {
                        _drs = _cmd.ExecuteReader();
                        // The select uses the field's input name as both id and name, so the
                        // chosen option posts under the same name a text input for that field
                        // would use.
                        flag_select_ = "<select id=\"" + showFieldValue[m].ToString() + "\" name=\"" + showFieldValue[m].ToString() + "\"  style=\"font:9pt;width:100%\" >";

                        // The leading empty option posts an empty string, which lets the user
                        // leave the field unset.
                        flag_select_ += "<option value=\"\"></option>";
                        while (_drs.Read())
                        {
                            flag_select_ += "<option value=\"" + HttpUtility.HtmlAttributeEncode(_drs["name"].ToString()) + "\">" + HttpUtility.HtmlEncode(_drs["name"].ToString()) + "</option>";
                        }
                        flag_select_ += "</select>";
                        }
                        finally
                        {
                        // The reader is null here only when ExecuteReader threw, so Close is
                        // skipped in that case.
                        if (_drs != null)
                        {
                            _drs.Close();
                        }
                        _drs = null;

                        _cmd.Dispose();
                        _cmd = null;
                        }
                    }
                    }
                    finally
                    {
                    // Runs whether opening, querying or reading succeeded or failed, so the
                    // connection is closed and disposed before any exception reaches the caller.
                    _cn.Close();
                    _cn.Dispose();
                    _cn = null;
                    }
                }



                // m is 0 only on the first pass, because it becomes 1 straight after. This branch
                // opens the first table row and writes item 0.
                if (m == 0)
                {
                    //第一条记录
                    str.Append("<tr>");
                    // Every kind writes a right-aligned label cell followed by an input cell.
                    // datetime makes the input read-only and adds a calendar image link. Each
                    // select... kind adds an image link that calls a page script of matching name,
                    // passing the input name unquoted. select writes the prepared flag_select_.
                    // Any other value gets a plain text input of size 14. The myType attribute
                    // marks the input as datetime or string.
                    switch (linkType[m].ToString())
                    {

                        case "datetime":
                            str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                            str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                            str.Append("<A onclick=\"showCalendar(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;

                        case "selectperson":
                            str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                            str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                            str.Append("<A onclick=\"showPerson(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;


                        case "selectdepartment":
                            str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                            str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                            str.Append("<A onclick=\"showDepartment(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;


                        case "selectcustomer":
                            str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                            str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                            str.Append("<A onclick=\"showCustomer(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;

                        case "selectcustomerarea":
                            str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                            str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                            str.Append("<A onclick=\"showCustomerarea(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;

                        case "selectfeename":
                            str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                            str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                            str.Append("<A onclick=\"showFeename(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;

                        case "selectproduct":
                            str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                            str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                            str.Append("<A onclick=\"showProduct(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;

                        case "selectproducttype":
                            str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                            str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\"  myType=\"string\">");
                            str.Append("<A onclick=\"showProductType(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;

                        case "select":
                            str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                            str.Append("<td width=\"8%\" valign=\"baseline\">" + flag_select_ + "</td>");
                            break;

                        default:
                            str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                            str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                            break;
                    }
                    // Moves on to item 1, which the next pass writes through the else branch.
                    m = m + 1;

                }
                else
                {

                    // On the fifth pass the first row receives its last cell, the search and back
                    // buttons, after items 0 to 3. The item loaded into slot 4 on this pass is not
                    // written until the next pass.
                    if (i == 4)
                    {
                        int _rowsnum = 0;
                        // The row count is the item count divided by four, rounded up, so the
                        // button cell spans every row of fields. For example, 8 items give 8 / 4 =
                        // 2 rows and 10 items give 10 / 4 + 1 = 3 rows.
                        if (_htItems.Count % 4 == 0)
                        {
                            _rowsnum = _htItems.Count / 4;
                        }
                        else
                        {
                            _rowsnum = _htItems.Count / 4 + 1;
                        }

                        str.Append("<td rowspan=\"" + _rowsnum.ToString() + "\"  valign=\"center\"><div align=\"center\">");
                        // An image input submits the form when clicked, just as a submit button
                        // does.
                        str.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
                        string _sh = "";

                        // The back button is shown only when an earlier condition was posted, that
                        // is, when s_field or search_con is non-empty. Otherwise display:none
                        // hides it. An empty _sh leaves "display:" with no value, so the browser's
                        // default display applies.
                        if (_findcon.ToString() != "" || search_con.ToString() != "")
                        {
                            _sh = "";
                        }
                        else
                        {
                            _sh = "none";
                        }
                        // The click also calls the page script f_goback.
                        str.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + _sh + "\" onclick=\"f_goback()\">");

                        // Closes the first row after the spanning button cell.
                        str.Append("</div></td></tr>");
                    }
                    else
                    {
                        // For i = 8, 12, and so on, the item written is m = i - 1 (7, 11, and so
                        // on), which is the fourth item of its row, so the row end tag follows it.
                        // Items 4 to 7 make up the second row and items 8 to 11 the third.
                        if (i % 4 == 0)
                        {
                            switch (linkType[m].ToString())
                            {
                                case "datetime":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                                    str.Append("<A onclick=\"showCalendar(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "selectperson":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showPerson(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;


                                case "selectdepartment":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showDepartment(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;


                                case "selectcustomer":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showCustomer(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "selectcustomerarea":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showCustomerarea(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "selectfeename":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showFeename(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "selectproduct":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showProduct(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "selectproducttype":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\"  myType=\"string\">");
                                    str.Append("<A onclick=\"showProductType(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "select":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\">" + flag_select_ + "</td>");
                                    break;

                                default:
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                                    break;
                            }

                            str.Append("</tr>");
                        }
                        else
                        {
                            // Cells that are not the last in their row use the same markup as
                            // above, with no row tag after them.
                            switch (linkType[m].ToString())
                            {
                                case "datetime":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                                    str.Append("<A onclick=\"showCalendar(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "selectperson":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showPerson(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;


                                case "selectdepartment":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showDepartment(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;


                                case "selectcustomer":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showCustomer(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "selectcustomerarea":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showCustomerarea(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "selectfeename":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showFeename(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "selectproduct":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                                    str.Append("<A onclick=\"showProduct(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "selectproducttype":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\"  myType=\"string\">");
                                    str.Append("<A onclick=\"showProductType(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                    break;

                                case "select":
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\">" + flag_select_ + "</td>");
                                    break;

                                default:
                                    str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                                    str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                                    break;
                            }

                        }

                        // m advances for every item written; it stays put only on the button pass.
                        m = m + 1;
                    }
                }



            }
            // When there are more than four items, m equals Count - 1 after the loop, because the
            // button pass wrote no item. This block loads and writes that last item the same way,
            // including its dropdown query. With four or fewer items, m already equals Count, so
            // this block is skipped.
            if (_htItems.Count > m)
            {
                Hashtable htPageProperty = (Hashtable)_htItems[m];
                foreach (DictionaryEntry de in htPageProperty)
                {
                    string key = de.Key.ToString();
                    switch (key)
                    {
                        case "linkUrl":
                            {
                                linkUrl[m] = de.Value.ToString();
                                break;
                            }
                        case "linkType":
                            {
                                linkType[m] = de.Value.ToString();
                                break;
                            }
                        case "DateTime":
                            {
                                fieldDateTime[m] = de.Value.ToString();
                                break;
                            }
                        case "showFieldName":
                            {
                                showFieldName[m] = de.Value.ToString();
                                break;
                            }
                        case "showFieldValue":
                            {
                                showFieldValue[m] = de.Value.ToString();
                                break;
                            }
                    }
                }

                flag_select_ = "";
                // The same per-item database load as inside the loop, now for the last item.
                if (linkType[m].ToString() == "select")
                {
                    SqlConnection _cn = new SqlConnection();
                    try
                    {
                    string _cnStr = ConfigurationManager.AppSettings["ConnectionString"];
                    _cn.ConnectionString = _cnStr;
                    _cn.Open();

                    string _link = "";
                    _link = linkUrl[m].ToString();
                    if (_link != "")
                    {
                        SqlCommand _cmd = new SqlCommand(_link, _cn);
                        SqlDataReader _drs = null;
                        try
                        {
                        _drs = _cmd.ExecuteReader();
                        flag_select_ = "<select id=\"" + showFieldValue[m].ToString() + "\" name=\"" + showFieldValue[m].ToString() + "\"  style=\"font:9pt;width:100%\" >";

                        flag_select_ += "<option value=\"\"></option>";
                        while (_drs.Read())
                        {
                            flag_select_ += "<option value=\"" + HttpUtility.HtmlAttributeEncode(_drs["name"].ToString()) + "\">" + HttpUtility.HtmlEncode(_drs["name"].ToString()) + "</option>";
                        }
                        flag_select_ += "</select>";
                        }
                        finally
                        {
                        if (_drs != null)
                        {
                            _drs.Close();
                        }
                        _drs = null;

                        _cmd.Dispose();
                        _cmd = null;
                        }
                    }
                    }
                    finally
                    {
                    _cn.Close();
                    _cn.Dispose();
                    _cn = null;
                    }
                }

                // The same cell markup per kind as in the loop, with no row tag after it.
                switch (linkType[m].ToString())
                {
                    case "datetime":
                        str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                        str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                        str.Append("<A onclick=\"showCalendar(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;

                    case "selectperson":
                        str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                        str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                        str.Append("<A onclick=\"showPerson(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;


                    case "selectdepartment":
                        str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                        str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                        str.Append("<A onclick=\"showDepartment(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;


                    case "selectcustomer":
                        str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                        str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                        str.Append("<A onclick=\"showCustomer(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;

                    case "selectcustomerarea":
                        str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                        str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                        str.Append("<A onclick=\"showCustomerarea(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;

                    case "selectfeename":
                        str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                        str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                        str.Append("<A onclick=\"showFeename(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;

                    case "selectproduct":
                        str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                        str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\" myType=\"string\">");
                        str.Append("<A onclick=\"showProduct(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;

                    case "selectproducttype":
                        str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                        str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"12\"  myType=\"string\">");
                        str.Append("<A onclick=\"showProductType(" + showFieldValue[m].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;

                    case "select":
                        str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                        str.Append("<td width=\"8%\" valign=\"baseline\">" + flag_select_ + "</td>");
                        break;

                    default:
                        str.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[m].ToString() + "：</div></td>");
                        str.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[m].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[m].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                        break;
                }
            }

            //如果最后一行不够四个或只有四个            
            if (_htItems.Count % 4 != 0 || _htItems.Count == 4)
            {
                //如果只有一行则加查询按钮
                if (_htItems.Count <= 4)
                {
                    // With four or fewer fields the button cell was never emitted in the loop,
                    // so the buttons are placed inline after the last field and the row is closed
                    // here.
                    str.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
                    // An empty list never gets here, because 0 % 4 is 0 and the count is not 4.
                    // With more than four items the buttons already sit in the spanning cell, and
                    // the inner test above skips them. Trace: 3 items give 3 % 4 = 3, so the
                    // buttons follow item 2; 10 items give 10 % 4 = 2, but 10 > 4, so nothing is
                    // added.
                    str.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
                    string _sh = "";
                    // The same visibility rule as the spanning button cell.
                    if (_findcon.ToString() != "" || search_con.ToString() != "")
                    {
                        _sh = "";
                    }
                    else
                    {
                        _sh = "none";
                    }

                    // The back button sits in the same cell as the search button, separated only
                    // by the markup between them.
                    str.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + _sh + "\" onclick=\"f_goback()\">");
                    str.Append("</div></td></tr>");
                }

            }



            // The hidden fields are written after the last row, inside the table and the form.
            // flag_date, s_field and issubmit are written empty. search_con and orders carry the
            // posted values back, attribute-encoded, so they are posted again with the next
            // submit. s_field is posted empty unless it is changed on the client.
            str.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            str.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
            str.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(search_con.ToString()) + "\">");
            str.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
            str.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlAttributeEncode(orders.ToString()) + "\">");
            // The returned markup ends here. The code that follows only builds searchText.
            str.Append("</table></form> ");

            // The previous conditions are summarised for display. _findcon is split into " and
            // "-separated pieces, each piece is matched to every field whose input name it
            // contains, and a label=value pair is appended to searchText. Values are cut out by
            // character position rather than parsed, so pieces must have the quoted shapes handled
            // below. showFieldValue is dereferenced for every item here.
            if (_findcon != "")
            {
                //分割高级查询条件
                for (int i = 0; i < _htItems.Count; i++)
                {
                    Regex _rg = new Regex("( and )");
                    // The capturing group in the pattern makes Regex.Split also return each " and
                    // " separator as an element of its own, so separators are tested against the
                    // field name like any other piece.
                    string[] _tm = _rg.Split(" " + _findcon.ToString());
                    string _tmp = " " + showFieldValue[i].ToString();
                    for (int j = 0; j <= _tm.Length - 1; j++)
                    {
                        // Prefixing two spaces moves a match at the start of a piece to index 1 or
                        // 2 instead of 0, so the test below reads > 0 as found and -1 as not
                        // found. For the input name price, " price" is found in "  price = '5'" at
                        // index 1.
                        string _mk_u_ = ("  " + _tm[j]).IndexOf(_tmp).ToString();
                        if (Convert.ToInt32(_mk_u_) > 0)
                        {
                            string _tm_ = _tm[j];
                            // A " '%" marks a value wrapped as '%...%'. The value starts three
                            // characters past the mark, and the last two characters are dropped.
                            // Trace: in "title like '%abc%'" (18 characters) the mark is at 10, so
                            // the code takes Substring(13, 18 - 13 - 2), which is Substring(13, 3)
                            // = "abc".
                            int _sv_d_ = _tm_.IndexOf(" '%");
                            if (_sv_d_ > 0)
                            {
                                // Only the value is HTML-encoded. The label is appended as given,
                                // after the ",&nbsp&nbsp" separator that begins every pair.
                                searchText = searchText + ",&nbsp&nbsp" + showFieldName[i] + "=" + HttpUtility.HtmlEncode(_tm_.Substring(_sv_d_ + 3, _tm_.Length - (_sv_d_ + 3) - 2));
                            }
                            else
                            {
                                // Otherwise the value starts two characters after " '". Each pair
                                // appended here begins with a comma, so a label found in
                                // searchText sits past index 0. If 开始日期 is already in searchText,
                                // a later piece for the field labelled 开始日期 is labelled 结束日期
                                // instead.
                                int _sd_ = searchText.IndexOf("开始日期");
                                if (_sd_ > 0)
                                {
                                    if (showFieldName[i] == "开始日期")
                                    {
                                        // For the 开始日期 field the length L - p - 3 drops only the
                                        // final character. For a piece of length 11 with " '" at p
                                        // = 4, this is Substring(6, 4), which keeps characters 6
                                        // to 9 and drops character 10.
                                        searchText = searchText + ",&nbsp&nbsp" + "结束日期" + "=" + HttpUtility.HtmlEncode(_tm_.Substring(_tm_.IndexOf(" '") + 2, _tm_.Length - _tm_.IndexOf(" '") - 3));
                                    }
                                    else
                                    {
                                        // Other fields use L - p - 4, which drops the last two
                                        // characters. For the same piece of length 11 with p = 4,
                                        // this is Substring(6, 3).
                                        searchText = searchText + ",&nbsp&nbsp" + showFieldName[i] + "=" + HttpUtility.HtmlEncode(_tm_.Substring(_tm_.IndexOf(" '") + 2, _tm_.Length - _tm_.IndexOf(" '") - 4));
                                    }
                                }
                                else
                                {
                                    // No 开始日期 pair has been appended yet, so every field,
                                    // including the 开始日期 field, keeps its own label.
                                    if (showFieldName[i] == "开始日期")
                                    {
                                        searchText = searchText + ",&nbsp&nbsp" + showFieldName[i] + "=" + HttpUtility.HtmlEncode(_tm_.Substring(_tm_.IndexOf(" '") + 2, _tm_.Length - _tm_.IndexOf(" '") - 3));
                                    }
                                    else
                                    {
                                        searchText = searchText + ",&nbsp&nbsp" + showFieldName[i] + "=" + HttpUtility.HtmlEncode(_tm_.Substring(_tm_.IndexOf(" '") + 2, _tm_.Length - _tm_.IndexOf(" '") - 4));
                                    }
                                }

                            }

                        }
                    }
                }

            }
            // Final trim of searchText. The first character is always removed, which is the
            // leading comma when searchText started out empty.
            if (searchText != "")
            {
                // When a quote or percent sign appears past index 0, the last character is removed
                // as well. For example, ",&nbsp&nbspA=x'" becomes "&nbsp&nbspA=x", while
                // ",&nbsp&nbspA=b" becomes "&nbsp&nbspA=b".
                if (searchText.IndexOf("'") > 0 || searchText.IndexOf("%") > 0)
                {
                    searchText = searchText.Substring(1, searchText.Length - 2);
                }
                else
                {
                    searchText = searchText.Substring(1, searchText.Length - 1);
                }
            }

            // Only the form markup is returned. The condition summary stays in searchText.
            return str.ToString();
        }
    }
}
