/*
 * Deletes the product types listed in the id request value, but only for a logged-in session, by
 * running a batch-delete stored procedure through priroren.larkADB. On success it reloads the
 * opener's list and closes its own window; otherwise it writes the error text.
 */
namespace alveDor
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	/// <summary>
	/// product_type_delete 的摘要说明。
	/// </summary>
	public class product_type_delete : System.Web.UI.Page
	{

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// A missing session value makes the cast throw, so the catch below redirects
				// without the alert.
				if( !(bool)Session["login"] )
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

			if (!this.Page.IsPostBack) 
			{
				string id="";		//ID  多个id以逗号分隔
				if (Request["id"]!=null&&!Request["id"].Equals(""))
				{
					id = Request["id"].ToString().Replace("'", ""); 
				}

				//删除
				try
				{
	
					priroren.larkADB m_dba=new priroren.larkADB();		
					// Each comma becomes '','', so id "3,7" yields execute
					// eip_product_typeDelBatchProc '''3'',''7''', which passes one string argument
					// listing the quoted ids.
					m_dba.tmpSQL="execute eip_product_typeDelBatchProc '''" + id.Replace(",","'',''") + "'''";
	
					long merror=m_dba.Execute();
					m_dba.closeDB( );
					
					// Database errors surface through _errmsg, which is still read after closeDB.
					if (m_dba._errmsg!="")
					{
						Response.Write(m_dba._errmsg.ToString());
					}
					else
					{
						Response.Write("<script language=javascript>");
						Response.Write("\t opener.location.reload(\"index_parameter.aspx?mod_name=product_type\");");
						Response.Write("self.close();");
						Response.Write("</script>");
					}
				}
				catch(Exception e1)
				{
					Response.Write(e1.Message);
				}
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

		}
		#endregion
	}
}
