/*
 * Builds the left-hand navigation menu HTML for a signed-in user and puts it in the listleft
 * literal. Page_Load first checks the session login flag. It then reads the user's distinct
 * applications from the role-rights view and, for each one, runs a second query on the same open
 * connection to get that application's modules. Each application becomes a clickable heading
 * followed by a div of module links aimed at the mainFrame_right frame, and only the first div
 * starts visible. Any failure, from a missing session value to a database error, sends the parent
 * window to login.aspx.
 */
namespace ixrefen
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class index_showmenu : Page
    {
        protected HtmlHead Head1;
        /// <summary>
        /// Receives the whole generated menu markup. It is assigned only after every piece of HTML
        /// has been built without an exception, so a failed build leaves it unset.
        /// </summary>
        protected Literal listleft;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The unboxing cast throws when login is absent from the session, so the catch below
            // treats a missing flag the same as false. In both cases the script redirects the
            // parent frame, not just this frame, to the login page, and processing stops.
            try
            {
                if (!((bool) base.Session["login"]))
                {
                    base.Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
            }
            catch
            {
                base.Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            // Declared outside the try so the finally block can dispose it if anything fails after
            // it is created. On success it is closed and set to null, which turns the finally
            // block into a no-op.
            SqlConnection selectConnection = null;
            try
            {
                // ToString throws when ue_id is missing from the session, which lands in the catch
                // and redirects to login.
                string str = base.Session["ue_id"].ToString();
                string connectionString = ConfigurationManager.AppSettings["ConnectionString"];
                selectConnection = new SqlConnection(connectionString);
                selectConnection.Open();
                string cmdText = "";
                // DISTINCT collapses the view's rows to one row per application, ordered by
                // app_order. That order fixes both the menu order and the index numbers used in
                // the element ids below.
                cmdText = "select distinct app_no,app_name,app_path,app_order,icon from eip_united_employee_role_right_view where ue_id=@ue_id order by app_order ";
                SqlCommand command = new SqlCommand(cmdText, selectConnection);
                command.Parameters.AddWithValue("@ue_id", str.ToString());
                SqlDataAdapter adapter = new SqlDataAdapter(command);
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet, "ListTable");
                DataView defaultView = dataSet.Tables[0].DefaultView;
                StringBuilder builder = new StringBuilder();
                builder.Append("<table width=\"190\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                builder.Append("<tr>");
                builder.Append("<td width=\"190\"><table width=\"190\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                builder.Append("   <tr>");
                builder.Append("  <td width=\"5\" height=\"1\"><img src=\"img/index_rang_left_top.gif\" width=\"5\" height=\"1\"></td>");
                builder.Append("<td width=\"2\"><img src=\"img/index_range_left_dot.gif\" width=\"2\" height=\"1\"></td>");
                builder.Append(" <td height=\"1\" width=183><img src=\"img/index_range_left_dot.gif\" width=\"183\" height=\"1\"></td>");
                builder.Append("</tr>");
                builder.Append("<tr>");
                builder.Append("<td width=\"5\" ><img src=\"img/index_rang_left_left_line.gif\" width=\"5\" height=\"40\"></td>");
                builder.Append("<td width=\"2\"><img src=\"img/index_rang_left_line.gif\" width=\"2\" height=\"40\"></td>");
                builder.Append("<td width=183 background=\"img/index_rang_left_line_back.gif\"><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\">");
                builder.Append("   <tr>");
                // Shows today's date in a fixed pattern followed by the weekday name from the
                // current culture. The weekday language therefore follows the thread culture while
                // the date pattern does not.
                builder.Append("   <td><div align=\"center\" class=\"head_info\">" + DateTime.Now.ToString("yyyy年MM月dd日") + "&nbsp;" + CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(DateTime.Now.DayOfWeek).ToString() + "&nbsp;&nbsp;</div></td>");
                builder.Append(" </tr>");
                builder.Append(" <tr>");
                // Department and employee names come from the session and are HTML-encoded. A
                // missing value makes ToString throw and sends the user to login.
                builder.Append("   <td><div align=\"center\" class=\"head_info\"><img src=\"img/head_arrow.gif\" width=\"10\" height=\"10\">&nbsp;&nbsp;" + base.Server.HtmlEncode(base.Session["department_name"].ToString()) + "_" + base.Server.HtmlEncode(base.Session["employee_name"].ToString()) + "&nbsp;&nbsp;</div></td>");
                builder.Append(" </tr>");
                builder.Append("</table></td>");
                builder.Append("</tr>");
                builder.Append("<tr>");
                builder.Append("  <td width=\"5\" height=\"1\"><img src=\"img/index_rang_left_top.gif\" width=\"5\" height=\"1\"></td>");
                builder.Append("  <td width=\"2\"><img src=\"img/index_range_left_dot.gif\" width=\"2\" height=\"1\"></td>");
                builder.Append("  <td height=\"1\" width=183><img src=\"img/index_range_left_dot.gif\" width=\"183\" height=\"1\"></td>");
                builder.Append("</tr>");
                builder.Append(" </table></td>");
                builder.Append("</tr>");
                builder.Append("<tr>");
                builder.Append(" <td width=\"190\" height=\"1\"><table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                builder.Append("     <tr>");
                builder.Append("       <td height=\"1\" background=\"img/index_left_menu_line.gif\"></td>");
                builder.Append("     </tr>");
                builder.Append("  </table>");
                builder.Append("    <table width=\"192\" height=\"747\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">");
                builder.Append("      <tr><td width=\"5\" height=\"548\" background=\"img/index_left_menu_left_back.gif\"></td>");
                builder.Append("        <td valign=\"top\" background=\"images/menu_background.jpg\" >");
                int num = 1;
                num = defaultView.Table.Rows.Count;
                // Writes the number of application rows into a hidden input. With no rows it is 0,
                // and the loop below then emits nothing inside the menu cell.
                builder.Append("<input type=\"hidden\" name=\"menutotal\" id=\"menutotal\" value=\"" + num.ToString() + "\" runat=\"server\">");
                int num2 = 0;
                int index = 0;
                while (index < defaultView.Table.Rows.Count)
                {
                    builder.Append("<table width=\"190%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                    builder.Append("      <tr>");
                    // The label id menuap7_menu_N uses the same index N as the div menuap7_div_N
                    // written below, and menuit(this) is called with this label on click. Building
                    // both ids from the same index is what pairs a heading with its module list.
                    builder.Append("        <td height=\"23\" background=\"img/index_left_menu_subject_back_1.gif\" class=\"menu_subject\">&nbsp;&nbsp;<img src=\"img/menu_icon.gif\" width=\"13\" height=\"15\" align=\"absmiddle\">&nbsp;" + "            <label  id=\"menuap7_menu_" + index.ToString() + "\" onclick=\"menuit(this)\">" + base.Server.HtmlEncode(defaultView.Table.Rows[index]["app_name"].ToString()) + "</label></td>");
                    builder.Append("      </tr>");
                    // The separator line for the last application goes under its heading here.
                    // Every other application gets its separator inside the module table instead
                    // (see the first-module check below).
                    if (index == (defaultView.Table.Rows.Count - 1))
                    {
                        builder.Append(" <tr>");
                        builder.Append("<td height=\"1\" background=\"img/index_left_menu_line.gif\" ></td>");
                        builder.Append("</tr>");
                    }
                    builder.Append("    </table>");
                    string str4 = "";
                    // Runs a second query per application, reusing the open connection, with both
                    // values bound as parameters. DISTINCT ordered by mod_order yields one ordered
                    // row per module.
                    str4 = "select distinct mod_name,mod_key,mod_order,mod_no from eip_united_employee_role_right_view where ue_id=@ue_id and app_name=@app_name order by mod_order ";
                    SqlCommand command2 = new SqlCommand(str4, selectConnection);
                    command2.Parameters.AddWithValue("@ue_id", str.ToString());
                    command2.Parameters.AddWithValue("@app_name", defaultView.Table.Rows[index]["app_name"].ToString());
                    // Only one reader can be open on this connection unless the connection string
                    // enables multiple active result sets. For that reason the reader is closed at
                    // the end of each iteration, before the next ExecuteReader.
                    SqlDataReader reader = command2.ExecuteReader();
                    // The first application's module list starts expanded; every later one is
                    // rendered with display:none.
                    if (index == 0)
                    {
                        builder.Append("<div  id=\"menuap7_div_" + index.ToString() + "\" style=\"DISPLAY: ; OVERFLOW: hidden\">");
                        builder.Append("<table width=\"185\"  border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"menu_subject_title\">");
                    }
                    else
                    {
                        builder.Append("\n<div id=\"menuap7_div_" + index.ToString() + "\" style=\"display:none;overflow:hidden\">\n");
                        builder.Append("<table width=\"185\"  border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"menu_subject_title\">");
                    }
                    int num4 = 0;
                    while (reader.Read())
                    {
                        // For every application except the last, a separator row is added before
                        // its first module, and an application with no modules gets no separator
                        // at all. Example with three applications: indexes 0 and 1 get the line
                        // here, while index 2 got it under its heading.
                        if ((index != (defaultView.Table.Rows.Count - 1)) && (num4 == 0))
                        {
                            builder.Append(" <tr>");
                            builder.Append("<td height=\"1\" background=\"img/index_left_menu_line.gif\" ></td>");
                            builder.Append("</tr>");
                        }
                        builder.Append("<tr>");
                        builder.Append("         <td height=\"28\">\u3000<img src=\"img/menu_list_icon.gif\" width=\"16\" height=\"16\" align=\"absmiddle\">&nbsp;&nbsp;<a class=backlink href=\"" + base.Server.HtmlEncode(defaultView.Table.Rows[index]["app_path"].ToString()) + "?mod_name=" + base.Server.HtmlEncode(reader["mod_key"].ToString()) + "&amp;app_no=" + base.Server.HtmlEncode(defaultView.Table.Rows[index]["app_no"].ToString()) + "&amp;mod_no=" + base.Server.HtmlEncode(reader["mod_no"].ToString()) + "\"  target=\"mainFrame_right\">" + base.Server.HtmlEncode(reader["mod_name"].ToString()) + "</a></td>");
                        builder.Append("      </tr>");
                        num2++;
                        num4++;
                    }
                    builder.Append("</table>");
                    builder.Append("</div>\n");
                    reader.Close();
                    command2.Dispose();
                    index++;
                }
                builder.Append("</td>");
                builder.Append("     </tr>");
                builder.Append("   </table>");
                builder.Append("  <table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
                builder.Append("    <tr>");
                builder.Append("     <td height=\"1\" background=\"img/index_left_menu_line.gif\"></td>");
                builder.Append("    </tr>");
                builder.Append(" </table></td>");
                builder.Append(" </tr>");
                builder.Append("</table>");
                // Resources are released explicitly on the success path. The connection is set to
                // null afterwards so the finally block does not dispose it a second time.
                defaultView.Dispose();
                defaultView = null;
                dataSet.Clear();
                dataSet.Dispose();
                dataSet = null;
                adapter.Dispose();
                adapter = null;
                command.Dispose();
                command = null;
                selectConnection.Close();
                selectConnection.Dispose();
                selectConnection = null;
                this.listleft.Text = builder.ToString();
            }
            catch
            {
                // Any database or session failure during the build redirects to login, and
                // listleft keeps no menu.
                base.Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
            }
            finally
            {
                // The connection is non-null here only when an exception occurred after it was
                // created.
                if (selectConnection != null)
                {
                    selectConnection.Dispose();
                }
            }
        }
    }
}
