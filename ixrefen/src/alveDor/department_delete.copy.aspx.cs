/*
 * Deletes the departments named by the id query value on a first (non-postback) load after
 * checking the session login flag. On success it writes script that reloads the opener and closes
 * this window. On failure it writes the exception message.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using priroren.Orgnize.EipUnited;

namespace alveDor
{
	/// <summary>
	/// department_delete 的摘要说明。
	/// </summary>
	public class department_delete : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// The empty true branch lets a valid login fall through. A missing session entry
				// makes the cast throw, which sends the request to the catch and the login page
				// without an alert.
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
				if (this.Page.IsPostBack == false)
				{
					string id = "";
					// A missing or empty id leaves id as an empty string, which DeleteBatch still
					// receives.
					if( Request["id"] != null && !Request["id"].Equals(""))    {
						id = Request["id"].ToString();
					}
					try
					{
						priroren.Orgnize.EipUnited.EipDepartment eipu =new priroren.Orgnize.EipUnited.EipDepartment();
						try
						{
							eipu.DeleteBatch(id);
						}
						finally
						{
							// Release happens in finally, so a throwing DeleteBatch still disposes
							// the object before the outer catch writes the message.
							eipu.Dispose();
						}
						Response.Write("<script language=javascript>");
						Response.Write("\t opener.location.reload(\"index_role.aspx?mod_name=dptname\");");
						Response.Write("self.close();");
						Response.Write("</script>");
					}
					catch(Exception em)
					{
						Response.Write(em.Message);
					}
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
		}
		#endregion
	}
}
