/*
 * Renders an advanced search form as one HTML string and, along the way, appends a readable echo
 * of the posted search conditions to the instance's searchText. The posted request values are read
 * first. Each item description then becomes a label cell and an input cell, laid out four per row.
 * The search and back buttons go in a cell spanning all field rows, or at the end of the single
 * row when there are fewer than four items. Items of type "select" open a database connection and
 * fill a drop-down from a query, and hidden fields carry the condition and sort order into the
 * next post.
 */
using System;
using System.Collections;
using System.Text;
using System.Data.SqlClient ;
using System.Web;
using System.Configuration;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

namespace priroren
{
	public partial class DataGridPager
	{
		/// <summary>
		/// Returns the form markup. Each element of _htItems must be a Hashtable holding at least
		/// linkType, showFieldName and showFieldValue, because those entries are read with
		/// ToString() and a missing one throws NullReferenceException. Of the posted values in
		/// _htRequestItems, only s_field, search_con and orders affect the output. The method also
		/// appends to searchText, which is not a local, so any text already in it before the call
		/// stays at its front.
		/// </summary>
		public string page_search_advanced_(string _webPath,ArrayList _htItems,Hashtable _htRequestItems,string _tableWidth)
		{
			StringBuilder sb_result=new StringBuilder();
			
			// _webPath and _tableWidth go into attributes as given, so they must already be valid
			// attribute text; the client function checkSubmit runs whenever the form is submitted.
			sb_result.Append("<form action=\""+_webPath.ToString()+"\" method=\"post\" name=\"form_search\" onsubmit=\"javascript:checkSubmit();\">");
			sb_result.Append("<table width=\""+_tableWidth.ToString()+"\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" align=\"center\">");
	
			// These arrays are indexed by item position and filled one item at a time as rendering
			// reaches that item, not up front; every index from 0 to Count-1 ends up filled, which
			// the echo loop at the end relies on.
			string[] sz_showFieldNames=new string[_htItems.Count];
			string[] sz_showFieldValues=new string[_htItems.Count];
			string[] sz_showDates=new string[_htItems.Count];
			string[] sz_linkType=new string[_htItems.Count];
			string[] sz_linkUrls=new string[_htItems.Count];
			// Holds the drop-down markup of the item being rendered and is cleared before each
			// item, so a non-select item never reuses an earlier list.
			string sz_select="";
			string sz_search="";
			// The posted search_con, written back HTML-encoded into a hidden field; together with
			// sz_search_field it decides whether the back button shows.
			string sz_search_con="";
			string sz_search_condition="";
			// The posted s_field minus its last four characters; non-empty means the page was
			// reached with a condition, which both shows the back button and turns on the echo at
			// the end.
			string sz_search_field="";
			string sz_request="";
			// The posted sort order, only passed through into the hidden orders field.
			string sz_orders="";

			// Keys are matched exactly and case-sensitively and unknown keys are ignored; a
			// Hashtable holds each key once, so each variable is set at most once.
			foreach(DictionaryEntry de_key in _htRequestItems)
			{
				string sz_key=de_key.Key.ToString();

				switch (sz_key)
				{
					case "search":
						sz_search=de_key.Value.ToString();
						break;
					case "s_field":
						if(de_key.Value.ToString().Length>=4)
						{
							// Drops the final four characters, so a 20-character value keeps its
							// first 16. A value shorter than four characters leaves
							// sz_search_field empty.
							sz_search_field=de_key.Value.ToString().Substring(0,de_key.Value.ToString().Length-4);
						}
						break;
					case "search_con":
						sz_search_con=de_key.Value.ToString();
						break;
					case "s_condition":
						sz_search_condition=de_key.Value.ToString();
						break;
					case "curpage":
						sz_request=de_key.Value.ToString();
						break;
					case "orders":
						sz_orders=de_key.Value.ToString();
						break;
				}//switch
			}//foreach
	
			// i is the item index and i_num the grid position. They stay equal for positions 0 to
			// 3, but position 4 is the button cell and does not advance i, so from then on
			// position i_num shows item i_num-1. With 6 items: positions 0-3 show items 0-3,
			// position 4 holds the buttons, position 5 shows item 4, and the block after the loop
			// renders item 5.
			int i=0;
			//处理全部的项
			for(int i_num=0;i_num<_htItems.Count;i_num++)
			{
				// Reads _htItems[i], not _htItems[i_num]. At position 4 this loads the next
				// unrendered item, and the next position loads the same item again and overwrites
				// its entries with the same values, so a select item there is queried at both
				// positions.
				Hashtable htItem=_htItems[i] as Hashtable;
				foreach(DictionaryEntry de_value in htItem)
				{
					string sz_key=de_value.Key.ToString();
					switch (sz_key)
					{
						case "showFieldName":
							sz_showFieldNames[i]=de_value.Value.ToString();
							break;
						case "showFieldValue":
							sz_showFieldValues[i]=de_value.Value.ToString();
							break;
						case "DateTime":
							sz_showDates[i]=de_value.Value.ToString();
							break;
						case "linkType":
							sz_linkType[i]=de_value.Value.ToString();
							break;
						case "linkUrl":
							sz_linkUrls[i]=de_value.Value.ToString();
							break;
					}//switch
				}//foreach				
				//处理下拉菜单
				sz_select="";
				// Only the exact lowercase type "select" is filled from the database, and each
				// such item opens and closes its own connection; a missing linkType throws here
				// before any markup for the item is written.
				if(sz_linkType[i].ToString()=="select")
				{
					//读数据库里的东西
					SqlConnection oCn_db=new SqlConnection();
					// The connection string is read from the appSettings key ConnectionString, not
					// from the connectionStrings section.
					string sz_db_sqlstr=ConfigurationManager.AppSettings["ConnectionString"];
					oCn_db.ConnectionString=sz_db_sqlstr;

					oCn_db.Open();
					try
					{

					string sz_sql_string=""; 
					// linkUrl is run as the complete SQL text; when it is empty no query runs and
					// sz_select stays empty, so the item gets a label next to an empty cell and
					// posts no value.
					sz_sql_string=sz_linkUrls[i].ToString();
					if(sz_sql_string!="")
					{
						SqlCommand oC_DBCommand=new SqlCommand(sz_sql_string,oCn_db);
						SqlDataReader oR_DBDataReader=oC_DBCommand.ExecuteReader();

						// The drop-down's id and name are the field's showFieldValue, so it posts
						// under the same key a text input for that field would use.
						sz_select="<select id=\""+sz_showFieldValues[i].ToString()+"\" name=\""+sz_showFieldValues[i].ToString()+"\"  style=\"font:9pt;width:100%\" >";
						// The leading empty option is selected by default, so an untouched list
						// posts an empty value.
						sz_select+="<option value=\"\"></option>";
						while(oR_DBDataReader.Read()==true)
						{
							// Every result row must have a column called name; its value is used
							// as both the option value and the visible text.
							sz_select+="<option value=\""+HttpUtility.HtmlAttributeEncode(oR_DBDataReader["name"].ToString())+"\">"+HttpUtility.HtmlEncode(oR_DBDataReader["name"].ToString())+"</option>";
						}
						sz_select+="</select>";					
						
						oR_DBDataReader.Close();
						oR_DBDataReader=null;
						oC_DBCommand.Dispose();
						oC_DBCommand=null;
					}
					}
					finally
					{
					// The connection is opened before the empty-query check, so it is closed here
					// whether or not a query ran, and also when the query fails.
					oCn_db.Close();
					oCn_db.Dispose();
					}
					oCn_db=null;
				}//if(sz_htmlItem[i].ToString().toLowerCase()=="select")

				//第一行
				if(i_num==0)
				{
					// Only position 0 writes an opening row tag; the later rows get only closing
					// tags.
					sb_result.Append("<tr>");
					// This type switch is repeated for the middle cells, for the row-ending cell
					// and for the last item after the loop; all four copies emit the same cells
					// and must be changed together.
					switch(sz_linkType[i].ToString())
					{
						case "datetime":
							// Every field takes a 14% label cell and an 8% input cell, so a full
							// row of four fields uses 88% of the table width and leaves 12% for
							// the button cell.
							sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
							// Date inputs are read-only, so their value can only be set by the
							// calendar picker or by script.
							sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
							// The field value goes into the onclick call as a bare identifier, not
							// a quoted string, so it must be a valid script identifier.
							sb_result.Append("<A onclick=\"showCalendar("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
							break;
						// The picker types differ only in the script function their icon calls;
						// their text inputs stay editable, unlike the date input.
						case "selectperson": 
							sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
							sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
							sb_result.Append("<A onclick=\"showPerson("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
							break;
						case "selectdepartment":
							sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
							sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
							sb_result.Append("<A onclick=\"showDepartment("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
							break;
						case "selectcustomer":
							sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
							sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
							sb_result.Append("<A onclick=\"showCustomer("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
							break;	
						case "selectcustomerarea":
							sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
							sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
							sb_result.Append("<A onclick=\"showCustomerarea("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
							break;	
						case "selectfeename":
							sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
							sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
							sb_result.Append("<A onclick=\"showFeename("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
							break;
						case "selectproduct":
							sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
							sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
							sb_result.Append("<A onclick=\"showProduct("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
							break;
						case "selectproducttype":
							sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
							sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\"  myType=\"string\">");
							sb_result.Append("<A onclick=\"showProductType("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
							break;
						// The drop-down built above goes into the input cell; the cell is empty
						// when the item had no query text.
						case "select":
							sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
							sb_result.Append("<td width=\"8%\" valign=\"baseline\">"+sz_select+"</td>");
							break;
						// Any other linkType, including a picker name in different case such as
						// "DateTime", gets a plain text box of size 14 with no picker icon.
						default:
							sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
							sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"14\" myType=\"string\"></td>");
							break;
					}//switch					
					// Advances the item index together with the position for the first field.
					i=i+1;
				}//if
				else
				{
					// When there are more than four items, position 4 becomes the button cell that
					// ends the first row, and it consumes no item. The button cell is written here
					// only when Count exceeds 4; below, it is written only when Count is under 4.
					if(i_num==4)
					{
						//4个查询
						//查询项占的行的数目
						int i_msg=0;
						// The rowspan is the number of field rows, Count divided by 4 rounded up:
						// 10 items give 10/4 = 2 with a remainder, so 3 rows, while 8 items give
						// exactly 2.
						if(_htItems.Count%4==0)
						{
							//可以被4整除
							i_msg=_htItems.Count/4;
						}//if
						else
						{
							//不可以被4整除
							i_msg=(_htItems.Count/4)+1;
						}//else
						sb_result.Append("<td rowspan=\""+i_msg.ToString()+"\"  valign=\"center\"><div align=\"center\">");
						sb_result.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
						string sz_display="";
						// The trailing block for fewer than four items applies the same visibility
						// rule and must stay in step with this one.
						if(sz_search_field.ToString()!="" || sz_search_con.ToString()!="")
						{
							//从查询结果页面进入 要有返回按钮
							sz_display="";
						}
						else
						{
							//非查询结果页面进入 不要返回按钮 隐藏
							sz_display="none";
						}
						// Stacked under the search button by the line break. Clicking it calls the
						// client function f_goback, and being an image input it also submits the
						// form.
						sb_result.Append("<br><input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+sz_display+"\" onclick=\"f_goback()\">");
						sb_result.Append("</div></td></tr><tr>");
					}
					else
					{
						//一行最多四个查询项
						if(i_num%4==0)
						{
							//可以被4整除
							switch(sz_linkType[i].ToString())
							{
							case "datetime":
								sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
								sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
								sb_result.Append("<A onclick=\"showCalendar("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
								break;
							case "selectperson": 
								sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
								sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
								sb_result.Append("<A onclick=\"showPerson("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
								break;
							case "selectdepartment":
								sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
								sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
								sb_result.Append("<A onclick=\"showDepartment("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
								break;
							case "selectcustomer":
								sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
								sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
								sb_result.Append("<A onclick=\"showCustomer("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
								break;	
							case "selectcustomerarea":
								sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
								sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
								sb_result.Append("<A onclick=\"showCustomerarea("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
								break;	
							case "selectfeename":
								sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
								sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
								sb_result.Append("<A onclick=\"showFeename("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
								break;
							case "selectproduct":
								sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
								sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
								sb_result.Append("<A onclick=\"showProduct("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
								break;
							case "selectproducttype":
								sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
								sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\"  myType=\"string\">");
								sb_result.Append("<A onclick=\"showProductType("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
								break;
							case "select":
								sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
								sb_result.Append("<td width=\"8%\" valign=\"baseline\">"+sz_select+"</td>");
								break;
							default:
								sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
								sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"14\" myType=\"string\"></td>");
								break;
							}//switch
							// After the first row, positions that are multiples of 4 hold the
							// fourth field of their row, so the row is closed after them: with 10
							// items, position 8 shows item 7 and ends the second row, and the next
							// row is opened.
							sb_result.Append("</tr><tr>");
						}//if
						else
						{
							//不可以被4整除
							switch(sz_linkType[i].ToString())
							{
								// Positions not divisible by 4 are the first three fields of a row
								// and are written without closing it.
								case "datetime":
									sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
									sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
									sb_result.Append("<A onclick=\"showCalendar("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
									break;
								case "selectperson": 
									sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
									sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
									sb_result.Append("<A onclick=\"showPerson("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
									break;
								case "selectdepartment":
									sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
									sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
									sb_result.Append("<A onclick=\"showDepartment("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
									break;
								case "selectcustomer":
									sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
									sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
									sb_result.Append("<A onclick=\"showCustomer("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
									break;	
								case "selectcustomerarea":
									sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
									sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
									sb_result.Append("<A onclick=\"showCustomerarea("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
									break;	
								case "selectfeename":
									sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
									sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
									sb_result.Append("<A onclick=\"showFeename("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
									break;
								case "selectproduct":
									sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
									sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
									sb_result.Append("<A onclick=\"showProduct("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
									break;
								case "selectproducttype":
									sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
									sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\"  myType=\"string\">");
									sb_result.Append("<A onclick=\"showProductType("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
									break;
								case "select":
									sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
									sb_result.Append("<td width=\"8%\" valign=\"baseline\">"+sz_select+"</td>");
									break;
								default:
									sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
									sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"14\" myType=\"string\"></td>");
									break;
							}//switch
						}//else
						// i advances for every rendered field but not for the button position,
						// which keeps it one behind i_num after position 4.
						i=i+1;
					}//if						
				}//else
			}//for
	
			//等到这一步处理的都是4的倍数余数剩下的查询项
			if(_htItems.Count>i)
			{
				// With at most four items the loop ends with i equal to Count, so this block is
				// skipped. With more than four, i is Count-1 and this renders the final item that
				// the one-slot lag left out: with 6 items, i is 5 and item 5 becomes the second
				// field of the second row.
				Hashtable htItem=_htItems[i] as Hashtable;
				foreach(DictionaryEntry de_value in htItem)
				{
					string sz_key=de_value.Key.ToString();
					switch (sz_key)
					{
						case "showFieldName":
							sz_showFieldNames[i]=de_value.Value.ToString();
							break;
						case "showFieldValue":
							sz_showFieldValues[i]=de_value.Value.ToString();
							break;
						case "DateTime":
							sz_showDates[i]=de_value.Value.ToString();
							break;
						case "linkType":
							sz_linkType[i]=de_value.Value.ToString();
							break;
						case "linkUrl":
							sz_linkUrls[i]=de_value.Value.ToString();
							break;
					}//switch
				}//foreach				
				//处理下拉菜单
				sz_select="";
				// The same database fill as inside the loop, for the final item only.
				if(sz_linkType[i].ToString()=="select")
				{
					//读数据库里的东西
					SqlConnection oCn_db=new SqlConnection();
					string sz_db_sqlstr=ConfigurationManager.AppSettings["ConnectionString"];
					oCn_db.ConnectionString=sz_db_sqlstr;

					oCn_db.Open();
					try
					{

					string sz_sql_string=""; 
					sz_sql_string=sz_linkUrls[i].ToString();
					if(sz_sql_string!="")
					{
						SqlCommand oC_DBCommand=new SqlCommand(sz_sql_string,oCn_db);
						SqlDataReader oR_DBDataReader=oC_DBCommand.ExecuteReader();

						sz_select="<select id=\""+sz_showFieldValues[i].ToString()+"\" name=\""+sz_showFieldValues[i].ToString()+"\"  style=\"font:9pt;width:100%\" >";
						sz_select+="<option value=\"\"></option>";
						while(oR_DBDataReader.Read()==true)
						{
							sz_select+="<option value=\""+HttpUtility.HtmlAttributeEncode(oR_DBDataReader["name"].ToString())+"\">"+HttpUtility.HtmlEncode(oR_DBDataReader["name"].ToString())+"</option>";
						}
						sz_select+="</select>";					
						
						oR_DBDataReader.Close();
						oR_DBDataReader=null;
						oC_DBCommand.Dispose();
						oC_DBCommand=null;
					}
					}
					finally
					{
					oCn_db.Close();
					oCn_db.Dispose();
					}
					oCn_db=null;
				}//if(sz_htmlItem[i].ToString().toLowerCase()=="select")
				// The final field is written without a closing row tag, whatever column it lands
				// in.
				switch(sz_linkType[i].ToString())
				{
					case "datetime":
						sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
						sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" readonly=\"true\" myType=\"datetime\">");
						sb_result.Append("<A onclick=\"showCalendar("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/calendar.gif\" width=\"16\" border=\"0\"></A></td>");
						break;
					case "selectperson": 
						sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
						sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
						sb_result.Append("<A onclick=\"showPerson("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
						break;
					case "selectdepartment":
						sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
						sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
						sb_result.Append("<A onclick=\"showDepartment("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
						break;
					case "selectcustomer":
						sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
						sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
						sb_result.Append("<A onclick=\"showCustomer("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
						break;	
					case "selectcustomerarea":
						sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
						sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
						sb_result.Append("<A onclick=\"showCustomerarea("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
						break;	
					case "selectfeename":
						sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
						sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
						sb_result.Append("<A onclick=\"showFeename("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
						break;
					case "selectproduct":
						sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
						sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\" myType=\"string\">");
						sb_result.Append("<A onclick=\"showProduct("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
						break;
					case "selectproducttype":
						sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
						sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"12\"  myType=\"string\">");
						sb_result.Append("<A onclick=\"showProductType("+sz_showFieldValues[i].ToString()+")\" href=\"#\"><IMG height=\"16\" src=\"images/new.gif\" width=\"16\" border=\"0\"></A></td>");
						break;
					case "select":
						sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
						sb_result.Append("<td width=\"8%\" valign=\"baseline\">"+sz_select+"</td>");
						break;
					default:
						sb_result.Append("<td width=\"14%\" height=\"21\" valign=\"baseline\" ><div align=\"right\">"+sz_showFieldNames[i].ToString()+"：</div></td>");
						sb_result.Append("<td width=\"8%\" valign=\"baseline\"><input name=\""+sz_showFieldValues[i].ToString()+"\" type=\"text\" class=\"list1\" id=\""+sz_showFieldValues[i].ToString()+"\" size=\"14\" myType=\"string\"></td>");
						break;
				}//switch
			}//if

			//如果4的倍数余数不为零 处理查询按钮
			if(_htItems.Count%4!=0 || _htItems.Count==4)
			{
				// Only when there are four items or fewer do the buttons go at the end of the
				// single row; with more than four, the spanning cell written at position 4 already
				// holds them.
				if(_htItems.Count<=4)
				{
					sb_result.Append("<td  valign=\"baseline\" ><div align=\"left\">&nbsp;&nbsp;&nbsp;&nbsp;");
					sb_result.Append("<input name=\"button\" type=\"image\" src=\"images/search.jpg\"  border=\"0\">");
					
					string sz_display="";
					if(sz_search_field.ToString()!="" || sz_search_con.ToString()!="")
					{
						//从查询结果页面进入 要有返回按钮
						sz_display="";
					}
					else
					{
						//非查询结果页面进入 不要返回按钮 隐藏
						sz_display="none";
					}
					// Here the back button follows the search button on the same line, without the
					// line break used in the spanning cell.
					sb_result.Append("<input name=\"but_back\" type=\"image\" src=\"images/return.jpg\"  border=\"0\" style=\"display:"+sz_display+"\" onclick=\"f_goback()\">");
					sb_result.Append("</div></td></tr>");
				}//if
			}//if
			//隐藏域
			sb_result.Append("<input type=\"hidden\" name=\"flag_date\" value=\"\"> ");
			// s_field is always written empty, so the posted condition is not carried in it; only
			// search_con and orders round-trip their posted values, HTML-encoded.
			sb_result.Append("<input type=\"hidden\" name=\"s_field\" value=\"\"> ");
			sb_result.Append("<input type=\"hidden\" name=\"search_con\" value=\""+HttpUtility.HtmlEncode(sz_search_con.ToString())+"\">");
			sb_result.Append("<input type=\"hidden\" name=\"issubmit\" value=\"\">");
			sb_result.Append("<input type=\"hidden\" name=\"orders\" value=\""+HttpUtility.HtmlEncode(sz_orders.ToString())+"\">");
			// The hidden inputs are appended inside the table after the field rows, just before
			// the table and the form close.
			sb_result.Append("</table></form> ");

			//在回显查询条件之前要先判断是不是从查询结果返回来的 
			//如果是从查询结果进来 那么即没有条件 也没有查询结果
			//如果直接进来 那么会有条件 也会有结果
			if(sz_search_field!="")
			{					
				//处理回显
				for(int mm=0;mm<_htItems.Count;mm++)
				{
					// The split pattern has a capture group, so Regex.Split also returns each "
					// and " separator as an element of its own between the condition parts. The
					// regex and the split are rebuilt for every item and give the same array each
					// time.
					Regex reg1=new Regex("(" + " and " + ")");
					string[] arr_returns=reg1.Split(" "+sz_search_field.ToString());
					// The field key is searched with a leading space so it matches where a word
					// starts, and must end where the word ends, so the key "code" does not match
					// a part beginning "codeType".
					string sz=" "+sz_showFieldValues[mm].ToString();
					for(int nn=0;nn<arr_returns.Length;nn++)
					{
						// Prefixing two spaces puts whitespace before every part, so a key at the
						// very start of a part is found at index 1 or 2 and passes the > 0 test; a
						// match at index 0 cannot happen.
						// The name must not run on into a longer name.
						string sz_padded="  "+arr_returns[nn];
						int iaa=sz_padded.IndexOf(sz);
						int iaa_end=iaa+sz.Length;
						//找到了这个条件位于条件表达式中的位置
						if(iaa>0 && (iaa_end>=sz_padded.Length || !(char.IsLetterOrDigit(sz_padded[iaa_end]) || sz_padded[iaa_end]=='_')))
						{
							//截取联合条件的内容
							string s1=arr_returns[nn];
							// The sequence " '%" marks a pattern condition. For s1 " code like
							// '%x1%'" (length 17), numi is 10 and Substring(13, 17-13-2) yields
							// "x1", dropping the " '%" before the value and the two characters
							// after it.
							int numi=s1.IndexOf(" '%");
							if(numi>0)
							{
								//查询条件是模糊匹配
								searchText=searchText+",&nbsp&nbsp"+sz_showFieldNames[mm]+"="+HttpUtility.HtmlEncode(s1.Substring(numi+3,Math.Max(0, s1.Length-(numi+3)-2)));
							}//if
							else
							{
								//查询条件是精确匹配
								int intIndexOf=searchText.IndexOf("开始日期");
								// 开始日期 is Chinese for start date. Once anything is added,
								// searchText begins with a comma, so an index above 0 means that
								// label is already present. A range on the start-date field gives
								// two matching parts: the first is echoed as 开始日期 and the second
								// as 结束日期 (end date); exact conditions of other fields are echoed
								// as below.
								if(intIndexOf>0)
								{
									if(sz_showFieldNames[mm]=="开始日期")
									{
										searchText=searchText+",&nbsp&nbsp结束日期="+HttpUtility.HtmlEncode(s1.Substring(s1.IndexOf(" '")+2,Math.Max(0, s1.Length-s1.IndexOf(" '")-3)));
									}
									else
									{
										searchText=searchText+",&nbsp&nbsp"+sz_showFieldNames[mm]+"="+HttpUtility.HtmlEncode(s1.Substring(s1.IndexOf(" '")+2,Math.Max(0, s1.Length-s1.IndexOf(" '")-4)));
									}
								}
								else
								{
									if(sz_showFieldNames[mm]=="开始日期")
									{
										// The start-date value runs from just after " '" up to but
										// not including the last character: for s1 "k = 'abcd'"
										// (length 10, " '" at 3), Substring(5, 10-3-3) gives
										// "abcd".
										searchText=searchText+",&nbsp&nbsp"+sz_showFieldNames[mm]+"="+HttpUtility.HtmlEncode(s1.Substring(s1.IndexOf(" '")+2,Math.Max(0, s1.Length-s1.IndexOf(" '")-3)));
									}
									else
									{
										// Other exact values lose one more character: the same "k
										// = 'abcd'" gives Substring(5, 3) = "abc", so the whole
										// value comes out only when one extra character follows
										// the closing quote.
										searchText=searchText+",&nbsp&nbsp"+sz_showFieldNames[mm]+"="+HttpUtility.HtmlEncode(s1.Substring(s1.IndexOf(" '")+2,Math.Max(0, s1.Length-s1.IndexOf(" '")-4)));
									}
								}
							}//else
						}//if
					}//for
				}//for
			}//if

			// Every echo entry begins with ",&nbsp&nbsp", so when searchText was empty before the
			// call, the first character removed below is that leading comma.
			if(searchText!="")
			{
				// If a quote or percent sign appears after index 0, the last character is dropped
				// as well; otherwise only the first character goes, so ",&nbsp&nbspName=x" becomes
				// "&nbsp&nbspName=x".
				if(searchText.IndexOf("'")>0 || searchText.IndexOf("%")>0)
				{
					//处理模糊匹配的条件回显
					searchText=searchText.Substring(1,searchText.Length-2);
				}
				else
				{
					//精确匹配的条件回显
					searchText=searchText.Substring(1,searchText.Length-1);
				}
			}

			//查询项有的四个以下 那么 中间会产生空行
			//这个空行是在js中添加的
			return sb_result.ToString();
		}//
	}//class
}
