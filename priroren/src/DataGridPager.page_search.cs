/*
 * Renders the search bar above a data listing as one HTML form string. It reads the posted search
 * state from _htRequestItems and the searchable columns from _htItems, where each entry is a
 * Hashtable giving a column's display name, its value and a date flag. The columns become
 * drop-down options, and the date-flagged ones are also passed as a list to the select's onchange
 * script. The current search condition and sort order are written back into hidden inputs, so the
 * next post keeps them.
 */
using System;
using System.Collections;
using System.Net;
using System.Text;
using priroren;

namespace priroren
{
    /// <summary>
    /// DataGridPager 的摘要说明。
    /// </summary>
    public partial class DataGridPager
    {

        /// <summary>
        /// 生成查询框栏
        /// </summary>
        /// <param name="_webPath">提交路径</param>
        /// <param name="_htItems">要显示的列</param>
        /// <param name="_htRequestItems">request[]查询</param>
        /// <param name="_tableWidth">列表的宽度</param>
        /// <returns></returns>
        public string page_search(string _webPath, ArrayList _htItems, Hashtable _htRequestItems, string _tableWidth)
        {

            StringBuilder sb = new StringBuilder();
            // The form posts back to _webPath, and the browser submits it only if the page's
            // check_search function returns true.
            sb.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" id=\"form_search\" onsubmit=\"javascript:return check_search();\">");
            sb.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
            sb.Append("<tr align=right>");
            sb.Append("<td height=\"9\" align=right>");

            string s_value = "";
            string str_options = "";
            // These three arrays run in parallel: index i in each holds data from the i-th
            // Hashtable in _htItems.
            string[] str_showFieldName = new string[_htItems.Count];
            string[] str_showFieldValue = new string[_htItems.Count];
            string[] str_flag_date = new string[_htItems.Count];
            //request[]
            string search_con = "";//查询条件
            string search = "";//即where条件语句
            string s_condition = "";//搜索关健字
            string orders = "";//排序
            string curpage = "";//当前页
            string s_field = "";
            //遍历查询的值
            foreach (DictionaryEntry key in _htRequestItems)
            {
                string strkey = key.Key.ToString();
                switch (strkey)
                {
                    case "search_con":
                        search_con = key.Value.ToString();
                        break;
                    case "s_field":
                        s_field = key.Value.ToString();
                        break;
                    case "s_condition":
                        s_condition = key.Value.ToString();
                        break;
                    case "search":
                        search = key.Value.ToString();
                        break;
                    case "curpage":
                        curpage = key.Value.ToString();
                        break;
                    case "orders":
                        orders = key.Value.ToString();
                        break;
                }

            }

            // For each column, showFieldValue becomes the option value and showFieldName the
            // visible text. Example: if item 0 has showFieldValue "addtime", showFieldName "Added"
            // and DateTime "t", and item 1 has "title", "Title" and "f", the options are "Added"
            // and "Title", and s_value becomes "addtime,".
            for (int i = 0; i < _htItems.Count; i++)
            {
                Hashtable oDr = _htItems[i] as Hashtable;
                foreach (DictionaryEntry key in oDr)
                {
                    string strkey = key.Key.ToString();
                    switch (strkey)
                    {
                        case "DateTime":
                            str_flag_date[i] = key.Value.ToString();
                            break;
                        case "showFieldName":
                            str_showFieldName[i] = key.Value.ToString();
                            break;
                        case "showFieldValue":
                            str_showFieldValue[i] = key.Value.ToString();
                            break;
                    }

                }
                str_options = str_options + "<option value='" + str_showFieldValue[i].ToString() + "'>" + str_showFieldName[i].ToString() + "</option>";
                if (str_flag_date[i] == "t")
                {
                    s_value = s_value + str_showFieldValue[i].ToString() + ",";
                }
            }


            // ons gets the comma-separated list of date columns, which keeps its trailing comma,
            // so the page script can tell when the chosen field is a date.
            sb.Append("<select name=\"s_field\"  onchange=\"ons('" + s_value + "')\">");
            sb.Append(str_options);
            sb.Append("</select> ═ <input type=\"text\" name=\"s_condition\">");
            sb.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
            string display_search = "";
            // The return button is shown only when a search_con value was posted, that is, when a
            // search is already active; otherwise display:none hides it.
            if (search_con.ToString() != "")
            {
                display_search = "";
            }
            else
            {
                display_search = "none";
            }
            sb.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + display_search + "\" onclick=\"javascript:f_goback();\">");
            sb.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            // HtmlEncode keeps quotes and angle brackets in the posted condition or sort order
            // from breaking out of the value attribute.
            sb.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + WebUtility.HtmlEncode(search_con.ToString()) + "\">");
            sb.Append("<input type=\"hidden\" name=\"orders\" value=\"" + WebUtility.HtmlEncode(orders.ToString()) + "\">");
            sb.Append("</td> </tr> </table> </form> ");

            return sb.ToString();



        }

    }

}
