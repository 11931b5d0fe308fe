/*
 * Builds the HTML for an advanced search form and returns it as one string. Request values from
 * _htRequestItems decide whether the back button shows and which values go into hidden inputs.
 * Each Hashtable in _htItems describes one field: label, input name, and kind of input. Fields are
 * laid out three to a row. A "select" field first queries the database for its options. After the
 * form is built, the previous query text taken from s_field is split into conditions, and a
 * readable summary is appended to the class member searchText. That summary is not part of the
 * returned HTML.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections;
using System.Data.SqlClient;
using System.Configuration;
using ICSharpCode.SharpZipLib.Zip;


namespace priroren
{
    public partial class DataGridPager_v3
    {
        
        /// <summary>
        /// _webPath becomes the form action, and _tableWidth is copied into every table's width
        /// attribute. Each _htItems entry must be a Hashtable with at least linkType, showFieldName
        /// and showFieldValue keys. _htRequestItems is read as a dictionary of posted values. The
        /// result holds only the form markup; the condition summary is left in searchText for the
        /// caller.
        /// </summary>
        public string page_search_advanced_(string _webPath, ArrayList _htItems, Hashtable _htRequestItems,string _tableWidth)
        {
            // All form markup goes into this builder in the order the browser must see it. The
            // condition summary goes to searchText instead.
            System.Text.StringBuilder stringSearch = new StringBuilder();  //检索字符串

            // Holds the markup of one label cell plus its input cell. It starts empty and is
            // appended to for the first item; later branches reset it to "" before use.
            string lastTd = "";
            // Becomes 1 once the search button has been placed in the first row with a rowspan.
            // The closing block reads it so that a second button is not written.
            int flag = 0;

            // The form posts to _webPath, and onsubmit calls the page's checkSubmit script before
            // sending.
            stringSearch.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");

            
            // An empty three-pixel-high table adds a little vertical space above the search box.
            stringSearch.Append("<table><tr><td height=3></td></table>");
            // Three nested tables with alternating background colours draw a one-pixel coloured
            // frame around the inner search table. Each is closed in reverse order near the end.
            stringSearch.Append("<table width=\"" + _tableWidth.ToString() + "\"  border=\"0\" align=\"center\" cellpadding=\"2\" cellspacing=\"0\">");
            stringSearch.Append("<tr>");
            stringSearch.Append("<td bgcolor=\"#F7F7F7\"><table width=\"" + _tableWidth.ToString() + "\"  border=\"0\" cellspacing=\"1\" cellpadding=\"0\">");
            stringSearch.Append("<tr>");
            stringSearch.Append("<td bgcolor=\"#B2C8E0\"><table width=\"" + _tableWidth.ToString() + "\"  border=\"0\" cellspacing=\"1\" cellpadding=\"0\">");
            stringSearch.Append("<tr>");
            stringSearch.Append("<td bgcolor=\"#F7F7F7\">");
            // The field rows and the button cell are appended inside this innermost table.
            stringSearch.Append("<table width=\"" + _tableWidth.ToString() + "\"  border=\"0\"  cellpadding=\"2\" cellspacing=\"0\" class=\"search_title\">");


            // These parallel arrays are indexed by item position. Slot k is filled from
            // _htItems[k]. A key missing from an item leaves its slot null, and the later ToString
            // calls on it then throw NullReferenceException.
            string[] showFieldName = new string[_htItems.Count];
            string[] showFieldValue = new string[_htItems.Count];
            string[] DT = new string[_htItems.Count];
            string[] linkType = new string[_htItems.Count];
            string[] linkUrl = new string[_htItems.Count];


            // Only search_con, ora and orders are read later. Each stays "" when its key is absent
            // from the request.
            string search_con = "";
            string search = "";
            string s_condition = "";
            string orders = "";
            string curpage = "";
            string ora = "";


            // index counts items already rendered and is what the arrays and _htItems are read
            // with; the loop counter i counts passes. The two drift apart once the button cell
            // takes a pass.
            int index = 0;


            // Each entry's value is turned into a string with ToString, so a null value throws.
            // Keys other than the six in the switch are ignored.
            foreach (object obj in _htRequestItems)
            {

                System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry)obj;
                string key = de.Key.ToString();


                switch (key)
                {
                    case "search_con":
                        search_con = de.Value.ToString();
                        break;
                    case "s_field":
                        if (de.Value.ToString().Length >= 4)
                        {
                            // The last four characters of s_field are dropped. A 10-character
                            // value keeps its first 6. A value shorter than 4 characters is
                            // ignored.
                            ora = de.Value.ToString().Substring(0, de.Value.ToString().Length - 4);
                        }
                        break;
                    case "s_condition":
                        s_condition = de.Value.ToString();
                        break;
                    case "search":
                        search = de.Value.ToString();
                        break;
                    case "orders":
                        orders = de.Value.ToString();
                        break;
                   
                    case "curpage":
                        curpage = de.Value.ToString();
                        break;
                }
            }
   
            index=0;


            // The loop runs _htItems.Count passes. For three or fewer items every pass renders
            // item i. With more, pass 3 writes the button instead, and item k is rendered on pass
            // k+1. For example, with 5 items the passes render items 0, 1, 2, then the button,
            // then 3. Item 4 is left for the block after the loop.
            for (int i = 0; i < _htItems.Count; i++)
            {
                // The cast uses as, so an entry that is not a Hashtable gives null, and the
                // foreach below throws.
                Hashtable html = _htItems[index] as Hashtable;

                string IDs = "";

                // Only the five listed keys are copied into the parallel arrays. On the pass that
                // writes the button, the item at index is read here and then read again on the
                // next pass, which renders it.
                foreach (DictionaryEntry varItem in html)
                {

                    IDs = varItem.Key.ToString();
                    switch (IDs)
                    {
                        case "linkUrl":
                            linkUrl[index] = varItem.Value.ToString();
                            break;
                        case "linkType":
                            linkType[index] = varItem.Value.ToString();
                            break;
                        case "DateTime":
                            DT[index] = varItem.Value.ToString();
                            break;
                        case "showFieldName":
                            showFieldName[index] = varItem.Value.ToString();
                            break;
                        case "showFieldValue":
                            showFieldValue[index] = varItem.Value.ToString();
                            break;

                    }
                }
                ///  下拉列***
                string checks = "";
                // A "select" field gets its options from the database before any markup for it is
                // built. The result waits in checks until the switch below places it.
                if (linkType[index].ToString() == "select")
                {
                    SqlConnection conn;
                    string connectionStr;
                    // The connection string comes from the appSettings key ConnectionString.
                    connectionStr = ConfigurationManager.AppSettings["ConnectionString"];
                    conn = new SqlConnection();
                    // The finally block closes and disposes the connection whether or not the
                    // query or reading fails.
                    try
                    {
                    conn.ConnectionString = connectionStr;
                    conn.Open();
                    String transferStr = "";

                    transferStr = linkUrl[index].ToString();

                    // With an empty linkUrl no query runs and checks stays "", so the field's
                    // input cell is rendered empty.
                    if (transferStr != "")
                    {


                        // The item's linkUrl text is run as the SQL command. Each returned row
                        // must have a column called name, which supplies both the option value and
                        // its text.
                        SqlCommand command = new SqlCommand(transferStr, conn);
                        SqlDataReader reader = command.ExecuteReader();


                        // The dropdown gets the same id and name as the field's showFieldValue, so
                        // it posts under that name like the text inputs.
                        checks = " <div class=\"mydiv\"><div>";
                        checks += "<select id=\"" + showFieldValue[index].ToString() + "\" name=\"" + showFieldValue[index].ToString() + "\" style=\"margin:-3px\" style=\"font:9pt;width:104%\" >";
                        // A blank first option lets the user leave this field out of the search.
                        checks += "<option value=\"\"></option>";

                        while (reader.Read())
                        {
                            // The name value is HTML-encoded for both the attribute and the
                            // visible text, so quotes or angle brackets in the data cannot break
                            // the markup.
                            checks += "<option value=\"" + HttpUtility.HtmlAttributeEncode(reader["name"].ToString()) + "\">" + HttpUtility.HtmlEncode(reader["name"].ToString()) + "</option>";
                        }
                        checks += "</select></div></div>";
                        // The reader and command are released only after a read loop that
                        // completes. The connection itself is released in the finally block.
                        reader.Close();
                        reader = null;
                        command.Dispose();
                        command = null;

                    }
                    }
                    finally
                    {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                    }
                }

                // Only the first item opens a table row. Later rows are ended with </tr> by the
                // branch for every third pass, and no opening tag is written for them.
                if (index == 0)
                {
                    #region
                    // The first label cell has no class attribute; labels written by the other
                    // branches carry search_result_text1. Each label is followed by a full-width
                    // colon.
                    lastTd = lastTd + "<td width=\"13%\" height=\"21\"  ><div align=\"right\">" + showFieldName[index].ToString() + "：</div></td>";
                    lastTd = lastTd + "<td width=\"16%\" >";

                    stringSearch.Append("<tr>");
                    // The kind of input is picked from linkType. "datetime" gets a 14-wide text
                    // box and a calendar icon. Each select... kind gets a 4-wide text box and an
                    // icon link that calls its own picker script. "select" gets the prepared
                    // dropdown. Any other value gets a plain 4-wide text box.
                    switch (linkType[index].ToString())
                    {
                        case "datetime":
                            // The myType attribute is set to datetime here and to string on the
                            // other text boxes.
                            lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"14\" myType=\"datetime\">&nbsp;";

                            // The field name is written into the showCalendar call without quotes,
                            // so the script receives whatever that bare name resolves to in the
                            // page.
                            lastTd = lastTd + "<label onclick=\"showCalendar(" + showFieldValue[index].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\" align=\"absmiddle\"></label>";
                            break;
                        case "selectperson":
                            lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                            // The picker links use href="#" and run their script on click. The
                            // other picker kinds differ only in the function name.
                            lastTd = lastTd + "<A onclick=\"showPerson(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                            break;
                        case "selectdepartment":
                            lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                            lastTd = lastTd + "<A onclick=\"showDepartment(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                            break;
                        case "selectprovider":
                            lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                            lastTd = lastTd + "<A onclick=\"showProvider(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                            break;
                        case "selectcustomer":
                            lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                            lastTd = lastTd + "<A onclick=\"showCustomer(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                            break;
                        case "selectcustomerarea":
                            lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                            lastTd = lastTd + "<A onclick=\"showCustomerarea(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                            break;
                        case "selectfeename":
                            lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                            lastTd = lastTd + "<A onclick=\"showFeename(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                            break;
                        case "selectproduct":
                            lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                            lastTd = lastTd + "<A onclick=\"showProduct(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                            break;
                        case "selectproducttype":
                            lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                            lastTd = lastTd + "<A onclick=\"showProductType(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                            break;

                        // checks already holds the whole dropdown built above, or "" when linkUrl
                        // was empty.
                        case "select":
                            lastTd = lastTd + checks;
                            break;

                        default:
                            lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                            break;
                    }
                    lastTd = lastTd + "</td>";
                    stringSearch.Append(lastTd);
                    // Moving index on after rendering keeps the arrays and _htItems in step with
                    // the next item.
                    index++;

                    #endregion
                }

                else
                {
                    // Pass 3 adds the search button as a fourth cell that spans every field row,
                    // and then closes the first row. It does not render an item or advance index.
                    if (i == 3)
                    {
                        #region
                        //生成检索按钮
                        int rowSpan = 0;
                        // rowSpan is the number of field rows: Count divided by 3, rounded up. For
                        // 4 items it is 4/3 + 1 = 2; for 6 items it is 6/3 = 2.
                        if (_htItems.Count % 3 == 0)
                        {
                            rowSpan = _htItems.Count / 3;
                        }
                        else
                        {
                            rowSpan = _htItems.Count / 3 + 1;
                        }
                        // flag is set only on pass 3, which needs at least four items. The
                        // end-of-form block uses it to skip writing a second button.
                        flag = 1;


                        stringSearch.Append("<td rowspan=\"" + rowSpan.ToString() + "\"  valign=\"center\"><div align=\"center\">");


                        // An image-type input submits the form like a submit button. Its click
                        // position is posted under the name button.
                        stringSearch.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");


                        string v_back_style;

                        // The back button shows only when a search is already in effect, meaning
                        // either the trimmed s_field text or search_con is non-empty. Otherwise it
                        // is written with display:none.
                        if (ora.ToString() != "" || search_con.ToString() != "")
                        {
                            v_back_style = "";
                        }
                        else
                        {
                            v_back_style = "none";
                        }



                        // Clicking the back button runs f_goback. Being an image input, it also
                        // submits the form unless that script stops it.
                        stringSearch.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + v_back_style + "\" onclick=\"f_goback()\">");
                        stringSearch.Append("</div></td></tr>");
                        #endregion


                    }
                    else if (i % 3 == 0)
                    {
                        #region

                        // This branch runs on passes 6, 9, 12 and so on. It renders the item at
                        // index as the last cell of its row and then writes </tr>.
                        lastTd = "";
                        lastTd = lastTd + "<td width=\"13%\" height=\"21\"  class=\"search_result_text1\"><div align=\"right\">" + showFieldName[index].ToString() + "：</div></td>";
                        lastTd = lastTd + "<td width=\"16%\" >";
                        switch (linkType[index].ToString())
                        {
                            case "datetime":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"14\" myType=\"datetime\">&nbsp;";

                                lastTd = lastTd + "<label onclick=\"showCalendar(" + showFieldValue[index].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\" align=\"absmiddle\"></label>";
                                break;
                            case "selectperson":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showPerson(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectdepartment":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showDepartment(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectprovider":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showProvider(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectcustomer":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showCustomer(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectcustomerarea":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showCustomerarea(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectfeename":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showFeename(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectproduct":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showProduct(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectproducttype":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showProductType(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;

                            case "select":
                                lastTd = lastTd + checks;
                                break;

                            default:
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                break;
                        }
                        lastTd = lastTd + "</td>";
                        stringSearch.Append(lastTd);

                        // Only this branch and the button branch emit </tr>. The middle-cell
                        // branch leaves the row open.
                        stringSearch.Append("</tr>");
                        index++;
                        #endregion

                    }

                    else
                    {
                        #region

                        // Every pass that is not 0, not 3 and not a multiple of three renders one
                        // item without touching row tags.
                        lastTd = "";
                        lastTd = lastTd + "<td width=\"13%\" height=\"21\"   class=\"search_result_text1\"><div align=\"right\">" + showFieldName[index].ToString() + "：</div></td>";
                        lastTd = lastTd + "<td width=\"16%\" >";
                        switch (linkType[index].ToString())
                        {
                            case "datetime":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"14\" myType=\"datetime\">&nbsp;";

                                lastTd = lastTd + "<label onclick=\"showCalendar(" + showFieldValue[index].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\" align=\"absmiddle\"></label>";
                                break;
                            case "selectperson":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showPerson(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectdepartment":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showDepartment(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectprovider":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showProvider(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectcustomer":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showCustomer(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectcustomerarea":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showCustomerarea(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectfeename":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showFeename(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectproduct":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showProduct(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;
                            case "selectproducttype":
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                lastTd = lastTd + "<A onclick=\"showProductType(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
                                break;

                            case "select":
                                lastTd = lastTd + checks;
                                break;

                            default:
                                lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

                                break;
                        }
                        lastTd = lastTd + "</td>";
                        stringSearch.Append(lastTd);


                        // Advancing index here is what lets the item after the button pass catch
                        // up. Item 3 is rendered on pass 4, item 4 on pass 5, and so on.
                        index++;

                        #endregion
                    }
                }
            }

                  
			// The loop renders one item fewer than Count whenever the button pass happens. This
			// block renders that last item. For 5 items index is 4 here, so item 4 is read,
			// queried if it is a select, and rendered. For three or fewer items index already
			// equals Count and the block is skipped.
			if (_htItems.Count> index)
			{
				// This repeats the per-item steps from the loop for the single remaining item:
				// copy keys, run the optional query, then build the cell.
				Hashtable html = _htItems[index] as Hashtable;

				string IDs="";

                foreach (DictionaryEntry varItem in html)
				{

					IDs=varItem.Key.ToString();
					switch (IDs)
					{
						case "linkUrl":
							linkUrl[index]=varItem.Value.ToString();
							break;
						case "linkType":
							linkType[index]=varItem.Value.ToString();
							break;
						case "DateTime":
							DT[index]=varItem.Value.ToString();
							break;
						case "showFieldName":
							showFieldName[index]=varItem.Value.ToString();
							break;
						case "showFieldValue":
							showFieldValue[index]=varItem.Value.ToString();
							break;

					}
			}
				///  下拉列***
				string checks="";
				// The dropdown query works exactly as in the loop: command text from linkUrl,
				// options from the name column, and the connection closed in finally.
				if (linkType[index].ToString()=="select")
				{
					SqlConnection conn;
					string connectionStr;
					connectionStr=ConfigurationManager.AppSettings["ConnectionString"];
					conn=new SqlConnection();
					try
					{
					conn.ConnectionString=connectionStr;
					conn.Open();
					String transferStr="";

					transferStr=linkUrl[index].ToString();

					if (transferStr!="")
					{


						SqlCommand command=new SqlCommand(transferStr,conn);
						SqlDataReader reader=command.ExecuteReader();


						checks=" <div class=\"mydiv\"><div>";
						checks+="<select id=\""+showFieldValue[index].ToString()+"\" name=\""+showFieldValue[index].ToString()+"\" style=\"margin:-3px\"  style=\"font:9pt;width:104%\" >";
						checks+="<option value=\"\"></option>";

						while (reader.Read())
						{
							checks+="<option value=\""+HttpUtility.HtmlAttributeEncode(reader["name"].ToString())+"\">"+HttpUtility.HtmlEncode(reader["name"].ToString())+"</option>";
						}
						checks+="</select></div></div>";
						reader.Close();
						reader=null;
						command.Dispose();
						command=null;
          
					}
					}
					finally
					{
					conn.Close();
					conn.Dispose();
					conn=null;
					}
				}
				// The last item is always written as a middle-style cell. No </tr> follows it, so
				// its row is left open before the hidden inputs and closing tags.
				lastTd = "";
				lastTd = lastTd + "<td width=\"13%\" height=\"21\"   class=\"search_result_text1\"><div align=\"right\">" + showFieldName[index].ToString() + "：</div></td>";
				lastTd = lastTd + "<td width=\"16%\" >";
				// This is the same choice of input kinds as in the loop, with the same markup for
				// each linkType value.
				switch (linkType[index].ToString())
				{
					case "datetime":
						lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"14\" myType=\"datetime\">&nbsp;";

						lastTd = lastTd + "<label onclick=\"showCalendar(" + showFieldValue[index].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\" align=\"absmiddle\"></label>";
						break;
					case "selectperson":
						lastTd = lastTd+"<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

						lastTd = lastTd+"<A onclick=\"showPerson(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
						break;
					case "selectdepartment":
						lastTd = lastTd+"<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

						lastTd = lastTd+"<A onclick=\"showDepartment(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
						break;
					case "selectprovider":
						lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

						lastTd = lastTd + "<A onclick=\"showProvider(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
						break;
					case "selectcustomer":
						lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

						lastTd = lastTd + "<A onclick=\"showCustomer(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
						break;
					case "selectcustomerarea":
						lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

						lastTd = lastTd + "<A onclick=\"showCustomerarea(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
						break;
					case "selectfeename":
						lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

						lastTd = lastTd + "<A onclick=\"showFeename(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
						break;
					case "selectproduct":
						lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

						lastTd = lastTd + "<A onclick=\"showProduct(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
						break;
					case "selectproducttype":
						lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";

						lastTd = lastTd + "<A onclick=\"showProductType(" + showFieldValue[index].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/select_icon.gif\" width=\"16\" border=\"0\"  align=\"absmiddle\"></A>";
						break;

					case "select":
						lastTd = lastTd + checks;
						break;
				
				    default:
						lastTd = lastTd + "<input name=\"" + showFieldValue[index].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[index].ToString() + "\" size=\"4\" myType=\"string\">&nbsp;";
						break;
				}
				lastTd = lastTd + "</td>";
				// After this point no more item cells are written. What follows depends only on
				// Count and flag.
				stringSearch.Append(lastTd);

                
			}


            //是否显示检索按钮
            if (_htItems.Count % 3 != 0)
            {
                // A button cell is appended at the end of the last row only when flag is still 0,
                // which means there were at most three items. For one or two items the button cell
                // is left-aligned on the search_line.jpg background.
                if (_htItems.Count < 3)
                {
                    // flag is 1 only when there were four or more items, and then the button is
                    // already in the first row. So this test decides whether any button exists.
                    if (flag == 0)
                    {
                        #region
                        stringSearch.Append("<td   background=\"images/search_line.jpg\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");


                        stringSearch.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");


                        string v_back_style;

                        // The back button's visibility rule is the same as in the first-row
                        // button: shown only when ora or search_con is non-empty.
                        if (ora.ToString() != "" || search_con.ToString() != "")
                        {
                            v_back_style = "";
                        }
                        else
                        {
                            v_back_style = "none";
                        }


                        stringSearch.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + v_back_style + "\" onclick=\"f_goback()\">");
                        stringSearch.Append("</div></td></tr>");
                        #endregion
                    }
                }
                else
                {
                    // This path applies when Count is not a multiple of three and is at least 3.
                    // That means at least four items, so flag is already 1 and nothing is written
                    // here.
                    if (flag == 0)
                    {
                        #region
                        stringSearch.Append("<td  background=\"images/search_line.jpg\"  ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");


                        stringSearch.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");


                        string v_back_style;

                        if (ora.ToString() != "" || search_con.ToString() != "")
                        {
                            v_back_style = "";
                        }
                        else
                        {
                            v_back_style = "none";
                        }




                        stringSearch.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + v_back_style + "\" onclick=\"f_goback()\">");
                        stringSearch.Append("</div></td></tr>");
                        #endregion
                    }
                }
            }
            else
            {
                // When Count is a multiple of three, flag stays 0 only for 0 or 3 items. The
                // button cell is then centred. With no items it is the only content in the inner
                // table.
                if (flag == 0)
                {
                    #region
                    // The cell closes with </tr>, which ends the row the fields were written into.
                    stringSearch.Append("<td   background=\"images/search_line.jpg\"><div align=\"center\">&nbsp;&nbsp;&nbsp;&nbsp;");

                    stringSearch.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");


                    string v_back_style;

                    if (ora.ToString() != "" || search_con.ToString() != "")
                    {
                        v_back_style = "";
                    }
                    else
                    {
                        v_back_style = "none";
                    }




                    stringSearch.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + v_back_style + "\" onclick=\"f_goback()\">");
                    stringSearch.Append("</div></td></tr>");
                    #endregion
                }
            }




            // These hidden inputs post with the form. flag_date, s_field and issubmit are sent
            // empty for client script to fill. search_con and orders carry the request's current
            // values forward so the next post keeps them.
            stringSearch.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            // s_field is written empty. The value read from the request was only used for ora and
            // the summary, not echoed back.
            stringSearch.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
            // The echoed value is attribute-encoded so quotes in it cannot end the value attribute
            // early.
            stringSearch.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(search_con.ToString ()) + "\">");
            stringSearch.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
            stringSearch.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlAttributeEncode(orders.ToString()) + "\">");
            // These close, innermost first, the field table, the three frame tables and their
            // cells, matching the openings at the top.
            stringSearch.Append("</table></td>");
            stringSearch.Append("</tr>");
            stringSearch.Append("</table></td>");
            stringSearch.Append("</tr>");
            stringSearch.Append("</table></td>");
            stringSearch.Append("</tr>");
            stringSearch.Append("</table>");
            // The form ends here. Everything after this only builds searchText and adds nothing to
            // the returned HTML.
            stringSearch.Append("</form> ");


            #region 检索结果

            #region 屏幕输出检索字符串
            //屏幕输出检索字符串
            if (ora != "")
            {
                // For each item, every condition in ora is checked for a mention of that item's
                // input name. Each match appends ",&nbsp;&nbsp;label=value" to searchText. An item
                // that matches several conditions adds several entries.
                for (int i = 0; i < _htItems.Count; i++)
                {
                    System.Text.RegularExpressions.Regex r;
                    string[] split = null;
                    // Because the pattern has a capture group, Regex.Split also puts each " and "
                    // separator into the result as its own element, between the conditions.
                    r = new System.Text.RegularExpressions.Regex("( and )"); //定义一个Regex对象实例
                    // The space in front of ora gives the first condition a leading space. For
                    // example, "a like '%x%' and b = 'y'" splits into " a like '%x%'", " and ", "b
                    // = 'y'".
                    split = r.Split(" " + ora.ToString());
                    // A space is put before the input name, so a match must start at a word
                    // boundary. A field named name will not match inside surname.
                    string strGrep = " " + showFieldValue[i].ToString();
                    for (int i1 = 0; i1 <= split.Length - 1; i1++)
                    {
                        // The extra padding puts any match at position 1 or later, so a condition
                        // that starts with the field name still passes the ix > 0 test.
                        // The name must not run on into a longer name.
                        string padded = "  " + split[i1];
                        int ix = padded.IndexOf(strGrep);
                        // ixEnd is the position just after the match. For field dept and the
                        // condition "dept_id = 'x'", it lands on the underscore and the condition
                        // is rejected; for "dept = 'x'" it lands on a space and the condition is
                        // accepted.
                        int ixEnd = ix + strGrep.Length;
                        if (ix > 0 && (ixEnd >= padded.Length || !(char.IsLetterOrDigit(padded[ixEnd]) || padded[ixEnd] == '_')))
                        {
                            // The value is cut from the unpadded condition, so the positions below
                            // refer to split[i1] itself.
                            string tmp_str11 = split[i1];
                            // A space followed by quote-percent marks a like pattern. Its value
                            // starts three characters later and stops before the last two
                            // characters.
                            int okls = tmp_str11.IndexOf(" '%");
                            if (okls > 0)
                            {
                                // For " a like '%abc%'" (length 18, space-quote-percent at 10),
                                // the text starts at 13 and has length 18 - 13 - 2 = 3, giving
                                // abc. Math.Max stops a short condition from giving a negative
                                // length, so such a condition yields an empty value.
                                searchText = searchText + ",&nbsp;&nbsp;" + showFieldName[i] + "=" + HttpUtility.HtmlEncode(tmp_str11.Substring(okls + 3, Math.Max(0, tmp_str11.Length - (okls + 3) - 2)));
                            }
                            else
                            {

                                // Every entry starts with ",&nbsp;&nbsp;", so o > 0 means an entry
                                // with this label is already present. While it is present, a
                                // second matching condition for that labelled field is shown under
                                // the other date label; non-like conditions for other fields are
                                // shown under their own names below.
                                int o = searchText.IndexOf("开始日期");
                                if (o > 0 && showFieldName[i] == "开始日期")
                                {
                                    if (showFieldName[i] == "开始日期")
                                    {
                                        // While the 开始日期 entry is already in searchText, a further
                                        // match for that field is recorded as 结束日期. The value runs
                                        // from two characters after the first space-quote and
                                        // stops before the last character. For "x >= '15'" (length
                                        // 9, space-quote at 4), it starts at 6 with length 9 - 4 -
                                        // 3 = 2, giving 15.
                                        searchText = searchText + ",&nbsp;&nbsp;结束日期=" + HttpUtility.HtmlEncode(tmp_str11.Substring(tmp_str11.IndexOf(" '") + 2, Math.Max(0, tmp_str11.Length - tmp_str11.IndexOf(" '") - 3)));
                                    }
                                }
                                else
                                {
                                    if (showFieldName[i] == "开始日期")
                                    {
                                        // The first match for the 开始日期 field uses the same cut as
                                        // above, dropping only the final character after the
                                        // quote.
                                        searchText = searchText + ",&nbsp;&nbsp;" + showFieldName[i] + "=" + HttpUtility.HtmlEncode(tmp_str11.Substring(tmp_str11.IndexOf(" '") + 2, Math.Max(0, tmp_str11.Length - tmp_str11.IndexOf(" '") - 3)));
                                    }
                                    else
                                    {
                                        // Other fields' non-like conditions start two characters
                                        // after the first space-quote, like the date branches, but
                                        // have one character fewer kept. The value stops two
                                        // characters before the end of the condition. A condition
                                        // too short for that gives an empty value.
                                        searchText = searchText + ",&nbsp;&nbsp;" + showFieldName[i] + "=" + HttpUtility.HtmlEncode(tmp_str11.Substring(tmp_str11.IndexOf(" '") + 2, Math.Max(0, tmp_str11.Length - tmp_str11.IndexOf(" '") - 4)));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // searchText is not reset here, so it keeps whatever it held on entry. The leading
            // comma is removed. If a quote or percent sign appears after the first character, the
            // last character is dropped too. For example, ",&nbsp;&nbsp;a=b" becomes
            // "&nbsp;&nbsp;a=b".
            if (searchText != "")
            {
                if (searchText.IndexOf("'") > 0 || searchText.IndexOf("%") > 0)
                {
                    // This keeps characters 1 through Length - 2. A 10-character searchText keeps
                    // its middle 8, dropping the first character and the last.
                    searchText = searchText.Substring(1, searchText.Length - 2);
                }
                else
                {
                    searchText = searchText.Substring(1, searchText.Length - 1);
                }
            }
            #endregion


            #endregion

           // Only the form markup is returned. The summary is left in searchText for other members
           // of this class to read.
           return stringSearch.ToString();
         }
      }
}
