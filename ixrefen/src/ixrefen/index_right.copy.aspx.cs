/*
 * Fills a home-page panel for the logged-in user with three lists read over one SQL connection.
 * The first is the newest readable notice, shown as a clickable title, an inline frame and a more
 * link; the second is the notices after it as a table; the third is the ten newest readable
 * documents with type, publisher and date. One command carries the @ue_id parameter through all
 * three queries while only its text changes, and each reader is closed before the next query runs.
 * Results land in four public string fields and two Literal controls, with placeholder tables when
 * a query finds nothing.
 */
using System;
using System.Data; 
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using priroren;
using System.Configuration;
using System.Data.SqlClient;

namespace ixrefen
{
	/// <summary>
	/// index_right 的摘要说明。
	/// </summary>
	public class index_right : System.Web.UI.Page
	{
		/// <summary>
		/// Bound to the markup controls with these IDs; Page_Load assigns their Text
		/// unconditionally.
		/// </summary>
		protected System.Web.UI.WebControls.Literal litNewList;
		protected System.Web.UI.WebControls.Literal litNewDoc;
		/// <summary>
		/// Fragments built by Page_Load and left empty when the session check returns early.
		/// </summary>
		public string InfoContent="";
		public string newsTitle="";
		public string newsList="";
		public string newsContentHref="";

