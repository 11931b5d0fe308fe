/*
 * Renders an HTML search form as one string, laying the configured fields out in table rows of
 * three labelled cells, with a search button and a back button beside them and hidden fields that
 * carry search state into the next post. Posted values are read first, so the back button's
 * visibility and the hidden search_con and orders values can reflect a search already in progress.
 * Fields of type "select" get their options by running the SQL in their linkUrl entry against the
 * database named by the ConnectionString app setting. After the form is closed, the posted s_field
 * conditions are split apart and matched to fields, appending a readable "label=value" list to
 * searchText, which is then trimmed of its leading comma.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Configuration;
using System.Web;

namespace priroren
{
   public partial class DataGridPager_v21
	{
		/// <summary>
		/// Returns the form markup only; the summary of conditions is left in searchText, appended
		/// to whatever it held before the call. Each element of _htItems must be a Hashtable with
		/// showFieldName, showFieldValue and linkType entries, because those values are read with
		/// ToString and a missing key leaves a null array slot that throws. _htRequestItems holds
		/// posted name/value pairs, and _tableWidth goes unchanged into the table's width
		/// attribute.
		/// </summary>
		public string page_search_advanced_(string _webPath, ArrayList _htItems, Hashtable _htRequestItems, string _tableWidth)
		{
			//高级搜索
			StringBuilder s = new StringBuilder();
			// Holds the markup for the field being rendered: a right-aligned label cell of 13% and
			// an input cell of 16%, so three fields take 87% of the row and leave the rest to the
			// button cell.
			string _showFieldScript = "";
			// Set to 1 once the rowspan button cell has been written at slot 3, which stops the
			// inline button cell near the end from being written as well.
			int null_flag = 0;

			// Posts back to _webPath; the form's onsubmit calls the page's checkSubmit script.
			s.Append("<form action=\"" + _webPath.ToString() + "\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
			s.Append("<table><tr><td height=3></td></table><table width=\"" + _tableWidth.ToString() + "\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\">");

			// One slot per configured field, filled and read through _itemIndex, which never goes
			// past Count - 1.
			string[] showFieldName_items = new string[_htItems.Count];
			string[] showFieldValue_items = new string[_htItems.Count];
			string[] showFieldType_items = new string[_htItems.Count];
			string[] linkType_items = new string[_htItems.Count];
			string[] linkUrl_items = new string[_htItems.Count];
			Hashtable _htItem;
			DictionaryEntry de;
			string _strKey;
			string _selectStr = "";

			string _search_con = "";
			string _search = "";
			string _s_condition = "";
			string _orders = "";
			string _cur_page = "";
			string _searchcon = "";


			// Only the keys named in the switch are taken; any other posted entry is ignored.
			foreach (DictionaryEntry de_request in _htRequestItems)
			{
				de = (DictionaryEntry)de_request;
				_strKey = de.Key.ToString();
				switch (_strKey)
				{
					case "search_con":
						_search_con = de.Value.ToString();
						break;
					case "s_field":
						if (de.Value.ToString().Length >= 4)
						{
							// The posted condition text has its last four characters dropped
							// before it is kept, so a value of length 20 keeps its first 16; a
							// value shorter than four characters is ignored.
							// The trimmed text both decides the back button's visibility and is
							// parsed after the form to rebuild the summary.
							_searchcon = de.Value.ToString().Substring(0, de.Value.ToString().Length - 4);
						}
						break;
					case "s_condition":
						_s_condition = de.Value.ToString();
						break;
					case "search":
						_search = de.Value.ToString();
						break;
					case "curpage":
						_cur_page = de.Value.ToString();
						break;
					case "orders":
						_orders = de.Value.ToString();
						break;
				}
			}

			// _itemIndex is the field being rendered and i is the table slot; they stay equal
			// until slot 3, which holds the button cell instead of a field, after which _itemIndex
			// lags i by one. With 5 fields: slots 0 to 2 render fields 0 to 2, slot 3 writes the
			// buttons, slot 4 renders field 3, and field 4 is left for the block after the loop.
			int _itemIndex = 0;
			for (int i = 0; i < _htItems.Count; i++)
			{
				// "as Hashtable" yields null for any other element type, and the foreach over it
				// would then throw.
				_htItem = _htItems[_itemIndex] as Hashtable;
				foreach (DictionaryEntry de_item in _htItem)
				{
					de = (DictionaryEntry)de_item;
					_strKey = de.Key.ToString();
					switch (_strKey)
					{
						case "showFieldName":
							showFieldName_items[_itemIndex] = de.Value.ToString();
							break;
						case "showFieldValue":
							showFieldValue_items[_itemIndex] = de.Value.ToString();
							break;
						case "DateTime":
							showFieldType_items[_itemIndex] = de.Value.ToString();
							break;
						case "linkType":
							linkType_items[_itemIndex] = de.Value.ToString();
							break;
						case "linkUrl":
							linkUrl_items[_itemIndex] = de.Value.ToString();
							break;
					}
				}
				//遇select
				_selectStr = "";
				// For a select field the drop-down markup is built before the cell is written;
				// _selectStr was cleared just above, so a previous field's list is never carried
				// into this one.
				if (linkType_items[_itemIndex].ToString() == "select")
				{
					// A connection is opened for every select field and closed after the read,
					// even when linkUrl is empty and no query runs.
					SqlConnection conn = new SqlConnection();
					string strConn = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
					conn.ConnectionString = strConn;
					conn.Open();
					try
					{
					string strSql = "";
					// The linkUrl entry is executed as the whole SQL text; its result must have a
					// column called "name", which becomes both the value and the text of each
					// option.
					strSql = linkUrl_items[_itemIndex].ToString();
					if (strSql != "")
					{
						SqlCommand dataCommand = new SqlCommand(strSql, conn);
						SqlDataReader dr = dataCommand.ExecuteReader();

						_selectStr = " <div class=\"mydiv\"><div>";
						// The select's id and name are the field value, so it posts under the same
						// name a text box for that field would.
						_selectStr = _selectStr + "<select id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" style=\"margin:-3px\" style=\"font:9pt;width:104%\" >";
						// The leading empty option lets the user leave this condition unset.
						_selectStr += "<option value=\"\"></option>";
						while (dr.Read())
						{
							_selectStr = _selectStr + "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["name"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["name"].ToString()) + "</option>";
						}
						_selectStr += "</select></div></div>";
						// The reader is closed and the command disposed before the connection
						// itself is closed.
						dr.Close();
						dr = null;
						dataCommand.Dispose();
						dataCommand = null;
					}
					}
					finally
					{
						conn.Close();
						conn.Dispose();
						conn = null;
					}
				}
				//显示
				if (i == 0)
				{
					// The first field opens the first table row; _showFieldScript still starts
					// empty here, so it needs no reset.
					_showFieldScript = _showFieldScript + "<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName_items[_itemIndex].ToString() + "：</div></td>";
					_showFieldScript = _showFieldScript + "<td width=\"16%\" valign=\"baseline\">";
					s.Append("<tr>");

					// linkType picks the input: "datetime" gets a calendar icon, each "select..."
					// lookup type gets a text box plus a link to its own picker script, "select"
					// uses the drop-down built above, and anything else is a plain text box.
					switch (linkType_items[_itemIndex].ToString())
					{
						case "datetime":
							// The custom myType attribute marks this box as "datetime"; every
							// lookup and plain box is marked "string".
							_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"datetime\">";
							// The field value is passed to showCalendar unquoted, so the argument
							// is a script identifier named after the field rather than a string
							// literal.
							_showFieldScript = _showFieldScript + "<label onclick=\"showCalendar(" + showFieldValue_items[_itemIndex].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
							break;

						case "selectperson":
							_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
							// Lookup kinds differ only in which script function the icon link
							// calls; the text box beside it stays editable.
							_showFieldScript = _showFieldScript + "<A onclick=\"showPerson(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectdepartment":
							_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
							_showFieldScript = _showFieldScript + "<A onclick=\"showDepartment(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectprovider":
							_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
							_showFieldScript = _showFieldScript + "<A onclick=\"showProvider(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectcustomer":
							_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
							_showFieldScript = _showFieldScript + "<A onclick=\"showCustomer(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectcustomerarea":
							_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
							_showFieldScript = _showFieldScript + "<A onclick=\"showCustomerarea(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>"; ;
							break;
						case "selectfeename":
							_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
							_showFieldScript = _showFieldScript + "<A onclick=\"showFeename(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectproduct":
							_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
							_showFieldScript = _showFieldScript + "<A onclick=\"showProduct(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectproducttype":
							_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
							_showFieldScript = _showFieldScript + "<A onclick=\"showProductType(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						// Uses the drop-down built above; when linkUrl was empty, _selectStr is
						// still empty and the cell ends up with no input.
						case "select":
							_showFieldScript += _selectStr;
							break;
						// Any unrecognised linkType, including an empty one, falls back to a plain
						// text box.
						default:
							_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
							break;
					}
                    
					_showFieldScript += "</td>";
					s.Append(_showFieldScript);

					_itemIndex++;
				}
				else
				{
					// Slot 3 ends the first row with the buttons instead of a field. _itemIndex is
					// not advanced, so the field loaded on this pass, and queried if it is a
					// select, is loaded again on the next pass and rendered there.
					if (i == 3)
					{
						int _counttt = 0;
						// The rowspan is the number of field rows, the ceiling of Count over 3: 5
						// fields give 5/3+1 = 2, 6 give 6/3 = 2, 7 give 3, so the button cell
						// spans every row.
						if (_htItems.Count % 3 == 0)
						{
							_counttt = _htItems.Count / 3;
						}
						else
						{
							_counttt = _htItems.Count / 3 + 1;
						}

						null_flag = 1;
						// This cell comes after three fields, so it is the fourth cell of the
						// first row.
						s.Append("<td rowspan=\"" + _counttt.ToString() + "\"  valign=\"center\"><div align=\"center\">");
						s.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">"); 
						string _visible_but_back = "";
						// The back button is shown only while a search is active, meaning the
						// trimmed s_field text or the posted search_con is non-empty; otherwise
						// display:none hides it while it stays in the form.
						if (_searchcon.ToString() != "" || _search_con.ToString() != "")
						{
							_visible_but_back = "";
						}
						else
						{
							_visible_but_back = "none";
						}
						// Clicking it runs the page's f_goback script.
						s.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + _visible_but_back + "\" onclick=\"f_goback()\">");
						s.Append("</div></td></tr>");


					}
					else
					{
						// After slot 3, slots that are multiples of 3 (6, 9, ...) render field i -
						// 1 and then close the row with </tr>; with 7 fields, slot 6 renders field
						// 5 and ends the second row.
						if (i % 3 == 0)
						{
							_showFieldScript = "";
							_showFieldScript = _showFieldScript + "<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName_items[_itemIndex].ToString() + "：</div></td>";
							_showFieldScript = _showFieldScript + "<td width=\"16%\" valign=\"baseline\">";
                            
							// The same linkType choices as the first row; a change to how one
							// input kind is drawn has to be repeated in every one of these
							// switches to keep the rows alike.
							switch (linkType_items[_itemIndex].ToString())
							{
                                
								case "datetime":
									// Date boxes get the same calendar icon as in the first row,
									// calling showCalendar with the field's identifier.
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"datetime\">";
									_showFieldScript = _showFieldScript + "<label onclick=\"showCalendar(" + showFieldValue_items[_itemIndex].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
									break;

								case "selectperson":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showPerson(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;

								case "selectdepartment":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showDepartment(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectprovider":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showProvider(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
                            
									break;
								case "selectcustomer":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showCustomer(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
                     
									break;
								case "selectcustomerarea":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showCustomerarea(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>"; ;
									break;
								case "selectfeename":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showFeename(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectproduct":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showProduct(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectproducttype":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showProductType(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "select":
									_showFieldScript += _selectStr;
									break;

								default:
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									break;
							}
							_showFieldScript += "</td>";
							s.Append(_showFieldScript);
							s.Append("</tr>");
						}
						else
						{
							// Slots that are not multiples of 3 append a field without closing the
							// row.
							_showFieldScript = "";
							_showFieldScript = _showFieldScript + "<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName_items[_itemIndex].ToString() + "：</div></td>";
							_showFieldScript = _showFieldScript + "<td width=\"16%\" valign=\"baseline\">";
							switch (linkType_items[_itemIndex].ToString())
							{
								case "datetime":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"datetime\">";
									_showFieldScript = _showFieldScript + "<label onclick=\"showCalendar(" + showFieldValue_items[_itemIndex].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
									break;

								case "selectperson":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showPerson(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectdepartment":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showDepartment(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectprovider":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showProvider(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectcustomer":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showCustomer(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectcustomerarea":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showCustomerarea(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>"; ;
									break;
								case "selectfeename":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showFeename(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectproduct":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showProduct(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectproducttype":
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									_showFieldScript = _showFieldScript + "<A onclick=\"showProductType(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
                            

								case "select":
									_showFieldScript += _selectStr;
									break;

								default:
									_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
									break;
							}
							_showFieldScript += "</td>";
							s.Append(_showFieldScript);
						}
						// Advanced only on slots that rendered a field, which keeps _itemIndex one
						// behind i once slot 3 has passed.
						_itemIndex++;
					}

				}
			}

			//最后行
			if (_htItems.Count > _itemIndex)
			{
                
				// Reached only when there are more than three fields, because slot 3 then leaves
				// the loop rendering Count - 1 of them; the last field is loaded, queried if it is
				// a select, and appended here. With three or fewer fields _itemIndex already
				// equals Count and this block is skipped.
				_htItem = _htItems[_itemIndex] as Hashtable;
				foreach (DictionaryEntry de_item in _htItem)
				{
					de = (DictionaryEntry)de_item;
					_strKey = de.Key.ToString();
					switch (_strKey)
					{
						case "showFieldName":
							showFieldName_items[_itemIndex] = de.Value.ToString();
							break;
						case "showFieldValue":
							showFieldValue_items[_itemIndex] = de.Value.ToString();
							break;
						case "linkType":
							linkType_items[_itemIndex] = de.Value.ToString();
							break;
						case "linkUrl":
							linkUrl_items[_itemIndex] = de.Value.ToString();
							break;
						case "DateTime":
							showFieldType_items[_itemIndex] = de.Value.ToString();
							break;
					}
				}
				//遇select
				_selectStr = "";
				// The same drop-down building as inside the loop, applied to the last field.
				if (linkType_items[_itemIndex].ToString() == "select")
				{
					SqlConnection conn = new SqlConnection();
					string strConn = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
					conn.ConnectionString = strConn;
					conn.Open();
					try
					{
					string strSql = "";
					strSql = linkUrl_items[_itemIndex].ToString();
					if (strSql != "")
					{
						SqlCommand dataCommand = new SqlCommand(strSql, conn);
						SqlDataReader dr = dataCommand.ExecuteReader();


						_selectStr = " <div class=\"mydiv\"><div>";
						// Like the loop's drop-down, the select is named after the field value and
						// opens with an empty option.
						_selectStr = _selectStr + "<select id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" style=\"margin:-3px\"  style=\"font:9pt;width:104%\" >";
						_selectStr += "<option value=\"\"></option>";
						while (dr.Read())
						{
							_selectStr = _selectStr + "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["name"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["name"].ToString()) + "</option>";
						}
						_selectStr += "</select></div></div>";
						dr.Close();
						dr = null;
						dataCommand.Dispose();
						dataCommand = null;
					}
					}
					finally
					{
						conn.Close();
						conn.Dispose();
						conn = null;
					}
				}

				//显示
				_showFieldScript = "";
				_showFieldScript = _showFieldScript + "<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">" + showFieldName_items[_itemIndex].ToString() + "：</div></td>";
				_showFieldScript = _showFieldScript + "<td width=\"16%\" valign=\"baseline\">";
				// The last field uses the same linkType choices as the other rows.
				switch (linkType_items[_itemIndex].ToString())
				{
					case "datetime":
						_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"datetime\">";
						_showFieldScript = _showFieldScript + "<label onclick=\"showCalendar(" + showFieldValue_items[_itemIndex].ToString() + ")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
						break;

					case "selectperson":
						_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
						_showFieldScript = _showFieldScript + "<A onclick=\"showPerson(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectdepartment":
						_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
						_showFieldScript = _showFieldScript + "<A onclick=\"showDepartment(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectprovider":
						_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
						_showFieldScript = _showFieldScript + "<A onclick=\"showProvider(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectcustomer":
						_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
						_showFieldScript = _showFieldScript + "<A onclick=\"showCustomer(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;

					case "selectcustomerarea":
						_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
						_showFieldScript = _showFieldScript + "<A onclick=\"showCustomerarea(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>"; ;
						break;
					case "selectfeename":
						_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
						_showFieldScript = _showFieldScript + "<A onclick=\"showFeename(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectproduct":
						_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
						_showFieldScript = _showFieldScript + "<A onclick=\"showProduct(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectproducttype":
						_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
						_showFieldScript = _showFieldScript + "<A onclick=\"showProductType(" + showFieldValue_items[_itemIndex].ToString() + ")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "select":
						_showFieldScript += _selectStr;
						break;
					default:
						_showFieldScript = _showFieldScript + "<input name=\"" + showFieldValue_items[_itemIndex].ToString() + "\" type=\"text\" class=\"list1\" id=\"" + showFieldValue_items[_itemIndex].ToString() + "\" size=\"14\" myType=\"string\">";
						break;
				}
				// The last field's cells are appended with no closing </tr> of their own.
				_showFieldScript += "</td>";
				s.Append(_showFieldScript);
			}
           
			// The inline button cell is written only while null_flag is still 0, which holds only
			// for three fields or fewer; all three branches write the same cell, so the split on
			// Count % 3 and Count < 3 does not change the output.
			if (_htItems.Count % 3 != 0)
			{
				if (_htItems.Count < 3)
				{
					if (null_flag == 0)
					{
						// With one or two fields the buttons sit inline in the same row, padded by
						// four non-breaking spaces, and the row is closed.
						s.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
						s.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">"); 
						string _visible_but_back = "";
						if (_searchcon.ToString() != "" || _search_con.ToString() != "")
						{
							_visible_but_back = "";
						}
						else
						{
							_visible_but_back = "none";
						}
						// The back button follows the search button on the same line here, where
						// the rowspan cell puts it under a line break.
						s.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + _visible_but_back + "\" onclick=\"f_goback()\">");
						s.Append("</div></td></tr>");
					}
				}
				else
				{
					if (null_flag == 0)
					{
						s.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
						s.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">"); 
						string _visible_but_back = "";
						if (_searchcon.ToString() != "" || _search_con.ToString() != "")
						{
							_visible_but_back = "";
						}
						else
						{
							_visible_but_back = "none";
						}
						s.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + _visible_but_back + "\" onclick=\"f_goback()\">");
						s.Append("</div></td></tr>");
					}
				}
			}
			else
			{
				// With exactly three fields the loop never reaches slot 3, so the buttons become a
				// fourth cell of the same row.
				if (null_flag == 0)
				{
					s.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
					s.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >"); 
					string _visible_but_back = "";
					if (_searchcon.ToString() != "" || _search_con.ToString() != "")
					{
						_visible_but_back = "";
					}
					else
					{
						_visible_but_back = "none";
					}
					s.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:" + _visible_but_back + "\" onclick=\"f_goback()\">");
					s.Append("</div></td></tr>");
				}
			}

			// flag_date, s_field and issubmit go out empty, while search_con and orders carry the
			// posted values back, HTML-encoded so quotes in them cannot end the value attribute.
			s.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
			s.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");

			s.Append("<input type=\"hidden\" name=\"search_con\" value=\"" + HttpUtility.HtmlEncode(_search_con.ToString()) + "\">");
			s.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
			s.Append("<input type=\"hidden\" name=\"orders\" value=\"" + HttpUtility.HtmlEncode(_orders.ToString()) + "\">");
			s.Append("</table></form> ");

			//还原搜索界面
			if (_searchcon != "")
			{
				// For each field, every condition in the trimmed s_field text is tested for that
				// field's value name; each match appends ",&nbsp&nbsp" plus a label and a value to
				// searchText.
				for (int i = 0; i < _htItems.Count; i++)
				{
					// The capture group makes Regex.Split keep each " and " separator as its own
					// element, so the array alternates condition, separator, condition.
					Regex rg = new Regex("( and )");
					// The leading space gives the first condition the same " name" shape that the
					// later ones have after the split.
					string[] _s = rg.Split(" " + _searchcon.ToString());
					string _char = " " + showFieldValue_items[i].ToString();
					for (int x = 0; x <= _s.Length - 1; x++)
					{
						// Prefixing two spaces puts a match at the very start at a positive index,
						// so > 0 means found anywhere: " qty" is found in "   qty = '5'" at index
						// 2.
						// The name must not run on into a longer name.
						string _padded = "  " + _s[x];
						int _num = _padded.IndexOf(_char);
						int _end = _num + _char.Length;
						if (_num > 0 && (_end >= _padded.Length || !(char.IsLetterOrDigit(_padded[_end]) || _padded[_end] == '_')))
						{
							string _ss = _s[x];
							// A " '%" marks a like condition: the value starts three characters
							// after it and the last two characters are dropped. "name like
							// '%abc%'" (length 17) has " '%" at 9, giving Substring(12, 17 - 12 -
							// 2) = "abc".
							int _flag1 = _ss.IndexOf(" '%");
							if (_flag1 > 0)
							{
								searchText = searchText + ",&nbsp&nbsp" + showFieldName_items[i] + "=" + HttpUtility.HtmlEncode(_ss.Substring(_flag1 + 3, Math.Max(0, _ss.Length - (_flag1 + 3) - 2)));
							}
							else
							{
								// Without " '%", the condition is read as a quoted comparison. The
								// first match for the "开始日期" field is labelled with that name and
								// loses one trailing character; once that label is in searchText,
								// a later match for the same field is labelled "结束日期", and
								// non-like matches for other fields are labelled with their own name.
								int _num1 = searchText.IndexOf("开始日期");
								if (_num1 > 0 && showFieldName_items[i] == "开始日期")
								{
									if (showFieldName_items[i] == "开始日期")
									{
										searchText = searchText + ",&nbsp&nbsp结束日期=" + HttpUtility.HtmlEncode(_ss.Substring(_ss.IndexOf(" '") + 2, Math.Max(0, _ss.Length - _ss.IndexOf(" '") - 3)));
									}
								}
								else
								{
									if (showFieldName_items[i] == "开始日期")
									{
										// "d >= 'abc'" (length 10) has " '" at 4, giving
										// Substring(6, 10 - 4 - 3) = "abc".
										searchText = searchText + ",&nbsp&nbsp" + showFieldName_items[i] + "=" + HttpUtility.HtmlEncode(_ss.Substring(_ss.IndexOf(" '") + 2, Math.Max(0, _ss.Length - _ss.IndexOf(" '") - 3)));
									}
									else
									{
										// Other fields start at the same place but take one
										// character fewer, length minus the " '" index minus 4.
										searchText = searchText + ",&nbsp&nbsp" + showFieldName_items[i] + "=" + HttpUtility.HtmlEncode(_ss.Substring(_ss.IndexOf(" '") + 2, Math.Max(0, _ss.Length - _ss.IndexOf(" '") - 4)));
									}
								}
							}
						}
					}
				}
			}

			// Entries appended here start with a comma, so the first character is dropped; when a
			// ' or % is found past the first position, the last character is dropped as well.
			// ",&nbsp&nbspA=x" becomes "&nbsp&nbspA=x".
			if (searchText != "")
			{
				if (searchText.IndexOf("'") > 0 || searchText.IndexOf("%") > 0)
				{
					searchText = searchText.Substring(1, searchText.Length - 2);
				}
				else
				{
					searchText = searchText.Substring(1, searchText.Length - 1);
				}
			}

			// The summary is not part of the return value; it stays in searchText.
			return s.ToString();

		}



	}
	
}
