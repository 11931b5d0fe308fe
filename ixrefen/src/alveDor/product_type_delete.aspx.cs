/*
 * Deletes the product types listed in the id request value by calling eip_product_typeDelBatchProc
 * once, on the page's first load only. The same session gate as the other pages redirects to
 * login.aspx when the login flag is absent or false. On success the opener reloads at the product
 * type list and the window closes; otherwise larkADB's _errmsg or the exception text is written
 * out.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace alveDor
{
	/// <summary>
	/// product_type_delete 的摘要说明。
	/// </summary>
	public class product_type_delete : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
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
					if( Request["id"] != null && !Request["id"].Equals(""))    {
						id = Request["id"].ToString();
					}
					try
					{
						priroren.larkADB odb=new priroren.larkADB();
						// The list is passed as one string literal of already-quoted values: id
						// "3,7" becomes '''3'',''7''', which reaches the procedure as '3','7'.
						odb.tmpSQL="execute eip_product_typeDelBatchProc '''"+id.Replace("'","''''").Replace(",","'',''")+"'''";
						long i= odb.Execute();
						odb.closeDB();
						if(odb._errmsg != "")
						{
							Response.Write(odb._errmsg.ToString());
						}
						else
						{
							Response.Write("<script language=javascript>");
							Response.Write("\t opener.location.reload(\"index_parameter.aspx?mod_name=product_type\");");
							Response.Write("self.close();");
							Response.Write("</script>");
						}
					}
					catch(System.Exception  em)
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
