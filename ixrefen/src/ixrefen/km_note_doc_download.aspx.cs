/*
 * Sends one stored attachment to the browser as a download and records the download in a reader
 * history table. After the session login check, priroren.RightManager must grant the "download"
 * right for the given app_no and mod_name; otherwise an alert closes the window. With an id and no
 * edid, the file comes from eip_doc_temp_files by dtfid. With an edid, it comes from the news file
 * tables by difid.
 */
using System;
using System.Data;
using System.Web;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;

namespace ixrefen
{
	/// <summary>
	/// km_note_doc_download 的摘要说明。
	/// </summary>
	public class km_note_doc_download : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string  d_Login="";
			try
			{
				if ((bool)Session["login"]==false) 
				{
					Response.Write ("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
				else
				{
					d_Login=(string)Session["ue_id"];
				}

			}
			catch
			{
				Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
				return; 
			}

			string mod_name="";
			string mod_no="";
			string app_no="";
			priroren.RightManager lkRight=new priroren.RightManager();
			if(Request["mod_name"]!=null && !Request["mod_name"].Equals("")) 
			{
				mod_name=Request["mod_name"];
			}
			if(Request["app_no"]!=null && !Request["app_no"].Equals("")) 
			{
				app_no=Request["app_no"];
			}

			if(Request["mod_no"]!=null && !Request["mod_no"].Equals("")) 
			{
				mod_no=Request["mod_no"];
			}

			if( lkRight.ShowRightButton(d_Login,app_no,mod_name,"download")==false)
			{	
				Response.Write("<script>alert('您没有下载权限');self.close();</script>");
			}
			else
			{
				// With no id nothing at all is written, so the response is empty.
				if(Request["id"]!=null && !Request["id"].Equals(""))
				{
					SqlConnection m_conn=null;
					try
					{
						string m_connectionString=ConfigurationManager.AppSettings["ConnectionString"];
						m_conn=new SqlConnection();
						m_conn.ConnectionString = m_connectionString;
					
						m_conn.Open();
						SqlCommand m_sqlComm = new SqlCommand();	
						string d_edid="";
						if(Request["edid"]!=null && !Request["edid"].Equals(""))
						{
							d_edid=Request["edid"].ToString();
						}
						m_sqlComm.Connection=m_conn;
						string m_sqlstr="";
						if(d_edid=="")
						{
							// select * must supply content, mime and filename columns, because the
							// reads below take them by name.
							m_sqlstr="select * from eip_doc_temp_files where dtfid=@id";
						}
						else
						{
							m_sqlstr="SELECT a.filename, a.mime, b.content FROM dbo.eip_news_info_files a INNER JOIN dbo.eip_news_info_files_content b ON a.difid = b.difid where a.difid=@id";
						}
					
						m_sqlComm.CommandText = m_sqlstr;
						m_sqlComm.Parameters.AddWithValue("@id",Request["id"].ToString());
						SqlDataReader m_sqlReader= m_sqlComm.ExecuteReader();

						System.IO.MemoryStream ms = new MemoryStream();

						// Only the first matching row is sent. With no row the resources are
						// released and the response stays empty.
						if (m_sqlReader.Read())
						{
							byte[] file = (byte[])m_sqlReader["content"];
							Response.Buffer = true;
							Response.Clear();
							Response.ContentType=m_sqlReader["mime"].ToString();
							// The file name is URL-encoded for the header, so a space becomes +.
							Response.AddHeader("Content-Disposition","attachment;filename="+HttpUtility.UrlEncode(m_sqlReader["filename"].ToString()));  
							Response.AddHeader("Content-Length",file.Length.ToString());
							Response.BinaryWrite(file);	

							string filename= m_sqlReader["filename"].ToString();

							// The reader is closed before the same command and connection run the
							// insert, since a connection serves one open reader at a time unless
							// multiple active result sets are enabled.
							m_sqlReader.Close();
							m_sqlReader=null;

							m_sqlComm.CommandType = System.Data.CommandType.Text;
							m_sqlComm.Parameters.Clear();
							m_sqlComm.CommandText= "insert into eip_news_info_reader_history (edid,readerid,reader_date,remark) values (@edid,@readerid,@reader_date,@remark)" ;
							m_sqlComm.Parameters.AddWithValue("@edid",d_edid.ToString());
							m_sqlComm.Parameters.AddWithValue("@readerid",d_Login.ToString());
							// The timestamp is passed as text formatted yyyy-MM-dd HH:mm:ss,
							// leaving its conversion to the server.
							m_sqlComm.Parameters.AddWithValue("@reader_date",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
							m_sqlComm.Parameters.AddWithValue("@remark","下载附件:"+filename);
							try
							{
								m_sqlComm.ExecuteNonQuery();
							}
							catch
							{
								// Clearing the buffered body and headers keeps the file from
								// reaching the client when the history row cannot be written. The
								// rethrow lands in the outer catch, which writes the error message
								// instead.
								Response.Clear();
								Response.ClearHeaders();
								throw;
							}
							m_sqlComm.Dispose();
							m_sqlComm=null;
							m_conn.Close();
							m_conn.Dispose();
							m_conn=null;
	
							// Response.End sends the buffered file and ends the request only after
							// the history row is stored.
							Response.End();	
							return;
						}
						m_sqlReader.Close();
						m_sqlReader=null;
						m_sqlComm.Dispose();
						m_sqlComm=null;
						m_conn.Close();
						m_conn.Dispose();
						m_conn=null;
					}
					catch(Exception d_e)
					{
						Response.Write(d_e.Message.ToString());
					}
					finally
					{
						// On the normal paths m_conn is already null here, so this only closes a
						// connection left open by an exception.
						if (m_conn!=null) m_conn.Close();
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
