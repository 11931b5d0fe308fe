/*
 * Deletes a document attachment and logs the deletion in eip_doc_info_reader_history, using the
 * same session check, permission check and single-batch delete as km_info_doc_del.aspx.cs. The
 * local names differ from their request keys: app_no holds mod_name, mod_name holds edid and dtfid
 * holds id.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ixrefen
{
	/// <summary>
	/// km_info_doc_del 的摘要说明。
	/// </summary>
	public class km_info_doc_del : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			string ue_id="";
			try
			{
				if (((bool) Session["login"]) == false)
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
				else
				{
					ue_id = (string) Session["ue_id"];
				}
			}
			catch
			{
				Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;
			}
			if (!this.Page.IsPostBack)
			{
				string mod_name="";
				string sql="";
				string app_no="";
				string dtfid="";
				if (Request["mod_name"]!=null && !Request["mod_name"].Equals(""))
				{
					app_no=Request["mod_name"].ToString();
				}
				if (Request["id"]!=null && !Request["id"].Equals(""))
				{
					dtfid=Request["id"].ToString();
				}
				if (Request["edid"]!=null && !Request["edid"].Equals(""))
				{
					mod_name=Request["edid"].ToString();
				}
				// An empty edid (held in mod_name) requests the "add" permission and picks the
				// temp-file procedure; a non-empty one requests "edit" and picks the info-file
				// procedure.
				if (!new priroren.RightManager().ShowRightButton(ue_id,"",app_no,mod_name=="" ? "add" : "edit"))
				{
					Response.Write("<script>alert('您没有删除权限');self.close();</script>");
					return;
				}
				try
				{
					priroren.larkADB lkadb=new priroren.larkADB(); //声明数据库处理对象
					if (mod_name=="")
					{
						// dtfid keeps the raw request value, so its quotes are doubled at each
						// place it is concatenated into SQL.
						sql="execute eip_doc_temp_filesDelProc '"+dtfid.Replace("'","''")+"';";
					}
					else
					{
						sql="execute eip_doc_info_filesDelProc '"+dtfid.Replace("'","''")+"';";
					}
					// Prepending the declare and select puts the file-name lookup ahead of the
					// delete call, so the name is captured before the row is removed.
					sql="declare @filename nvarchar(256); select @filename=filename from eip_doc_info_files where difid ='"+dtfid.Replace("'","''")+"'; "+sql;
					// The timestamp comes from the web server's clock, formatted as yyyy-MM-dd
					// HH:mm:ss text, not from the database.
					sql=sql+"insert into eip_doc_info_reader_history (edid,readerid,reader_date,remark) values ('"+mod_name.ToString().Replace("'","''")+"','"+ue_id.ToString()+"','"+System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"','删除附件：'+@filename) ";
					lkadb.tmpSQL=sql;//赋SQL语句
					long recordcount=lkadb.Execute(); //执行语句
					lkadb.closeDB(); //关闭数据库连接
					if (lkadb._errmsg !="" )
					{
						Response.Write(lkadb._errmsg.ToString());
					}
					else
					{
						// On success the page sets the dialog's returnValue to an empty string and
						// closes itself; on a database error the window stays open and shows the
						// message.
						Response.Write("<script language=javascript>");
						Response.Write("window.returnValue=\"\";");
						Response.Write("window.close();</script>");
						Response.Write("</script>");
					}
				}
				catch (Exception e2)
				{
					Response.Write(e2.Message);
				}
	
			}
		}

		#region Web Form Designer generated code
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
