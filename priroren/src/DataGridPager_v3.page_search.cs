/*
 * Builds the HTML for a search form that posts back to the given page. The form holds a dropdown
 * of searchable fields, a text box for the condition, an image submit button, an optional return
 * button, and hidden fields that carry the current search, sort order and tag. page_search first
 * picks known keys out of the request table. It then walks the field list to build the option tags
 * and a comma-separated list of date fields, and joins everything in a StringBuilder that it
 * returns as one string. The markup calls the client-side functions check_search, ons and f_goback
 * from its event attributes.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;

namespace priroren
{
    /// <summary>
    /// DataGridPager 的摘要说明。
    /// </summary>
    public partial class DataGridPager_v3
    {
        /// <summary>
        /// 高级搜索
        /// </summary>
        /// <param name="_webPath">调用文件名</param>
        /// <param name="_htItems">页面显示字段集合</param>
        /// <param name="_htRequestItems">初始化传入界面值集合,需传入的值为:search;search_con;s_field;s_condition;orders;curpage,tagtmp.
        /// 其中:search;search_con;s_field;s_condition已经包含在写队列值中的values中;故此处只需orders;curpage;tagtmp两个参数
        /// 如果默认排序方式则orders值为空,否则需传入如“fieldName desc”格式的字符串
        /// curpage默认为第一页可以不输入
        /// </param>
        /// <param name="_tableWidth">表格宽度</param>
        /// <param name="_tableBtnLink">表单中提交按钮以外的表单label和控件设置</param>
        /// <returns></returns>
        public string page_search(string _webPath, ArrayList _htItems, Hashtable _htRequestItems, string _tableWidth, string _tableBtnLink)
        {
            StringBuilder sb = new StringBuilder();
            // The browser submits the form only when check_search() returns true; returning false
            // cancels the post.
            sb.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" id=\"form_search\" onsubmit=\"javascript:return check_search();\">");
            sb.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
            sb.Append("<tr align=\"right\">");
            sb.Append("<td height=\"20\" align=\"right\">");

            // Holds the values of fields flagged as dates, each followed by a comma. For example,
            // fields "addtime" and "uptime" flagged "t" give "addtime,uptime,", which is passed to
            // ons() whenever the selected field changes.
            string strDate = "";//显示时间的字符串
            string optionItem = "";
            // The three arrays are indexed in step with _htItems, so show_name[i], show_value[i]
            // and show_date[i] all describe the same field.
            string[] show_name = new string[_htItems.Count];
            string[] show_value = new string[_htItems.Count];
            string[] show_date = new string[_htItems.Count];
            string search_con = "";
            string search = "";
            string s_condition = "";
            string orders = "";
            string curPage_ = "";
            string s_field = "";
            string tagtmp = "";
            
            // Only the seven listed keys are read and any other key is ignored. A missing key
            // leaves its variable as an empty string.
            foreach (DictionaryEntry de in _htRequestItems)
            {
                switch (de.Key.ToString())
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
                        curPage_ = de.Value.ToString();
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
                // Each entry is read as a Hashtable with the keys DateTime, showFieldName and
                // showFieldValue; the as cast gives null for any other type.
                Hashtable htItem = _htItems[i] as Hashtable;

                foreach (DictionaryEntry de in htItem)
                {
                    switch (de.Key.ToString())
                    {
                        case "DateTime":
                            show_date[i] = de.Value.ToString();
                            break;
                        case "showFieldName":
                            show_name[i] = de.Value.ToString();
                            break;
                        case "showFieldValue":
                            show_value[i] = de.Value.ToString();
                            break;
                    }
                }

                // Each field becomes one option whose value is the field value and whose text is
                // the display name, in the same order as _htItems.
                optionItem += "<option value='" + show_value[i].ToString() + "'>" + show_name[i].ToString() + "</option>";
                // Only the exact string "t" under DateTime marks a date field. Any other value, or
                // a missing key, keeps the field out of strDate.
                if (show_date[i] == "t")
                {
                    strDate = strDate + show_value[i].ToString() + ",";
                }
            }
            //搜索下拉框
            sb.Append(" <select name=\"s_field\"  onchange=\"ons('" + strDate + "')\"  style=\"width:120px;height:20px\" valign=\"middle\">");
            sb.Append(optionItem);
            sb.Append("</select> ═ <input type=\"text\" name=\"s_condition\" height=\"20px\" width=\"50px\">");
            sb.Append("&nbsp;<input name=\"button\" type=\"image\" src=\"images/search.gif\"  align=\"absmiddle\" border=\"0\">&nbsp;");
            string s_display;
            s_display = "";
            // The return button is written only when search_con is non-empty, that is, when a
            // search is already in effect.
            if (search_con.ToString() != "")
            {
                s_display = "";
                sb.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"   align=\"absmiddle\" border=\"0\" style=\"display:" + s_display + "\" onclick=\"javascript:f_goback();\">&nbsp;");
            }
            else
            {
                s_display = "none";
            }
            sb.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            // These values are HTML-encoded so that quotes or angle brackets cannot end the value
            // attribute. They post back with the next search, so the earlier condition, sort order
            // and tag carry over the round trip.
            sb.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlEncode(search_con.ToString()) + "\">");
            sb.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlEncode(orders.ToString()) + "\">");
            sb.Append("<input type=\"hidden\" name=\"tagtmp\" value=\"" + HttpUtility.HtmlEncode(tagtmp.ToString()) + "\">");
            // Appended unchanged inside the same cell and form, so any controls it contains are
            // submitted together with the search fields.
            sb.Append(_tableBtnLink.ToString());
            sb.Append("</td> </tr> </table> </form> ");

            return sb.ToString();
        }
    }
}
