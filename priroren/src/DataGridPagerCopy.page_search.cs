/*
 * Renders the search bar as one HTML string. The string holds a posted form with a dropdown of
 * caller-supplied fields, a condition text box, a search image button and a back image button.
 * page_search first copies the recognised request values out of a hashtable. It then walks the
 * item list to build the options and a comma list of date-field values for the client ons handler.
 * Because search_con and orders are echoed into hidden fields, the next post keeps them. The
 * markup calls check_search, ons and f_goback, which the page's script must define.
 */
using System;
using System.Collections;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace priroren
{
    /// <summary>
    /// 類別 - 生成表格
    /// 版本 - v1.1
    /// </summary>
    public partial class DataGridPagerCopy
    {

        #region 檢索欄位列表

        /// <summary>
        /// 檢索欄位列表
        /// </summary>
        /// <param name="_webPath">頁網路路徑</param>
        /// <param name="_htItems">檢索項目可選值：使用者自訂集合</param>
        /// <param name="_htRequestItems">RequestItems集合</param>
        /// <param name="_tableWidth">table寬度</param>
        /// <returns>字串</returns>
        public string page_search(
            string _webPath,
            System.Collections.ArrayList _htItems,
            System.Collections.Hashtable _htRequestItems,
            string _tableWidth)
        {
            System.Text.StringBuilder strContent = new StringBuilder();
            // The submit goes ahead only when check_search() returns true. _webPath is placed in
            // the action attribute as given.
            strContent.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" id=\"form_search\" onsubmit=\"javascript:return check_search();\">");
            strContent.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");

            strContent.Append("<tr align=right>");
            strContent.Append("<td height=\"9\" align=right>");

            #region 改成靜態值

            string finalDate = "";

            string finalCon = "";
            // These three arrays are parallel, so index i in each describes the same entry of
            // _htItems.
            string[] items_fieldname = new string[_htItems.Count];
            string[] items_fieldvalue = new string[_htItems.Count];
            string[] items_date = new string[_htItems.Count];

            string search_con = "";
            string search = "";
            string condition = "";
            string orders = "";
            string curpage = "";
            string s_field = "";

            // Only the listed keys are copied. Other request keys are ignored, and any key that
            // never appears keeps its empty default.
            foreach (System.Collections.DictionaryEntry item_first in _htRequestItems)
            {
                string _key = item_first.Key.ToString();
                switch (_key)
                {
                    case "search_con":
                        search_con = item_first.Value.ToString();
                        break;
                    case "s_field":
                        s_field = item_first.Value.ToString();
                        break;
                    case "s_condition":
                        condition = item_first.Value.ToString();
                        break;
                    case "search":
                        search = item_first.Value.ToString();
                        break;
                    case "curpage":
                        curpage = item_first.Value.ToString();
                        break;
                    case "orders":
                        orders = item_first.Value.ToString();
                        break;

                }
            }

            for (int i = 0; i < _htItems.Count; i++)
            {
                // Each entry must be a Hashtable carrying DateTime, showFieldName and
                // showFieldValue. `as` gives null for any other type, and a missing key leaves its
                // array slot null, so the ToString calls below would throw.
                System.Collections.Hashtable ht_in = _htItems[i] as System.Collections.Hashtable;

                foreach (System.Collections.DictionaryEntry item in ht_in)
                {
                    string _key = item.Key.ToString();
                    switch (_key)
                    {
                        case "DateTime":
                            items_date[i] = item.Value.ToString();
                            break;
                        case "showFieldName":
                            items_fieldname[i] = item.Value.ToString();
                            break;
                        case "showFieldValue":
                            items_fieldvalue[i] = item.Value.ToString();
                            break;
                    }
                }

                finalCon = finalCon + "<option value='" + items_fieldvalue[i].ToString() + "'>" + items_fieldname[i].ToString() + "</option>";
                // Only the exact value "t" marks a date field. Example: entries with values "id"
                // (DateTime "f") and "created" (DateTime "t") give finalDate "created,", with a
                // trailing comma.
                if (items_date[i] == "t")
                {
                    finalDate = finalDate + items_fieldvalue[i].ToString() + ",";
                }
            }
            // The whole date-field list goes to ons as one quoted string literal on every
            // selection change.
            strContent.Append("<select name=\"s_field\"  onchange=\"ons('" + finalDate + "')\">");
            strContent.Append(finalCon);
            strContent.Append("</select> ═ <input type=\"text\" name=\"s_condition\">");
            #endregion

            strContent.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");

            string isShow;
            // A non-empty search_con means a search is in effect. An empty one sets display:none,
            // which hides the back button.
            if (search_con.ToString() != "")
            {
                isShow = "";
            }
            else
            {
                isShow = "none";
            }

            strContent.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + isShow.ToString() + "\" onclick=\"javascript:f_goback();\">");

            // flag_date is always rendered empty here.
            strContent.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            // HtmlAttributeEncode keeps quotes in the carried values from ending the value
            // attribute early.
            strContent.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(search_con.ToString()) + "\">");
            strContent.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlAttributeEncode(orders.ToString()) + "\">");


            strContent.Append("</td> </tr> </table> </form> ");

            return strContent.ToString();
        }
        #endregion
    }
}
