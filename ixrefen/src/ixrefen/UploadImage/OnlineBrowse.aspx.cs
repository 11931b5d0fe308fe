/*
 * Stores an image posted to the page in the database and hands its new id back to the window that
 * opened the page. Page_Load first checks the session login flag, and sends the parent frame to
 * the login page if the flag is false or cannot be read. On postback it reads the first posted
 * file and passes its bytes through priroren.ZipData.Zip. It then inserts the result with a group
 * type and reads back the new identity. Finally it writes a script that returns a
 * ShowImgFromDatabase.aspx URL and closes the window.
 */
using System;
using System.Data.SqlClient ;
using System.Data ;
using System.Drawing ;
using System.IO;
using System.Web ;
using System.Web.UI;
using System.Configuration ;
using System.Xml.Xsl;
using priroren;

namespace ixrefen.UploadImage
{
	/// <summary>
	/// OnlineBrowse 的摘要说明。
	/// </summary>
	public class Upload_:System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			/* 验证登陆区 */
			try
			{
				// A missing Session["login"] makes the cast throw, so the catch also redirects to
				// login, but without the alert.
				if ((bool)Session["login"]==false)
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='../login.aspx';</script>");
					return;
				}
			}
			catch
			{
				Response.Write("<script language=javascript>parent.location.href='../login.aspx';</script>");
				return;
			}

			// On the first request nothing beyond the page itself is produced; only a postback
			// carries the upload.
			if (this.Page.IsPostBack)
			{
				string ConnStr = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];

				SqlConnection cn = new SqlConnection(); 
				cn.ConnectionString = ConnStr ;
				cn.Open() ;			
				
				try
				{
				SqlCommand cmd = new SqlCommand() ;
				cmd.Connection = cn ;
				/*取出从form form中传输过来的文件*/
				HttpFileCollection Files = System.Web.HttpContext.Current.Request.Files;

				/*类型供分组调用图片*/
				string dtype="0";
				// DType picks the image group stored in itid; an absent or empty value keeps "0",
				// and a non-numeric value makes int.Parse throw when the parameters are filled.
				if(Request["DType"]!=null&&!Request["DType"].Equals(""))
				{
					dtype = Request["DType"].ToString() ;
				}
		
				// Only the first posted file is stored; with no file at all, the indexer throws.
				HttpPostedFile File = Files[0];
				string file_name="";
				string exName="";
				string content_type="";

				int iFile = 0 ;
				/// 获得文件路径 
				file_name = Path.GetFileName(File.FileName) ;
				exName = Path.GetExtension(file_name) ;
				/// 输出文件类型
				content_type = File.ContentType.ToString() ;
				iFile = File.ContentLength;
				byte[] data = new byte[iFile] ;
				System.IO.Stream streamOBJ = File.InputStream;
				streamOBJ.Read(data, 0, iFile);

				// The batch returns the new row's identity as column ifid, which is why
				// ExecuteReader is used and a single row is read below.
				string sql = "insert into eip_doc_info_img(filename,mime,content,filesize,itid) values(@filename,@mime,@content,@filesize,@itid);select @@IDENTITY as ifid;" ;
				cmd.CommandText = sql;
				cmd.Parameters.Add("@filename",SqlDbType.VarChar );
				cmd.Parameters["@filename"].Value = file_name ;
				cmd.Parameters.Add("@filesize",SqlDbType.Int );
				// filesize records the length of the zipped bytes, not the upload's ContentLength.
				cmd.Parameters["@filesize"].Value = priroren.ZipData.Zip(data).Length ;
				cmd.Parameters.Add("@mime",SqlDbType.VarChar );
				cmd.Parameters["@mime"].Value = content_type ;
				cmd.Parameters.Add("@content",SqlDbType.Image );
				cmd.Parameters["@content"].Value = priroren.ZipData.Zip(data) ;
				cmd.Parameters.Add("@itid",SqlDbType.Int );
				cmd.Parameters["@itid"].Value = int.Parse(dtype) ;

				SqlDataReader sdr=cmd.ExecuteReader();
				cmd.Parameters.Clear();
				cmd.Dispose();
				data = null ;
				File = null ;
				string eip_attach_file_id = "" ;
				if(sdr.Read())
				{
					eip_attach_file_id = sdr["ifid"].ToString() ;
				}
				sdr.Close();
                cmd.Dispose();
				cmd=null;								
								
				cn.Close();
				cn.Dispose();
				cn = null ;
				Response.Write("<script language=javascript>");			
				// For example, identity 42 gives the return value
				// "UploadImage/ShowImgFromDatabase.aspx?id=42".
				Response.Write("window.returnValue=\"UploadImage/ShowImgFromDatabase.aspx?id="+eip_attach_file_id+"\";");
				Response.Write("window.close();</script>");
				}
				finally
				{
					// Closes the connection when an exception leaves the try block early; on the
					// normal path cn is already null here.
					if (cn != null)
					{
						cn.Close();
						cn.Dispose();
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
