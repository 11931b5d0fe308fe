/*
 * Shows one published item and its attachments. Page_Load filters the navigation parameters and
 * asks RightManager whether the user may check items. It then opens one SqlConnection and runs
 * queries in order on a single SqlCommand: a visibility test, the item record, the parameter name
 * list, attachments, readers, and finally a history insert recording the read. Results go into the
 * public string fields as plain values or ready-made HTML fragments. Any SystemException closes
 * the connection and writes its message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient ;
using priroren;
using System.Web.Mail;

namespace ixrefen
{
	/// <summary>
	/// km_note_detail 的摘要说明。
	/// </summary>
	public class km_note_detail : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm frmArea;
		
		public   string  mod_name="";
		/// <summary>
		/// edid is first the filtered request value and is then replaced by the stored one when the
		/// item is found.
		/// </summary>
		public   string  edid="";
		public   string  flag="";
		public   string  dtfid="";

		///发布信息
		public   string  subject="";
		public   string  safe_level="";
		public   string  safe_level_list="";
		public   string  reader_listid="";
		public   string  reader_listname="";
		public   string  km_info_listdoc="";
		public string ue_id="";
		public   string  mod_no="";
		public   string  app_no="";
		public string listsafe_level="";
		public string skiptype = "";
		public string pubdate = "";
		public string publisher = "";
		public string publish_info = "";
		public string content = "";
		/// <summary>
		/// True when the user has the check right and the item's status is not "1".
		/// </summary>
		public bool showcheckbtn = false;
		public string discuss_list = "";
		
		/// <summary>
		/// Doubles quotes and deletes the other listed sequences; "%20" goes before "%", so "a%20b"
		/// becomes "ab".
		/// </summary>
		static string strFilter(string str)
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
		/// strHtml encodes text for the attachment links; strEnHtml decodes the stored document
		/// text for display.
		/// </summary>
		static string strHtml(string str)
		{
			str = System.Web.HttpUtility.HtmlEncode(str);
			return str;
		}
		static string strEnHtml(string str)
		{
			str = System.Web.HttpUtility.HtmlDecode(str);
			return str;
		}


		protected void Page_Load(object sender, System.EventArgs e)
		{
			string ue_id="";

			try
			{
				if ((bool)Session["login"] == true)
				{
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
			if( Request["skiptype"] != null && !Request["skiptype"].Equals(""))    {
				skiptype = strFilter(Request["skiptype"].ToString());
			}

			if( Request["flag"] != null && !Request["flag"].Equals(""))    {
				flag = strFilter(Request["flag"].ToString());
			}
			if( Request["mod_no"] != null && !Request["mod_no"].Equals(""))    {
				mod_no = strFilter(Request["mod_no"].ToString());
			}
			if( Request["app_no"] != null && !Request["app_no"].Equals(""))    {
				app_no = strFilter(Request["app_no"].ToString());
			}
			//文档类型
			if( Request["modname"] != null && !Request["modname"].Equals(""))    {
				mod_name = strFilter(Request["modname"].ToString());
			}
			//取得编号
			if( Request["edid"] != null && !Request["edid"].Equals(""))    {
				edid = strFilter(Request["edid"].ToString());
			}

			//判断核准权限
			RightManager lkr=new RightManager ();
			if(lkr.ShowRightButton (ue_id,app_no,mod_name,"check")==true)
			{
				showcheckbtn=true;
			}
			SqlConnection cn = null;

			try
			{

				if( Request["subject"] != null && !Request["subject"].Equals(""))    {
					subject = strFilter(Request["subject"].ToString());
				}
				if( Request["safe_level"] != null && !Request["safe_level"].Equals(""))    {
					safe_level =Request["safe_level"].ToString();
				}
				if( Request["safe_level_list"] != null && !Request["safe_level_list"].Equals(""))    {
					safe_level_list =Request["safe_level_list"].ToString();
				}
				if( Request["reader_listid"] != null && !Request["reader_listid"].Equals(""))    {
					reader_listid =Request["reader_listid"].ToString();
				}
				if( Request["reader_listname"] != null && !Request["reader_listname"].Equals(""))    {
					reader_listname  = Request["reader_listname"].ToString();
				}
				if( Request["dtfid"] != null && !Request["dtfid"].Equals(""))    {
					dtfid = Request["dtfid"].ToString();
				}
				// The connection string is read from the ConnectionString app setting.
				string vConnStr=System.Configuration.ConfigurationManager.AppSettings ["ConnectionString"];
				cn = new SqlConnection();
				cn.ConnectionString=vConnStr;
				cn.Open();
				SqlCommand cmd = new SqlCommand();
				cmd.Connection=cn;
				SqlDataReader myr;
					//判断有无查看权限
					string cmds="";
						// A row exists when the user owns the item, is listed in readerlist, or
						// safe_level is 111. readerlist is matched as ",id,", so id 3 does not
						// match an entry 33.
						cmds="SELECT edid FROM eip_news_info_view  where edid='"+edid.ToString()+"' and ((ue_id ='"+ue_id.ToString()+"' or readerlist like '%,"+ue_id.ToString()+",%') or safe_level  =111)";
						cmd.CommandText=cmds;
						cmd.CommandType=CommandType.Text;
						myr=cmd.ExecuteReader();
						if(myr.Read()) 
						{
						
						}
						else
						{
							// User id "33" is never refused here; every other user without a row
							// gets an alert, and the window closes.
							if(ue_id!="33")
							{
								Response.Write("<script>alert('您没有查看权限');self.close();</script>");
								// This early return skips the cleanup at the end, so the reader,
								// command and connection are released here.
								myr.Close();
								myr.Dispose();
								cmd.Dispose();
								cmd = null;
								cn.Close();
								cn.Dispose();
								cn = null;
								return;
							}
						}
					// Each reader is closed before the next ExecuteReader, since by default one
					// SqlConnection allows only one open reader at a time.
					myr.Close();
					cmds="SELECT * FROM eip_news_info  where edid='"+edid.ToString()+"'";
					cmd.CommandText=cmds;
					cmd.CommandType=CommandType.Text;
					myr=cmd.ExecuteReader();
					// If no record is found, subject and safe_level keep their request values and
					// publish_info stays empty.
					if(myr.Read()) 
					{
						publisher = myr["publisher"].ToString();
						// A null date column gives an empty string here, so DateTime.Parse throws
						// a FormatException, which is caught below.
						pubdate=DateTime.Parse(myr["pubdate"].ToString()).ToString("yyyy年MM月dd日");
						edid=myr["edid"].ToString();
						content = strEnHtml(myr["doc_text"].ToString());
						// A status of "1" hides the check button regardless of the right.
						if(myr["status"].ToString()=="1")
						{
							showcheckbtn=false;
						}
						subject = myr["subject"].ToString();
						safe_level = myr["safe_level"].ToString();
						publish_info="<TR><TD  colspan=\"4\" align=\"right\" background=images/line.gif></TD></TR><TR class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\"   onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">";
						publish_info=publish_info+"<TD align=right width=\"15%\"   height=25 class=head_info>&nbsp;&nbsp;发&nbsp;布&nbsp;人&nbsp;:&nbsp;</TD>";
						publish_info=publish_info+"<TD align=left width=\"35%\" class=head_info>"+publisher+"</TD>";
						publish_info=publish_info+" <TD align=right width=\"11%\"  class=head_info>发布日期:&nbsp;</TD>";
						publish_info=publish_info+" <TD align=left width=\"39%\" class=head_info>"+pubdate.ToString()+"</TD>";
						publish_info=publish_info+" </TR>";
					}
					myr.Close();
					// Maps the item's safe_level to a display name by scanning every entry under
					// the parent named 文档类型; the last matching ipid wins, and no match leaves the
					// list empty.
					cmds="select ipid,name from eip_info_parameter_view where parent_name='文档类型' order by ipid";
					cmd.CommandText=cmds;
					myr=cmd.ExecuteReader();
					safe_level_list="";
					while(myr.Read())
					{
						if(safe_level.ToString()== myr["ipid"].ToString())
						{
							safe_level_list=myr["name"].ToString();
						}
					}
					myr.Close();
					//处理附件
					if(edid=="")
					{
						cmds="SELECT ue_id,mod_name,dtfid,filesize,filename,mime FROM eip_news_temp_files where isnull(flag,0)=0 and mod_name='"+mod_name.ToString()+"' and  ue_id='"+ue_id.ToString()+"'";	
						dtfid="";
					}
					else
					{				
						// difid is aliased to dtfid so the loop below can read one column name for
						// both queries.
						cmds="SELECT filename, edid, difid as dtfid,filesize FROM eip_news_info_files where edid='"+edid.ToString()+"'";
					}
					cmd.CommandText=cmds;
					myr=cmd.ExecuteReader();
					km_info_listdoc="";
					km_info_listdoc="<table width=\"400\"  border=\"0\" cellspacing=\"2\" cellpadding=\"0\">";
					while(myr.Read()) 
					{
						
						km_info_listdoc=km_info_listdoc+" <tr>";
						km_info_listdoc=km_info_listdoc+" <td width=\"75%\"><img src=\"images/doc1.jpg\"  align=\"absmiddle\">&nbsp;&nbsp;&nbsp;<a href=\"km_note_doc_download.aspx?mod_no="+strHtml(mod_no.ToString())+"&mod_name="+strHtml(mod_name.ToString())+"&app_no="+strHtml(app_no.ToString())+"&edid="+strHtml(edid.ToString())+"&id="+strHtml(myr["dtfid"].ToString())+"\" target=_blank >"+strHtml(myr["filename"].ToString())+"</a></td>";
						km_info_listdoc=km_info_listdoc+"<td width=\"25%\"></td>";
						km_info_listdoc=km_info_listdoc+"</tr>";
						if(edid=="")
						{
							// dtfid gains a leading comma: files 4 and 9 give ",4,9".
							dtfid=dtfid+","+myr["dtfid"].ToString();
						}
					}
					km_info_listdoc=km_info_listdoc+"</table>";
					myr.Close();
					//阅读人
					cmds="SELECT a.edid, a.ue_id, b.employee_name, b.login_name FROM eip_news_info_reader a INNER JOIN eip_united_employee b ON b.ue_id = a.ue_id  where a.edid='"+edid.ToString()+"'";
					
					
					cmd.CommandText=cmds;
					myr=cmd.ExecuteReader();
					reader_listid="";
					reader_listname="";
					while(myr.Read()) 
					{
						// Each reader adds "ue_id|login_name;" to the id list and "employee_name;"
						// to the name list, e.g. "5|a;8|b;" before the trailing semicolon is
						// trimmed below.
						reader_listid=reader_listid+myr["ue_id"].ToString()+"|"+myr["login_name"].ToString()+";";
						reader_listname=reader_listname+myr["employee_name"].ToString()+";";
					}
					myr.Close();
					myr.Dispose();
					if(reader_listid!="")
					{
						// This runs only when at least one reader row was read, so both lengths
						// are at least one.
						reader_listid=reader_listid.ToString().Substring (0,reader_listid.Length -1);
						reader_listname=reader_listname.ToString().Substring (0,reader_listname.Length -1);
					}
					// listsafe_level is "none" for level 111, the level the visibility query
					// treats as open to every user.
					if(safe_level=="111")
					{
						listsafe_level="none";
					}
					else
					{
						listsafe_level="";
					}
					cmd.CommandType=CommandType.Text;
					// Every successful view adds a history row with remark 阅读 and the server's
					// local time.
					cmd.CommandText=" exec eip_news_info_reader_historyInsProc '"+edid.ToString()+"','"+ue_id.ToString()+"','"+System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"','阅读' ";
					cmd.ExecuteNonQuery();
					cmd.Dispose();
					cn.Close();
					cn.Dispose();
					cn=null;

			}
			catch(SystemException em)
			{
				// The connection is closed here only if the normal path did not already set cn to
				// null.
				if(cn!=null)
				{
					cn.Close();
					cn.Dispose();
					cn=null;
				}
				Response.Write(em.Message.ToString());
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
