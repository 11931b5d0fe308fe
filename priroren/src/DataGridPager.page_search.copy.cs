/*
 * Builds the HTML for a paged table's search bar as one string. It produces a post form aimed at
 * the given address, a field dropdown, a condition text box, search and return image buttons, and
 * hidden fields. The dropdown options come from the item descriptions. Of the request values, only
 * the previous search condition and the sort order are read back, and they are echoed into hidden
 * inputs so the next post keeps them. The markup calls the client script functions check_search,
 * ons and f_goback by name, so the page must define them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections;

namespace priroren
{
	/// <summary>
	/// 表格操作的功能函数
	/// </summary>
	public partial class DataGridPager
	{
		#region 前台分页表格部分
 		/// <summary>
 		/// 分页的搜索模块
 		/// </summary>
 		/// <param name="_webPath">调用模块的网站地址</param>
 		/// <param name="_htItems">要显示的搜索项目</param>
 		/// <param name="_htRequestItems">搜索的值项目</param>
        /// <param name="_tableWidth">表格的宽度</param>
 		/// <returns>页面的标签文本</returns> 
        public string page_search(string _webPath, ArrayList _htItems, Hashtable _htRequestItems, string _tableWidth)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" id=\"form_search\" onsubmit=\"javascript:return check_search();\">");
            str.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
            str.Append("<tr align=right>");
            str.Append("<td height=\"9\" align=right>");
            string arrDateVal = "";
            string[] arrItemName = new String[_htItems.Count];
            string[] arrItemVal = new String[_htItems.Count];
            string[] arrDataTime = new String[_htItems.Count];

            string _rearch_con = "";
            string _search = "";
            string _s_condition = "";
            string _strOrders="";
            string _curPage = "";
            string _s_field = "";

            // Keys outside the switch are ignored, and a missing key leaves its variable empty, so
            // a first visit renders with no saved condition and no return button.
            foreach (DictionaryEntry items in _htRequestItems)
            {
                string strKey = items.Key.ToString();
                switch (strKey)
                {
                    case "search_con":
                        _rearch_con = items.Value.ToString();
                        break;
                    case "s_field":
                        _s_field = items.Value.ToString();
                        break;
                    case "s_condition":
                        _s_condition = items.Value.ToString();
                        break;
                    case "search":
                        _search = items.Value.ToString();
                        break;
                    case "curpage":
                        _curPage = items.Value.ToString();
                        break;
                    case "orders":
                        _strOrders = items.Value.ToString();
                        break;
                }
            }

            string _strSearchItems = "";
            for (int i = 0; i < _htItems.Count; i++)
            {
                // Each entry is expected to be a Hashtable holding showFieldName, showFieldValue
                // and DateTime; if one is absent, its array slot stays null and the ToString calls
                // below throw.
                Hashtable _ht = _htItems[i] as Hashtable;
                foreach (DictionaryEntry items in _ht)
                {
                    string strKey = items.Key.ToString();
                    switch (strKey)
                    {

                        case "DateTime":
                            arrDataTime[i] = items.Value.ToString();
                            break;
                        case "showFieldName":
                            arrItemName[i] = items.Value.ToString();
                            break;
                        case "showFieldValue":
                            arrItemVal[i] = items.Value.ToString();
                            break;
                    }
                }
                // The option's value is the field value, and its text is the display name, so the
                // posted s_field carries the value.
                _strSearchItems += "<option value='" + arrItemVal[i].ToString() + "'>" + arrItemName[i].ToString() + "</option>";
                // Fields flagged "t" are collected as date fields, each followed by a comma; for
                // example, values "add_time" (flagged t) and "title" (not flagged) give
                // "add_time,".
                if (arrDataTime[i].ToString() == "t")
                {
                    arrDateVal = arrDateVal + arrItemVal[i].ToString() + ",";
                }
            }
            // The comma list of date fields is handed to ons on every selection change, so the
            // page script can tell which chosen fields are dates.
            str.Append("<select name=\"s_field\"  onchange=\"ons('" + arrDateVal + "')\">");
            str.Append(_strSearchItems);
            str.Append("</select> ═ <input type=\"text\" name=\"s_condition\">");

            str.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
            string _but_display = "";
            // The return button is hidden unless a previous search condition was posted; for
            // example, an empty search_con renders display:none.
            if (_rearch_con.ToString() != "")
            {
                _but_display = "";
            }
            else
            {
                _but_display = "none";
            }
            str.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + _but_display + "\" onclick=\"javascript:f_goback();\">");
            // flag_date is always emitted with an empty value.
            str.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            // HtmlEncode keeps quotes in the saved condition or order from ending the value
            // attribute early.
            str.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlEncode(_rearch_con.ToString()) + "\">");
            str.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlEncode(_strOrders.ToString()) + "\">");
            str.Append("</td> </tr> </table> </form> ");

            // Only markup is returned; the caller places it in the page.
            return str.ToString();
        }
		#endregion
	}
}
