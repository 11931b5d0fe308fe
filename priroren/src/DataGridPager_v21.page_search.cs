/*
 * Builds the search form for a paged list as one HTML string. Request values are first copied from
 * a hashtable into locals. Each field description then becomes an option of a field picker, and
 * fields marked as dates are gathered into a comma list passed to the picker's onchange script. A
 * back button is added only when an earlier search condition exists, and hidden inputs carry the
 * search, sort order and tag into the next post.
 */
using System;
using System.Web;
using System.Collections;
using System.Data.Odbc;
using System.Text;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace priroren
{   
    public partial class DataGridPager_v21
    {
        //页面搜索
        public string page_search(string _webPath, ArrayList _htItems, Hashtable _htRequestItems, string _tableWidth, string _tableBtnLink)
        {
            StringBuilder tableHTML = new StringBuilder();
            // The form posts back to the given path and runs check_search() on submit; if that
            // script returns false, the post is cancelled.
            tableHTML.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" id=\"form_search\" onsubmit=\"javascript:return check_search();\">");
            tableHTML.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
            tableHTML.Append("<tr align=\"right\">");
            tableHTML.Append("<td height=\"20\" align=\"right\">");
            string tmpFlagA = "";
            string tmpFlag = "";
            // These three arrays run in parallel, one slot per entry of _htItems, so index i in
            // each refers to the same field.
            string[] s_fields = new string[_htItems.Count];
            string[] s_fieldsValue = new string[_htItems.Count];
            string[] s_DateTime = new string[_htItems.Count];
            string search_con = "",search = "",orders = "" ,s_field="",s_condition="",curpage = "",tagtmp = "";
            // Only the listed keys are copied and any other request key is ignored; a missing key
            // leaves its local as the empty string.
            foreach (DictionaryEntry de in _htRequestItems)
            {
                string Key = de.Key.ToString();
                switch (Key)
                {
                    case "search_con":
                        search_con = de.Value.ToString();
                        break;
                    case "s_field":
                        s_field = de.Value.ToString();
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
                        orders = de.Value.ToString();
                        break;
                    case "tagtmp":
                        tagtmp = de.Value.ToString();
                        break;
                }
            }
            for (int i = 0; i < _htItems.Count; i++)
            {
                Hashtable ht = _htItems[i] as Hashtable;
                foreach (DictionaryEntry de in ht)
                {
                    string Key = de.Key.ToString();
                    switch (Key)
                    {
                        case "DateTime":
                            s_DateTime[i] = de.Value.ToString();
                            break;
                        case "showFieldName":
                            s_fields[i] = de.Value.ToString();
                            break;
                        case "showFieldValue":
                            s_fieldsValue[i] = de.Value.ToString();
                            break;
                    }
                }

                // The option's value is the field's showFieldValue and its visible text is
                // showFieldName.
                tmpFlag = tmpFlag + "<option value='" + s_fieldsValue[i].ToString() + "'>" + s_fields[i].ToString() + "</option>";
                // Only the exact value "t" marks a date field. For fields a, b, c where only a and
                // c carry "t", the list becomes "a,c,", with a comma after every value, including
                // the last.
                if (s_DateTime[i] == "t")
                {
                    tmpFlagA = tmpFlagA + s_fieldsValue[i].ToString() + ",";
                }
            }
            tableHTML.Append(" <select name=\"s_field\"  onchange=\"ons('" + tmpFlagA + "')\"  style=\"width:120px;height:20px\" valign=\"middle\">");
            tableHTML.Append(tmpFlag);
            tableHTML.Append("</select> ═ <input type=\"text\" name=\"s_condition\" height=\"20px\" width=\"50px\">");
            tableHTML.Append("&nbsp;<input name=\"button\" type=\"image\" src=\"images/search.gif\"  align=\"absmiddle\" border=\"0\">&nbsp;");
            string tmp_no = "" ;
            // A non-empty search_con means a search is already applied, so the back button that
            // calls f_goback() is shown; with no search the button is left out of the markup
            // entirely.
            if (search_con.ToString() != "")
            {
                tmp_no="";
                tableHTML.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"   align=\"absmiddle\" border=\"0\" style=\"display:" + tmp_no + "\" onclick=\"javascript:f_goback();\">&nbsp;");
            }
            else
            {
                tmp_no = "none";
            }
            tableHTML.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
			// The carried values are HTML-encoded so that quotes or angle brackets in them cannot
			// end the value attribute early.
			tableHTML.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlEncode(search_con.ToString()) + "\">");
			tableHTML.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlEncode(orders.ToString()) + "\">");
			tableHTML.Append("<input type=\"hidden\" name=\"tagtmp\" value=\"" + HttpUtility.HtmlEncode(tagtmp.ToString()) + "\">");
            // The caller's button markup is appended as given, inside the same cell after the
            // search controls.
            tableHTML.Append(_tableBtnLink.ToString());
            tableHTML.Append("</td> </tr> </table> </form> ");
            return tableHTML.ToString();
        }
    }
}
