/*
 * Deletes a batch of products. It first checks the session login. It then turns the
 * comma-separated id query value into a quoted list and passes it to a stored procedure through
 * larkADB. On success it writes script that reloads the opener's product list and closes this
 * window.
 */
using System;
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;
using priroren;
namespace alveDor
{
	/// <summary>
	/// product_delete 的摘要说明。
	/// </summary>
	public class product_delete : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			try
			{
				// A missing login entry makes the cast to bool throw, so the catch below also
				// sends the user to the login page.
				if ((bool)Session["login"]==false) 
				{
					Response.Write ("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}		
			}
			catch
			{
				Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
				return; 
			}
			
			if(!this.Page.IsPostBack)
			{
				string	p_User_Length="";
				if(Request["id"]!=null && !Request["id"].Equals(""))
				{
					p_User_Length=Request["id"].ToString().Replace("'","");
				}


				try
				{
				//产品删除
					larkADB p_ClsADB=new larkADB();
					// Example: id "3,7" gives execute eip_product_infoDelBatchProc '''3'',''7''',
					// so the procedure receives the single string '3','7'. With no id the
					// procedure receives two quote characters.
					p_ClsADB.tmpSQL="execute eip_product_infoDelBatchProc '''"+p_User_Length.Replace(",","'',''")+"'''";
					long p_Return=p_ClsADB.Execute();
					p_ClsADB.closeDB();

					// A non-empty _errmsg is written to the page as it is, and the opener is then
					// not reloaded.
					if(p_ClsADB._errmsg!="")
					{
						Response.Write(p_ClsADB._errmsg.ToString());
					}
					else
					{
						Response.Write ("<script language=javascript>");
						Response.Write ("\t opener.location.reload(\"index_parameter.aspx?mod_name=product\");");
						Response.Write ("self.close();");
						Response.Write ("</script>");
					}
				}
				catch(Exception p_e)
				{
					Response.Write(p_e.Message);
				}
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

		}
		#endregion
	}
}
