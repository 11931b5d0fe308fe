/*
 * Renders a search form posting to _webPath and returns its HTML, while appending a
 * comma-separated summary of the active filter to the searchText member. Each Hashtable in
 * _htItems gives a label, an input name and a linkType that picks the control. The control is a
 * date box with a calendar icon, a text box with a picker link, a dropdown filled by running the
 * linkUrl query against the ConnectionString app setting, or a plain text box. Fields sit three
 * per row around one search/back button cell, and hidden fields carry search_con and orders
 * forward. The summary is parsed from the request's s_field and then trimmed.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections;
using System.Text;


namespace priroren
{
	/// <summary>
	/// 显示数据断页，带搜索框
	/// </summary>
	public partial class DataGridPager_v21
	{
		//type搜索框。
		public string page_search_advanced_(string _webPath,ArrayList _htItems,Hashtable _htRequestItems,string _tableWidth)
		{
			// sbText collects the whole form. strHTML builds one field's label and control cells
			// before they are appended.
			StringBuilder sbText = new StringBuilder();
			string strHTML="";
			// k becomes 1 when the spanning button cell is written at j == 3. That tells the
			// blocks after the loop not to write the inline one.
			int k=0;
			sbText.Append(@"<form action="""+_webPath.ToString()+@""" method=""post"" name=""form_search"" onsubmit=""javascript:checkSubmit();"">");
			// A small table holding one cell of height 3 is written before the layout table, as a
			// gap above the form.
			sbText.Append (@"<table><tr><td height=3></td></table><table width="""+_tableWidth.ToString()+@""" border=""0"" cellspacing=""0"" cellpadding=""0"" align=""center"">");
			string[] showFieldName=new String[_htItems.Count];
			string[] showFieldValue=new String[_htItems.Count];
			string[] strDateTime=new String[_htItems.Count];
			// linkType picks the control for each item. linkUrl is read only for "select" items,
			// as the query that fills the dropdown.
			string[] linkType=new String[_htItems.Count];
			string[] linkUrl=new String[_htItems.Count];
			string search_con="";
			string search="";
			string sfield="";
			string scondition="";
			string orders="";
			string cur_page="";
			// Picks the known keys out of the request. A missing key leaves its value empty.
			foreach(DictionaryEntry _htItem in _htRequestItems)
			{
				string str=_htItem.Key.ToString();
				switch (str)
				{
					case "search_con":
						search_con=_htItem.Value.ToString();
						break;
					case "s_field":
						// s_field loses its last four characters before it is parsed. A value of 1
						// to 3 characters makes Substring throw ArgumentOutOfRangeException, and
						// an empty value leaves sfield empty.
						if(_htItem.Value.ToString().Length>0)
						{
							sfield=_htItem.Value.ToString().Substring(0,_htItem.Value.ToString().Length-4);
						}
						break;
					case "s_condition":
						scondition=_htItem.Value.ToString();
						break;
					case "search":
						search=_htItem.Value.ToString();
						break;
					case "orders":
						orders=_htItem.Value.ToString();
						break;
					case "curpage":
						cur_page=_htItem.Value.ToString();
						break;
					default:
						break;
				}
			}
			
			

			// items is the item being written and trails j by one from j == 3 on, since that pass
			// writes the button cell. With 4 items, j = 0 to 2 write items 0 to 2, j = 3 writes
			// the buttons, and item 3 is written after the loop.
			int items=0;
			for(int j=0;j<_htItems.Count;j++)
			{
                // At j == 3 this reads item 3 and, if it is a "select", runs its query, but
                // nothing of it is written. The next pass reads and queries it again.
                Hashtable htItem = _htItems[items] as Hashtable;
				foreach(DictionaryEntry _htItem in htItem)
				{
					string str=_htItem.Key.ToString();
					switch (str)
					{
						case "showFieldName":
							showFieldName[items]=_htItem.Value.ToString();
							break;
						case "showFieldValue":
							showFieldValue[items]=_htItem.Value.ToString();
							break;
						case "DateTime":
							strDateTime[items]=_htItem.Value.ToString();
							break;
						case "linkType":
							linkType[items]=_htItem.Value.ToString();
							break;
						case "linkUrl":
							linkUrl[items]=_htItem.Value.ToString();
							break;
						default:
							break;
					}
				}
				string nms="";
				// Every item needs a linkType entry. Without one, linkType[items] is null and
				// ToString throws NullReferenceException.
				if(linkType[items].ToString()=="select")
				{
					// Each "select" item opens its own connection. Open runs before the try, so if
					// it fails the exception leaves the method and the finally block is never
					// entered.
					SqlConnection objConnection10=new SqlConnection();
					string strConnection10=System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
					objConnection10.ConnectionString=strConnection10;
					objConnection10.Open(); 
					try
					{
					string sql="";
					sql=linkUrl[items].ToString();
					// An empty linkUrl leaves nms empty, so a "select" item then gets a label cell
					// next to an empty control cell.
					if(sql!="")
					{
						SqlCommand add10=new SqlCommand(sql,objConnection10);
						SqlDataReader reader10=add10.ExecuteReader();
						// The dropdown uses the item's input name as both id and name. It starts
						// with a blank option, so no value is picked by default, then adds one
						// option per row, using that row's encoded name column as both value and
						// text.
						nms="<select id=\"" + showFieldValue[items].ToString() + "\" name=\"" + showFieldValue[items].ToString() + "\"  style=\"font:9pt;width:92%\" >";
						nms=nms+"<option value=\"\"></option>";
						while(reader10.Read() )
						{
							nms=nms+"<option value=\""+HttpUtility.HtmlEncode(reader10["name"].ToString())+"\">"+HttpUtility.HtmlEncode(reader10["name"].ToString())+"</option>";
						}
						nms=nms+"</select>";
						reader10.Close();
						reader10=null;
						add10.Dispose();
						add10=null;
					}
					}
					finally
					{
					// The finally block closes the connection even when the query or a read
					// throws.
					objConnection10.Close();
					objConnection10.Dispose();
					}
					objConnection10=null;
				}
				// The first field opens the first row. strHTML is still empty here, so unlike
				// later fields it needs no reset.
				if(j==0)
				{
					strHTML=strHTML+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+showFieldName[items].ToString()+"：</div></td>";
					strHTML=strHTML+"<td width=\"16%\" valign=\"baseline\">";
					sbText.Append("<tr>");
					// datetime gives a text box marked myType="datetime" plus a calendar icon that
					// calls showCalendar with the input name. Each select* kind gives a text box
					// marked myType="string" plus an icon link that calls the matching show
					// function. select inserts the dropdown built above. Any other value,
					// including an empty one, gives a plain text box.
					switch (linkType[items].ToString())
					{
						case "datetime":
							strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"datetime\">";
							strHTML=strHTML+"<label onclick=\"showCalendar("+showFieldValue[items].ToString()+")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
							break;
						case "selectperson":
							strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
							// The input name is written into the onclick call without quotes, so
							// the script receives it as a bare identifier rather than a string.
							strHTML=strHTML+"<A onclick=\"showPerson("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectdepartment":
							strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
							strHTML=strHTML+"<A onclick=\"showDepartment("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectprovider":
							strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
							strHTML=strHTML+"<A onclick=\"showProvider("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectcustomer":
							strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
							strHTML=strHTML+"<A onclick=\"showCustomer("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectcustomerarea":
							strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
							strHTML=strHTML+"<A onclick=\"showCustomerarea("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectfeename":
							strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
							strHTML=strHTML+"<A onclick=\"showFeename("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectproduct":
							strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
							strHTML=strHTML+"<A onclick=\"showProduct("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "selectproducttype":
							strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
							strHTML=strHTML+"<A onclick=\"showProductType("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
							break;
						case "select":
							strHTML=strHTML+nms;
							break;
						default:
							strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
							
							break;
					}
					strHTML=strHTML+"</td>";
					sbText.Append(strHTML);
					items++;
				}
				else
				{
					
					// Writes the button cell in slot 3. It spans one row per three items rounded
					// up: 5 items give 5 / 3 + 1 = 2 rows, and 9 items give 9 / 3 = 3.
					if(j==3)
					{
						int col=0;
						if(_htItems.Count%3==0)
						{
							col=_htItems.Count/3;
						}
						else
						{
							col=_htItems.Count/3+1;
						}
						k=1;
						sbText.Append("<td rowspan=\""+col.ToString()+"\"  valign=\"center\"><div align=\"center\">");
						sbText.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
						string isback="";
						// The back button is displayed only while a filter came in, either a
						// trimmed s_field or a search_con value. Otherwise it gets display:none.
						if(sfield.ToString()!=""||search_con.ToString()!="")
						{
							isback="";
						}
						else
						{
							isback="none";
						}
						sbText.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+isback+"\" onclick=\"f_goback()\">");
						// Closes the first row, which now holds three fields and the buttons.
						sbText.Append("</div></td></tr>");
					}
					else
					{
						// With slot 3 taken by the buttons, the fields at j = 6, 9, ... close
						// their rows. The others are appended to the current row.
						if(j%3==0)
						{		
							// strHTML is cleared first so the previous field's cells are not
							// appended a second time.
							strHTML="";
							strHTML=strHTML+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+showFieldName[items].ToString()+"：</div></td>";
							strHTML=strHTML+"<td width=\"16%\" valign=\"baseline\">";
							// Same control choice by linkType as for the first field, and the same
							// bare-identifier calls to the show functions.
							switch (linkType[items].ToString())
							{
								case "datetime":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"datetime\">";
									strHTML=strHTML+"<label onclick=\"showCalendar("+showFieldValue[items].ToString()+")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
									break;
								case "selectperson":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showPerson("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectdepartment":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showDepartment("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectprovider":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showProvider("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectcustomer":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showCustomer("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectcustomerarea":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showCustomerarea("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectfeename":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showFeename("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectproduct":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showProduct("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectproducttype":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showProductType("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "select":
									strHTML=strHTML+nms;
									break;
								default:
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									break;
							}
							strHTML=strHTML+"</td>";
							sbText.Append(strHTML);
							sbText.Append("</tr>");
						}
						else
						{
							strHTML="";
							strHTML=strHTML+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+showFieldName[items].ToString()+"：</div></td>";
							strHTML=strHTML+"<td width=\"16%\" valign=\"baseline\">";
							switch (linkType[items].ToString())
							{
								case "datetime":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"datetime\">";
									strHTML=strHTML+"<label onclick=\"showCalendar("+showFieldValue[items].ToString()+")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
									break;
								case "selectperson":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showPerson("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectdepartment":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showDepartment("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectprovider":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showProvider("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectcustomer":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showCustomer("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectcustomerarea":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showCustomerarea("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectfeename":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showFeename("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectproduct":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showProduct("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "selectproducttype":
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									strHTML=strHTML+"<A onclick=\"showProductType("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
									break;
								case "select":
									strHTML=strHTML+nms;
									break;
								default:
									strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
									break;
							}
							strHTML=strHTML+"</td>";
							sbText.Append(strHTML);
						}
						// items moves on only when a field was written, never on the button pass.
						items++;
					}
				}
			}
			// Writes the one item the loop never reached. With 4 or more items, items stops at
			// Count - 1. With 1 to 3 it equals Count, and this block is skipped.
			if(_htItems.Count>items)
			{
				Hashtable htItem = _htItems[items] as Hashtable;
				foreach(DictionaryEntry _htItem in htItem)
				{
					string str=_htItem.Key.ToString();
					switch (str)
					{
						case "showFieldName":
							showFieldName[items]=_htItem.Value.ToString();
							break;
						case "showFieldValue":
							showFieldValue[items]=_htItem.Value.ToString();
							break;
						case "DateTime":
							strDateTime[items]=_htItem.Value.ToString();
							break;
						case "linkType":
							linkType[items]=_htItem.Value.ToString();
							break;
						case "linkUrl":
							linkUrl[items]=_htItem.Value.ToString();
							break;
						default:
							break;
					}
				}
				string nms="";
				// The last item gets its own dropdown query and connection, built the same way as
				// for items inside the loop.
				if(linkType[items].ToString()=="select")
				{
					SqlConnection objConnection10=new SqlConnection();
					string strConnection10=System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
					objConnection10.ConnectionString=strConnection10;
					objConnection10.Open(); 
					try
					{
					string sql="";
					sql=linkUrl[items].ToString();
					if(sql!="")
					{
						SqlCommand add10=new SqlCommand(sql,objConnection10);
						SqlDataReader reader10=add10.ExecuteReader();
						nms="<select id=\"" + showFieldValue[items].ToString() + "\" name=\"" + showFieldValue[items].ToString() + "\"  style=\"font:9pt;width:92%\" >";
						nms=nms+"<option value=\"\"></option>";
						while(reader10.Read() )
						{
							// Here the option value is attribute-encoded and the option text
							// HTML-encoded.
							nms=nms+"<option value=\""+HttpUtility.HtmlAttributeEncode(reader10["name"].ToString())+"\">"+HttpUtility.HtmlEncode(reader10["name"].ToString())+"</option>";
						}
						nms=nms+"</select>";
						reader10.Close();
						reader10=null;
						add10.Dispose();
						add10=null;
					}
					}
					finally
					{
					objConnection10.Close();
					objConnection10.Dispose();
					}
					objConnection10=null;
				}
				strHTML="";
				strHTML=strHTML+"<td width=\"13%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+showFieldName[items].ToString()+"：</div></td>";
				strHTML=strHTML+"<td width=\"16%\" valign=\"baseline\">";
				// Same control choice by linkType as for the fields in the loop. The cell is left
				// in the open row, followed by the table end.
				switch (linkType[items].ToString())
				{
					case "datetime":
						strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"datetime\">";
						strHTML=strHTML+"<label onclick=\"showCalendar("+showFieldValue[items].ToString()+")\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></label>";
						break;
					case "selectperson":
						strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
						strHTML=strHTML+"<A onclick=\"showPerson("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectdepartment":
						strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
						strHTML=strHTML+"<A onclick=\"showDepartment("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectprovider":
						strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
						strHTML=strHTML+"<A onclick=\"showProvider("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectcustomer":
						strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
						strHTML=strHTML+"<A onclick=\"showCustomer("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectcustomerarea":
						strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
						strHTML=strHTML+"<A onclick=\"showCustomerarea("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectfeename":
						strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
						strHTML=strHTML+"<A onclick=\"showFeename("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectproduct":
						strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
						strHTML=strHTML+"<A onclick=\"showProduct("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "selectproducttype":
						strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
						strHTML=strHTML+"<A onclick=\"showProductType("+showFieldValue[items].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A>";
						break;
					case "select":
						strHTML=strHTML+nms;
						break;
					default:
						strHTML=strHTML+"<input name=\""+showFieldValue[items].ToString()+"\" type=\"text\" class=\"list1\" id=\""+showFieldValue[items].ToString()+"\" size=\"14\" myType=\"string\">";
						break;
				}
				strHTML=strHTML+"</td>";
				sbText.Append(strHTML);
				
			}
			// The three branches write the same inline button cell and close the row. Each does so
			// only while k is 0, meaning fewer than 4 items, so the buttons appear once.
			if(_htItems.Count%3!=0)
			{
				if(_htItems.Count<3)
				{
					if(k==0)
					{
						sbText.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
						sbText.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
						string isback="";
						if(sfield.ToString()!=""||search_con.ToString()!="")
						{
							isback="";
						}
						else
						{
							isback="none";
						}
						sbText.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+isback+"\" onclick=\"f_goback()\">");
						sbText.Append("</div></td></tr>");
					}
				}
				else
				{
					if(k==0)
					{
						sbText.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
						sbText.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
						string isback="";
						if(sfield.ToString()!=""||search_con.ToString()!="")
						{
							isback="";
						}
						else
						{
							isback="none";
						}
						sbText.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+isback+"\" onclick=\"f_goback()\">");
						sbText.Append("</div></td></tr>");
					}
				}
			}
			else
			{
				if(k==0)
				{
					sbText.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
					sbText.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\" >");
					string isback="";
					if(sfield.ToString()!=""||search_con.ToString()!="")
					{
						isback="";
					}
					else
					{
						isback="none";
					}
					sbText.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+isback+"\" onclick=\"f_goback()\">");
					sbText.Append("</div></td></tr>");
				}
			}
			// Hidden fields for the page script and the next post. search_con and orders carry the
			// current state, HTML-encoded. flag_date, s_field and issubmit start empty.
			sbText.Append (@"<input type=""hidden"" name=""flag_date"" value=""""> ");
			sbText.Append (@"<input type=""hidden"" name=""s_field"" value=""""> ");
			sbText.Append (@"<input type=""hidden"" name=""search_con"" value="""+HttpUtility.HtmlEncode(search_con.ToString())+ @""">");
			sbText.Append (@"<input type=""hidden"" name=""issubmit"" value="""">");
			sbText.Append (@"<input type=""hidden"" name=""orders"" value="""+HttpUtility.HtmlEncode(orders.ToString())+@""">");
			sbText.Append (@"</table></form> ");

			// Builds the summary only when a filter came in. Every item is tested against every
			// clause.
			if(sfield!="")
			{
				for (int i=0 ;i<_htItems.Count;i++)
				{
					System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("( and )");
					// The leading space lets the first clause be handled like the rest. The
					// capture group makes Regex.Split keep each " and " separator as its own
					// entry, which is tested like a clause.
					string[] sreq=r.Split(" "+sfield.ToString());
					// The name is searched with a leading space, so it must begin a word inside
					// the clause.
					string subtion=" "+showFieldValue[i].ToString();
					for(int l=0;l<sreq.Length;l++)
					{
						// Prefixing two spaces makes a clause that begins with the name match at
						// index 1 or 2, so any match gives a > 0. For example, "name like '%x%'"
						// becomes "  name like '%x%'", and " name" is found at 1.
						int a=("  "+sreq[l]).IndexOf(subtion);
						if(a>0)
						{
							string subssql=sreq[l];
							// Clauses with " '%" show the text between it and the last two
							// characters. " name like '%abc%'" (18 characters) has it at 10, so
							// the cut starts at 13 and takes 18 - 13 - 2 = 3 characters, giving
							// abc.
							int aa=subssql.IndexOf(" '%");
							if(aa>0)
							{
								searchText=searchText+",&nbsp&nbsp"+showFieldName[i]+"="+subssql.Substring(aa+3,subssql.Length-(aa+3)-2);
							}
							else
							{
								// Other clauses depend on whether searchText already holds the
								// label 开始日期 past its first character. If it does, only a clause
								// for the item labelled 开始日期 is added, and under the label 结束日期.
								// Clauses for other items are then not shown.
								int bb=searchText.IndexOf("开始日期");
								if(bb>0)
								{
									if(showFieldName[i]=="开始日期")
									{
										// This date cut keeps one more trailing character than the
										// general one. " d >= 'x'" (9 characters) has " '" at 5,
										// so it starts at 7 and takes 9 - 5 - 3 = 1 character,
										// giving x.
										searchText=searchText+",&nbsp&nbsp"+"结束日期"+"="+subssql.Substring(subssql.IndexOf(" '")+2,subssql.Length-subssql.IndexOf(" '")-3);
									}
								}
								else
								{
									// With no 开始日期 yet, the item with that label is shown under
									// its own name using the same date cut. Every other item uses
									// the general cut.
									if(showFieldName[i]=="开始日期")
									{
										searchText=searchText+",&nbsp&nbsp"+showFieldName[i]+"="+subssql.Substring(subssql.IndexOf(" '")+2,subssql.Length-subssql.IndexOf(" '")-3);
									}
									else
									{
										// The general cut drops the last two characters. " id =
										// 'ab')" (11 characters) has " '" at 5, so it starts at 7
										// and takes 11 - 5 - 4 = 2 characters, giving ab.
										searchText=searchText+",&nbsp&nbsp"+showFieldName[i]+"="+subssql.Substring(subssql.IndexOf(" '")+2,subssql.Length-subssql.IndexOf(" '")-4);
									}
								}
							}
						}
					}
				}
			}
			// Trims whatever searchText holds, including text from before this call. The first
			// character is dropped, which for text built here is the comma of the first
			// ",&nbsp&nbsp" separator. When a quote or percent sign appears after position 0, the
			// last character is dropped as well.
			if(searchText!="")
			{
				if(searchText.IndexOf("'")>0||searchText.IndexOf("%")>0)
				{
					searchText=searchText.Substring(1,searchText.Length-2);
				}
				else
				{
					searchText=searchText.Substring(1,searchText.Length-1);
				}
			}
			return sbText.ToString();
			
		}
	}
}
