/*
 * Requires a logged-in session with a non-empty ue_id, then copies mod_no (trimmed), mod_name and
 * app_no from the request into public fields. A failed check writes script that sends the parent
 * frame to login.aspx and stops. InitializeComponent, called from OnInit before the base init,
 * attaches Page_Load to Load.
 */
using System;
using System.Data.SqlClient;

namespace ixrefen
{
	/// <summary>
	/// index_search 的摘要说明。
	/// </summary>
	public class index_search : System.Web.UI.Page
	{
		//字段部分
		public string mod_no="";
		public string app_no="";
		public string mod_name="";
        #region "私有函数：strFilter——过滤字符串"
        /// <summary>
        /// 过滤字符串
        /// </summary>
        private static string strFilter(string str)
        {
            str = str.Replace("'", "");
			str = str.Replace("\"", "");
			str = str.Replace("\\", "");
			str = str.Replace("?", "");
			str = str.Replace("?", "");
			str = str.Replace(";", "");
			str = str.Replace("&apos;", "");
			str = str.Replace("&", "");
			str = str.Replace("%20", "");
			str = str.Replace("--", "");
			str = str.Replace("==", "");
			str = str.Replace("<", "");
			str = str.Replace(">", "");
			str = str.Replace("%", "");

            return str;
        }
        #endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string sId = "";
            try
            {
                // A missing login entry makes the cast throw, and the catch sends the user to
                // login.aspx.
                if (!((bool)Session["login"]))
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                else
                {
                    // An absent ue_id is null rather than "", so it passes this test and sId
                    // becomes null.
                    if ((string)Session["ue_id"] == "")
                    {
                        Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                        Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                        return;
                    }
                    else
                    {
                        sId = (string)Session["ue_id"];
                    }
                }
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }

            if (Request["mod_no"] != null && !(Request["mod_no"].Equals("")))
            {
                // Only mod_no is trimmed; the other two values are kept exactly as posted.
                mod_no = Request["mod_no"].ToString().Trim();
            }

            if (Request["mod_name"] != null && !(Request["mod_name"].Equals("")))
            {
                mod_name = Request["mod_name"].ToString();
            }

            if (Request["app_no"] != null && !(Request["app_no"].Equals("")))
            {
                app_no = Request["app_no"].ToString();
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
