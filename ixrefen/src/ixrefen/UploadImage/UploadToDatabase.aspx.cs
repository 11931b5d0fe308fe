/*
 * Stores every file posted with the request in eip_doc_info_img, after a session login check. One
 * connection and one command are opened before the loop. For each file, the whole upload is read
 * into a buffer and compressed with priroren.ZipData.Zip. It is then inserted with its name,
 * content type and compressed size as parameters.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;
using priroren;
using System.IO;

namespace ixrefen.UploadImage
{
	/// <summary>
	/// UploadToDatabase 的摘要说明。
	/// </summary>
	public class UploadToDatabase : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			try
			{
				// A null login entry throws on the cast and lands in the catch, which redirects
				// one folder up to ../login.aspx.
				if ((bool)Session["login"]==false) 
				{
					Response.Write ("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write ("<script language=javascript>parent.location.href='../login.aspx';</script>");
					return;
				}		
			}
			catch
			{
				Response.Write ("<script language=javascript>parent.location.href='../login.aspx';</script>");
				return; 
			}

			string m_connectionString=ConfigurationManager.AppSettings["ConnectionString"];
			SqlConnection m_conn=new SqlConnection();
			m_conn.ConnectionString = m_connectionString;
		
			m_conn.Open();
			SqlCommand m_sqlComm = new SqlCommand();	
			m_sqlComm.Connection=m_conn;
		
			HttpFileCollection Files = HttpContext.Current.Request.Files;
			for (int i=0;i<Files.Count;i++)
			{
				HttpPostedFile file = Files[i];
				string m_FileName="";
				string m_mime="";
				string m_Type="";
				int    m_Length=0;
				m_FileName = Path.GetFileName(file.FileName);
				m_mime = Path.GetExtension(m_FileName);
				m_Type = file.ContentType.ToString();
				m_Length = file.ContentLength;
				// The buffer is sized from ContentLength, so a zero-length upload is still
				// inserted as a row.
				byte[] fileData = new byte[m_Length];
				Stream stream = file.InputStream;
				stream.Read(fileData, 0, m_Length);
				string m_SqlStr = "insert into eip_doc_info_img (filename,mime,content,filesize) values(@filename,@mime,@content,@filesize)";
				m_sqlComm.CommandText = m_SqlStr;
				m_sqlComm.Parameters.Add("@filename",SqlDbType.VarChar)		;
				m_sqlComm.Parameters["@filename"].Value = m_FileName;
				m_sqlComm.Parameters.Add("@filesize",SqlDbType.Int)		;
				// filesize holds the length of the compressed bytes, not of the upload. For
				// example, a 10000-byte file that compresses to 4000 bytes is stored with filesize
				// 4000.
				m_sqlComm.Parameters["@filesize"].Value = priroren.ZipData.Zip(fileData).Length;
				m_sqlComm.Parameters.Add("@mime",SqlDbType.VarChar)		;
				// @mime receives the content type sent with the upload, such as image/png, not the
				// file extension.
				m_sqlComm.Parameters["@mime"].Value = m_Type;
				
				
				m_sqlComm.Parameters.Add("@content",SqlDbType.Image);
				m_sqlComm.Parameters["@content"].Value=priroren.ZipData.Zip(fileData);	
				

				m_sqlComm.ExecuteNonQuery();
				// Clearing lets the next iteration add the four parameters afresh under the same
				// names.
				m_sqlComm.Parameters.Clear();
				m_sqlComm.Dispose();
				fileData=null;
				file=null;
			}
			m_sqlComm.Dispose();
			m_sqlComm=null;
			m_conn.Close();
			m_conn.Dispose();
			m_conn=null;

		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so that Page_Load is attached to Load before the base
			// class continues the page lifecycle.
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
