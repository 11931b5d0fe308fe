/*
 * Marks documents as checked. After the session gate it reads mod_no and app_no, and on the first
 * load it reads the document ids from id or edid, passing each value through strFilter.
 * RightManager.ShowRightButton must grant the "check" right for the user and module; otherwise the
 * window alerts and closes. With the right, one batch runs eip_doc_infoChkProc on the whole id
 * list and logs a history row per id, then reloads the opener at index_kmpub.aspx and closes.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using priroren;

namespace ixrefen
{
	/// <summary>
	/// km_info_check 的摘要说明。
	/// </summary>
	public class km_info_check : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;



		/// <summary>
		/// Doubles single and double quotes and deletes the other listed sequences; "%20" is
		/// removed before "%", so it vanishes whole, e.g. "a%20b" gives "ab".
		/// </summary>
		private static string strFilter(string str)
		{
			str=str.Replace("'","''");
			str=str.Replace("\"","\"\"");
			str=str.Replace("&","");
			str=str.Replace("%20","");
			str=str.Replace("--","");
			str=str.Replace("==","");
			str=str.Replace("<","");
			str=str.Replace(">","");
			str=str.Replace("%","");
			return str;
		}
		/// <summary>
		/// 项目编号
		/// </summary>
		public   string  mod_no="";
		public   string  app_no="";

		protected void Page_Load(object sender, System.EventArgs e)
		{
			string  ue_id="";

			try
			{
				if ((bool)Session["login"] == true)
				{
					// ue_id is needed later for the right check and the history rows.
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

			if( Request["mod_no"] != null && !Request["mod_no"].Equals(""))    {
				mod_no = strFilter(Request["mod_no"].ToString());
			}
			if( Request["app_no"] != null && !Request["app_no"].Equals(""))    {
				app_no = strFilter(Request["app_no"].ToString());
			}
			
			if (this.Page.IsPostBack == false)
			{
			
				string delids="";
				string  cmds="";
			    //文档类型
				string  mod_name="";
				if( Request["mod_name"] != null && !Request["mod_name"].Equals(""))    {
					mod_name = Request["mod_name"].ToString();
				}
				if( Request["id"] != null && !Request["id"].Equals(""))    {
					delids = strFilter(Request["id"].ToString());
				}
				//取得编号
				if( Request["edid"] != null && !Request["edid"].Equals(""))    {
					// edid, when present, replaces any value taken from id.
					delids = strFilter(Request["edid"].ToString());
				}

				//判断核准权限
				RightManager lkr=new RightManager ();
				if(lkr.ShowRightButton (ue_id,app_no,mod_name,"check")==false)
				{
					Response.Write("<script>alert('您没有审核权限');self.close();</script>");
				}
				else
				{
					try
					{
						//创建当前数据链接对象
						priroren.larkADB odb=new priroren.larkADB();
						cmds="execute eip_doc_infoChkProc  '"+delids+"'; ";
						// Empty entries from stray commas are skipped, so "5,9," logs two history
						// rows, not three.
						string[] delia = delids.Split(new Char[]{','});
						for(int kkk=0;kkk<delia.Length;kkk++)
						{
							if(delia[kkk]!="")
								cmds=cmds+" insert into eip_doc_info_reader_history (edid,readerid,reader_date,remark) values ('"+delia[kkk].ToString()+"','"+ue_id.ToString()+"','"+System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"','审核'); ";
						}
						odb.tmpSQL=cmds;
						long k=odb.Execute();
						odb.closeDB();
						if(odb._errmsg != "")
						{
							Response.Write(odb._errmsg.ToString());
						}
						else
						{
							Response.Write("<script>");
							// The parameters are URL-encoded because they are placed in a query
							// string inside a script literal.
							Response.Write("\t opener.location.reload(\"index_kmpub.aspx?mod_name="+HttpUtility.UrlEncode(mod_name)+"&mod_no="+HttpUtility.UrlEncode(mod_no)+"&app_no="+HttpUtility.UrlEncode(app_no)+"\");");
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
