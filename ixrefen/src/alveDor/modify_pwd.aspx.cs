/*
 * Lets a logged-in user change their password from a web form post. Page_Load first checks the
 * session login flag and sends the parent window to login.aspx if it fails. On postback it
 * compares the two submitted password fields and, if they match, hashes the value and updates the
 * password column. The department name in session decides whether the employee table or the dealer
 * table is updated. Both use the session's ue_id as the key.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace alveDor
{
    public class modify_pwd : System.Web.UI.Page
    {
        protected HtmlForm frmArea;
        public string employee_no="";
        public string ue_id="";
        public string login_name="";
        public string employee_name="";
        public string mail="";
        public string password2="";
        public string password1="";
        public string flag="";
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing "login" entry makes this cast throw, which the catch below handles as
                // a logged-out user.
                if (!(bool)Session["login"])
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
            }
            catch
            {
                // This path redirects without the alert, for example when no session value exists.
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }

            this.employee_name = (string)Session["employee_name"];
            this.login_name = (string)Session["login_name"];
            this.ue_id = (string)Session["ue_id"];

        if (Page.IsPostBack)
        {
            // A missing or empty field leaves password1 as "", so an empty submission is treated
            // like any other value.
            if (Request["password1"]!=null && !Request["password1"].Equals(""))
            {
                password1 = Request["password1"].ToString();
            }

            if (Request["password2"]!=null && !Request["password2"].Equals(""))
            {
                password2 = Request["password2"].ToString();
            }

            // Two empty fields compare equal, so the update still runs, with the hash of an empty
            // string.
            if (password1!=password2)
            {
                Response.Write("<script language=javascript>alert(\"两次输入的密码不相通请重新输入!\");history.go(-1);</script>");
            }
            else
            {
                try
                {
                    SqlConnection sqlcon = new SqlConnection();
                    string ConnectionString = ConfigurationManager.AppSettings["ConnectionString"];
                    sqlcon.ConnectionString = ConnectionString;
                    sqlcon.Open();
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = sqlcon;
                    cmd.CommandType = CommandType.Text;

                    // The hash, not the plain text, is what reaches either table.
                    password1 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password1, "MD5");
                    // Only this exact department name selects the dealer table, whose key column
                    // diid is matched against the same session ue_id.
                    if ((string)Session["department_name"] != "经销商")
                    {
                        cmd.CommandText = "update eip_united_employee set password =@password where ue_id=@ue_id";
                    }
                    else
                    {
                        cmd.CommandText = "update eip_dealer_info set password =@password where diid=@ue_id";
                    }
                    cmd.Parameters.AddWithValue("@password", password1);
                    cmd.Parameters.AddWithValue("@ue_id", (object)ue_id ?? DBNull.Value);

                    // The affected row count is not checked, so the success alert appears even
                    // when no row matched.
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                    sqlcon.Close();
                    sqlcon.Dispose();
                    sqlcon = null;

                    Response.Write("<script language=javascript>");
                    Response.Write("alert(\"密码修改成功!\");");
                    Response.Write("self.close();");
                    Response.Write("</script>");
                }
                catch (Exception ex)
                {
                    // Any failure in opening, hashing or updating writes the exception text in
                    // place of the success script.
                    Response.Write(ex.Message);
                }                
            }
        }
        }

        /// <summary>
        /// Load is hooked up here, so Page_Load runs only through this handler.
        /// </summary>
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
