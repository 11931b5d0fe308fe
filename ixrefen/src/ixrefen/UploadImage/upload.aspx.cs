/*
 * Guards an image-upload page behind the session login flag and, for signed-in users, copies the
 * ArchieveNo and DType request values into public fields that start as empty strings.
 */
namespace ixrefen.UploadImage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	/// upload 的摘要说明。
	/// </summary>
	public class Upload : System.Web.UI.Page
	{
		public string DType="";
		public string ArchieveNo="";
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// A missing or non-bool login entry makes this cast throw, so the catch sends the
				// parent frame to the login page without showing the alert.
				if( !(bool)Session["login"] )
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='../login.aspx';</script>");
					return;
				}
			}
			catch
			{
				Response.Write("<script language=javascript>parent.location.href='../login.aspx';</script>");
				return;
			}
			if (Request["ArchieveNo"]!=null&&!Request["ArchieveNo"].Equals(""))
			{
				ArchieveNo = Request["ArchieveNo"].ToString();
			}
			if (Request["DType"]!=null&&!Request["DType"].Equals(""))
			{
				DType=Request["DType"].ToString();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
