/*
 * Runs the review ("check") step on one or more news items for a logged-in user, sending anyone
 * without a login flag to login.aspx. mod_no and app_no are read through strFilter on every
 * request. On the first request the page asks RightManager whether the user may check in that
 * application and module. If so, it builds one SQL batch that calls the check procedure and logs a
 * reader-history row per id. On success it reloads the opener's listing with the same module
 * parameters and closes the window.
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
	/// km_note_check 的摘要说明。
	/// </summary>
	public class km_note_check : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		public string mod_no = "";
		public string app_no = "";

		/// <summary>
		/// 负责过滤中的非法字符,在参数传递过程中做安全过滤
		/// </summary>
		/// <param name="str">字符串</param>
		/// <returns>返回过滤后的字符串</returns>
		private static string strFilter(string str) 
		{ 
			// Quotes are doubled first and the listed tokens removed in order, so "a'b<c>" becomes
			// "a''bc". "%20" is removed whole before single "%", so "x%20y" becomes "xy" rather
			// than "x20y".
			str = str.Replace("'","''"); 
			str = str.Replace("\"","\"\"");
			str = str.Replace("&",""); 
			str = str.Replace("%20",""); 
			str = str.Replace("--",""); 
			str = str.Replace("==",""); 
			str = str.Replace("<",""); 
			str = str.Replace(">",""); 
			str = str.Replace("%",""); 
			return str; 
		} 
		protected void Page_Load(object sender, System.EventArgs e)
		{
			string userid="";
			try
			{
				// A missing login flag makes the unboxing cast throw, and the catch then redirects
				// just as a false flag does, only without the alert.
				if (!(bool)Session["login"])
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
				userid=(string)Session["ue_id"];
			}
			catch
			{
				Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;
			}

			if (Request["mod_no"]!=null&&!Request["mod_no"].Equals(""))
			{
				mod_no = strFilter(Request["mod_no"].ToString());
			}
			if (Request["app_no"]!=null&&!Request["app_no"].Equals(""))
			{
				app_no = strFilter(Request["app_no"].ToString());
			}

			if (!this.Page.IsPostBack)
			{
				string idstr ="";
				string sqlstr = "";
				string mod_name="";
				if (Request["mod_name"]!=null&&!Request["mod_name"].Equals(""))
				{
					mod_name = Request["mod_name"].ToString();
				}
				if (Request["id"]!=null&&!Request["id"].Equals(""))
				{
					 idstr =Request["id"].ToString();
				}      
				// When both parameters are given, edid wins over id because it is read second.
				if (Request["edid"]!=null&&!Request["edid"].Equals(""))
				{
					idstr =Request["edid"].ToString();
				}

				priroren.RightManager lkdb;
				lkdb = new priroren.RightManager();
			
				if (!lkdb.ShowRightButton(userid,app_no,mod_name,"check"))
				{
					Response.Write("<script>alert('您没有审核权限');self.close();</script>");
				}
				else
				{
					try
					{

						priroren.larkADB adb;
						adb= new priroren.larkADB();


						// The whole comma-separated id string goes to the procedure as one quoted
						// argument. The loop below splits it so that each non-empty id gets its
						// own history insert in the same batch; for example, "5,,7" gives inserts
						// for 5 and 7.
						sqlstr=  "execute eip_news_infoChkProc  '"  + idstr.Replace("'","''") + "'" ;

						String[] edid = idstr.Split(',');
		            	
						for (int i=0;i<edid.Length;i++)
						{
							if (edid[i]!="")
							{
								sqlstr=sqlstr + "" 
									+ " insert into eip_news_info_reader_history (edid,readerid,reader_date,remark) values ('"
									+ edid[i].ToString().Replace("'","''") + "','"
									+ userid.ToString().Replace("'","''") + "','"
									+ System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','审核'); "
									+ "";
							}

						}

						adb.tmpSQL =sqlstr;
						long count =adb.Execute();
						adb.closeDB();
						
						// The count returned by Execute is not used; success is judged only by
						// _errmsg being empty after the call.
						if (adb._errmsg!="")
						{
							Response.Write(adb._errmsg.ToString());
						}
						else
						{
							Response.Write("<script>"
								+"\t opener.location.reload(\"index_kmnote.aspx?mod_name="+HttpUtility.UrlEncode(mod_name)+"&mod_no="+HttpUtility.UrlEncode(mod_no)+"&app_no="+HttpUtility.UrlEncode(app_no)+"\");"
								+"self.close();" 
								+"</script>");
						}

					}
					catch (Exception er)
					{
						Response.Write(er.Message);
					}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