		/// <summary>
		/// Encodes subject, publisher and type text so characters such as &amp; and &lt; display
		/// literally.
		/// </summary>
		private static string strHtml(string str)
		{
			str=HttpUtility.HtmlEncode(str);
			return str;
		}
		// 将str中的字符解替换成Html代表的字符,
		private static string strEnHtml(string str)
		{
			str=HttpUtility.HtmlDecode(str);
			return str;
		}
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Holds the session's ue_id once both checks pass; it is passed as @ue_id to each
			// query.
			string  d_Login="";
			try
			{
				// Unboxing a missing login value throws and is caught below, which redirects
				// without showing the alert first.
				if ((bool)Session["login"]==false) 
				{
					Response.Write ("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
				else
				{
					// A missing ue_id casts to null, which is not equal to "", so it passes this
					// test.
					if((string)Session["ue_id"]=="")
					{
						Response.Write ("<script language=javascript>alert('请重新登陆!');</script>");
						Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
						return;
					}
					d_Login=(string)Session["ue_id"];
				}
			}
			catch
			{
				Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
				return; 
			}

			string m_connectionString=ConfigurationManager.AppSettings["ConnectionString"];
			SqlConnection m_conn=new SqlConnection();
			m_conn.ConnectionString = m_connectionString;
			// The connection is opened inside the try. The success path disposes it and nulls the
			// variable, so the finally disposes it only after an exception.
			try
			{
			m_conn.Open();
			SqlCommand m_sqlComm = new SqlCommand();
			m_sqlComm.Connection=m_conn;
			// Stays on the command for all three statements; each new CommandText keeps the same
			// parameter name.
			m_sqlComm.Parameters.AddWithValue("@ue_id",d_Login);
			SqlDataReader m_sqlReader;
			string m_sqlstr="";
			string  d_news_mod_name="";
			string  d_news_mod_no="";
			string d_news_app_no="";

			m_sqlstr="SELECT top 1 subject, pubdate, publisher, operatedate, doc_text,typelistname,edid,mod_key,mod_no,app_no FROM eip_news_info_view_list  where statusname like '已审核' and ( (ue_id =@ue_id or readerlist like '%,'+@ue_id+',%')  or safe_level  =111) order by edid desc";
			// Selects the newest notice by edid that has the fixed status and is readable by the
			// user. A notice qualifies through its owner, through a comma-delimited entry in
			// readerlist (",7,19," matches 19 but not 1), or through safe_level 111.
			m_sqlComm.CommandText = m_sqlstr;
			m_sqlComm.CommandType = System.Data.CommandType.Text;
			m_sqlReader = m_sqlComm.ExecuteReader();
			
			// With no row, a placeholder takes the frame's place and the more image has no link;
			// newsTitle stays empty.
			if(m_sqlReader.Read())
			{
				d_news_mod_name=m_sqlReader["mod_key"].ToString();
				d_news_mod_no=m_sqlReader["mod_no"].ToString();
				d_news_app_no=m_sqlReader["app_no"].ToString();
				newsTitle="<span style='cursor:hand;color: #346699;' class=\"linkash\" onclick=\"window.open('km_note_detail.aspx?mod_no="+d_news_mod_no+"&app_no="+d_news_app_no+"&modname="+d_news_mod_name+"&flag=detail&edid="+m_sqlReader["edid"].ToString()+"','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" >"+strHtml(m_sqlReader["subject"].ToString())+"</span>";
				newsTitle=newsTitle+"&nbsp;&nbsp;["+DateTime.Parse(m_sqlReader["pubdate"].ToString()).ToString("MM-dd")+"]";
				DateTime newDate = DateTime.Parse(m_sqlReader["pubdate"].ToString());
				DateTime curDate = DateTime.Now;
				TimeSpan dd = curDate-newDate;
				// Counts whole days only: 2.9 days gives 2 and shows the new icon, while 3.1 gives
				// 3 and does not.
				int   day=dd.Days; 
				if(day<3)
				{
					newsTitle+="&nbsp;&nbsp;<img src=\"img/new.gif\" border=0 align=\"absmiddle\">";
				}
				// The opening span is reused. It starts newsContentHref, closed around the more
				// image, and then has the inline frame appended, so both open the same detail
				// window.
				InfoContent="<span style='cursor:hand;color: #346699;' class=\"linkash\" onclick=\"window.open('km_note_detail.aspx?mod_no="+d_news_mod_no+"&app_no="+d_news_app_no+"&modname="+d_news_mod_name+"&flag=detail&edid="+m_sqlReader["edid"].ToString()+"','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" >";
				newsContentHref=InfoContent+"<img src=\"img/more.gif\" width=\"49\" height=\"12\" border=\"0\"></span>";
				InfoContent+="<IFRAME id=\"iframelist\" style=\"PADDING-LEFT: 0px; PADDING-TOP: 0px\" name=\"iframelist\" src=\"index_kmnote_show.aspx?mod_no="+d_news_mod_no+"&app_no="+d_news_app_no+"&modname="+d_news_mod_name+"&flag=detail&edid="+m_sqlReader["edid"].ToString()+"\" frameBorder=\"0\" width=\"100%\" scrolling=\"no\" height=\"140\"></IFRAME></span>";
			}
			else
			{
				InfoContent="<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"100%\"><tr  height=148px> <td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有通知公告信息!</div></td></tr></table>";
				newsContentHref="<img src=\"img/more.gif\" width=\"49\" height=\"12\" border=\"0\">";
			}
			// Must be closed before the same command executes again on this connection, unless
			// multiple active result sets are enabled.
			m_sqlReader.Close();



			//information
			m_sqlstr="SELECT top 7 subject, pubdate, publisher, operatedate, doc_text,typelistname,edid,mod_key,mod_no,app_no FROM eip_news_info_view_list  where statusname like '已审核' and ((ue_id =@ue_id or readerlist like '%,'+@ue_id+',%') or safe_level  =111) order by edid desc";
			// Up to seven rows with the same filter and order; the first repeats the notice shown
			// above.
			m_sqlComm.CommandText = m_sqlstr;
			m_sqlComm.CommandType = System.Data.CommandType.Text;

			int j=0;
			newsList=" <table width=\"98%\"  border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"1\" style=\"color: #346699;\">";
			m_sqlReader = m_sqlComm.ExecuteReader();
			while(m_sqlReader.Read())
			{
				// Skipping row 0 leaves at most six list entries, yet j still counts it.
				if(j==0) 
				{
					
				}
				else
				{
				
					d_news_mod_name=m_sqlReader["mod_key"].ToString();
					d_news_mod_no=m_sqlReader["mod_no"].ToString();
					d_news_app_no=m_sqlReader["app_no"].ToString();
					newsList+="<tr >";
					newsList+="    <td  height=\"23\" width=\"80%\"><img src=\"img/subject_ico.gif\" width=\"6\" height=\"7\" align=\"absmiddle\">&nbsp;<span style='cursor:hand' class=\"linkash\" onclick=\"window.open('km_note_detail.aspx?mod_no="+d_news_mod_no+"&app_no="+d_news_app_no+"&modname="+d_news_mod_name+"&flag=detail&edid="+m_sqlReader["edid"].ToString()+"','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" >"+strHtml(m_sqlReader["subject"].ToString())+"</span>";
					DateTime newDate = DateTime.Parse(m_sqlReader["pubdate"].ToString());
					DateTime curDate = DateTime.Now;
					TimeSpan dd = curDate-newDate;
					int   day=dd.Days; 
					if(day<3)
					{
						newsList+="&nbsp;&nbsp;<img src=\"img/new.gif\" border=0 align=\"absmiddle\">";
					}
					newsList+="</td><td height=\"23\"  width=\"18%\">["+DateTime.Parse(m_sqlReader["pubdate"].ToString()).ToString("MM-dd")+"]</td>";
					newsList+="  </tr>";
				}
				j++;
			}
			m_sqlReader.Close();

			// The more row and closing tag are added even when only the skipped row was read, so
			// one result yields a table with no notice rows.
			newsList+=" <tr >";
			newsList+="              <td  height=\"18\" colspan=\"2\" ><div align=\"right\"><a href=\"index_kmnote.aspx?mod_name=notice_pub&app_no=17&mod_no=30\"><img src=\"img/more.gif\" width=\"49\" height=\"12\" border=\"0\"></a></div></td>";
			newsList+="              </tr>";
			newsList+="          </table>";
			
			
			// Only zero rows replace the table with the placeholder.
			if(j==0)
			{
				newsList="<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"100%\"><tr  height=148px> <td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有通知公告信息!</div></td></tr></table>";
			}

			litNewList.Text=newsList.ToString();

			string newDocContent="";			

			//newdoc
			m_sqlstr="SELECT  top 10 subject,edid,pubdate,publisher,typelistname,mod_name,mod_no,app_no,mod_key   FROM eip_doc_info_view_list  where statusname like '已审核'  ";
			// A document is listed for its owner, for readers named in readerlist when safe_level
			// is 112, or when safe_level is 111 and a role of the user grants a type_name followed
			// by a comma somewhere in typelistname. Because the pattern has no leading comma,
			// type_name AB also matches inside ",XAB,".
			m_sqlstr+=" and (";
			m_sqlstr+="\t       (ue_id =@ue_id) or (safe_level=112 and readerlist like '%,'+@ue_id+',%') or ";
			m_sqlstr+="             (safe_level  =111 and exists ";
			m_sqlstr+="                           (select bb.ue_id";
			m_sqlstr+="                               from eip_doc_kmtype_role_reader_right_view aa ";
			m_sqlstr+="                                 inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id=@ue_id ";
			m_sqlstr+="                                             and eip_doc_info_view_list.typelistname like '%'+aa.type_name+',%'  )  )";
			m_sqlstr+="     )   order by edid desc ";
			m_sqlComm.CommandText = m_sqlstr;
			m_sqlComm.CommandType = System.Data.CommandType.Text;
			m_sqlReader = m_sqlComm.ExecuteReader();

			int newDay=0;
			string newTitle="";
			string newString="";
			int newNumber=0;
			while(m_sqlReader.Read())
			{						
				// The subject is encoded; the four ids are inserted into the URL as read.
				newTitle="<span style='cursor:hand;color: #346699;' class=\"linkash\" onclick=\"window.open('km_info_detail.aspx?mod_no="+m_sqlReader["mod_no"].ToString()+"&app_no="+m_sqlReader["app_no"].ToString()+"&modname="+m_sqlReader["mod_key"].ToString()+"&flag=detail&edid="+m_sqlReader["edid"].ToString()+"','showx','menubar=0,status=0,location=0,toolbar=0,titlebar=1,scrollbars=1,resizable=1','');\" >"+strHtml(m_sqlReader["subject"].ToString())+"</span>";
				DateTime newDate = DateTime.Parse(m_sqlReader["pubdate"].ToString());
				DateTime curDate = DateTime.Now;
				TimeSpan dd = curDate-newDate;
				newDay=dd.Days; 
				if(newDay<3)
				{
					newString="&nbsp;&nbsp;<img src=\"img/new.gif\" border=0 align=\"absmiddle\">";
				}
				else
				{
					// Cleared per row because newString is declared outside the loop; otherwise a
					// stale new icon would carry over to older rows.
					newString="";
				}
				string tt="";
				string tl=m_sqlReader["typelistname"].ToString();
				// The tooltip drops the final character (the trailing comma in "Tech,Law,") and is
				// then encoded; the length test keeps Substring from getting -1.
				tl=strHtml(tl.Length>0?tl.Substring(0,tl.Length-1):tl);
				// The label is the first comma-separated entry, [Tech] in that example; a blank
				// value leaves tt empty.
				if(m_sqlReader["typelistname"].ToString().Trim()!="")
				{
					string[] ss = m_sqlReader["typelistname"].ToString().Split(',');
					tt=ss[0].ToString();
				}

				
				// One five-cell table per document, followed by a separator row spanning the five
				// cells.
				newDocContent+="<table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >";
				newDocContent+="<tr >";
				newDocContent+="<td width=\"3%\" height=\"23\"><div align=\"center\"><img src=\"img/subject_ico.gif\" align=\"absmiddle\"></div></td>";
				newDocContent+="<td width=\"15%\" height=\"23\" style=\"color: #346699;\" title=\""+tl+"\">["+strHtml(tt)+"]</td>";
				newDocContent+="<td width=\"60%\"  height=\"23\" style=\"color: #346699;\" title=\""+tl+"\">"+newTitle+"</td>";
				newDocContent+="<td width=\"11%\" height=\"23\" style=\"color: #346699;\">"+strHtml(m_sqlReader["publisher"].ToString())+" </td>";
				newDocContent+="<td width=\"11%\" height=\"23\" style=\"color: #346699;\">["+DateTime.Parse(m_sqlReader["pubdate"].ToString()).ToString("MM-dd")+"]"+newString+"</td>";
				newDocContent+="</tr>";
				newDocContent+="<tr>";
				newDocContent+="<td height=\"5\" colspan=\"5\" background=\"img/line_across.gif\"></td>";
				newDocContent+="</tr>";
				newDocContent+="</table>";	

				newNumber=newNumber+1;

			}

			// Shows a placeholder with a documents message when nothing was read.
			if(newNumber==0)
			{
				newDocContent="<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" align=\"center\" width=\"100%\"><tr  height=148px> <td  align=\"center\" class=\"body_content_subject_detail\"  valign=\"middle\"><div class=body_content_subject_detail>  <img src=\"images/icon_info.png\" width=\"32\" height=\"32\" align=\"absmiddle\">没有最新文档知识!</div></td></tr></table>";
			}

			litNewDoc.Text=newDocContent;

			m_sqlReader.Close();
			m_sqlReader.Dispose();

			m_sqlComm.Dispose();
			m_sqlComm=null;
			m_conn.Close();
			m_conn.Dispose();
			m_conn=null;
			}
			finally
			{
				if(m_conn!=null) m_conn.Dispose();
			}

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Hooks Page_Load to the Load event, then lets the base class raise Init.
		/// </summary>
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
