/*
 * Exports approved document attachments from the database to files in the site's temp folder and
 * reports how many were written. After a session login check it picks one of four SQL texts, and
 * the treetypeid query value can narrow each of them. User "33" sees every approved document. Any
 * other user sees only documents they own or are granted through safe_level 112 or 111. Each row's
 * content is written to a file named from the document id and file name. Any exception is shown as
 * its message.
 */
using System;
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using priroren;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;

namespace ixrefen
{
	/// <summary>
	/// km_info_export 的摘要说明。
	/// </summary>
	public class km_info_export : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if ((bool)Session["login"]==false) 
				{
					Response.Write ("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
			}
			catch
			{
				Response.Write ("<script language=javascript>parent.location.href='login.aspx';</script>");
				return; 
			}
			
			// If ue_id is missing the cast yields null, and the ToString call below throws inside
			// the try, so only the exception message is shown.
			string  d_Login=(string)Session["ue_id"];
			#region excel

			try
			{

				string strPath="";
				string m_connectionString=ConfigurationManager.AppSettings["ConnectionString"];
				SqlConnection m_conn=new SqlConnection();
				m_conn.ConnectionString = m_connectionString;
				m_conn.Open();
				SqlCommand m_sqlComm = new SqlCommand();	
				m_sqlComm.Connection=m_conn;
				string d_sqlstr="";
				string d_typelistname="";
				if(Request["treetypeid"]!=null && !Request["treetypeid"].Equals(""))
				{
					d_typelistname=Request["treetypeid"];
				}
				// Both parameters are added before the text is chosen, so any of the four texts
				// can reference them.
				m_sqlComm.Parameters.AddWithValue("@typelistname",d_typelistname.ToString());
				m_sqlComm.Parameters.AddWithValue("@ue_id",d_Login.ToString());
				if (d_Login=="33")
				{
					if(d_typelistname!="")
					{
						d_sqlstr="select c.edid  as difid,b.filename,b.mime,b.filesize,a.content ";
						d_sqlstr+="from eip_doc_info_files_content a ";
						d_sqlstr+="inner join   eip_doc_info_files b on a.difid=b.difid ";
						// typelistname is matched as a comma-delimited list. With treetypeid "A",
						// a value ",A,B," matches but ",AB," does not.
						d_sqlstr+="inner join dbo.eip_doc_info_view c on b.edid=c.edid and c.statusname like '已审核' and c.typelistname like '%,'+@typelistname+',%'";
					}
					else
					{
						d_sqlstr="select c.edid  as difid,b.filename,b.mime,b.filesize,a.content ";
						d_sqlstr+="from eip_doc_info_files_content a ";
						d_sqlstr+="inner join   eip_doc_info_files b on a.difid=b.difid ";
						d_sqlstr+="inner join dbo.eip_doc_info_view c on b.edid=c.edid and c.statusname like '已审核'";

					}
				}
				else
				{
					if(d_typelistname!="")
					{
						d_sqlstr="select c.edid  as difid,b.filename,b.mime,b.filesize,a.content ";
						d_sqlstr+="from eip_doc_info_files_content a ";
						d_sqlstr+="inner join   eip_doc_info_files b on a.difid=b.difid ";
						d_sqlstr+="inner  join  eip_doc_info_view c on b.edid=c.edid and c.statusname like '已审核' and c.typelistname like '%,'+@typelistname+',%' ";
						d_sqlstr+=" and (";
						// A user qualifies as the owner, or by appearing in readerlist when
						// safe_level is 112 (ue_id 15 matches ",8,15,"). With safe_level 111, a
						// user also qualifies by holding a role that has reader rights on any type
						// in the document's typelistname.
						d_sqlstr+="\t   (c.ue_id =@ue_id) or     (c.safe_level=112 and readerlist like '%,'+@ue_id+',%') or ";
						d_sqlstr+="             (safe_level  =111 and exists ";
						d_sqlstr+="                           (select bb.ue_id";
						d_sqlstr+="                               from eip_doc_kmtype_role_reader_right_view aa ";
						d_sqlstr+="                                 inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id=@ue_id ";
						d_sqlstr+="                                             and c.typelistname like '%,'+aa.type_name+',%'  )  )";
						d_sqlstr+="     )   ";
					}
					else
					{
						d_sqlstr="select c.edid  as difid,b.filename,b.mime,b.filesize,a.content ";
						d_sqlstr+="from eip_doc_info_files_content a ";
						d_sqlstr+="inner join   eip_doc_info_files b on a.difid=b.difid ";
						d_sqlstr+="inner  join  eip_doc_info_view c on b.edid=c.edid and c.statusname like '已审核'  ";
						d_sqlstr+=" and (";
						d_sqlstr+="\t   (c.ue_id =@ue_id) or     (c.safe_level=112 and readerlist like '%,'+@ue_id+',%') or ";
						d_sqlstr+="             (safe_level  =111 and exists ";
						d_sqlstr+="                           (select bb.ue_id";
						d_sqlstr+="                               from eip_doc_kmtype_role_reader_right_view aa ";
						d_sqlstr+="                                 inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id=@ue_id ";
						d_sqlstr+="                                             and c.typelistname like '%,'+aa.type_name+',%'  )  )";
						d_sqlstr+="     )   ";

					}
				}
				
				m_sqlComm.CommandText = d_sqlstr;
				SqlDataReader m_sqlReader= m_sqlComm.ExecuteReader();

				System.IO.MemoryStream ms = new MemoryStream();

				int id=0;
				while (m_sqlReader.Read())
				{
					byte[]  file = (byte[])m_sqlReader["content"];

					// Files go to the temp folder under the application root. The folder is not
					// created here, so if it is missing FileStream throws and the catch writes the
					// message.
					strPath=Server.MapPath("~");
					strPath+="\\temp";
					// The name is the document id (aliased difid) followed by the stored file
					// name, so edid 42 and report.doc give 42report.doc. FileMode.Create
					// overwrites an existing file, so two rows with the same pair leave one file
					// but still count twice.
					string filename=strPath+"\\"+m_sqlReader["difid"].ToString()+m_sqlReader["filename"].ToString();
					string filesize= m_sqlReader["filesize"].ToString();
					using (FileStream   fs   =   new   FileStream(filename,   FileMode.Create))   
					{   
						// The byte count comes from the filesize column, not the array length. A
						// filesize larger than content makes Write throw, and a smaller one
						// truncates the file.
						fs.Write(file,   0,   int.Parse(filesize));   
						fs.Close();   
						fs.Dispose();   
						id++;
					}
				}
				m_sqlReader.Close();
				m_sqlReader=null;
				m_sqlComm.Dispose();
				m_sqlComm=null;
				m_conn.Close();
				m_conn.Dispose();
				m_conn=null;

				// The alert shows the folder with forward slashes and the number of rows written,
				// then closes the window.
				Response.Write("<script language=javascript>alert('在路径： "+strPath.Replace("\\","/")+" 下成功生成"+id+"个文件！');self.close();</script>");
			}
			catch(Exception d_e)
			{
				Response.Write(d_e.Message.ToString());
			}


			#endregion excel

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
