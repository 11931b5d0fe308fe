/*
 * On a first, non-postback request, this deletes applications in one DeleteBatch call using the id
 * request value. The same session login check is done first. On success it reloads the opener's
 * app list and closes the window.
 */
using System;

namespace priroren
{
    /// <summary>
    /// app_delete 的摘要说明。
    /// </summary>
    public class app_delete : System.Web.UI.Page
    {

        protected void Page_Load(object sender, System.EventArgs e)
        {

            try
            {
                if (!((bool)Session["login"]))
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
            // Postbacks do nothing beyond the login check.
            if (!this.Page.IsPostBack)
            {
                string sId = "";
                // A missing or empty id leaves sId as "", and DeleteBatch is still called with
                // that value.
                if (Request["id"] != null && !(Request["id"].Equals("")))
                {
                    sId = Request["id"].ToString();
                }

                try
                {
                    priroren.Orgnize.EipUnited.EipApplication eipDpt = new priroren.Orgnize.EipUnited.EipApplication();

                    eipDpt.DeleteBatch(sId);

                    Response.Write("<script language=javascript>");
                    Response.Write("\t opener.location.reload(\"index_role.aspx?mod_name=app\");");
                    Response.Write("self.close();");
                    Response.Write("</script>");
                }
                catch (Exception Exc)
                {
                    // A failure writes only the exception message, so the window stays open and
                    // the opener is not reloaded.
                    Response.Write(Exc.Message.ToString());

                }
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
