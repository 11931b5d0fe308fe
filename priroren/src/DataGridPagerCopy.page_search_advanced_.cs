/*
 * Renders an advanced search form as one HTML string and, alongside it, rebuilds a readable
 * summary of the filter that is currently applied. The method first pulls the previous search
 * state out of the request table. It then walks the field descriptors, reading each one's type,
 * label and input name, and for drop-downs it queries the database for the option text. Fields are
 * laid out four per row, with the search and back buttons in a cell that spans the rows, and a
 * trailing step renders whatever field the main loop left behind. Hidden inputs carry the filter
 * and sort order into the next post, and the summary is parsed back out of the submitted condition
 * string into the class-level searchText.
 */
namespace priroren
{
	using System;
	using System.Data.SqlClient;
	using System.Configuration;
	using System.Text.RegularExpressions;
	using System.Text;
	using System.Collections;
	using System.Web;

	/// <summary>
	/// DataGridPagerCopy 数据网格。
	/// </summary>
	public partial class DataGridPagerCopy
	{
        /// <summary>
        /// _htItems must hold one Hashtable per search field, read through the keys linkUrl,
        /// linkType, DateTime, showFieldName and showFieldValue. _htRequestItems holds the posted
        /// values from the previous search, and _tableWidth goes straight into the table's width
        /// attribute. The return value is only the form markup; the condition summary is left in
        /// searchText as a side effect.
        /// </summary>
        public string page_search_advanced_(string _webPath, ArrayList _htItems, Hashtable _htRequestItems, string _tableWidth)
        {//可指定表格宽度, 每行4个字段

            StringBuilder sbString = new StringBuilder();
            // The form posts back to _webPath and calls checkSubmit() on submit, so any page that
            // uses this markup must define that script function.
            sbString.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
            sbString.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");//表格指定width参数
            // These arrays run in parallel and are filled lazily under index j as each descriptor
            // is read, so slot j is only valid once the loop or the trailing block has visited
            // field j.
            string[] strText = new string[_htItems.Count];
            string[] strShowFieldValue = new string[_htItems.Count];
            string[] strDateTime = new string[_htItems.Count];
            string[] strLinkType = new string[_htItems.Count];
            string[] strLinkUrl = new string[_htItems.Count];
            string strSelect = "";
            string orderBy = "";
            string search_con = "";
            string condition = "";
            string s_condition = "";
            string search = "";
            string curpage = "";
            // Only the keys listed below are read; any other request entries are ignored, and a
            // key that is missing leaves its local as an empty string.
            foreach (DictionaryEntry de in _htRequestItems)
            {
                switch (de.Key.ToString())
                {
                    case "search_con":
                        search_con = de.Value.ToString();
                        break;
                    case "s_field":
                        if (de.Value.ToString().Length >= 4)
                        {
                            // This strips the last four characters of s_field; for example "Qty =
                            // '5' and " becomes "Qty = '5' ". A value shorter than four
                            // characters is ignored.
                            condition = de.Value.ToString().Substring(0, de.Value.ToString().Length - 4);
                        }
                        break;
                    case "s_condition":
                        s_condition = de.Value.ToString();
                        break;
                    case "search":
                        search = de.Value.ToString();
                        break;
                    case "curpage":
                        curpage = de.Value.ToString();
                        break;
                    case "orders":
                        orderBy = de.Value.ToString();
                        break;
                }
            }

            // j is the index of the next field to render, while i counts loop iterations. They
            // stay equal until i == 4, which spends one iteration on the button cell without
            // consuming a field, so from then on j is i - 1.
            int j = 0;
            for (int i = 0; i < _htItems.Count; i++)//遍历传来的字段集合
            {
                // The item is read by j, not i, so after the button iteration every pass renders
                // the field one position behind the loop counter.
                Hashtable ht = _htItems[j] as Hashtable;
                foreach (DictionaryEntry de in ht)
                {
                    switch (de.Key.ToString())
                    {
                        case "linkUrl":
                            strLinkUrl[j] = de.Value.ToString();
                            break;
                        case "linkType":
                            strLinkType[j] = de.Value.ToString();
                            break;
                        case "DateTime":
                            strDateTime[j] = de.Value.ToString();
                            break;
                        case "showFieldName":
                            strText[j] = de.Value.ToString();
                            break;
                        case "showFieldValue":
                            strShowFieldValue[j] = de.Value.ToString();
                            break;
                    }
                }
                // Reset on every field so that a drop-down built for an earlier field can never be
                // written into a later "select" cell.
                strSelect = "";
                // Every descriptor must carry a linkType entry; if it is missing, strLinkType[j]
                // stays null and the ToString call throws.
                if (strLinkType[j].ToString() == "select")
                {
                    // A fresh connection is opened for each drop-down field, from the
                    // ConnectionString app setting, and it is closed before the next field is
                    // processed.
                    SqlConnection cn = new SqlConnection();
                    string connStr = ConfigurationManager.AppSettings["ConnectionString"];
                    cn.ConnectionString = connStr;
                    cn.Open();
                    try
                    {
                    string strSql = "";
                    // For "select" fields, linkUrl holds the SQL text whose result supplies the
                    // options.
                    strSql = strLinkUrl[j].ToString();
                    // With an empty query the connection is still opened and closed, but strSelect
                    // stays empty and the field's value cell renders with no control.
                    if (strSql != "")
                    {
                        SqlCommand ddlcmd = new SqlCommand(strSql, cn);
                        SqlDataReader drx = ddlcmd.ExecuteReader();

                        strSelect = "<select id=\"" + strShowFieldValue[j].ToString() + "\" name=\"" + strShowFieldValue[j].ToString() + "\"  style=\"font:9pt;width:100%\" >";
                        // The leading blank option lets the user submit without choosing a value
                        // for this field.
                        strSelect += "<option value=\"\"></option>";
                        while (drx.Read())
                        {
                            // The query result must expose a column called name. Its text is used
                            // as both the option value and the visible label.
                            strSelect += "<option value=\"" + HttpUtility.HtmlAttributeEncode(drx["name"].ToString()) + "\">" + HttpUtility.HtmlEncode(drx["name"].ToString()) + "</option>";
                        }
                        strSelect += "</select>";
                        // The reader is closed before the connection, because an open reader keeps
                        // the connection busy.
                        drx.Close();
                        drx = null;
                        ddlcmd.Dispose();
                        ddlcmd = null;
                    }
                    }
                    finally
                    {
                    cn.Close();
                    cn.Dispose();
                    }
                    cn = null;
                }

                // Only the first iteration writes an opening <tr>; every field contributes a label
                // cell and a value cell to the current row.
                if (i == 0)
                {//第一次进入循环
                    sbString.Append("<tr>");
                    switch (strLinkType[j].ToString())
                    {
                        // Date fields are read-only text boxes, so a value can only arrive through
                        // the calendar link beside them, and myType marks them as datetime in the
                        // markup.
                        case "datetime":
                            sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                            sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                            // The field name is written unquoted into the onclick call, so the
                            // script receives whatever that name resolves to in the page. The name
                            // therefore has to work as a script identifier.
                            sbString.Append("<A onclick=\"showCalendar(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        // Each picker type renders an editable text box plus an icon link, and the
                        // link calls a page script function named after the type with the field as
                        // its argument.
                        case "selectperson":
                            sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                            sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                            sbString.Append("<A onclick=\"showPerson(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectdepartment":
                            sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                            sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                            sbString.Append("<A onclick=\"showDepartment(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectcustomer":
                            sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                            sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                            sbString.Append("<A onclick=\"showCustomer(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectcustomerarea":
                            sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                            sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                            sbString.Append("<A onclick=\"showCustomerarea(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectfeename":
                            sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                            sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                            sbString.Append("<A onclick=\"showFeename(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectproduct":
                            sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                            sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                            sbString.Append("<A onclick=\"showProduct(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        case "selectproducttype":
                            sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                            sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\"  myType=\"string\">");
                            sbString.Append("<A onclick=\"showProductType(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                            break;
                        // The drop-down markup was prepared above from the database query; it is
                        // empty if linkUrl was empty.
                        case "select":
                            sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                            sbString.Append("<td width=\"8%\" valign=\"baseline\">" + strSelect + "</td>");
                            break;
                        // Any linkType not listed, including a missing-but-empty one, becomes a
                        // plain text box that is slightly wider (size 14) than the picker inputs.
                        default:
                            sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                            sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                            break;
                    }//switch end
                    // This consumes field 0, so the next iteration renders field 1.
                    j++;
                }
                else if (i == 4)
                {//第五次进入循环，输出查询按钮
                    // The fifth iteration renders no field. It writes the button cell and closes
                    // the first row, and because j is not advanced, field 4 waits for the next
                    // iteration.
                    int iCountFiled = 0;
                    // rowspan is the number of rows, rounded up: 8 fields gives 8 / 4 = 2, and 6
                    // fields gives 6 / 4 = 1, plus 1 for the remainder, which is 2.
                    if (_htItems.Count % 4 == 0)
                    {
                        iCountFiled = _htItems.Count / 4;
                    }
                    else
                    {
                        iCountFiled = _htItems.Count / 4 + 1;
                    }
                    sbString.Append("<td rowspan=\"" + iCountFiled.ToString() + "\"  valign=\"center\"><div align=\"center\">");
                    sbString.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
                    string sss = "";
                    // The back button is shown only when the request carried either an s_field
                    // condition or a search_con value; otherwise it is rendered with display:none.
                    if (condition.ToString() != "" || search_con.ToString() != "")
                    {
                        sss = "";
                    }
                    else
                    {
                        sss = "none";
                    }
                    // Clicking the back button calls f_goback(), which the hosting page must
                    // provide.
                    sbString.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + sss + "\" onclick=\"f_goback()\">");//仅当执行高级查询后 返回按钮才显示
                    sbString.Append("</div></td></tr><tr>");
                }
                else
                {
                    // This branch is reached at i = 8, 12 and so on. It renders field j (index 7,
                    // 11 and so on, because of the one-step lag) and then writes a closing </tr>
                    // after that field.
                    if (i % 4 == 0)
                    {
                        // Same cell markup as in the first-iteration branch, chosen by the field's
                        // linkType.
                        switch (strLinkType[j].ToString())
                        {
                            case "datetime":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                                sbString.Append("<A onclick=\"showCalendar(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectperson":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showPerson(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectdepartment":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showDepartment(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectcustomer":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showCustomer(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectcustomerarea":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showCustomerarea(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectfeename":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showFeename(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectproduct":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showProduct(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectproducttype":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\"  myType=\"string\">");
                                sbString.Append("<A onclick=\"showProductType(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "select":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\">" + strSelect + "</td>");
                                break;
                            default:
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                                break;
                        }
                        // Only the i == 0 branch writes an opening <tr>; this branch closes the
                        // row after its single field and opens the next one.
                        sbString.Append("</tr><tr>");
                        j++;
                    }
                    else
                    {
                        // All remaining positions append their two cells to the current row
                        // without touching the row tags.
                        switch (strLinkType[j].ToString())
                        {
                            case "datetime":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                                sbString.Append("<A onclick=\"showCalendar(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectperson":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showPerson(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectdepartment":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showDepartment(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectcustomer":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showCustomer(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectcustomerarea":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showCustomerarea(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectfeename":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showFeename(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectproduct":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                                sbString.Append("<A onclick=\"showProduct(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "selectproducttype":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\"  myType=\"string\">");
                                sbString.Append("<A onclick=\"showProductType(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                                break;
                            case "select":
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\">" + strSelect + "</td>");
                                break;
                            default:
                                sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                                sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                                break;
                        }
                        // This advances to the next field; after the button iteration, j here
                        // equals i.
                        j++;
                    }//else  i/4 == *... 逻辑判断
                }//else i==0... 逻辑判断
            }//for 总循环 end
            
            // Whenever there are more than four fields, the button iteration leaves exactly one
            // field unrendered, so j == Count - 1 here. For example, with 6 fields the loop
            // renders fields 0–4 and field 5 is written here. With four or fewer fields, j ==
            // Count and this block is skipped.
            if (_htItems.Count > j)
            {//输出循环中未输出的最后一个字段
                // The descriptor is read in the same way as inside the loop, because its slot in
                // the parallel arrays has not been filled yet.
                Hashtable ht = _htItems[j] as Hashtable;
                foreach (DictionaryEntry de in ht)
                {
                    switch (de.Key.ToString())
                    {
                        case "linkUrl":
                            strLinkUrl[j] = de.Value.ToString();
                            break;
                        case "linkType":
                            strLinkType[j] = de.Value.ToString();
                            break;
                        case "DateTime":
                            strDateTime[j] = de.Value.ToString();
                            break;
                        case "showFieldName":
                            strText[j] = de.Value.ToString();
                            break;
                        case "showFieldValue":
                            strShowFieldValue[j] = de.Value.ToString();
                            break;
                    }
                }
                // The drop-down is built exactly as in the loop: a new connection, the linkUrl
                // query, a blank first option, and the name column used for each option.
                strSelect = "";
                if (strLinkType[j].ToString() == "select")
                {
                    SqlConnection cn = new SqlConnection();
                    string connStr = ConfigurationManager.AppSettings["ConnectionString"];
                    cn.ConnectionString = connStr;
                    cn.Open();
                    try
                    {
                    string strSql = "";
                    strSql = strLinkUrl[j].ToString();
                    if (strSql != "")
                    {
                        SqlCommand ddlcmd = new SqlCommand(strSql, cn);
                        SqlDataReader drx = ddlcmd.ExecuteReader();

                        strSelect = "<select id=\"" + strShowFieldValue[j].ToString() + "\" name=\"" + strShowFieldValue[j].ToString() + "\"  style=\"font:9pt;width:100%\" >";
                        strSelect += "<option value=\"\"></option>";
                        while (drx.Read())
                        {
                            strSelect += "<option value=\"" + HttpUtility.HtmlAttributeEncode(drx["name"].ToString()) + "\">" + HttpUtility.HtmlEncode(drx["name"].ToString()) + "</option>";
                        }
                        strSelect += "</select>";
                        drx.Close();
                        drx = null;
                        ddlcmd.Dispose();
                        ddlcmd = null;
                    }
                    }
                    finally
                    {
                    cn.Close();
                    cn.Dispose();
                    }
                    cn = null;
                }
                // The last field's cells are appended without a closing </tr>.
                switch (strLinkType[j].ToString())
                {
                    case "datetime":
                        sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                        sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
                        sbString.Append("<A onclick=\"showCalendar(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectperson":
                        sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                        sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                        sbString.Append("<A onclick=\"showPerson(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectdepartment":
                        sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                        sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                        sbString.Append("<A onclick=\"showDepartment(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectcustomer":
                        sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                        sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                        sbString.Append("<A onclick=\"showCustomer(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectcustomerarea":
                        sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                        sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                        sbString.Append("<A onclick=\"showCustomerarea(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectfeename":
                        sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                        sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                        sbString.Append("<A onclick=\"showFeename(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectproduct":
                        sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                        sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\" myType=\"string\">");
                        sbString.Append("<A onclick=\"showProduct(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "selectproducttype":
                        sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                        sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"12\"  myType=\"string\">");
                        sbString.Append("<A onclick=\"showProductType(" + strShowFieldValue[j].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
                        break;
                    case "select":
                        sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                        sbString.Append("<td width=\"8%\" valign=\"baseline\">" + strSelect + "</td>");
                        break;
                    default:
                        sbString.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + strText[j].ToString() + "：</div></td>");
                        sbString.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + strShowFieldValue[j].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + strShowFieldValue[j].ToString() + "\" size=\"14\" myType=\"string\"></td>");
                        break;
                }//switch end
            }//if end
            // For 1 to 4 fields, the loop never reached i == 4, so the button cell is written here
            // instead.
            if (_htItems.Count % 4 != 0 || _htItems.Count==4)
            {
                if (_htItems.Count <= 4)
                {
                    // Unlike the rowspan cell, this button cell is left-aligned with leading
                    // spaces and sits at the end of the single row.
                    sbString.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
                    sbString.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
                    string sss = "";
                    // Uses the same visibility rule for the back button as the rowspan variant.
                    if (condition.ToString() != "" || search_con.ToString() != "")
                    {
                        sss = "";
                    }
                    else
                    {
                        sss = "none";
                    }
                    sbString.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + sss + "\" onclick=\"f_goback()\">");//仅当执行高级查询后 返回按钮才显示
                    sbString.Append("</div></td></tr>");
                }
            }
            // flag_date, s_field and issubmit start empty for page script to fill before posting.
            // search_con and orders echo the previous request, attribute-encoded, so the filter
            // and sort order survive the next post.
            sbString.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            sbString.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
            sbString.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(search_con.ToString()) + "\">");
            sbString.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
            sbString.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlAttributeEncode(orderBy.ToString()) + "\">");
            sbString.Append("</table>");
            sbString.Append("</form> ");

            // From here on, the method rebuilds the readable summary by scanning the condition
            // string once for every field descriptor.
            if (condition != "")
            {//传来的condition不为空
                for (int i = 0; i < _htItems.Count; i++)
                {
                    // Because the pattern has a capturing group, Regex.Split also returns each "
                    // and " separator as its own element. Those elements hold no field name and
                    // fail the index test below.
                    Regex reg = new Regex(@"( and )");
                    // The leading space gives the first clause the same " Name" shape as the later
                    // clauses. For "Title like '%ab%' and Qty = '5' " the elements are " Title
                    // like '%ab%'", " and " and "Qty = '5' ".
                    String[] searchCon = reg.Split(" " + condition.ToString());//分割查询条件
                    // Prefixing a space makes the search look for the field name at the start of a
                    // word, for example " Title".
                    string item = " " + strShowFieldValue[i].ToString();

                    for (int k = 0; k <= searchCon.Length - 1; k++)
                    {//多条件循环
                        // The two-space padding means a match at the very start of a clause still
                        // returns an index above zero. For example, "   Title like '%ab%'" finds "
                        // Title" at 2, so index > 0 simply means the field was found.
                        // The name must not run on into a longer name.
                        string padded = "  " + searchCon[k];
                        int index = padded.IndexOf(item);
                        int indexEnd = index + item.Length;

                        if (index > 0 && (indexEnd >= padded.Length || !(char.IsLetterOrDigit(padded[indexEnd]) || padded[indexEnd] == '_')))
                        {
                            string expression = searchCon[k];//找到字段,初始为 Expire >= '2007-05-06'
                            // A quote followed by % marks a like clause. In " Title like '%ab%'"
                            // (length 18) the " '%" sequence starts at 11.
                            int tempPos = expression.IndexOf(@" '%");
                            if (tempPos > 0)
                            {//特殊情况，like
                                // Trace: Substring(11 + 3, 18 - 11 - 5) = Substring(14, 2) = "ab".
                                // This skips the opening quote and % and drops the closing % and
                                // quote. The value is HTML-encoded before it joins the summary.
                                searchText += ",&nbsp&nbsp" + strText[i] + "=" + HttpUtility.HtmlEncode(expression.Substring(tempPos + 3, expression.Length - tempPos - 5));
                            }
                            else
                            {//一般情况
                                // Each entry starts with a comma, so a start-date label that is
                                // already present is always found at an index above zero.
                                int posTxt = searchText.IndexOf("开始日期");
                                if (posTxt > 0)//searchText已经出现过 开始日期 前置字符
                                {
                                    // Once a start-date entry exists, a second field with the
                                    // start-date label is shown under the end-date label. Non-like
                                    // clauses of other fields are shown under their own names.
                                    if (strText[i] == "开始日期")
                                    {//like后结束日期、结束后开始日期
                                        // The value is everything after the space-and-quote pair,
                                        // minus the last character (the closing quote).
                                        searchText += ",&nbsp&nbsp结束日期=" + HttpUtility.HtmlEncode(expression.Substring(expression.IndexOf(" '") + 2, Math.Max(0, expression.Length - expression.IndexOf(" '") - 3)));
                                    }
                                    else
                                    {
                                        searchText += ",&nbsp&nbsp" + strText[i] + "=" + HttpUtility.HtmlEncode(expression.Substring(expression.IndexOf(" '") + 2, Math.Max(0, expression.Length - expression.IndexOf(" '") - 4)));
                                    }
                                }
                                else
                                {
                                    if (strText[i] == "开始日期")
                                    {//'2007-5-6'
                                        // For the first start-date clause, the length term
                                        // subtracts 3, dropping only the closing quote after the
                                        // value.
                                        searchText += ",&nbsp&nbsp" + strText[i] + "=" + HttpUtility.HtmlEncode(expression.Substring(expression.IndexOf(" '") + 2, Math.Max(0, expression.Length - expression.IndexOf(" '") - 3)));
                                    }
                                    else
                                    {
                                        // Here the length term subtracts 4, dropping the closing
                                        // quote and the trailing space that the last clause keeps.
                                        // For "Qty = '5' " (length 10, " '" at 5), Substring(7, 1)
                                        // gives "5".
                                        searchText += ",&nbsp&nbsp" + strText[i] + "=" + HttpUtility.HtmlEncode(expression.Substring(expression.IndexOf(" '") + 2, Math.Max(0, expression.Length - expression.IndexOf(" '") - 4)));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // searchText is class-level state rather than a local, so these trims act on
            // everything it holds, including text added before this call.
            if (searchText != "")
            {
                // The quote-or-% test uses index > 0, so a match in the first character would not
                // count.
                if (searchText.IndexOf("'") > 0 || searchText.IndexOf("%") > 0)
                {
                    // This removes the leading comma and also the final character. For example,
                    // ",&nbsp&nbspTitle=ab'" becomes "&nbsp&nbspTitle=ab".
                    searchText = searchText.Substring(1, searchText.Length - 2);
                }
                else
                {
                    // This removes only the leading comma: ",&nbsp&nbspQty=5" becomes
                    // "&nbsp&nbspQty=5".
                    searchText = searchText.Substring(1, searchText.Length - 1);
                }
            }
            // Only the form markup is returned; callers read the summary from searchText after
            // this call.
            return sbString.ToString();
        }
    }
}
