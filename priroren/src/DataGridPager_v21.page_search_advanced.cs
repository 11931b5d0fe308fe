/*
 * Builds the HTML of a search form that posts to _webPath and returns it, while appending a
 * readable summary of the active filter to the searchText member. _htRequestItems supplies the
 * incoming filter (s_field, cut by four characters), search_con and orders. Each Hashtable in
 * _htItems supplies a label (showFieldName) and an input name (showFieldValue). Fields are laid
 * out three to a row, with one search/back button cell that either spans all rows at the fourth
 * slot or is appended inline when there are fewer than four items. Hidden fields carry search_con
 * and orders into the next post, and the filter clauses are then matched to items by input name to
 * build the summary.
 */
using System;
using System.Collections;
using System.Collections.Specialized;  //为了ListDictionary类型的引入
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

namespace priroren
{
	public partial class DataGridPager_v21
	{
	
		public string page_search_advanced(string _webPath, ArrayList _htItems, Hashtable _htRequestItems, string _tableWidth)
		{
			System.Text.StringBuilder htmlText_search = new System.Text.StringBuilder();
			// Set to 1 once the spanning button cell is written at m == 3. The blocks after the
			// loop add the inline button cell only while it is still 0, so the buttons are written
			// once.
			int _isSearchField = 0;

			htmlText_search.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
			htmlText_search.Append("<table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");
		
			string[] myFieldName = new string[_htItems.Count];
			string[] myDataBaseName = new string[_htItems.Count];
			string[] myDataTypeValue = new string[_htItems.Count];

			String _key = "";      //IDictionary的key
			string _search_con="";
			string _search = "";
			string _condition = "";
			string _orders = "";
			string _sql="";
			string _curPage="";
			
			// Picks the known keys out of the request. Any other key is ignored, and a missing key
			// leaves its value empty.
			foreach (DictionaryEntry myEntry in _htRequestItems)
			{
				_key = myEntry.Key.ToString();
				switch (_key)
				{
					case "search_con":
						_search_con = myEntry.Value.ToString();
						break;
					case "s_field":
						// Values shorter than four characters are skipped, so _sql stays empty.
						// Longer ones lose their last four characters, so a 10-character value
						// keeps its first 6. A value of exactly four characters yields an empty
						// _sql and counts as no filter.
						if(myEntry.Value.ToString().Length>=4)
						{
							_sql = myEntry.Value.ToString().Substring(0, myEntry.Value.ToString().Length - 4);
						}
						break;
					case "s_condition":
						_condition = myEntry.Value.ToString();
						break;
					case "search":
						_search = myEntry.Value.ToString();
						break;
					case "curpage":
						_curPage = myEntry.Value.ToString();
						break;
					case "orders":
						_orders = myEntry.Value.ToString();
						break;
					default:
						break;
						
				}
			}

			// i is the item being written and trails m by one from m == 3 on, because that pass
			// writes the button cell instead of a field. With 5 items, m = 0, 1, 2 write items 0
			// to 2, m = 3 writes the buttons, m = 4 writes item 3, and item 4 is left for the
			// block after the loop.
			int i = 0;
			for (int m = 0; m < _htItems.Count; m++)
			{
				// At m == 3 this reads item 3 without writing it, and the next pass reads it
				// again. An entry that is not a Hashtable becomes null here, and the foreach then
				// throws NullReferenceException.
				Hashtable _myItem = _htItems[i] as Hashtable;
				foreach (DictionaryEntry myEntry in _myItem)
				{
					_key = myEntry.Key.ToString();
					switch (_key)
					{
						case "showFieldName":
							myFieldName[i] = myEntry.Value.ToString();
							break;
						case "showFieldValue":
							myDataBaseName[i] = myEntry.Value.ToString();
								break;
						case "DateTime":
							myDataTypeValue[i] = myEntry.Value.ToString();
							break;
						default:
							break;
					}
				}
				if (m == 0 ) 
				{ 
					htmlText_search.Append("<tr>");
					htmlText_search.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + myFieldName[i].ToString() + "：</div></td>");
					htmlText_search.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + myDataBaseName[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + myDataBaseName[i].ToString() + "\" size=\"14\"></td>");
					i++;
				}
				else
				{ 
					if  (m==3){
							// Rows the button cell spans, one per three items rounded up. For
							// example, 7 items give 7 / 3 + 1 = 3, and 6 items give 6 / 3 = 2.
							int _rowSpan = 0;
							if(_htItems.Count % 3 == 0)
							{
								_rowSpan = _htItems.Count / 3;
							}
							else
							{
								_rowSpan = (_htItems.Count / 3) + 1;
							}
							_isSearchField = 1;
							htmlText_search.Append("<td rowspan=\""+_rowSpan.ToString()+"\"  valign=\"center\"><div align=\"center\">");
							htmlText_search.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
							string htmltext_return="";
							// The back button is displayed only while a filter came in, either a
							// trimmed s_field or a search_con value. Otherwise it gets
							// display:none.
							if(_sql.ToString()!=""|| _search_con.ToString()!="")
							{
								htmltext_return="";
							}
							else
							{
								htmltext_return="none";
							}
							htmlText_search.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+htmltext_return+"\" onclick=\"f_goback()\">");
							htmlText_search.Append("</div></td></tr>");
							
					}else{ 
					
						// Because the button cell takes slot 3, the fields at m = 6, 9, ... end
						// their rows. Fields at other slots are appended into the current row.
						if(m%3==0)
						{			
							htmlText_search.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + myFieldName[i].ToString() + "：</div></td>");
							htmlText_search.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + myDataBaseName[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + myDataBaseName[i].ToString() + "\" size=\"14\" ></td>");
							htmlText_search.Append("</tr>");
						}
						else
						{
							htmlText_search.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + myFieldName[i].ToString() + "：</div></td>");
							htmlText_search.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + myDataBaseName[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + myDataBaseName[i].ToString() + "\" size=\"14\"></td>");
						}
						i++;
					}
				}
			}
			// Writes the one item the loop never reached. With 4 or more items, i stops at Count -
			// 1, so this is the last item. With 1 to 3 items, i equals Count and nothing is
			// written.
			if(_htItems.Count>i)
			{
				Hashtable _myItem = _htItems[i] as Hashtable;
				foreach (DictionaryEntry myEntry in _myItem)
				{
					_key = myEntry.Key.ToString();
					switch (_key)
					{
						case "showFieldName":
							myFieldName[i] = myEntry.Value.ToString();
							break;
						case "showFieldValue":
							myDataBaseName[i] = myEntry.Value.ToString();
							break;
						case "DateTime":
							myDataTypeValue[i] = myEntry.Value.ToString();
							break;
						default:
							break;
					}
				}
				htmlText_search.Append("<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + myFieldName[i].ToString() + "：</div></td>");
				htmlText_search.Append("<td width=\"8%\" valign=\"baseline\"><input name=\"" + myDataBaseName[i].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + myDataBaseName[i].ToString() + "\" size=\"14\"></td>");
				
			}
			// All three branches write the same inline button cell and close the row. Each does so
			// only while _isSearchField is 0, that is, when there are fewer than 4 items.
			if(_htItems.Count%3!=0)
			{
				if(_htItems.Count<3)
				{
					if(_isSearchField==0)
					{
						htmlText_search.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
						htmlText_search.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
						string htmltext_return="";
						if(_sql.ToString()!=""|| _search_con.ToString()!="")
						{
							htmltext_return="";
						}
						else
						{
							htmltext_return="none";
						}
						htmlText_search.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+htmltext_return+"\" onclick=\"f_goback()\">");
						htmlText_search.Append("</div></td></tr>");
					}
				}
				else
				{
					if(_isSearchField==0)
					{
						htmlText_search.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
						htmlText_search.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
						string htmltext_return="";
						if(_sql.ToString()!=""|| _search_con.ToString()!="")
						{
							htmltext_return="";
						}
						else
						{
							htmltext_return="none";
						}
						htmlText_search.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+htmltext_return+"\" onclick=\"f_goback()\">");
						htmlText_search.Append("</div></td></tr>");
					}
				}

				}
				else
				{
					if(_isSearchField==0)
					{
						htmlText_search.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
					htmlText_search.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
					string htmltext_return="";
						if(_sql.ToString()!=""|| _search_con.ToString()!="")
						{
							htmltext_return="";
						}
						else
						{
							htmltext_return="none";
						}
						htmlText_search.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+htmltext_return+"\" onclick=\"f_goback()\">");
					htmlText_search.Append("</div></td></tr>");
					}
				}
			// Hidden fields for the page script and the next post. search_con and orders are
			// written back attribute-encoded so they survive the round trip. s_field, flag_date
			// and issubmit start empty.
			htmlText_search.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
			htmlText_search.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
			htmlText_search.Append("<input type=\"hidden\" name=\"search_con\" value=\""+HttpUtility.HtmlAttributeEncode(_search_con.ToString())+"\">");
			htmlText_search.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
			htmlText_search.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlAttributeEncode(_orders.ToString()) + "\">");
			htmlText_search.Append("</table></form> ");

			if(_sql!=""){
			for(int m=0;m<_htItems.Count;m++)
			{
				Regex regsplit = new System.Text.RegularExpressions.Regex("( and )");
				// The leading space makes the first clause look like the others. Because the
				// pattern has a capture group, Regex.Split also puts each " and " separator into
				// the array, and those entries are tested like clauses.
				string[] strlist=regsplit.Split(" "+_sql.ToString());
				string _fieldName=myDataBaseName[m].ToString();
				for(int k=0;k<=strlist.Length-1;k++)
				{
					// A clause matches when, after leading whitespace, it starts with the escaped
					// input name and no word character follows. For example, name matches " name
					// like '%x%'" but not " names = 'x'". The result is 1 on a match and -1
					// otherwise.
					int i_index=Regex.IsMatch(strlist[k],"^\\s*"+Regex.Escape(_fieldName)+"(?!\\w)")?1:-1;
					if(i_index>0)
					{
						string _newSearchField=strlist[k];
						// Clauses holding " '%" are shown without the quote-and-percent wrapping.
						// In " name like '%abc%'" (18 characters) the match is at 10, so the cut
						// starts at 13 and takes 18 - 10 - 5 = 3 characters, giving abc.
						int int_new_index=_newSearchField.IndexOf(" '%");
						if(int_new_index>0)
						{
							searchText=searchText+"&nbsp&nbsp"+myFieldName[m]+"="+HttpUtility.HtmlEncode(_newSearchField.Substring(int_new_index+3,_newSearchField.Length-int_new_index-5));
						}else
						{
							// Other clauses show the text after " '" minus the last two
							// characters. " id = 'ab')" (11 characters) has " '" at 5, so the cut
							// starts at 7 and takes 11 - 5 - 4 = 2 characters, giving ab. Math.Max
							// keeps the length from going negative on short clauses.
							searchText=searchText+"&nbsp&nbsp"+myFieldName[m]+"="+HttpUtility.HtmlEncode(_newSearchField.Substring(_newSearchField.IndexOf(" '")+2,Math.Max(0, _newSearchField.Length-_newSearchField.IndexOf(" '")-4)));
						}
					}
					
				}
				
			}}
			return htmlText_search.ToString();
			
		}

	

	}
}
