/*
 * Serves a page that creates or edits a document record, with its document types, readers and
 * attachments. Page_Load first checks the session, reads request values into the public fields,
 * rejects approved documents for everyone but one login, and asks the rights manager for "edit" or
 * "add" permission. A postback with no skiptype saves: an update calls the update procedure and
 * then replaces the type and reader link rows, while an insert gets the new edid back and then
 * copies the user's pending temp files into the document. Any other request loads data and builds
 * HTML fragments (option list, attachment table, publisher row) into the fields for rendering.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ixrefen
{
	/// <summary>
	/// km_info_add 的摘要说明。
	/// </summary>
	public class km_info_add : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm frmArea;
		//字符串替换
		private static string strReplaceUrl(string tmpstr)
		{
			// Works on HTML-encoded text: each encoded image tag whose src runs up to the upload
			// handler path has whatever sits before that path, such as a scheme and host, cut
			// away, leaving a relative src.
			string tmpRelStr="";
			string l_str=tmpstr;
			// Drops the border attribute so that src comes straight after the tag name and matches
			// the split pattern below.
			l_str=l_str.Replace("&lt;img border=0 ","&lt;img ");


			//以文件上传路径分割为字符串数组
			string[] b=System.Text.RegularExpressions.Regex.Split(l_str,"/uploadimage/showimgfromdatabase.aspx",RegexOptions.IgnoreCase);

			// A single piece means the handler path never occurs, so the text is returned with
			// only the border edit applied.
			if(b.Length==1)//没有子字符串
				return l_str;
			else
			{
				
				// n is the 1-based index of the piece; only pieces before the last are followed by
				// the handler path.
				int n=0;
				foreach(string a in b)
				{
					n=n+1;
					string c=a.ToString();
					string[] f=System.Text.RegularExpressions.Regex.Split(c,"&lt;img src=&quot;",RegexOptions.IgnoreCase);
					// d ends up equal to f.Length, the number of pieces the encoded img src prefix
					// splits this piece into.
					int d=0;
					foreach(string e in f)
					{
						d=d+1;
					}
					
					//截尾后加上url路径（只有其后跟着上传页路径的一段）
					if(d>1 && n<b.Length)//有图片地址
					{
						int i=f[d-1].ToString().Length;
						//去除域名，有域名则只保留路径
						if(a.Length-1>0)
							tmpRelStr=tmpRelStr+a.Substring(0,a.Length-i)+"UploadImage/ShowImgFromDatabase.aspx";
						else
							tmpRelStr+=a.Substring(0,a.Length);
					}
					else//无图片地址
						tmpRelStr+=a.ToString();

				}
				// The last piece, such as `?id=5&quot;`, is appended unchanged, giving `&lt;img
				// src=&quot;UploadImage/ShowImgFromDatabase.aspx?id=5&quot;`.
				return tmpRelStr;
			}

		}

		//转换字符串，用于插入或修改数据过滤
		private static string strFilter(string str)
		{
			// Request values passed through here are stored and shown in HTML-encoded form.
			return strHtml(str);
		}
		//转换字符串至html格式
		private static string strHtml(string str)
		{
			str=HttpUtility.HtmlEncode(str);
			return str;
		}

		//转换字符串至html格式
		private static string strEnHtml(string str)
		{
			// Reverses strHtml; used when loading doc_text so the form gets back the markup that
			// was encoded on save.
			str=HttpUtility.HtmlDecode(str);
			return str;
		}

		/// <summary>
		/// Every field starts empty, and Page_Load fills it from the request or from the database
		/// before the page renders.
		/// </summary>
		public string mod_name="";
		public string edid="";
		public string flag="";
		public string dtfid="";
		public string km_typesid="";
		public string km_types="";
		public string doc_from="";
		public string topic_words="";
		public string writer="";
		public string subject="";
		public string description="";
		public string safe_level="";
		/// <summary>
		/// Holds the option tags built from the parameter view, with the option whose ipid equals
		/// safe_level marked selected.
		/// </summary>
		public string safe_level_list="";
		public string reader_listid="";
		public string reader_listname="";
		/// <summary>
		/// Holds the attachment table HTML: one row per file, with a download link and a delete
		/// button.
		/// </summary>
		public string km_info_listdoc = "";
		public string ue_id="";
		public string mod_no = "";
		public string app_no = "";
		/// <summary>
		/// Set to "none" when a loaded document has safe_level 111, and to empty otherwise.
		/// </summary>
		public string listsafe_level="";
		public string skiptype="";
		public string pubdate ="";
		public string publisher ="";
		/// <summary>
		/// Filled only when an existing document is loaded, with two table rows holding the
		/// publisher and publish date.
		/// </summary>
		public string publish_info="";
		public string content="";
		/// <summary>
		/// Document status; "1" blocks any change unless the login name is "super".
		/// </summary>
		public string checkflag="";
		public string old_ue_id="";
		/// <summary>
		/// Control leaves early, after writing a script, if the session is missing, the document is
		/// approved or the rights check fails; otherwise it either saves or loads.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string cur_ue_id="";
			string login_name="";
			string connectionString="";
			string strSQL="";
			try
			{
				// If Session["login"] is absent, unboxing null throws, and the catch below sends
				// the parent window to the login page.
				if(!(bool)Session["login"])
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
				cur_ue_id=(string)Session["ue_id"];
				login_name=(string)Session["login_name"];
			}
			catch
			{
				Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;
			}

			/////设置权限用
			if(Request["skiptype"]!=null&&!Request["skiptype"].Equals(""))
			{
				// These values are HTML-encoded as they are read; checkflag, old_ue_id and the
				// values below that skip strFilter are kept as posted.
				skiptype = strFilter(Request["skiptype"].ToString());
			}
			if(Request["flag"]!=null&&!Request["flag"].Equals(""))
			{
				flag = strFilter(Request["flag"].ToString());
			}
			if(Request["mod_no"]!=null&&!Request["mod_no"].Equals(""))
			{
				mod_no=strFilter(Request["mod_no"].ToString());
			}

			if(Request["app_no"]!=null&&!Request["app_no"].Equals(""))
			{
				app_no=strFilter(Request["app_no"].ToString());
			}
			if(Request["mod_name"]!=null&&!Request["mod_name"].Equals(""))
			{
				mod_name = strFilter(Request["mod_name"].ToString());
			}
			if(Request["edid"]!=null&&!Request["edid"].Equals(""))
			{
				edid = strFilter(Request["edid"].ToString());
			}
			if(Request["checkflag"]!=null&&!Request["checkflag"].Equals(""))
			{
				checkflag=Request["checkflag"].ToString();
			}
			if(Request["old_ue_id"]!=null&&!Request["old_ue_id"].Equals(""))
			{
				old_ue_id=Request["old_ue_id"].ToString();
			}
			// On an update postback, status and owner are re-read from the table, replacing any
			// posted checkflag and old_ue_id before the approval check and the save use them.
			if(Page.IsPostBack&&skiptype==""&&flag=="update"&&edid!="")
			{
				using(SqlConnection stconn=new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]))
				{
					SqlCommand stcmd=new SqlCommand("select status,ue_id from eip_doc_info where edid=@edid",stconn);
					stcmd.Parameters.Add("@edid",SqlDbType.VarChar).Value=edid;
					stconn.Open();
					SqlDataReader stdr=stcmd.ExecuteReader();
					if(stdr.Read())
					{
						checkflag=stdr["status"].ToString();
						old_ue_id=stdr["ue_id"].ToString();
					}
					stdr.Close();
					stcmd.Dispose();
				}
			}
			if(checkflag=="1"&&login_name!="super")
			{
				Response.Write("<script>alert('已经审核的不能修改！');self.close();</script>");
				return;
			}
			////取得权限
			priroren.RightManager rightManager=new priroren.RightManager();
			// Any flag other than "update" is treated as an add and needs the "add" right.
			if(flag=="update")
			{
				if(!rightManager.ShowRightButton(cur_ue_id,app_no,mod_name,"edit"))
				{
					Response.Write("<script>alert('您没有修改权限');self.close();</script>");
					return;
				}
			}
			else
			{
				if(!rightManager.ShowRightButton(cur_ue_id,app_no,mod_name,"add"))
				{
					Response.Write("<script>alert('您没有添加权限');self.close();</script>");
					return;
				}
			}

			if(Request["km_typesid"]!=null&&!Request["km_typesid"].Equals(""))
			{
				km_typesid = strFilter(Request["km_typesid"].ToString());
			}
			if(Request["content"]!=null&&!Request["content"].Equals(""))
			{
				// Content is kept raw here and encoded only when it is saved.
				content=Request["content"].ToString();
			}
			if(Request["km_types"]!=null&&!Request["km_types"].Equals(""))
			{
				km_types = strFilter(Request["km_types"].ToString());
			}
			if(Request["doc_from"]!=null&&!Request["doc_from"].Equals(""))
			{
				doc_from=strFilter(Request["doc_from"].ToString());
			}
			if(Request["writer"]!=null&&!Request["writer"].Equals(""))
			{
				writer =strFilter(Request["writer"].ToString());
			}
			if(Request["topic_words"]!=null&&!Request["topic_words"].Equals(""))
			{
				topic_words=strFilter(Request["topic_words"].ToString());
			}
			if(Request["subject"]!=null&&!Request["subject"].Equals(""))
			{
				subject=strFilter(Request["subject"].ToString());
			}
			if(Request["description"]!=null&&!Request["description"].Equals(""))
			{
				description=strFilter(Request["description"].ToString());
			}
			if(Request["safe_level"]!=null&&!Request["safe_level"].Equals(""))
			{
				// safe_level is parsed with int.Parse on save, so an empty or non-numeric value
				// throws FormatException there.
				safe_level=Request["safe_level"].ToString();
			}
			if(Request["safe_level_list"]!=null&&!Request["safe_level_list"].Equals(""))
			{
				safe_level_list=Request["safe_level_list"].ToString();
			}
			// Entries are "ue_id|login_name" joined by ';', as built when a document is loaded;
			// only the ue_id part is saved.
			if(Request["reader_listid"]!=null&&!Request["reader_listid"].Equals(""))
			{
				reader_listid = Request["reader_listid"].ToString();
			}
			if(Request["reader_listname"]!=null&&!Request["reader_listname"].Equals(""))
			{
				reader_listname = Request["reader_listname"].ToString();
			}
			// A comma-separated list of temp file ids; the copy built on load starts with a comma.
			if(Request["dtfid"]!=null&&!Request["dtfid"].Equals(""))
			{
				dtfid=Request["dtfid"].ToString();
			}
			if(Request["publisher"]!=null&&!Request["publisher"].Equals(""))
			{
				publisher=Request["publisher"].ToString();
			}
			
			
			// Only a postback with no skiptype writes data; every other request, including a
			// postback with skiptype set, takes the loading branch.
			if(Page.IsPostBack&&skiptype=="")
			{
				
				//连接数据库
				connectionString = ConfigurationManager.AppSettings["ConnectionString"];
				SqlConnection myConnection =new  SqlConnection();
				myConnection.ConnectionString=connectionString;
				myConnection.Open();
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				//执行状态控制
				strSQL="";
				if(flag=="update")
				{
					// Update path: fields go through the update procedure, then the type and
					// reader links are deleted and re-inserted, then a history row is written.
					strSQL = "eip_doc_infoUpdProc";
					myCommand.CommandText = strSQL; 
					myCommand.CommandType = CommandType.StoredProcedure;
					myCommand.Parameters.Add("@subject", SqlDbType.VarChar);
					myCommand.Parameters["@subject"].Value =subject;
					// For a document that is not approved, publisher and ue_id are taken from the
					// current session. For an approved one, which only "super" reaches, the posted
					// publisher and the stored owner are kept.
					if(checkflag!="1")
					{
						myCommand.Parameters.Add("@publisher", SqlDbType.VarChar);
						myCommand.Parameters["@publisher"].Value = (string) Session["employee_name"];
					}
					else
					{
						myCommand.Parameters.Add("@publisher", SqlDbType.VarChar);
						myCommand.Parameters["@publisher"].Value = publisher;
					}
					myCommand.Parameters.Add("@topic_words", SqlDbType.VarChar);
					myCommand.Parameters["@topic_words"].Value = topic_words;
					myCommand.Parameters.Add("@safe_level", SqlDbType.Int);
					myCommand.Parameters["@safe_level"].Value = int.Parse(safe_level);
					myCommand.Parameters.Add("@description", SqlDbType.VarChar);
					myCommand.Parameters["@description"].Value = description;
					myCommand.Parameters.Add("@doc_from", SqlDbType.VarChar);
					myCommand.Parameters["@doc_from"].Value = doc_from;
					myCommand.Parameters.Add("@writer", SqlDbType.VarChar);
					myCommand.Parameters["@writer"].Value = writer;
					if(checkflag!="1")
					{
						myCommand.Parameters.Add("@ue_id", SqlDbType.Int);
						myCommand.Parameters["@ue_id"].Value = int.Parse(cur_ue_id);
					}
					else
					{
						myCommand.Parameters.Add("@ue_id", SqlDbType.Int);
						myCommand.Parameters["@ue_id"].Value = int.Parse(old_ue_id);
					}
					myCommand.Parameters.Add("@edid", SqlDbType.BigInt);
					// edid is parsed as int, so an id beyond the int range throws
					// OverflowException.
					myCommand.Parameters["@edid"].Value = int.Parse(edid);
					myCommand.Parameters.Add("@doc_text", SqlDbType.Text);
					// Encoding must come first, because strReplaceUrl matches the encoded img src
					// prefix.
					myCommand.Parameters["@doc_text"].Value =strReplaceUrl(strHtml(content));
					myCommand.Parameters.Add("@mod_name", SqlDbType.VarChar);
					myCommand.Parameters["@mod_name"].Value =mod_name; 
					myCommand.ExecuteNonQuery();
					// The same command object is reused for each statement, so its parameters are
					// cleared before the next one is set.
					myCommand.Parameters.Clear();
					//eip_doc_info_kmtype
					strSQL="delete from eip_doc_info_kmtype where edid=@edid";
					myCommand.CommandText =strSQL;
					myCommand.CommandType = CommandType.Text;
					myCommand.Parameters.AddWithValue("@edid", edid.ToString());
					myCommand.ExecuteNonQuery();
					myCommand.Parameters.Clear();

					// Empty pieces from leading, trailing or doubled ';' are skipped, and an empty
					// km_typesid inserts nothing; e.g. "3;7" inserts ptid 3 and ptid 7.
					string[] sddtfid= km_typesid.Split(';');
					for(int i=0;i<sddtfid.Length;i++)
					{
						if(sddtfid[i]!="")
						{
							strSQL = "eip_doc_info_kmtypeInsProc";
							myCommand.CommandText = strSQL; 
							myCommand.CommandType = CommandType.StoredProcedure;
							myCommand.Parameters.Add("@ptid", SqlDbType.Int);
							myCommand.Parameters["@ptid"].Value =int.Parse(sddtfid[i].ToString());
							myCommand.Parameters.Add("@edid", SqlDbType.Int);
							myCommand.Parameters["@edid"].Value = int.Parse(edid);
							myCommand.ExecuteNonQuery();
							myCommand.Parameters.Clear();
						}
					}
					
					
					//eip_doc_info_reader
					strSQL="delete from eip_doc_info_reader where edid=@edid";
					myCommand.CommandText =strSQL;
					myCommand.CommandType = CommandType.Text;
					myCommand.Parameters.AddWithValue("@edid", edid.ToString());
					myCommand.ExecuteNonQuery();
					myCommand.Parameters.Clear();

					// Each entry such as "12|name" is split on '|' and only 12 is passed as the
					// reader's ue_id.
					sddtfid= reader_listid.Split(';');
					for(int i=0;i<sddtfid.Length;i++)
					{
						if(sddtfid[i]!="")
						{
							strSQL = "eip_doc_info_readerInsProc";
							myCommand.CommandText = strSQL; 
							myCommand.CommandType = CommandType.StoredProcedure;
							string[] sdid = sddtfid[i].ToString().Split('|');
							myCommand.Parameters.Add("@ue_id", SqlDbType.Int);
							myCommand.Parameters["@ue_id"].Value =int.Parse(sdid[0].ToString());
							myCommand.Parameters.Add("@edid", SqlDbType.Int);
							myCommand.Parameters["@edid"].Value = int.Parse(edid);
							myCommand.ExecuteNonQuery();
							myCommand.Parameters.Clear();
						}
					}
					//eip_doc_info_reader_history
					myCommand.CommandType = CommandType.Text;
					// Logs this edit for the current user, with the time sent as a formatted
					// string.
					myCommand.CommandText = "insert into eip_doc_info_reader_history (edid,readerid,reader_date,remark) values (@edid,@readerid,@reader_date,'修改')";
					myCommand.Parameters.Clear();
					myCommand.Parameters.AddWithValue("@edid", edid.ToString());
					myCommand.Parameters.AddWithValue("@readerid", cur_ue_id.ToString());
					myCommand.Parameters.AddWithValue("@reader_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
					myCommand.ExecuteNonQuery();
					myCommand.Parameters.Clear();
					myCommand.Dispose();
					myCommand = null;
					myConnection.Close();
					myConnection.Dispose();
					myConnection = null;

					string str="";
					str="<script language=javascript>";
					// Reloads the opener by assigning its own URL and then closes; if the opener
					// can't be reached, the catch just closes this window.
					str+="try{window.opener.location.href = window.opener.location.href; window.opener.location.reload; window.close();}catch(e){self.close();}";
					str+="</script>";
					Response.Write(str);
				}
				else
				{
				
				// Insert path: pubdate is today's date, publisher comes from the session, and the
				// owner is the current user.
				strSQL = "eip_doc_infoInsProc";
				myCommand.CommandText = strSQL; 
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.Parameters.Add("@subject", SqlDbType.VarChar);
				myCommand.Parameters["@subject"].Value =subject; 
				myCommand.Parameters.Add("@pubdate", SqlDbType.VarChar);
				myCommand.Parameters["@pubdate"].Value = DateTime.Now.ToString("yyyy-MM-dd"); 
				myCommand.Parameters.Add("@publisher", SqlDbType.VarChar);
				myCommand.Parameters["@publisher"].Value = (string) Session["employee_name"];
				myCommand.Parameters.Add("@topic_words", SqlDbType.VarChar);
				myCommand.Parameters["@topic_words"].Value =topic_words;
				myCommand.Parameters.Add("@safe_level", SqlDbType.Int);
				myCommand.Parameters["@safe_level"].Value =int.Parse(safe_level);
				myCommand.Parameters.Add("@description", SqlDbType.VarChar);
				myCommand.Parameters["@description"].Value = description;
				myCommand.Parameters.Add("@doc_from", SqlDbType.VarChar);
				myCommand.Parameters["@doc_from"].Value = doc_from;
				myCommand.Parameters.Add("@writer", SqlDbType.VarChar);
				myCommand.Parameters["@writer"].Value = writer;
				myCommand.Parameters.Add("@ue_id", SqlDbType.Int);
				myCommand.Parameters["@ue_id"].Value = int.Parse(cur_ue_id);
				myCommand.Parameters.Add("@doc_text", SqlDbType.Text);
				myCommand.Parameters["@doc_text"].Value =strReplaceUrl(strHtml(content));
				myCommand.Parameters.Add("@mod_name", SqlDbType.VarChar);
				myCommand.Parameters["@mod_name"].Value =mod_name; 
				// The procedure returns the new edid through this output parameter, and the type,
				// reader and file rows below need it.
				SqlParameter tmp_edid = new SqlParameter("@edid", SqlDbType.BigInt);
				tmp_edid.Direction = ParameterDirection.Output;
				myCommand.Parameters.Add(tmp_edid);
				myCommand.ExecuteNonQuery();
				// edid now holds the new id, so every link row that follows points at the inserted
				// document.
				edid=tmp_edid.Value.ToString();
				tmp_edid=null;

				myCommand.Parameters.Clear();

				//eip_doc_info_kmtype
				string[] sddtfid= km_typesid.Split(';');
				for(int i=0;i<sddtfid.Length;i++)
				{
					if(sddtfid[i]!="")
					{
						strSQL = "eip_doc_info_kmtypeInsProc";
						myCommand.CommandText = strSQL; 
						myCommand.CommandType = CommandType.StoredProcedure;
						myCommand.Parameters.Add("@ptid", SqlDbType.Int);
						myCommand.Parameters["@ptid"].Value =int.Parse(sddtfid[i].ToString());
						myCommand.Parameters.Add("@edid", SqlDbType.Int);
						myCommand.Parameters["@edid"].Value = int.Parse(edid);
						myCommand.ExecuteNonQuery();
						myCommand.Parameters.Clear();
					}
				}
				//eip_doc_info_reader
				sddtfid= reader_listid.Split(';');
				for(int i=0;i<sddtfid.Length;i++)
				{
					if(sddtfid[i]!="")
					{
						strSQL = "eip_doc_info_readerInsProc";
						myCommand.CommandText = strSQL; 
						myCommand.CommandType = CommandType.StoredProcedure;
						string[] sdid = sddtfid[i].ToString().Split('|');
						myCommand.Parameters.Add("@ue_id", SqlDbType.Int);
						myCommand.Parameters["@ue_id"].Value =int.Parse(sdid[0].ToString());
						myCommand.Parameters.Add("@edid", SqlDbType.Int);
						myCommand.Parameters["@edid"].Value = int.Parse(edid);
						myCommand.ExecuteNonQuery();
						myCommand.Parameters.Clear();
					}
				}

				//eip_doc_info_filesInsProc	
				SqlCommand myCommand5 = new SqlCommand();
				myCommand5.Connection = myConnection;

				sddtfid= dtfid.Split(',');
				for(int i=0;i<sddtfid.Length;i++)
				{
					if(sddtfid[i]!="")
					{
						// The query is limited to the module and the current user, so only that
						// user's pending files are copied, and ids not found are skipped.
						strSQL = "select filename,mime,content,filesize,ue_id,mod_name,dtfid from eip_doc_temp_files where mod_name=@mod_name and  ue_id=@ue_id and dtfid=@dtfid";
						myCommand5.CommandType = CommandType.Text;
						myCommand5.CommandText =strSQL;
						myCommand5.Parameters.Clear();
						myCommand5.Parameters.AddWithValue("@mod_name", mod_name.ToString());
						myCommand5.Parameters.AddWithValue("@ue_id", cur_ue_id.ToString());
						myCommand5.Parameters.AddWithValue("@dtfid", sddtfid[i].ToString());

						SqlDataReader myReader5 = myCommand5.ExecuteReader();
						if(myReader5.Read())
						{
							strSQL = "eip_doc_info_filesInsProc";
							myCommand.CommandText = strSQL; 
							myCommand.CommandType = CommandType.StoredProcedure;
							myCommand.Parameters.Add("@edid", SqlDbType.Int);
							myCommand.Parameters["@edid"].Value =int.Parse(edid);
							myCommand.Parameters.Add("@filename", SqlDbType.VarChar);
							myCommand.Parameters["@filename"].Value =myReader5["filename"].ToString();
							myCommand.Parameters.Add("@mime", SqlDbType.VarChar);
							myCommand.Parameters["@mime"].Value = myReader5["mime"].ToString();
							myCommand.Parameters.Add("@filesize", SqlDbType.Int);
							// filesize is passed as a string and converted to the Int parameter
							// type when the command runs.
							myCommand.Parameters["@filesize"].Value = myReader5["filesize"].ToString();
							myCommand.Parameters.Add("@ue_id", SqlDbType.Int);
							myCommand.Parameters["@ue_id"].Value = int.Parse(cur_ue_id);
							myCommand.Parameters.Add("@image", SqlDbType.Image);
							// The stored content must be a byte array; a NULL content column makes
							// this cast throw.
							myCommand.Parameters["@image"].Value = (byte[]) myReader5["content"];
							myCommand.Parameters.Add("@dtfid", SqlDbType.BigInt);
							myCommand.Parameters["@dtfid"].Value = int.Parse(myReader5["dtfid"].ToString());
							// The reader is closed before the insert runs, because the connection
							// can't run another command while a reader on it is open; the second
							// Close below then does nothing.
							myReader5.Close();
							myCommand.ExecuteNonQuery();
							myCommand.Parameters.Clear();
						}
						myReader5.Close();
						myReader5.Dispose();
					}
				}
				myCommand5.Dispose();
				myCommand5 = null;



				myCommand.Dispose();
				myCommand = null;
				myConnection.Close();
				myConnection.Dispose();
				myConnection = null;

				// Same opener reload and close script as the update path.
				string str="";
				str="<script language=javascript>";
				str+="try{window.opener.location.href = window.opener.location.href; window.opener.location.reload; window.close();}catch(e){self.close();}";
				str+="</script>";
				Response.Write(str);



				}
			}
			else
			{
				//连接数据库
				connectionString = ConfigurationManager.AppSettings["ConnectionString"];
				// Loading branch: it fills the form fields and builds the HTML fragments.
				SqlConnection myConnection =new  SqlConnection();
				myConnection.ConnectionString=connectionString;
				myConnection.Open();
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;

				strSQL="";
				if(flag=="update")
				{
					// With skiptype set, the values read from the request are kept and the stored
					// record is not reloaded.
					if(skiptype!="")
					{
					}
					else
					{
						// Loads the stored record; doc_text is decoded so that the content is no
						// longer HTML-encoded.
						strSQL="SELECT * FROM eip_doc_info  where edid=@edid";
						myCommand.CommandText=strSQL;
						myCommand.CommandType=CommandType.Text;
						myCommand.Parameters.Clear();
						myCommand.Parameters.AddWithValue("@edid", edid.ToString());
						SqlDataReader myReader=myCommand.ExecuteReader();
						if(myReader.Read())
						{
							publisher=myReader["publisher"].ToString();
							pubdate=myReader["pubdate"].ToString();
							edid=myReader["edid"].ToString();
							content=strEnHtml(myReader["doc_text"].ToString());
							checkflag=myReader["status"].ToString();
							old_ue_id=myReader["ue_id"].ToString();
							doc_from=myReader["doc_from"].ToString();
							topic_words=myReader["topic_words"].ToString();
							writer=myReader["writer"].ToString();
							subject=myReader["subject"].ToString();
							description=myReader["description"].ToString();
							safe_level=myReader["safe_level"].ToString();

							// The publisher name is inserted into the row exactly as stored.
							publish_info = "<TR><TD  colspan=\"4\" align=\"right\" background=images/line.gif></TD></TR>";
							publish_info += "<TR class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\"   onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">";
							publish_info += "<TD align=right width=\"15%\"   height=25 class=head_info>&nbsp;&nbsp;发&nbsp;布&nbsp;人&nbsp;:&nbsp;</TD>";
							publish_info += "<TD align=left width=\"35%\" class=head_info>"+publisher+"</TD>";
							publish_info += " <TD align=right width=\"11%\"  class=head_info>发布日期:&nbsp;</TD>";
							publish_info += " <TD align=left width=\"39%\" class=head_info>"+pubdate.ToString()+"</TD>";
							publish_info += " </TR>";

						}
						myReader.Close();
					}
				}
				// Builds the option list from the parameter rows under one fixed parent name,
				// ordered by ipid.
				strSQL = "select ipid,name from eip_info_parameter_view where parent_name='文档类型' order by ipid";
				myCommand.CommandText=strSQL;
				// Clears the @edid parameter left from the record query, since this query takes
				// none.
				myCommand.Parameters.Clear();
				SqlDataReader myReader2=myCommand.ExecuteReader();
				safe_level_list="";
				while (myReader2.Read())
				{	
					safe_level_list+="<option value=\""+myReader2["ipid"].ToString()+"\"";
					if(safe_level.ToString()==myReader2["ipid"].ToString())
					{
						safe_level_list+=" selected ";
					}
					safe_level_list+=">"+myReader2["name"].ToString()+"</option>";
				}
				myReader2.Close();
				// A new document lists the user's unflagged temp files for this module and
				// rebuilds dtfid from them. An existing one lists its saved files, which are
				// selected by edid.
				if(edid=="")
				{
					strSQL = "SELECT ue_id,mod_name,dtfid,filesize,filename,mime FROM eip_doc_temp_files where isnull(flag,0)=0 and mod_name=@mod_name and  ue_id=@ue_id";
					myCommand.Parameters.AddWithValue("@mod_name", mod_name.ToString());
					myCommand.Parameters.AddWithValue("@ue_id", cur_ue_id.ToString());
					dtfid="";
				}
				else
				{
					strSQL = "SELECT filename, edid, difid as dtfid,filesize FROM eip_doc_info_files where edid=@edid";
					myCommand.Parameters.AddWithValue("@edid", edid.ToString());
				}
				myCommand.CommandText =strSQL;
				SqlDataReader myReader3 = myCommand.ExecuteReader();
				km_info_listdoc="";
				km_info_listdoc="<table width=\"400\"  border=\"0\" cellspacing=\"2\" cellpadding=\"0\">";
				while(myReader3.Read())
				{
					km_info_listdoc+=" <tr>";
					// The link carries edid, which is empty for a new document, and the file id as
					// id; the file name is HTML-encoded inside the link.
					km_info_listdoc+=" <td width=\"75%\"><img src=\"images/doc1.jpg\"  align=\"absmiddle\">&nbsp;&nbsp;&nbsp;<a href=\"km_info_doc_download.aspx?mod_no="+mod_no.ToString()+"&mod_name="+mod_name.ToString()+"&app_no="+app_no.ToString()+"&edid="+edid.ToString()+"&id="+myReader3["dtfid"].ToString()+"\" target=_blank >"+strHtml(myReader3["filename"].ToString())+"</a></td>";
					km_info_listdoc+="<td width=\"25%\"><label onclick=\"del_click('"+edid.ToString()+"','"+myReader3["dtfid"].ToString()+"');\" style=\"cursor:hand\"><img src=\"images/btn_delete.jpg\" width=\"36\" height=\"20\" border=\"0\"></label></td>";
					km_info_listdoc+="</tr>";
					if(edid=="")
					{
						// Each id is added with a leading comma, e.g. ",12,15"; on save the first
						// empty piece is skipped.
						dtfid+=","+myReader3["dtfid"].ToString();
					}

				}
				km_info_listdoc+="</table>";
				myReader3.Close();

				if(flag=="update")
				{
					if(skiptype!="")
					{
					}
					else
					{
						// Rebuilds km_types and km_typesid from the stored links, e.g. ptids 3 and
						// 7 become "3;7" once the trailing ';' is cut off.
						strSQL="SELECT a.dikid, a.ptid, a.edid, b.name FROM eip_doc_info_kmtype a INNER JOIN eip_product_type b ON a.ptid = b.ptid  where a.edid=@edid";
						myCommand.CommandText=strSQL;
						myCommand.Parameters.Clear();
						myCommand.Parameters.AddWithValue("@edid", edid.ToString());
						SqlDataReader myReader4=myCommand.ExecuteReader();
						km_types="";
						km_typesid="";
						while(myReader4.Read())
						{
							km_types=km_types+myReader4["name"].ToString()+";";
							km_typesid=km_typesid+myReader4["ptid"].ToString()+";";
						}
						myReader4.Close();
						if(km_typesid!="")
						{
							km_types=km_types.ToString().Substring(0,km_types.Length-1);
							km_typesid=km_typesid.ToString().Substring(0,km_typesid.Length-1);
						}

						// Rebuilds reader_listid in the "ue_id|login_name;" form that the save
						// path splits, with the names held in a matching list.
						strSQL="SELECT a.edid, a.ue_id, b.employee_name, b.login_name FROM eip_doc_info_reader a INNER JOIN eip_united_employee b ON b.ue_id = a.ue_id  where a.edid=@edid";
						myCommand.CommandText=strSQL;
						myCommand.Parameters.Clear();
						myCommand.Parameters.AddWithValue("@edid", edid.ToString());
						SqlDataReader myReader5=myCommand.ExecuteReader();
						reader_listid="";
						reader_listname="";
						while(myReader5.Read())
						{
							reader_listid=reader_listid+myReader5["ue_id"].ToString()+"|"+myReader5["login_name"].ToString()+";";
							reader_listname=reader_listname+myReader5["employee_name"].ToString()+";";
						}
						myReader5.Close();
						if(reader_listid!="")
						{
							reader_listid=reader_listid.ToString().Substring(0,reader_listid.Length-1);
							reader_listname=reader_listname.ToString().Substring(0,reader_listname.Length-1);
						}

						// This flag is set only on this update branch; on the other branches it
						// stays empty.
						if(safe_level=="111")
						{
							listsafe_level="none";
						}
						else
						{
							listsafe_level="";
						}
					}
				}




				// The attachment reader was already closed, and disposing the command and the
				// connection releases them for this request.
				myReader3.Dispose();
				myReader3 = null;
				myCommand.Dispose();
				myConnection.Close();
				myConnection.Dispose();
				myConnection = null;
			}
		
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires Page_Load to the Load event before the base initialization runs.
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
