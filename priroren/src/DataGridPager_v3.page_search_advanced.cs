/*
 * Renders an advanced search form as one HTML string. Values posted back by the form are read
 * first. The field items are then laid out three label/input pairs per row, with one search/back
 * button cell, and hidden inputs carry search_con and orders into the next post to _webPath. When
 * s_field came in non-empty, each field's condition is found in it and appended to searchText as a
 * readable summary, which is not part of the returned HTML.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
namespace priroren
{
	public partial class DataGridPager_v3
	{
		/// <summary>
		/// Each entry of _htItems must be a Hashtable with showFieldName and showFieldValue keys,
		/// or the ToString calls on s_field[i] and s_value[i] throw.
		/// </summary>
		public string page_search_advanced(string _webPath,  System.Collections.ArrayList _htItems, System.Collections.Hashtable _htRequestItems, string _tableWidth)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
		
			// Set to 1 once the loop writes the button cell, so the blocks after the loop skip
			// theirs.
			int searchtag =0;
			
			sb.Append("<form action=\""+_webPath.ToString()+"\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");

			sb.Append("<table width=\""+_tableWidth.ToString()+"\"  border=\"0\" align=\"center\" cellpadding=\"2\" cellspacing=\"0\">");
			sb.Append("<tr>");
			sb.Append("<td bgcolor=\"#F7F7F7\"><table width=\""+_tableWidth.ToString()+"\"  border=\"0\" cellspacing=\"1\" cellpadding=\"0\">");
			sb.Append("<tr>");
			sb.Append("<td bgcolor=\"#B2C8E0\"><table width=\""+_tableWidth.ToString()+"\"  border=\"0\" cellspacing=\"1\" cellpadding=\"0\">");
			sb.Append("<tr>");
			sb.Append("<td bgcolor=\"#F7F7F7\">");
			

			sb.Append("<table width=\""+_tableWidth.ToString()+"\"  border=\"0\"  cellpadding=\"2\" cellspacing=\"0\">");
			string[] s_field = new string[_htItems.Count];
			string[] s_value = new string[_htItems.Count];
			string[] s_isDateTime = new string[_htItems.Count];

			string s_search_con="";
			string s_search="";
			string s_condition_hidden="";
			string s_orders="";
			string s_curpage="";
			string s_orderstr="";

			// Only the keys in the switch are used, and each of their values must be non-null
			// because every case calls ToString on it.
			foreach(DictionaryEntry rdr in _htRequestItems)
			{
				string key=rdr.Key.ToString();
				switch(key)
				{
					case "search_con":
						s_search_con = rdr.Value.ToString();
						break;
					case "s_field":
						if(rdr.Value.ToString().Length>=4)
						{
							// Drops the last four characters, so a 10-character value keeps its
							// first 6. A value shorter than 4 characters leaves s_orderstr empty.
							s_orderstr = rdr.Value.ToString().Substring(0,rdr.Value.ToString().Length-4);
						}
						break;
					case "s_condition":
					
						s_condition_hidden=rdr.Value.ToString();
						break;
					case "search":
						s_search = rdr.Value.ToString();
						break;
					case "curpage":
						s_curpage = rdr.Value.ToString();
						break;
					case "orders":
						s_orders = rdr.Value.ToString();
						break;
				}
			}
			// i counts rendered items and j counts passes. They drift apart at j == 3, where the
			// button cell is written and i does not advance, so the same item is read again and
			// rendered on the next pass.
			int i=0;
			for(int j=0;j<_htItems.Count;j++)
			{
				// Items are read by i, not j. A non-Hashtable entry gives null here, and the
				// foreach below then throws.
				Hashtable ht= _htItems[i] as Hashtable;
				foreach(DictionaryEntry rdr in ht)
				{
					string key=rdr.Key.ToString();
					switch(key)
					{
						
						case "DateTime":
							s_isDateTime[i] = rdr.Value.ToString();
							// continue moves on to the next entry of ht, and keys other than these
							// three are skipped.
							continue;						
						case "showFieldName":
							s_field[i] = rdr.Value.ToString();
							continue;						
						case "showFieldValue":
							s_value[i] =rdr.Value.ToString();
							continue;												
					}
				}
				

				if(j==0)
				{
					sb.Append("<tr>");
					sb.Append("<td width=\"14%\" height=\"21\"  class=\"search_result_text1\"><div align=\"right\">"+s_field[i].ToString()+"：</div></td>");
					sb.Append("<td width=\"8%\" ><input name=\""+s_value[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+s_value[i].ToString()+"\" size=\"14\"></td>");
					i++;
				}
				else
				{
					if(j==3)
					{
						int row=0;
						// There is one row per started group of three, so 6 items give a rowspan
						// of 2 and 7 items give 3.
						if(_htItems.Count%3==0)
						{
							row = _htItems.Count/3;
						}
						else
						{
							row=_htItems.Count/3+1;
						}
						searchtag=1;
						sb.Append("<td rowspan=\""+row.ToString()+"\"  valign=\"center\"><div align=\"center\">");
						
					sb.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
	
					string style="";
					// The back button is shown only when s_field or search_con came in non-empty.
					if(s_orderstr.ToString()!="" || s_search_con.ToString()!="")
					{
						style="";
					}
					else
					{
						style="none";
					}					
					sb.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+style+"\" onclick=\"f_goback()\">");
					
						sb.Append("</div></td></tr>");
					}
					else
					{
						// On passes 6, 9, … the pair is written and the row is closed. With 7
						// items, passes 4, 5 and 6 render items 3, 4 and 5.
						if(j%3==0)
						{
							sb.Append("<td width=\"14%\" height=\"21\"   class=\"search_result_text1\"><div align=\"right\">"+s_field[i].ToString()+"：</div></td>");
							sb.Append("<td width=\"8%\" ><input name=\""+s_value[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+s_value[i].ToString()+"\" size=\"14\" ></td>");
                            sb.Append("</tr>");
						}
						else
						{
							sb.Append("<td width=\"14%\" height=\"21\"   class=\"search_result_text1\"><div align=\"right\">"+s_field[i].ToString()+"：</div></td>");
							sb.Append("<td width=\"8%\" ><input name=\""+s_value[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+s_value[i].ToString()+"\" size=\"14\"></td>");
						}
						i++;
					}
				}
			}
			// This holds only with 4 or more items, because the fourth pass wrote the button
			// instead of an item. With 7 items, i is 6 here, and item 6 is rendered with no
			// closing row tag.
			if(_htItems.Count>i)
			{
				Hashtable ht= _htItems[i] as Hashtable;
				foreach(DictionaryEntry rdr in ht)
				{
					string key=rdr.Key.ToString();
					switch(key)
					{
						
						case "DateTime":
							s_isDateTime[i] = rdr.Value.ToString();
							continue;						
						case "showFieldName":
							s_field[i] = rdr.Value.ToString();
							continue;						
						case "showFieldValue":
							s_value[i] =rdr.Value.ToString();
							continue;												
					}
				}
				sb.Append("<td width=\"13%\" height=\"21\"   class=\"search_result_text1\"><div align=\"right\">"+s_field[i].ToString()+"：</div></td>");
				sb.Append("<td width=\"8%\" ><input name=\""+s_value[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+s_value[i].ToString()+"\" size=\"14\"></td>");

		
			}
			if(_htItems.Count%3!=0)
			{
				// With 1 or 2 items the loop wrote no button, so the button goes here after the
				// last field, left-aligned.
				if(_htItems.Count < 3)
				{
					if(searchtag==0)
					{
						sb.Append("<td   background=\"images/search_line.jpg\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
					
						sb.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");

						string style="";
						if(s_orderstr.ToString()!="" || s_search_con.ToString()!="")
						{
							style="";
						}
						else
						{
							style="none";
						}					
						sb.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+style+"\" onclick=\"f_goback()\">");

						sb.Append("</div></td></tr>");
					}
				}
				else
				{
					// Reached only with 4 or more items, where searchtag is already 1, so nothing
					// is written.
					if(searchtag==0)
					{
						sb.Append("<td  background=\"images/search_line.jpg\"   class=\"search_result_text1\"><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
						
						sb.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");

						string style="";
						if(s_orderstr.ToString()!="" || s_search_con.ToString()!="")
						{
							style="";
						}
						else
						{
							style="none";
						}					
						sb.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+style+"\" onclick=\"f_goback()\">");

						sb.Append("</div></td></tr>");
					}
				}
			}
			else
			{
				// With 0 or 3 items the loop never reached pass 3, so the button cell is written
				// here. With 6, 9, … items, searchtag is already 1.
				if(searchtag==0)
				{
					sb.Append("<td   align=\"center\" background=\"images/search_line.jpg\"><div align=\"center\">&nbsp;&nbsp;&nbsp;&nbsp;");

					sb.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");

					string style="";
					if(s_orderstr.ToString()!="" || s_search_con.ToString()!="")
					{
						style="";
					}
					else
					{
						style="none";
					}					
					sb.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+style+"\" onclick=\"f_goback()\">");

					sb.Append("</div></td></tr>");
				}
				
			}

			sb.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
			// s_field and flag_date are sent back empty, while search_con and orders are echoed
			// attribute-encoded so their values survive the post.
			sb.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
			sb.Append("<input type=\"hidden\" name=\"search_con\" value=\""+HttpUtility.HtmlAttributeEncode(s_search_con.ToString())+"\">");
			sb.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
			sb.Append("<input type=\"hidden\" name=\"orders\" value=\""+HttpUtility.HtmlAttributeEncode(s_orders.ToString())+"\">");
			sb.Append("</table></td>");
			sb.Append("</tr>");
			sb.Append("</table></td>");
			sb.Append("</tr>");
			sb.Append("</table></td>");
			sb.Append("</tr>");
			sb.Append("</table>");

			sb.Append("</form> ");
			
							
			// searchText is not reset in this method, so each entry is added to whatever it held
			// on entry.
			if(s_orderstr!="")
			{

				// i is reused from 0. Between them, the loop and the block after it have read
				// every item, so each s_value slot is set.
				for(i=0;i<_htItems.Count;i++)
				{
					string fieldstr =s_value[i].ToString() ; 
					
					Regex r = new Regex( "( and )" );
					// The capturing group makes Split also return each " and " separator as an
					// element. The leading space gives the first condition the same leading space
					// as the later ones.
					string[] strSplitArr = r.Split(" "+s_orderstr.ToString()); 
	

					for(int j=0;j<strSplitArr.Length;j++)
					{
						// A piece matches when, after any leading spaces, it starts with the
						// field's input name and that name is not followed by a word character, so
						// "ab" does not match "abc = …".
						int num=Regex.IsMatch(strSplitArr[j],"^\\s*"+Regex.Escape(fieldstr)+"(?!\\w)")?1:-1;
						if(num>0)
						{
							string tempStr =  strSplitArr[j];

							
							// A " '%" after the start marks a like-pattern. For "name like
							// '%abc%'", re is 9, and 17 − 9 − 5 = 3 characters from position 12
							// give "abc".
							int re = tempStr.IndexOf(" '%");
							if(re>0)
							{
								searchText=searchText+"&nbsp&nbsp"+s_field[i]+"="+tempStr.Substring(tempStr.IndexOf(" '%")+3,Math.Max(0,tempStr.Length-tempStr.IndexOf(" '%")-5));
							}
							else
							{
								// For "k = 'abcde'", " '" is at 3, and 11 − 3 − 4 = 4 characters
								// from position 5 give "abcd". Math.Max keeps the length from
								// going negative on short pieces.
								searchText=searchText+"&nbsp&nbsp"+s_field[i]+"="+tempStr.Substring(tempStr.IndexOf(" '")+2,Math.Max(0,tempStr.Length-tempStr.IndexOf(" '")-4));
							}

						}
					}

				}

			}
			return sb.ToString();
		}

	}
}
