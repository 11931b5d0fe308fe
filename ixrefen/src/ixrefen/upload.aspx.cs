/*
 * Receives one uploaded file and stores it through a stored procedure. With no edid the file is
 * stored as a temporary file; with an edid it is stored as an attachment of that document.
 * Page_Load checks the session and, on a visit without an UploadID, redirects to itself with a new
 * GUID plus the mod_name, edid and flag values. The button click reads the posted file into memory
 * and calls the insert procedure. It then writes a script that returns the new temporary file id,
 * or an empty string, through window.returnValue and closes the window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration ;
using System.Web; 
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls; 
using System.Runtime.InteropServices ;
using System.Drawing ;
using System.IO ;

namespace ixrefen
{
	public class upload : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;
		protected System.Web.UI.WebControls.Button btnUpload;
		public string app_no ="";
		public string mod_name="";
		public string ue_id="";
		public string mod_no="";
		public string edid="";
		public string flag="";

		protected void Page_Load(object sender, System.EventArgs e)
		{
			/*验证用户是否登陆*/
			try
			{
				if ((bool)Session["login"]==false)
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
				ue_id=(string)Session["ue_id"];	
			}
			catch
			{
				Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;
			}

			if(Request["flag"]!=null&&!Request["flag"].Equals(""))
			{
				flag = Request["flag"].ToString() ;
			}
			if(Request["mod_name"]!=null&&!Request["mod_name"].Equals(""))
			{
				mod_name = Request["mod_name"].ToString() ;
			}
			if(Request["edid"]!=null&&!Request["edid"].Equals(""))
			{
				edid = Request["edid"].ToString() ;
			}
			if(Request.QueryString["UploadID"]==null)
			{
				// Response.Redirect ends the current response, so the rest of Page_Load runs only
				// on the redirected request that carries UploadID.
				Response.Redirect("upload.aspx?UploadID="+System.Guid.NewGuid().ToString()+"&mod_name="+mod_name.ToString()+"&edid="+edid.ToString()+"&flag="+flag.ToString()) ;
			}

			//上传进度表
			btnUpload.Attributes.Add("onclick", "window.setTimeout('LoadProgressInfo()', 500);parent.window.document.title='请不要关闭窗口!正在上传文件...';");
		}
		 
		protected void btnUpload_Click(object sender, System.EventArgs e)
		{	
			// By the time this handler runs, the whole request body, file included, has been
			// received, so the script written next tells the parent's progress display that the
			// upload is finished.
			string strFilePath=uploadFile.PostedFile.FileName;
			Response.Write("上传文件："+strFilePath);
			//上传进度表，页面通知，文件上传结束
			Response.Write( "<script>parent.pb.UploadComplete();parent.ClearTimer();</script>");

			SqlConnection cn = null;
			try
			{
				if(Request["flag"]!=null&&!Request["flag"].Equals(""))
				{
					flag = Request["flag"].ToString() ;
				}
				if(Request["mod_name"]!=null&&!Request["mod_name"].Equals(""))
				{
					mod_name = Request["mod_name"].ToString() ;
				}
				if(Request["edid"]!=null&&!Request["edid"].Equals(""))
				{
					edid = Request["edid"].ToString() ;
				}

				string ConnStr=System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];

				cn = new SqlConnection(); 
				cn.ConnectionString = ConnStr ;
				cn.Open() ;			

				SqlCommand cmd = new SqlCommand() ;
				cmd.Connection = cn ;

				string filename="" ;
				string ex_filename="" ;
				//文件类型
				string mime="";
				int filesize=0;
				// GetFileName drops any client-side folder part and keeps only a name such as
				// report.doc.
				filename = Path.GetFileName(uploadFile.PostedFile.FileName) ;
				ex_filename = Path.GetExtension(filename) ;
				mime = (string)uploadFile.PostedFile.ContentType.ToString() ;
				filesize = (int)uploadFile.PostedFile.ContentLength ;
				// The whole file is buffered in a byte array of ContentLength bytes; a zero-length
				// upload gives an empty array.
				byte[] data = new byte[filesize] ;
				System.IO.Stream streamOBJ = uploadFile.PostedFile.InputStream;
				streamOBJ.Read(data, 0, filesize);
				string str_sql="";		
				//插入附件(文件)
				int dtfid=0 ;	
				if(edid=="")
				{
					str_sql="eip_doc_temp_filesInsProc" ;
					cmd.CommandText=str_sql;
					cmd.CommandType =  CommandType.StoredProcedure ;

					cmd.Parameters.Add("@filename",SqlDbType.VarChar ) ;
					cmd.Parameters["@filename"].Value = filename ;	
					cmd.Parameters.Add("@mime",SqlDbType.VarChar ) ;
					cmd.Parameters["@mime"].Value = mime ;	
					cmd.Parameters.Add("@content",SqlDbType.Image ) ;
					cmd.Parameters["@content"].Value = data ;	
					cmd.Parameters.Add("@ue_id",SqlDbType.Int ) ;
					// int.Parse throws FormatException for a non-numeric ue_id, and that error,
					// like other SystemException errors, is handled by the catch below.
					cmd.Parameters["@ue_id"].Value = int.Parse(ue_id) ;
					cmd.Parameters.Add("@mod_name",SqlDbType.VarChar ) ;
					cmd.Parameters["@mod_name"].Value = mod_name ;
					cmd.Parameters.Add("@filesize",SqlDbType.Int ) ;
					cmd.Parameters["@filesize"].Value = filesize ;
					System.Data.SqlClient.SqlParameter dt=new SqlParameter("@difid",System.Data.SqlDbType.BigInt);  
					dt.Direction=System.Data.ParameterDirection.Output;  
					cmd.Parameters.Add(dt);  
					cmd.ExecuteNonQuery() ;
					// The procedure returns the new id as bigint, so a value above 2147483647
					// makes int.Parse throw OverflowException.
					dtfid = int.Parse(dt.Value.ToString()) ;
					dt = null ;
				}
				else
				{
					str_sql="eip_doc_info_filesInsProc" ;
					cmd.CommandText=str_sql;
					cmd.CommandType =  CommandType.StoredProcedure ;
					cmd.Parameters.Add("@edid",SqlDbType.Int ) ;
					cmd.Parameters["@edid"].Value = int.Parse(edid) ;		
					cmd.Parameters.Add("@filename",SqlDbType.VarChar ) ;
					cmd.Parameters["@filename"].Value = filename ;	
					cmd.Parameters.Add("@mime",SqlDbType.VarChar ) ;
					cmd.Parameters["@mime"].Value = mime ;	
					cmd.Parameters.Add("@filesize",SqlDbType.Int ) ;
					cmd.Parameters["@filesize"].Value = filesize ;
					cmd.Parameters.Add("@ue_id",SqlDbType.Int ) ;
					cmd.Parameters["@ue_id"].Value = int.Parse(ue_id) ;
	
					cmd.Parameters.Add("@image",SqlDbType.Image ) ;
					cmd.Parameters["@image"].Value = data ;
					// In this branch dtfid is still 0 when passed, and no output parameter is read
					// back.
					cmd.Parameters.Add("@dtfid",SqlDbType.Int ) ;
					cmd.Parameters["@dtfid"].Value = dtfid ;
					cmd.ExecuteNonQuery() ;
				}
			 
				cmd.Parameters.Clear();
				cmd.Dispose();
				data = null ;
				cmd.Dispose();
				cmd = null ;
				cn.Close();
				cn.Dispose();
				cn = null ;
				Response.Write("<script language=javascript>");	
				// A nonzero dtfid comes only from the temporary-file branch; for example, an
				// @difid of 42 gives returnValue "42", while the attachment branch gives "".
				if(dtfid!=0)
				{
					Response.Write("window.returnValue=\""+dtfid.ToString()+"\";");
				}
				else	
				{
					Response.Write("window.returnValue=\"\";");
				}
				
				Response.Write("window.close();</script>");
			}
			catch(SystemException er)
			{
				if(cn!=null)
				{
					cn.Dispose();
				}
				Response.Write(er.Message.ToString() ) ;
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
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
