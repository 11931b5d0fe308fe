/*
 * Adds or edits which document-type reader rights a role holds in
 * eip_doc_kmtype_role_reader_right. Page_Load first requires a true Session["login"], then copies
 * request values into the public string fields. On a first load with an id, it reads the role from
 * eip_united_role and its current rights from eip_doc_kmtype_role_reader_right_view into those
 * fields. On postback, it sends one SQL batch that deletes the rights of every listed role and
 * re-inserts the posted ones, then reloads the opener window and closes itself.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace alveDor
{
    /// <summary>
    /// folder_role_add 的摘要说明。
    /// </summary>
    public class folder_role_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm frmArea;

        /// <summary>
        /// On postback this holds pipe-delimited role numbers such as "3|5"; on first load it is
        /// set to the single role number read from the database.
        /// </summary>
        public string approles_name = "";
        public string approles_no = "";
        public string role_rel_no = "";
        public string flag = "";
        public string app_right_name = "";
        public string role_no = "";
        /// <summary>
        /// On postback this holds pipe-separated entries whose first two comma-split parts go to
        /// the insert procedure, such as "10,1|12,0"; on first load it becomes the pipe-joined
        /// km_right_no values of the role.
        /// </summary>
        public string app_right_no = "";

        /// <summary>
        /// Pipe-joined kmtype_right texts, set only on first load, while app_right_name gets the
        /// same texts joined by "&lt;br&gt;".
        /// </summary>
        public string app_right_nameshow = "";
        /// <summary>
        /// Doubles single and double quotes and removes ;, &amp;, %20, --, ==, &lt; and &gt;, then
        /// any remaining %. The order matters: %20 goes before the lone %, so "a%20b" becomes "ab"
        /// rather than "a20b". Example: "x';y" becomes "x''y".
        /// </summary>
        private static string strFilter(string str)
        {
            str = str.Replace("'", "''");
            str = str.Replace("\"", "\"\"");
            str = str.Replace(";", "");
            str = str.Replace("&", "");
            str = str.Replace("%20", "");
            str = str.Replace("--", "");
            str = str.Replace("==", "");
            str = str.Replace("<", "");
            str = str.Replace(">", "");
            str = str.Replace("%", "");
            return str;
        }




        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A missing or non-bool login entry makes the unboxing cast throw, and the catch
                // below redirects to login.aspx without the alert; a false value shows the alert
                // first.
                if (!((bool)Session["login"]))
                {
                    //验证是否已正确登录,如没有登录则退出系统
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }


            //角色名
            if (Request["app_right_name"] != null && !Request["app_right_name"].Equals(""))
            {
                // Request searches the query string and the form, so these values can come from
                // either; a missing or empty value leaves the field's default.
                app_right_name = Request["app_right_name"].ToString();

            }
            //角色编号
            if (Request["app_right_no"] != null && !Request["app_right_no"].Equals(""))
            {
                app_right_no = Request["app_right_no"].ToString();
            }
            //操作类型
            if (Request["flag"] != null && !Request["flag"].Equals(""))
            {
                flag = Request["flag"].ToString();
            }
            //帐户名
            if (Request["approles_name"] != null && !Request["approles_name"].Equals(""))
            {
                approles_name = Request["approles_name"].ToString();
            }

            //帐户编号
            if (Request["approles_no"] != null && !Request["approles_no"].Equals(""))
            {
                approles_no = Request["approles_no"].ToString();
            }

            //应用系统模块权限帐户角色编号
            if (Request["role_rel_no"] != null && !Request["role_rel_no"].Equals(""))
            {
                role_rel_no = Request["role_rel_no"].ToString();
            }



            // The postback path replaces the rights of every role listed in approles_no with the
            // posted set.
            if (this.Page.IsPostBack)
            {
                //开启数据库连接
                SqlConnection conn = new SqlConnection();
                string connStr = ConfigurationManager.AppSettings["ConnectionString"];
                conn.ConnectionString = connStr;
                conn.Open();

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;

                try
                {
                    string strSql = "";

                    // Every role number is paired with every right entry, so "3|5" with
                    // "10,1|12,0" yields four procedure calls; an empty approles_no still yields
                    // one empty role number.
                    string[] approles_nos = approles_no.Split('|');

                    for (int i = 0; i < approles_nos.Length; i++)
                    {

                        string[] app_right_nos = app_right_no.Split('|');

                        for (int j = 0; j < app_right_nos.Length; j++)
                        {
                            // Empty segments, such as from a trailing pipe, and entries without a
                            // comma are skipped; parts beyond the second are ignored.
                            if (app_right_nos[j] == "") continue;
                            string[] rights = app_right_nos[j].Split(',');
                            if (rights.Length < 2)
                            {
                                continue;
                            }
                            // Each value passes through strFilter before being placed between
                            // single quotes; the calls are separated by semicolons and accumulate
                            // in one string.
                            strSql = strSql + " exec eip_doc_kmtype_role_reader_rightInsProc '" + strFilter(rights[0].ToString()) + "','" + strFilter(approles_nos[i].ToString()) + "','" + strFilter(rights[1].ToString()) + "';  ";

                        }

                    }
                    //删除权限，角色包含所选则删除
                    strSql = "delete from eip_doc_kmtype_role_reader_right where  '|' + @approles_no + '|' like '%|'+convert(varchar(16),role_no)+'|%' " + strSql;
                    // The delete is prepended, so within the single batch the old rows are removed
                    // before the inserts. Its WHERE wraps both sides in pipes: for "3|5", "|3|5|"
                    // matches "%|3|%" and "%|5|%" but not "%|35|%", so only whole numbers match.
                    cmd.Parameters.AddWithValue("@approles_no", approles_no.ToString());

                    cmd.CommandText = strSql;
                    // One round trip runs the delete and all the inserts; an exception here skips
                    // the reload script and writes the exception text instead.
                    cmd.ExecuteNonQuery();

                    cmd.Dispose();

                    conn.Close();
                    conn.Dispose();


                    Response.Write("<script language=javascript>");
                    // Reloads the window that opened this page, then closes this one.
                    Response.Write("\t opener.location.reload(\"index_role.aspx?mod_name=folder_role\");");
                    Response.Write("self.close();");

                    Response.Write("</script>");





                }
                catch (Exception ex)
                {
                    // Writes the full exception text, including the stack trace, into the
                    // response.
                    Response.Write(ex.ToString());
                }
                finally
                {
                    // Releases the command and connection whether or not the batch succeeded.
                    cmd.Dispose();
                    conn.Close();
                    conn.Dispose();
                }




            }
            else
            {

                //帐户编号
                if (Request["id"] != null && !Request["id"].Equals(""))
                {
                    // On the first-load path with an id, role_no starts as the raw id and is used
                    // as a parameter, then is overwritten from the matched row.
                    role_no = Request["id"].ToString();

                    SqlConnection connlist = null;
                    try
                    {

                        //开启数据库连接
                        connlist = new SqlConnection();

                        string connStrlist = ConfigurationManager.AppSettings["ConnectionString"];
                        connlist.ConnectionString = connStrlist;
                        connlist.Open();

                        SqlCommand cmdlist = new SqlCommand();
                        cmdlist.Connection = connlist;
                        cmdlist.CommandType = CommandType.Text;
                        cmdlist.CommandText = "select * from eip_united_role where role_no=@role_no";
                        cmdlist.Parameters.AddWithValue("@role_no", role_no);
                        SqlDataReader sdrlist = cmdlist.ExecuteReader();
                        // Only the first row is read; if none matches, approles_name and
                        // approles_no keep any values copied from the request.
                        if (sdrlist.Read())
                        {
                            role_no = sdrlist["role_no"].ToString();
                            approles_name = sdrlist["role_name"].ToString();
                            approles_no = role_no;


                        }
                        sdrlist.Close();




                        string rightlist = "";
                        string rightlistshow = "";
                        string rightlistno = "";

                        //编辑时权限读取
                        if (approles_name != "")
                        {

                            // Because approles_name may hold a request value, this query can run
                            // even when no role row matched; it then uses the raw id as role_no.
                            string strsql = "";
                            strsql = "";
                            strsql = " select * from eip_doc_kmtype_role_reader_right_view where role_no = @role_no";
                            cmdlist.CommandText = strsql;
                            cmdlist.CommandType = CommandType.Text;
                            // Parameters are cleared so that @role_no is not added twice on the
                            // reused command.
                            cmdlist.Parameters.Clear();
                            cmdlist.Parameters.AddWithValue("@role_no", role_no);
                            sdrlist = cmdlist.ExecuteReader();
                            while (sdrlist.Read())
                            {
                                // Example: rows with kmtype_right "A" and "B" and km_right_no 10
                                // and 12 give rightlist "A<br>B<br>", rightlistshow "A|B|" and
                                // rightlistno "10|12|" before trimming.
                                rightlist = rightlist + sdrlist["kmtype_right"].ToString() + "<br>";
                                rightlistshow = rightlistshow + sdrlist["kmtype_right"].ToString() + "|";
                                rightlistno = rightlistno + sdrlist["km_right_no"].ToString() + "|";

                            }

                            //清除最后一个|

                            if (rightlistno != "")
                            {
                                // Drops only the trailing pipe, giving "10|12" and "A|B". Both
                                // lists get one entry per row, so checking rightlistno covers
                                // both, while rightlist keeps its last "<br>".
                                rightlistno = rightlistno.Substring(0, rightlistno.Length - 1);
                                rightlistshow = rightlistshow.Substring(0, rightlistshow.Length - 1);
                            }
                            sdrlist.Close();
                            app_right_name = rightlist;
                            app_right_nameshow = rightlistshow;
                            app_right_no = rightlistno;

                        }
                        //清除对象
                        cmdlist.Dispose();
                        connlist.Close();
                        connlist.Dispose();
                        // Nulling the reference makes the finally block skip a second close on
                        // success.
                        connlist = null;
                    }
                    catch (Exception ee)
                    {
                        // Writes the full exception text into the response in place of the loaded
                        // values.
                        Response.Write(ee.ToString());

                    }
                    finally
                    {
                        // This is reached with a live reference only when an exception skipped the
                        // cleanup above.
                        if (connlist != null)
                        {
                            connlist.Close();
                            connlist.Dispose();
                        }
                    }

                }


            }
        }


        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion

    }
}
