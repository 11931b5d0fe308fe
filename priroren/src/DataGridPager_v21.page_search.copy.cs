/*
 * Builds the HTML for a search bar as a string: a POST form aimed at _webPath holding a field
 * drop-down, a condition text box, an image search button, a return button when a search is
 * active, hidden state fields and the caller's extra markup. Request values are first picked out
 * of _htRequestItems by key, then each entry of _htItems becomes one drop-down option. Fields
 * flagged as dates are gathered into a comma list handed to the client function ons. Submitting
 * runs the client function check_search, and the return button runs f_goback.
 */
using System;
using System.Web;
using System.Text; 
using System.Data.OleDb;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;

namespace priroren
{
    public partial class DataGridPager_v21   //modifty : default_l dataform
    {
        //带查询按钮的页面生成
         public string page_search(string _webPath, ArrayList _htItems, System.Collections.Hashtable _htRequestItems, string _tableWidth, string _tableBtnLink)
        {
            /*说明：查询带按钮的页面生成,特点根据ArrayLsit数组对象的子项自动生成查询的下拉列表: 
             *      _htItems:   即由拟查询的主字段项（showFieldValue,showFieldName,DateTime）组成的Hashtable对象的数组
             *      _tableWidth:列表区的宽度
             *      _tablebtnLink: 操作栏区域的控件行
             *      文件包：images/search.gif,return.jpg 
             -------------------------------------------------*/
            StringBuilder Sb = new StringBuilder();

            Sb.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" id=\"form_search\" onsubmit=\"javascript:return check_search();\">");
            Sb.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
            Sb.Append("<tr align=\"right\">");
            Sb.Append("<td height=\"20\" align=\"right\">");

            //-------------------------
            string s_onsDate = "";
            string pulldowns = "";
            string[] showFieldName = new string[_htItems.Count];
            string[] showField = new string[_htItems.Count];
            string[] showDate = new string[_htItems.Count];
            
            string search_con = "";
            string s_field = "";
            string s_condition = "";
            string search = "";
            string curpage = "";     //当前记录集位置
            string orders = "";      //当前排序
            string tagtmp = "";      //当前小分类
             
            // Only these seven keys are read, and other keys are ignored; a key that is absent
            // leaves its variable as an empty string. Of them, s_field, s_condition, search and
            // curpage are read but never written into the output.
            foreach (System.Collections.DictionaryEntry de in _htRequestItems)
            {
                string _keys = de.Key.ToString();
                switch (_keys)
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

            // The three arrays share index i, so showField[i], showFieldName[i] and showDate[i]
            // always describe the same item.
            for (int i = 0; i < _htItems.Count; i++)
            {
                // The cast uses as, so an element that is not a Hashtable becomes null and the
                // foreach below throws.
                System.Collections.Hashtable ht = _htItems[i] as System.Collections.Hashtable;
                foreach (System.Collections.DictionaryEntry de in ht)
                {
                    string _keys = de.Key.ToString();
                    switch (_keys)
                    {
                        case "DateTime":
                            showDate[i] = de.Value.ToString();
                            break;
                        case "showFieldValue":
                            showField[i] = de.Value.ToString();
                            break;
                        case "showFieldName":
                            showFieldName[i] = de.Value.ToString();
                            break;
                    }
                }
                // The option value is the field value from showFieldValue, and its visible text is
                // showFieldName, in the same order as _htItems.
                pulldowns = pulldowns + "<option value='" + showField[i].ToString() + "'>" + showFieldName[i].ToString() + "</option>";

                // Every item must carry all three keys, since ToString on a missing entry throws.
                // Example: items a with "t", b with another value and c with "t" give s_onsDate
                // "a,c,", with a trailing comma.
                if (showDate[i].ToString() == "t") { s_onsDate = s_onsDate + showField[i].ToString() + ","; }
            }
            
            // The date list is quoted into the onchange call, so the client script receives the
            // same string on every change of the selection.
            Sb.Append("<select name=\"s_field\"  onchange=\"ons('" + s_onsDate + "')\" style=\"width:120px;height:20px\" valign=\"middle\">");
            Sb.Append(pulldowns);
            Sb.Append("</select> ═ <input type=\"text\" name=\"s_condition\" height=\"20px\" width=\"50px\">");
            Sb.Append("&nbsp;<input name=\"button\" type=\"image\" src=\"images/search.gif\"  align=\"absmiddle\" border=\"0\">&nbsp;"); //图片有变化

            string dispstyle = "";
            // The return button is written only when the request carried a non-empty search_con,
            // meaning a search is already in effect.
            if (search_con.ToString() != "")
            {
                dispstyle = "";  //显示"返回"按钮
                Sb.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"   align=\"absmiddle\" border=\"0\" style=\"display:" + dispstyle + "\" onclick=\"javascript:f_goback();\">&nbsp;");      //含关联的返回
            }
            else
            {
                dispstyle = "none";
            }
            Sb.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
            // Echoed values are HTML-encoded so a quote in a request value cannot end the value
            // attribute; this carries the search, sort and subcategory over to the next post.
            Sb.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlEncode(search_con.ToString()) + "\">");
            Sb.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlEncode(orders.ToString()) + "\">");
            Sb.Append("<input type=\"hidden\" name=\"tagtmp\" value=\"" + HttpUtility.HtmlEncode(tagtmp.ToString()) + "\">");

            //类型2:补充的按钮链接
            Sb.Append(_tableBtnLink.ToString());
            Sb.Append("</td> ");
            Sb.Append("</tr> ");
            Sb.Append("</table> ");
            Sb.Append("</form> ");
            return Sb.ToString();
        }
     }
}
