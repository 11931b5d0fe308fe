/*
 * Logs the user out: it clears the login-related session keys, abandons the session and writes
 * script that sends the parent frame to login.aspx.
 */
using System;


namespace ixrefen
{
	/// <summary>
	/// login_close 的摘要说明。
	/// </summary>
	public class login_close : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
            // The keys are cleared at once, so any later code in this request finds them empty.
            // Abandon only ends the session after the request completes.
            Session["login"]=null;
            Session["login_name"]=null;
            Session["ue_id"]=null;
            Session["employee_name"]=null;
            Session["department_name"]=null;
            Session["larkValidateCode"]=null;

            Session.Abandon();

			Response.Write("<script language=javascript>parent.location='login.aspx';</script>");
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
