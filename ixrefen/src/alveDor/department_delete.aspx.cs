/*
 * Handles a request that deletes departments. The session login flag is checked first, and the
 * rest runs only on a first (non-postback) load. That load passes the id query value to
 * EipDepartment.DeleteBatch, then writes script that reloads the window that opened this one and
 * closes this window. If deletion throws, the exception message is written instead of that script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

//Eip
using priroren;
using priroren.Orgnize;
using priroren.Orgnize.EipUnited;
using System.Data.SqlClient;

namespace alveDor
{
    /// <summary>
    /// 部门管理部门删除 .
    /// </summary>
    public class department_delete : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The cast throws when the session has no login entry, so that case goes to the
                // catch below, which redirects without showing the alert.
                if (!((bool)Session["login"]))
                {
                    // Both scripts target the parent frame, so the whole frameset goes to the
                    // login page, not just this frame.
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

            #region 删除部门

            if (!this.Page.IsPostBack)
            {
                string department_no = "";
                // When id is missing or empty, department_no stays an empty string and DeleteBatch
                // is still called with it.
                if ((Request["id"] != null) && !(Request["id"].Equals("")))
                {
                    department_no = Request["id"].ToString();
                }
                try
                {
                    EipDepartment eipDepartment = new EipDepartment();
                    try
                    {
                        eipDepartment.DeleteBatch(department_no);
                    }
                    finally
                    {
                        // Dispose sits in finally so the object is released even when DeleteBatch
                        // throws. The exception then reaches the outer catch, and the reload and
                        // close script is skipped.
                        eipDepartment.Dispose();
                    }
                    Response.Write("<script language=javascript>");
                    Response.Write("\t opener.location.reload(\"index_role.aspx?mod_name=dptname\");");

                    Response.Write("self.close();");
                    Response.Write("</script>");

                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }

            }

            #endregion
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit raises the Init event; its body is empty
            // here.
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
