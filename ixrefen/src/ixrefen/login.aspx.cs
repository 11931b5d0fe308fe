/*
 * Checks a posted login name and password against employees first and dealers second. On a match
 * it fills the session values that other pages read, such as login and ue_id, and then redirects
 * to index.aspx. A failed match or any exception sets the public message field instead.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ixrefen
{
    /// <summary>
    /// 登录：员工查 eip_united_employee_view，经销商查 eip_dealer_info
    /// </summary>
    public class login : System.Web.UI.Page
    {
        protected HtmlForm form1;
        public string message = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only a postback carries credentials, so the first GET does nothing.
            if (!Page.IsPostBack) return;
            string login_name = Request["login_name"] ?? "";
            // The password is compared as its MD5 hash in the hex text form this method returns,
            // so stored passwords must use the same form.
            string password = FormsAuthentication.HashPasswordForStoringInConfigFile(Request["password"] ?? "", "MD5");
            try
            {
                using (SqlConnection sqlcon = new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]))
                {
                    sqlcon.Open();
                    SqlCommand cmd = new SqlCommand("select ue_id,employee_name,department_name,employee_name as employee from eip_united_employee_view where login_name=@login_name and password=@password", sqlcon);
                    cmd.Parameters.AddWithValue("@login_name", login_name);
                    cmd.Parameters.AddWithValue("@password", password);
                    DataTable dt = new DataTable();
                    new SqlDataAdapter(cmd).Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        // The dealer query reuses the command and its parameters and aliases its
                        // columns to the employee names. Fill therefore appends into the same
                        // table shape, and the session code below works for both kinds of user.
                        cmd.CommandText = "select diid as ue_id,dealername as employee_name,'经销商' as department_name,dealername as employee from eip_dealer_info where loginname=@login_name and password=@password";
                        new SqlDataAdapter(cmd).Fill(dt);
                    }
                    if (dt.Rows.Count == 0)
                    {
                        message = "用户名或密码错误!";
                        return;
                    }
                    DataRow dr = dt.Rows[0];
                    Session["login"] = true;
                    Session["ue_id"] = dr["ue_id"].ToString();
                    Session["login_name"] = login_name;
                    Session["employee_name"] = dr["employee_name"].ToString();
                    Session["department_name"] = dr["department_name"].ToString();
                    Session["employee"] = dr["employee"].ToString();
                }
                // Passing endResponse false avoids the ThreadAbortException that the catch below
                // would otherwise receive; the redirect is issued after the using block has closed
                // the connection.
                Response.Redirect("index.aspx", false);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
