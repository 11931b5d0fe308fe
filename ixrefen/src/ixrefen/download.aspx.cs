/*
 * Streams a stored file to a logged-in user as an attachment and records the download. After the
 * same session check as the other pages, it collects mod_name, app_no, mod_no and edid and asks
 * RightManager.ShowRightDownload for permission. Only when permission is granted and an id is
 * given does it open a connection from the ConnectionString app setting. Without edid it reads a
 * temporary file by id; with edid it joins file metadata to its content and requires both ids to
 * match. A found row is written out, a reader-history row is inserted, and the response is ended.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;

namespace ixrefen
{
	/// <summary>
	/// km_info_doc_download 的摘要说明。
	/// </summary>
	public class km_info_doc_download : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string userid="";
			try
			{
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
			//权限控制-------------------------

			string mod_name="";
			string mod_no="";
			string app_no="";
			priroren.RightManager lkdb = new priroren.RightManager();

			if (Request["mod_name"]!=null&&!Request["mod_name"].Equals(""))
			{
				mod_name = Request["mod_name"];
			}
			if (Request["app_no"]!=null&&!Request["app_no"].Equals(""))
			{
				app_no = Request["app_no"];
			}
			if (Request["mod_no"]!=null&&!Request["mod_no"].Equals(""))
			{
				mod_no =Request["mod_no"];
			}

			string edid="";

			// edid is taken only when id is also present, so a request with edid but no id is
			// checked for permission with an empty edid.
			if (Request["id"]!=null&&!Request["id"].Equals("")&&Request["edid"]!=null)
			{
				edid = Request["edid"].ToString();
			}

			if (!lkdb.ShowRightDownload(userid,app_no,mod_name,"download",edid))
			{
				Response.Write("<script>alert('您没有下载权限');self.close();</script>");
			}
			else if (Request["id"]!=null&&!Request["id"].Equals(""))
			{
				SqlConnection myConnection = null;
				try
				{
					string myConnectionString = ConfigurationSettings.AppSettings["ConnectionString"];
					myConnection = new SqlConnection();
					myConnection.ConnectionString = myConnectionString;
					myConnection.Open();

					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = myConnection;
					string sqlstr="";
					// The temp-file query selects every column, so the reads below of content,
					// mime and filename expect columns with those names in that table.
					if (edid=="")
					{
						sqlstr="select * from eip_doc_temp_files where dtfid=@id";
					}
					else
					{
						sqlstr="SELECT a.filename, a.mime, b.content FROM dbo.eip_doc_info_files a INNER JOIN dbo.eip_doc_info_files_content b ON a.difid = b.difid where a.difid=@id and a.edid=@edid";
					}
					myCommand.CommandText=sqlstr;
					myCommand.Parameters.AddWithValue("@id", Request["id"].ToString());
					if (edid!="") myCommand.Parameters.AddWithValue("@edid", edid);
					SqlDataReader myReader = myCommand.ExecuteReader();

					MemoryStream m = new MemoryStream();
					
					if(myReader.Read())
					{
						// The headers are set after Response.Clear, so any earlier output is
						// dropped from the download. The filename is URL-encoded for the header;
						// for example, a space becomes "+".
						byte[] content =(byte[])myReader["content"];// 检索数据块
						Response.Buffer = true;
						Response.Clear();
						Response.ContentType = myReader["mime"].ToString ();
						Response.AddHeader("Content-Disposition","attachment;filename="+System.Web.HttpUtility.UrlEncode(myReader["filename"].ToString()));
 						Response.AddHeader("Content-Length", content.Length.ToString());
						Response.BinaryWrite(content);// 以二进制流
						string filename =myReader["filename"].ToString();

						// The reader is closed before the same command and connection run the
						// history insert, because a SqlConnection normally refuses a second
						// command while a reader is open.
						myReader.Close();
						myReader=null;
						myCommand.CommandType =CommandType.Text;
						myCommand.Parameters.Clear();
						myCommand.CommandText =
							 @"insert into eip_doc_info_reader_history (edid,readerid,reader_date,remark) values (@edid,@readerid,@reader_date,@remark)";
						// On the temp-file path edid is empty, so the history row is stored with
						// an empty edid.
						myCommand.Parameters.AddWithValue("@edid", edid.ToString());
						myCommand.Parameters.AddWithValue("@readerid", userid.ToString());
						myCommand.Parameters.AddWithValue("@reader_date", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
						myCommand.Parameters.AddWithValue("@remark", "下载附件:" + filename);
			             
						try
						{
							myCommand.ExecuteNonQuery();
						}
						catch
						{
							// If logging fails, the buffered file bytes and headers are discarded
							// and the exception goes on to the outer catch, so the user gets only
							// the error message instead of the file.
							Response.Clear();
							Response.ClearHeaders();
							throw;
						}
						myCommand.Dispose();
						myCommand=null;

						myConnection.Close();
						myConnection.Dispose();
						myConnection =null;
						
						Response.End();
	              		
						return;
					}
					// When no row matches, the resources are released and the page sends an empty
					// response.
					myReader.Close();
					myReader=null;
					myCommand.Dispose();
					myCommand=null;

					myConnection.Close();
					myConnection.Dispose();
					myConnection =null;					
				}
				catch(Exception er)
				{
					Response.Write(er.Message.ToString() );
				}
				finally
				{
					// This covers the error paths, where the connection may still be open; the
					// success paths have already set it to null.
					if (myConnection!=null) myConnection.Close();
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
