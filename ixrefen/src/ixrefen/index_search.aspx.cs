/*
 * Checks the session and copies the mod_no, mod_name and app_no request values into public fields,
 * which stay empty when the request lacks them. Unlike most pages here it also requires a
 * non-empty ue_id in the session before continuing. No database work happens in this class.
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
	/// index_search 的摘要说明。
	/// </summary>
	public class index_search : System.Web.UI.Page
	{
		public   string  mod_no="";
		public   string  app_no="";
		public   string  mod_name="";

		/// <summary>
		/// Removes quotes, backslashes, both question marks, semicolons and the other listed
		/// sequences rather than escaping them. Order matters: "&amp;apos;" and "%20" must go
		/// before "&amp;" and "%", or fragments like "apos;" and "20" would remain.
		/// </summary>
		private static string strFilter(string str)
		{
			
			str=str.Replace("'","");
			str=str.Replace("\"","");
			str=str.Replace(@"\","");
			str=str.Replace(@"?","");
			str=str.Replace(@"？","");
			str=str.Replace(@";","");
			

			str=str.Replace("&apos;","");
			str=str.Replace("&","");
			str=str.Replace("%20","");
			str=str.Replace("--","");
			str=str.Replace("==","");
			str=str.Replace("<","");
			str=str.Replace(">","");
			str=str.Replace("%","");
			return str;
		}
		protected void Page_Load(object sender, System.EventArgs e)
		{
			string  ue_id="";

			try
			{
				if ((bool)Session["login"] == true)
				{
					// A missing ue_id casts to null, which is not equal to "", so it passes this
					// check and ue_id ends up null.
					if((string)Session["ue_id"]=="")
					{
						Response.Write ("<script language=javascript>alert('请重新登陆!');</script>");
						Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
						return;
					}
					ue_id=(string)Session["ue_id"];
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
			if( Request["mod_no"] != null && !Request["mod_no"].Equals(""))    {
				// Only mod_no is trimmed.
				mod_no = Request["mod_no"].ToString().Trim();
			}
			if( Request["mod_name"] != null && !Request["mod_name"].Equals(""))    {
				mod_name = Request["mod_name"].ToString();
			}
			if( Request["app_no"] != null && !Request["app_no"].Equals(""))    {
				app_no = Request["app_no"].ToString();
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
