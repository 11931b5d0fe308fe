/*
 * Deletes one row from eip_united_application_model_right, matched by amrid, on a non-postback
 * request from a logged-in session. It then sends the browser to app_mod_add.aspx in update mode
 * for the module given by mod_no. Errors that larkADB reports through _errmsg are written out and
 * stop the redirect.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace ixrefen
{
    /// <summary>
    /// app_mod_role_del 的摘要说明。
    /// </summary>
    public class app_mod_role_del : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Page_Load runs because InitializeComponent attaches it to Load.
        /// </summary>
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A missing or non-bool login entry throws here, and the catch redirects to
                // login.aspx without the alert.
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

            // Only a first request deletes; a postback does nothing.
            if (!this.Page.IsPostBack)
            {
                string id = "";
                string mod_no = "";
                if (Request["id"] != null && !Request["id"].Equals(""))
                {
                    id = Request["id"].ToString();
                }
                if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
                {
                    mod_no = Request["mod_no"].ToString();
                }
                try
                {
                    priroren.larkADB galnoro = new priroren.larkADB();
                    //删除语句
                    galnoro.tmpSQL = "delete from eip_united_application_model_right   where amrid='" + id.ToString().Replace("'", "''") + "'";
                    galnoro.Execute();
                    // A non-empty _errmsg stops the method before the redirect script is written.
                    if (galnoro._errmsg != "") { Response.Write(galnoro._errmsg); return; }

                    Response.Write("<script language=javascript>");
                    // mod_no is URL-encoded, so a space becomes + in the query string.
                    Response.Write("\t window.location=\"app_mod_add.aspx?flag=update&id=" + HttpUtility.UrlEncode(mod_no.ToString()) + "\";");
                    Response.Write("</script>");
                }
                catch (Exception ee)
                {
                    // Only the exception message is written, not the stack trace.
                    Response.Write(ee.Message);

                }

            }


        }




    }
}
