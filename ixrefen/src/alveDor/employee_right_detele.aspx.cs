/*
 * Deletes the role relation identified by the "id" query value by running a stored procedure, then
 * reloads the window that opened this popup and closes the popup. The session login flag is
 * checked first, and the delete runs only on the first request, not on postbacks.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace alveDor
{
    public class employee_right_delete : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Unboxing a missing Session["login"] to bool throws, so the catch below sends the
                // parent frame to login.aspx without showing the alert.
                if (!(bool)Session["login"])
                {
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
            if (!this.Page.IsPostBack)
            {
                string id = "";
                // When "id" is absent or empty, id stays "" and the procedure is still called with
                // an empty string.
                if (Request["id"] != null && !Request["id"].Equals(""))
                {
                    id = Request["id"].ToString();
                    
                }
                try
                {

                    string strconn = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
                    ;
                    System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection();

                    conn.ConnectionString = strconn;
                    // The inner finally closes and disposes the connection even when
                    // ExecuteNonQuery throws; that exception then reaches the outer catch.
                    try
                    {
                    conn.Open();

                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = "exec eip_united_role_relationDelProc @id";
                    cmd.Parameters.AddWithValue("@id", id.ToString());
                    cmd.ExecuteNonQuery();

                    cmd.Dispose();
                    }
                    finally
                    {
                    conn.Close();
                    conn.Dispose();
                    }



                    // The script refreshes the opener and closes the popup; it is skipped on any
                    // exception, because the catch writes only the message.
                    Response.Write("<script language=javascript>");

                     Response.Write("	 opener.location.reload(\"index_role.aspx?mod_name=employeeright\");");


                    Response.Write("self.close();");
                    Response.Write("</script>");
                }
                catch (Exception ee)
                {
                    Response.Write(ee.Message);
                }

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
