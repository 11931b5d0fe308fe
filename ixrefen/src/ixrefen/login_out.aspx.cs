/*
 * Logs the user out by nulling the session keys, abandoning the session, and then closing the
 * browser window through script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ixrefen
{
    public class login_out : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // With "login" set to null, the other pages' unboxing of it throws, and their catch
            // blocks send the user to login.aspx.
            Session["login"] = null;
            Session["login_name"] = null;

            Session["ue_id"] = null;

            Session["employee_name"] = null;
            Session["department_name"] = null;
            // Abandon ends the session once this request finishes, so a later request gets a
            // fresh, empty session.
            Session.Abandon();
            // Setting opener to null before close lets the script close the parent window.
            Response.Write("<script language=javascript>parent.opener=null;parent.window.close();</script>");
        }
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
        }
    }
    
}
