/*
 * Builds the HTML markup for a search bar as one string: a POST form aimed at the given path, a
 * drop-down of searchable fields, a text box for the search term, search and return image buttons,
 * and hidden fields. The request values are read first; of them, the current search condition and
 * sort order are written back into the form. The field list comes from the item tables, which also
 * mark which fields hold dates for the client-side change handler.
 */
namespace priroren {
    using System;
    using System.Text;
    using System.Web;
    using System.Collections;

    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Security.Cryptography;
    using calroLor.base1.shareMis;

    public partial class DataGridPagerCopy {
        /// <summary>
        /// Each element of _htItems must be a Hashtable with "showFieldName", "showFieldValue" and
        /// "DateTime" entries; the result is markup only and nothing is written to the response
        /// here.
        /// </summary>
        public string page_search(string _webPath,ArrayList _htItems,Hashtable _htRequestItems, string _tableWidth) {
            StringBuilder _sb = new StringBuilder();
            // 搜寻--开始  
            _sb.Append("<form action=\"" + _webPath.ToString()
			         + "\" method=\"post\" name=\"form_search\" id=\"form_search\" onsubmit=\"javascript:return check_search();\">");                
	         _sb.Append("<table width=\""+ _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
            _sb.Append("<tr align=right>");         
            _sb.Append("<td height=\"9\" align=right>");
            string _dateFields ="";
            string _sb_show ="";
            // These three arrays are index-aligned with _htItems, so slot i always describes the
            // item at position i.
            string[] _showFieldName = new string[_htItems.Count];
            string[] _showFieldValue = new string[_htItems.Count];
            string[] _dateStrs = new string[_htItems.Count];

            string _search_con = ""; //查找信息
            string _s_field = "";
            string _s_condition = "";
            string _search = "";
            string _curpage = "";

            string _orders = "";   

            // Only the listed keys are picked up and any other request key is ignored; keys left
            // out of the table keep their empty-string defaults.
            foreach(DictionaryEntry _item in _htRequestItems) {
                string _key = _item.Key.ToString();                
                switch(_key) {                    
                    case "search_con"   : // 搜寻条件
                        _search_con = _item.Value.ToString();
                        break;
                    case "s_field" : // 搜寻字段值
                        _s_field = _item.Value.ToString();
                        break;
                    case "s_condition" : //大键字
                        _s_condition = _item.Value.ToString();
                        break;
                    case "search" : 
                        _search = _item.Value.ToString();
                        break;
                    case "curpage":  
                        _curpage = _item.Value.ToString();
                        break;
                    case "orders" :  //排序类型
                        _orders = _item.Value.ToString();
                        break;                               
                }
            }

            // 获取二位数组值 _dateFields + 取得 nname
            for(int i = 0; i < _htItems.Count; i ++) {
                // An element that is not a Hashtable becomes null here and the foreach below
                // throws. An item lacking any of the three keys leaves a null slot, which throws
                // when read after the loop.
                Hashtable _ht1 = _htItems[i] as Hashtable;
                // 取得 val 
                foreach(DictionaryEntry _item1 in _ht1) {
                    string _key1 = _item1.Key.ToString();                    
                    switch(_key1) {
                        case "showFieldName" :
                            _showFieldName[i] = _item1.Value.ToString();
                            break;   
                        case "showFieldValue" :
                            _showFieldValue[i] = _item1.Value.ToString();
                            break; 
                        case "DateTime" :
                            _dateStrs[i] = _item1.Value.ToString();
                            break;                                  
                    }                           
                }                
                // The option's submitted value is the field value and its visible label is the
                // field name.
                _sb_show = _sb_show + "<option value='" + _showFieldValue[i].ToString()+"'>" + _showFieldName[i].ToString()+"</option>";
                // Only the exact value "t" marks a date field. For example, with fields "name"
                // (DateTime "f") and "created" (DateTime "t"), the list becomes "created," with a
                // trailing comma.
                if (_dateStrs[i].ToString()=="t") {
                   _dateFields = _dateFields + _showFieldValue[i].ToString() + ",";
                }	
			}

            // The comma-separated date field list is handed to the client-side ons function
            // whenever the selected field changes.
            _sb.Append("<select name=\"s_field\"  onchange=\"ons('" + _dateFields + "')\">");
            _sb.Append(_sb_show);
            _sb.Append("</select> ═ <input type=\"text\" name=\"s_condition\">");
            _sb.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");

            string _returnShow = "";
            // The return button shows only when a search condition came in. An empty display value
            // keeps the default layout, while "none" hides it.
            if(_search_con.ToString() != "") {
                _returnShow = "";
            } else {
                _returnShow = "none";
            }
            _sb.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + _returnShow + "\" onclick=\"javascript:f_goback();\">");
		    //按日期类型查询
		    _sb.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");     
            // Attribute-encoding keeps quotes in the carried-over condition from ending the value
            // attribute early, so the next post returns the same text.
            _sb.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlAttributeEncode(_search_con.ToString()) + "\">");                  
            _sb.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlAttributeEncode(_orders.ToString()) + "\">"); 
            _sb.Append("</td> </tr> </table> </form> ");
            // 搜寻--结束
            return _sb.ToString();
        }       
    }
}
