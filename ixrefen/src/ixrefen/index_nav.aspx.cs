/*
 * Guards the navigation frame and forwards known module names to their pages. Page_Load first
 * requires a true login flag and a non-empty ue_id in session; otherwise it alerts and sends the
 * parent window to login.aspx. On the first request it reads mod_no, app_no and mod_name,
 * redirects km_all to the tree list and km_seach to the search page, and passes all three values
 * on.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace ixrefen
{
	/// <summary>
	/// index_nav 的摘要说明。
	/// </summary>
	public class index_nav : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;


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

		protected void Page_Load(object sender, System.EventArgs e)
		{
            string uid = "";//设置用户ID

            //=========================
            //权限控制
            //=========================
            try
            {
                // Any cast failure here, such as a missing login entry, is caught below and also
                // ends at login.aspx, but without the alert.
                if (!(bool)Session["login"])
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                else
                {
                    // A null ue_id is not equal to "", so it passes this check and uid becomes
                    // null.
                    if (((string)Session["ue_id"]) == "")
                    {
                        Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                        Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                        return;
                    }
                    else
                    {
                        uid = (string)Session["ue_id"];
                    }
                }
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }

            // Redirects happen only on the initial request; a postback renders the page without
            // forwarding.
            if (!Page.IsPostBack)
			{
                string mod_name = "";
                string mod_no = "";
                string app_no = "";
                string url = Request.Path + "?" + Request.QueryString.ToString();

                if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
                {
                    mod_no = Request["mod_no"].ToString();
                }
                if (Request["app_no"] != null && !Request["app_no"].Equals(""))
                {
                    app_no = Request["app_no"].ToString();
                }
               
                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                {
                    mod_name = Request["mod_name"];
                    // Values other than the two cases fall through, so the page renders normally.
                    switch (mod_name.ToString())
                    {
                        //浏览
                        case "km_all":
                            // treetype=11 is fixed for the browse view. Response.Redirect with one
                            // argument ends the response, so the break is not reached.
                            Response.Redirect("tree/index_km_list.aspx?treetype=11&app_no=" + app_no.ToString() + "&mod_name=" + mod_name.ToString()+"&mod_no="+mod_no.ToString());
                            break;
                        //搜索
                        case "km_seach":
                            Response.Redirect("index_search.aspx?app_no=" + app_no.ToString() + "&mod_name=" + mod_name.ToString() + "&mod_no=" + mod_no.ToString());
                            break;
                    }
                    
                }

				
			}
		}
        
	}
}
