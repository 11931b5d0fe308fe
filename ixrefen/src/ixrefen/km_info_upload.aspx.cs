/*
 * Stores one uploaded file in the database, either as a temporary file or attached to an existing
 * document, and hands the outcome back to the window that opened the page. Page_Load checks the
 * session login and user id, reads flag, mod_name and edid from the request, and on a postback
 * takes the first posted file. Its bytes pass through priroren.ZipData.Zip, and the result goes to
 * eip_doc_temp_filesInsProc when edid is empty, or to eip_doc_info_filesInsProc otherwise. The
 * page then writes script that sets window.returnValue to the new temporary file id or to an empty
 * string, and closes the window.
 */
namespace ixrefen {
    using System;
    using System.IO;
	using System.Web;
    using System.Data;
    using System.Drawing;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using priroren;
    using System.Configuration;
    using System.Data.SqlClient;

    /// <summary>
    /// km_info_upload 的摘要说明。
    /// </summary>
    public class km_info_upload : System.Web.UI.Page {
        protected System.Web.UI.HtmlControls.HtmlForm mainform;
		public string ue_id="0";
		public string mod_name="";
		public string flag="";
		public string edid="";

        protected void Page_Load(object sender, System.EventArgs e) {
			try{
				if(!((bool)Session["login"])){
	                Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
	                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
	                return;
				}
				// ue_id is later parsed with Int32.Parse in both branches, so it must hold a whole
				// number; a missing login entry makes the bool unboxing above throw and lands in
				// the catch.
				ue_id=(string)Session["ue_id"];
			}catch{
				Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;

			}
			if(Request["flag"]!=null && !Request["flag"].Equals("")){
				flag=Request["flag"].ToString();
			}
			if(Request["mod_name"]!=null && !Request["mod_name"].Equals("")){
				mod_name=Request["mod_name"].ToString();
			}
			if(Request["edid"]!=null && !Request["edid"].Equals("")){
				edid=Request["edid"].ToString();
			}
			if(this.Page.IsPostBack) {
				//获得上传文件
				HttpFileCollection files = HttpContext.Current.Request.Files;
				// Only the first file in the request is stored; any further files are ignored.
				HttpPostedFile uplFile = files[0];
				//声明变量
				string fileName = "";
				string fileExtension = "";
				string fileMIME = "";
				int fileSize = 0;
				//赋值操作
				fileName = System.IO.Path.GetFileName(uplFile.FileName);
				fileExtension = System.IO.Path.GetExtension(fileName);
				fileMIME = uplFile.ContentType.ToString();
				fileSize = uplFile.ContentLength;	
				//打开数据库
   				string connString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
   				SqlConnection myConnection = new System.Data.SqlClient.SqlConnection ();
   				myConnection.ConnectionString = connString;
   				try{
   				myConnection.Open ();
				//创建命令
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				//装载文件内容
				byte[] myData = new byte[fileSize];
				Stream fileStream = uplFile.InputStream;
				fileStream.Read(myData, 0, fileSize);
				//声明变量
				string sql_name="";
				int dtfid=0;
				byte[] zip_bytes;
				if (edid==""){
					sql_name="eip_doc_temp_filesInsProc";
					myCommand.CommandText = sql_name;  //SQL 语句
					myCommand.CommandType = CommandType.StoredProcedure;
					//创建参数
					myCommand.Parameters.Add("@filename",SqlDbType.VarChar);
					myCommand.Parameters["@filename"].Value = fileName;
					myCommand.Parameters.Add("@mime",SqlDbType.VarChar);
					myCommand.Parameters["@mime"].Value = fileMIME;
					zip_bytes=priroren.ZipData.Zip(myData);
					// fileSize is replaced by the length of the bytes returned by Zip, so
					// @filesize records the stored length rather than the uploaded ContentLength.
					fileSize=zip_bytes.Length;
					myCommand.Parameters.Add("@content",SqlDbType.Image);
					myCommand.Parameters["@content"].Value = zip_bytes; 
					myCommand.Parameters.Add("@ue_id",SqlDbType.Int);
					myCommand.Parameters["@ue_id"].Value = Int32.Parse(ue_id); 
					myCommand.Parameters.Add("@mod_name",SqlDbType.VarChar);
					myCommand.Parameters["@mod_name"].Value = mod_name; 
					myCommand.Parameters.Add("@filesize",SqlDbType.Int);
					myCommand.Parameters["@filesize"].Value = fileSize; 
					myCommand.Parameters.Add("@difid",SqlDbType.BigInt);
					// @difid is the only output parameter; the attach branch declares none, so
					// only the temporary path yields an id.
					myCommand.Parameters["@difid"].Direction = ParameterDirection.Output;
				}else{	
					sql_name="eip_doc_info_filesInsProc";
					myCommand.CommandText = sql_name;  //SQL 语句
					myCommand.CommandType = CommandType.StoredProcedure;
					//创建参数
					myCommand.Parameters.Add("@edid",SqlDbType.Int);
					myCommand.Parameters["@edid"].Value = Int32.Parse(edid);
					myCommand.Parameters.Add("@filename",SqlDbType.VarChar);
					myCommand.Parameters["@filename"].Value = fileName;
					myCommand.Parameters.Add("@mime",SqlDbType.VarChar);
					myCommand.Parameters["@mime"].Value = fileMIME;
					zip_bytes=priroren.ZipData.Zip(myData);
					fileSize=zip_bytes.Length;
					myCommand.Parameters.Add("@filesize",SqlDbType.Int);
					myCommand.Parameters["@filesize"].Value = fileSize;
					myCommand.Parameters.Add("@ue_id",SqlDbType.Int);
					myCommand.Parameters["@ue_id"].Value =Int32.Parse(ue_id);
					myCommand.Parameters.Add("@content",SqlDbType.Image);
					myCommand.Parameters["@content"].Value = zip_bytes;
				}		
				myCommand.ExecuteNonQuery();
				// The output id is read back only on the temporary path; for example, a returned
				// 42 becomes dtfid 42 and the script sets returnValue to "42". In the attach
				// branch dtfid stays 0, which produces an empty returnValue.
				if (edid==""){
					dtfid=int.Parse(myCommand.Parameters["@difid"].Value.ToString());
				}
				//释放资源
				myCommand.Parameters.Clear();
				myCommand.Dispose();
				myData=null;
				myCommand.Dispose();
				myCommand=null;
				myConnection.Close();
				myConnection.Dispose();
				myConnection=null;
				Response.Write("<script language=javascript>");
				if (dtfid!=0){
					Response.Write("window.returnValue=\"" + dtfid.ToString() + "\";");
				}else{
					Response.Write("window.returnValue=\"\";");
				}
				Response.Write("window.close();</script>");
				}finally{
					if (myConnection!=null){
						myConnection.Close();
					}
				}
			}
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent is where this class attaches Page_Load to the Load event.
        /// </summary>
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }

}
