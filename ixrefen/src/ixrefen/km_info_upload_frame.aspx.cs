/*
 * After the usual session check, copies the flag, mod_name and edid request values into public
 * fields unchanged; a value the request omits stays an empty string. The page does nothing else.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace ixrefen
{
	/// <summary>
	/// km_info_upload_frame 的摘要说明。
	/// </summary>
	public class km_info_upload_frame : System.Web.UI.Page
	{
		public string ue_id="";
		public string mod_name="";
		public string flag="";
		public string edid="";
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// A missing or non-bool login entry makes the cast throw; the catch redirects the
				// parent frame to login.aspx without showing the alert.
				if ((bool)Session["login"] == true)
				{

				}
				else
				{
					Response.Write ("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
			}
			catch{
				Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;
			}
			//在此处放置用户代码以初始化页面
			if( Request["flag"] != null && !Request["flag"].Equals(""))    {
				flag = Request["flag"].ToString();
			}
			if( Request["mod_name"] != null && !Request["mod_name"].Equals(""))    {
				mod_name = Request["mod_name"].ToString();
			}
			if( Request["edid"] != null && !Request["edid"].Equals(""))    {
				edid = Request["edid"].ToString();
			}
		}

		#region Web Form 设计器生成的代码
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
