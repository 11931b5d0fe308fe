/*
 * Renders the pager's advanced search form as an HTML string and, as a side effect, appends a
 * readable summary of the active search to the searchText field. It first copies the posted values
 * it needs out of the request table. It then lays out one label and text box per configured field,
 * three per row, with the search and back image buttons in a cell beside the first row. Hidden
 * inputs carry the search state into the next post, and the stored search expression is parsed to
 * list each field's searched value.
 */
using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;

namespace priroren {
    public partial class DataGridPager_v21 {

        #region 高级搜索
        /// <summary>
        /// Each _htItems entry must be a Hashtable with showFieldName (the label) and
        /// showFieldValue (the input name and id, also looked for in the search expression); if
        /// either is missing, ToString on the null array slot throws. _tableWidth goes straight
        /// into the table's width attribute.
        /// </summary>
        public string page_search_advanced(string _webPath, ArrayList _htItems, Hashtable _htRequestItems, string _tableWidth) {


            StringBuilder SbText = new StringBuilder();
            int bintflag = 0;
            SbText.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
            SbText.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
            string[] showFieldName = new string[_htItems.Count];
            string[] showFieldValue = new string[_htItems.Count];
            string[] DateTime = new string[_htItems.Count];
            string search_con_value = string.Empty;
            string searchState = "";
            string ncondition = "";
            string orders = "";
            string curpage = "";
            string searchValue = "";
            // Copies the posted values by key. Keys not listed are ignored, and a missing key
            // leaves its variable empty.
            foreach (DictionaryEntry _EntryValue in _htRequestItems) {
                string key = _EntryValue.Key.ToString();
                switch (key) {
                    case "search_con":
                        search_con_value = _EntryValue.Value.ToString();
                        break;
                    case "s_field":
                        if (_EntryValue.Value.ToString().Length > 0) {
                            // Drops the last four characters. A value of one to three characters
                            // makes Substring throw ArgumentOutOfRangeException, and an empty
                            // value leaves searchValue empty.
                            searchValue = _EntryValue.Value.ToString().Substring(0, _EntryValue.Value.ToString().Length - 4);
                        }
                        break;
                    case "s_condition":
                        ncondition = _EntryValue.Value.ToString();
                        break;
                    case "search":
                        searchState = _EntryValue.Value.ToString();
                        break;
                    case "orders":
                        orders = _EntryValue.Value.ToString();
                        break;
                    case "curpage":
                        curpage = _EntryValue.Value.ToString();
                        break;
                    default:
                        break;
                }

            }

            // i indexes the item being rendered and k counts passes. They move together until k
            // reaches 3, where the pass writes the buttons cell instead of an item and i is not
            // advanced, so from then on i == k - 1.
            int i = 0;
            for (int k = 0; k < _htItems.Count; k++) {
                // Reads the item at i, not k, so the item parsed on the k == 3 pass is read again
                // and rendered on the next pass.
                Hashtable ht = _htItems[i] as Hashtable;
                foreach (DictionaryEntry _EntryValue in ht) {
                    string key = _EntryValue.Key.ToString();
                    switch (key) {
                        case "showFieldName":
                            showFieldName[i] = _EntryValue.Value.ToString();
                            break;
                        case "showFieldValue":
                            showFieldValue[i] = _EntryValue.Value.ToString();
                            break;
                        case "DateTime":
                            DateTime[i] = _EntryValue.Value.ToString();
                            break;
                        default:
                            break;
                    }

                }

                if (k == 0) {
                    SbText.Append("<tr>");
                    SbText.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[i].ToString() + "：</div></td>");
                    SbText.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[i].ToString() + "\" size=\"14\"></td>");
                    i++;
                }
                else {
                    // By k == 3 the first row holds items 0 to 2. This pass appends the buttons
                    // cell spanning all rows and closes the first row, and bintflag records that
                    // the buttons are placed.
                    if (k == 3) {

                        // Rows the buttons cell spans. For example, 7 items give 7 / 3 + 1 = 3,
                        // and 9 items (9 % 3 == 0) give 9 / 3 = 3.
                        int i2 = 0;
                        if (_htItems.Count % 3 == 0) {
                            i2 = _htItems.Count / 3;
                        }
                        else {
                            i2 = _htItems.Count / 3 + 1;
                        }
                        bintflag = 1;
                        SbText.Append("<td rowspan=\"" + i2.ToString() + "\"  valign=\"center\"><div align=\"center\">");
                        SbText.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
                        string sty = "";
                        // The back button is shown only while a search is active, that is when
                        // s_field or search_con was posted non-empty. Otherwise display:none hides
                        // it.
                        if (searchValue.ToString() != "" || search_con_value.ToString() != "") {
                            sty = "";
                        }
                        else {
                            sty = "none";
                        }
                        SbText.Append(
                            "<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" +
                            sty + "\" onclick=\"f_goback()\">");
                        SbText.Append("</div></td></tr>");
                    }
                    else {
                        // After k == 3 the rendered item is k - 1, so k % 3 == 0 marks the third
                        // item of a row. With 9 items, k = 6 renders item 5 and closes the row of
                        // items 3, 4 and 5.
                        if (k % 3 == 0) {
                            SbText.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[i].ToString() + "：</div></td>");
                            SbText.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[i].ToString() + "\" size=\"14\" ></td>");
                            SbText.Append("</tr>");
                        }
                        else {
                            SbText.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[i].ToString() + "：</div></td>");
                            SbText.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[i].ToString() + "\" size=\"14\"></td>");
                        }
                        i++;
                    }
                }
            }

            // With four or more items, the k == 3 pass leaves i at Count - 1, so the last item is
            // rendered here. With three or fewer, i equals Count and nothing is added; for
            // example, 4 items leave i = 3 and item 3 is written here.
            if (_htItems.Count > i) {
                Hashtable ht = _htItems[i] as Hashtable;
                foreach (DictionaryEntry _EntryValue in ht) {
                    string key = _EntryValue.Key.ToString();
                    switch (key) {
                        case "showFieldName":
                            showFieldName[i] = _EntryValue.Value.ToString();
                            break;
                        case "showFieldValue":
                            showFieldValue[i] = _EntryValue.Value.ToString();
                            break;
                        case "DateTime":
                            DateTime[i] = _EntryValue.Value.ToString();
                            break;
                        default:
                            break;
                    }

                }

                SbText.Append("<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName[i].ToString() + "：</div></td>");
                SbText.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + showFieldValue[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue[i].ToString() + "\" size=\"14\"></td>");
            }

            // bintflag is 1 exactly when the loop reached k == 3, i.e. four or more items. Each
            // branch therefore writes the buttons cell only for zero to three items, after the
            // last field on the single row.
            if (_htItems.Count % 3 != 0) {
                if (_htItems.Count < 3) {
                    if (bintflag == 0) {
                        SbText.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
                        SbText.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
                        string sty = "";
                        if (searchValue.ToString() != "" || search_con_value.ToString() != "") {
                            sty = "";
                        }
                        else {
                            sty = "none";
                        }
                        SbText.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + sty + "\" onclick=\"f_goback()\">");
                        SbText.Append("</div></td></tr>");
                    }
                }
                else {
                    if (bintflag == 0) {
                        SbText.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
                        SbText.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
                        string sty = "";
                        if (searchValue.ToString() != "" || search_con_value.ToString() != "") {
                            sty = "";
                        }
                        else {
                            sty = "none";
                        }
                        SbText.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + sty + "\" onclick=\"f_goback()\">");
                        SbText.Append("</div></td></tr>");
                    }
                }
            }
            else {
                if (bintflag == 0) {
                    SbText.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
                    SbText.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
                    string sty = "";
                    if (searchValue.ToString() != "" || search_con_value.ToString() != "") {
                        sty = "";
                    }
                    else {
                        sty = "none";
                    }
                    SbText.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + sty + "\" onclick=\"f_goback()\">");
                    SbText.Append("</div></td></tr>");
                }
            }

            // search_con and orders are echoed back HTML-encoded so the next post keeps them,
            // while flag_date, s_field and issubmit start empty.
            SbText.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            SbText.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
            SbText.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlEncode(search_con_value.ToString()) + "\">");
            SbText.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
            SbText.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlEncode(orders.ToString()) + "\">");
            SbText.Append("</table></form> ");

            // The summary is appended to this.searchText, which this method never clears, so each
            // call adds to what is already there.
            if (searchValue != "") {

                for (int k = 0; k < _htItems.Count; k++) {
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"( and )");
                    // Splitting on the captured group keeps each " and " separator as its own
                    // element between the conditions.
                    string[] words = r.Split(" " + searchValue.ToString());
                    string temp = showFieldValue[k].ToString();
                    for (int j = 0; j <= words.Length - 1; j++) {
                        // The prefixed space makes a match at the start of a condition return 1,
                        // so > 0 means showFieldValue occurs anywhere in it. An empty
                        // showFieldValue returns 0 and never matches.
                        int boolvalue = (" " + words[j]).IndexOf(temp);
                        if (boolvalue > 0) {
                            string searchText1 = words[j];
                            // A space-quote-percent marker starts the shown value three characters
                            // after it, and the last two characters are dropped. So "name like
                            // '%abc%'" finds the marker at 9 and yields Substring(12, 3) = "abc".
                            int searchText2num = searchText1.IndexOf(" '%");
                            if (searchText2num > 0) {
                                this.searchText = this.searchText + "&nbsp&nbsp" + showFieldName[k] + "=" +
                                                  HttpUtility.HtmlEncode(searchText1.Substring(searchText2num + 3, searchText1.Length - searchText2num - 5));
                            }
                            else {
                                // Otherwise the value starts two characters after the first
                                // space-quote pair and again loses the last two characters. With
                                // no such pair, IndexOf returns -1, so the text from index 1,
                                // minus its last two characters, is used.
                                this.searchText = this.searchText + "&nbsp&nbsp" + showFieldName[k] + "=" +
                                                  HttpUtility.HtmlEncode(searchText1.Substring(searchText1.IndexOf(" '") + 2, searchText1.Length - searchText1.IndexOf(" '") - 4));
                            }
                        }
                    }
                }

            }

            return SbText.ToString();
        }
        #endregion
    }
}
