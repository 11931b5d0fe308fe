/*
 * Assigns roles to employees in one batch, writing the ids and role numbers into the SQL text as
 * quoted literals with single quotes doubled. Page_Load redirects to login when the session flag
 * is false or cannot be read, and copies each non-empty request value into the public fields. On
 * postback it finds which submitted ids exist, builds one procedure call for each existing
 * employee and role, and runs them all at once. It then reloads the opener and closes the window.
 * Any error in that work is reported with a save-failure alert.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;

namespace alveDor
{
    public class employee_right_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm frmArea;
        public string userlist = "";
        public string userlist_id = "";
        public string approles_name = "";
        public string approles_no = "";
        public string role_rel_no = "";
        public string flag = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing login value throws on unboxing and is redirected by the catch without
                // the alert.
                if (!(bool)(Session["login"]))
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
            }
            catch { Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>"); return; }

            if (Request["userlist"] != null && !Request["userlist"].Equals(""))
            {
                userlist = Request["userlist"].ToString();
            }
            if (Request["userlist_id"] != null && !Request["userlist_id"].Equals(""))
            {
                userlist_id = Request["userlist_id"].ToString();
            }
            if (Request["flag"] != null && !Request["flag"].Equals(""))
            {
                flag = Request["flag"].ToString();
            }
            if (Request["approles_name"] != null && !Request["approles_name"].Equals(""))
            {
                approles_name = Request["approles_name"].ToString();
            }
            if (Request["approles_no"] != null && !Request["approles_no"].Equals(""))
            {
                approles_no = Request["approles_no"].ToString();
            }
            if (Request["role_rel_no"] != null && !Request["role_rel_no"].Equals(""))
            {
                role_rel_no = Request["role_rel_no"].ToString();
            }
            if (this.Page.IsPostBack)
            {
            

                SqlConnection conn = new SqlConnection();//连接对象
                string connstr = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];//连接字符串
                conn.ConnectionString = connstr;
                // The connection is opened outside the try, so a failure here does not produce the
                // alert.
                conn.Open();
                string useridlist = "";
                SqlCommand mycom = new SqlCommand();
                mycom.Connection = conn;

                try
                {

                    //取得人员的sql

                    string[] userArray = userlist_id.Split(';');
                    string[] roleArray = approles_no.Split('|');


                    // Empty entries are kept, so "12|A;" yields '12','' and an empty userlist_id
                    // yields ''. In both cases the lookup still runs and simply matches fewer
                    // rows.
                    for (int i = 0; i < userArray.Length; i++)
                    {
                        string[] useridArray = userArray[i].Split('|');
                        // Only the part before the first '|' is the id. Single quotes are doubled
                        // inside the literal, so O'B becomes 'O''B'.
                        useridlist += "'" + useridArray[0].ToString().Replace("'", "''") + "',";
                    }

                    // This cuts the last comma, so two ids give '12','15'.
                    if (useridlist != "")
                    {
                        useridlist = useridlist.Substring(0, useridlist.Length - 1).ToString();
                    }

                    string strsql = "";
                    string addrazlrsql = "";
                    //批量赋权限
                    mycom.CommandText = "select  ue_id from eip_united_employee where ue_id in (" + useridlist + ")";

                    SqlDataReader usereader = mycom.ExecuteReader();
                    while (usereader.Read())
                    {
                        // The ue_id read back is written without quotes, and each role adds one
                        // line. Roles "3|7" give "exec … 12,'3'" and "exec … 12,'7'", each
                        // followed by a newline.
                        addrazlrsql = "exec eip_united_role_relationInsProc " + usereader["ue_id"].ToString() + ",";

                        for (int j = 0; j < roleArray.Length; j++)
                        {
                            strsql = strsql + addrazlrsql + "'" + roleArray[j].ToString().Replace("'", "''") + "'\n  ";
                        }
                    }
                    // The reader is closed first because the connection cannot run another command
                    // while a reader is open on it.
                    usereader.Close();

                    mycom.CommandText = strsql;

                    // When no id matched, strsql is empty and ExecuteNonQuery throws, which leads
                    // to the save-failure alert.
                    mycom.ExecuteNonQuery();
                    mycom.Dispose();

                    conn.Close();
                    conn.Dispose();



                    Response.Write("<script language=javascript>");
                    Response.Write("	 opener.location.reload(\"index_role.aspx?mod_name=employeeright\");");
                    Response.Write("self.close();");
                    Response.Write("</script>");

                }
                catch
                {
                    Response.Write("<script language=javascript>alert('保存失败!');</script>");
                }
                finally
                {
                    // This closes the connection on both the success and failure paths.
                    conn.Close();
                }
            }
            else
            {

            }

        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }
    }
}
