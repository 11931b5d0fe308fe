/*
 * Serves a popup form that adds or edits a knowledge document row in eip_doc_info, together with
 * its category links, reader list and attachments. Page_Load checks the session and reads request
 * values into the public string fields. It then blocks an approved record (checkflag "1") for any
 * user id but 33 and checks add or edit rights through priroren.RightManager. On a postback with
 * an empty skiptype it saves: the body is HTML-encoded by strHtml, rewritten by strReplaceUrl, and
 * written by stored procedures, and the link rows are rebuilt from delimited lists; it then
 * reloads the opener window and closes itself. Otherwise it loads the record and builds HTML
 * fragments into fields for display.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Configuration;
namespace ixrefen
{
	/// <summary>
	/// km_info_add 的摘要说明。
	/// </summary>
	public class km_info_add : System.Web.UI.Page
	{
		private static  string strReplaceUrl( string tmpstr)
		{
			string tmpRstr="";
			string s = tmpstr;
			// The image path is matched regardless of case, but it is always written back with the
			// fixed casing used below.
			string[] a = System.Text.RegularExpressions.Regex.Split(s, "/uploadimage/showimgfromdatabase.aspx", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			//按照图片入库的规则截取URL地址
			int duanshu=0;
			foreach(string as1 in a)
			{
				duanshu+=1;
				string as2=as1.ToString();
				// The split pattern is the HTML-encoded form of an img tag opening, so this only
				// matches text that has already been through strHtml.
				string[] ab = System.Text.RegularExpressions.Regex.Split(as2,"&lt;img src=&quot;",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				// fuzegeshu ends up as ab.Length; a value above 1 means the segment contains at
				// least one encoded img tag opening.
				int fuzegeshu=0;				
				foreach(string as_1 in ab)
				{
					fuzegeshu+=1;
				}
				
				// The last segment follows the final image path occurrence, so no image path is
				// re-added after it and it is copied as is.
				if(fuzegeshu>1 && duanshu<a.Length)
				{
					int zhuyedizhichang;
					// Length of the text after the last img tag opening, which is the URL part in
					// front of the image path that gets removed.
					zhuyedizhichang=ab[(fuzegeshu-1)].ToString().Length;	
					if(as1.Length-zhuyedizhichang >0)
					{
						// Keeps the segment up to and including the tag opening, then appends the
						// relative image path that the split consumed.
						tmpRstr=tmpRstr+as1.Substring(0,(as1.Length-zhuyedizhichang))+"UploadImage/ShowImgFromDatabase.aspx";
					}
					else
					{
						tmpRstr=tmpRstr+as1.Substring(0,as1.Length);
					}
				}
				else
				{
					// Segments with no encoded img tag opening are copied unchanged.
					tmpRstr=tmpRstr+as2.ToString();
				}
			}
			return tmpRstr;				
		}
		/// <summary>
		/// Applied to most request values before they are stored or echoed; it only HTML-encodes.
		/// </summary>
		private static  string strFilter(string str)
		{
			return strHtml(str);
		}
		private static string strHtml(string str)
		{
			str=System.Web.HttpUtility.HtmlEncode(str);
			return str;
		}
		/// <summary>
		/// Used when loading doc_text so the editor gets back the markup that strHtml encoded at
		/// save time.
		/// </summary>
		private static string strEnHtml(string str)
		{
			str=System.Web.HttpUtility.HtmlDecode(str);
			return str;
		}

		/// <summary>
		/// Per-request values that all start empty; Page_Load fills them from the request or from
		/// the database, and safe_level_list, km_info_listdoc and publish_info hold built HTML
		/// fragments.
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
		public string safe_level_list="";
		public string reader_listid="";
		public string reader_listname="";
		public string km_info_listdoc ="";
		public string ue_id="";
		public string mod_no="";
		public string app_no="";
		public string listsafe_level="";
		public string skiptype="";

		public string pubdate="";
		public string publisher="";
		public string publish_info="";
		public string content="";
		public string checkflag="";
		public string old_ue_id="";

		protected System.Web.UI.HtmlControls.HtmlForm frmArea;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			string z_ue_id="";
			try
			{
				// A missing login entry unboxes null to bool and throws, so the catch sends the
				// parent window to login.aspx as well.
				if (((bool) Session["login"]) == false)
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
				else
				{
					z_ue_id = (string) Session["ue_id"];
				}
			}
			catch
			{
				Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;
			}
			// Request[...] looks in the query string, form, cookies and server variables; a
			// missing or empty value leaves the field at its empty default.
			if (Request["skiptype"]!=null && !Request["skiptype"].Equals(""))
			{
				skiptype = strFilter(Request["skiptype"].ToString());
			}
			if (Request["flag"]!=null && !Request["flag"].Equals(""))
			{
				flag = strFilter(Request["flag"].ToString());
			}
			if (Request["mod_no"]!=null && !Request["mod_no"].Equals(""))
			{
				mod_no = strFilter(Request["mod_no"].ToString());
			}
			if (Request["app_no"]!=null && !Request["app_no"].Equals(""))
			{
				app_no = strFilter(Request["app_no"].ToString());
			}
			if (Request["mod_name"]!=null && !Request["mod_name"].Equals(""))
			{
				mod_name = strFilter(Request["mod_name"].ToString());
			}
			if (Request["edid"]!=null && !Request["edid"].Equals(""))
			{
				edid = strFilter(Request["edid"].ToString());
			}
			if (Request["checkflag"]!=null && !Request["checkflag"].Equals(""))
			{
				// checkflag and old_ue_id are taken without encoding; on an update postback they
				// are replaced from the stored row below.
				checkflag = Request["checkflag"].ToString();
			}
			if (Request["old_ue_id"]!=null && !Request["old_ue_id"].Equals(""))
			{
				old_ue_id = Request["old_ue_id"].ToString();
			}
			// For an update save, status, publisher and owner id come from the database when the
			// row exists, so the approval check and the kept owner use stored values rather than
			// posted ones.
			if (this.Page.IsPostBack && skiptype=="" && flag=="update" && edid!="")
			{
				using (SqlConnection stconn=new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]))
				{
					SqlCommand stcmd=new SqlCommand("select status,publisher,ue_id from eip_doc_info where edid=@edid",stconn);
					stcmd.Parameters.Add("@edid",SqlDbType.VarChar).Value=edid;
					stconn.Open();
					SqlDataReader stdr=stcmd.ExecuteReader();
					if (stdr.Read())
					{
						checkflag=stdr["status"].ToString();
						publisher=stdr["publisher"].ToString();
						old_ue_id=stdr["ue_id"].ToString();
					}
					stdr.Close();
					stcmd.Dispose();
				}
			}
			// 已经审核过的，必须是超级管理员(33)才能修改
			if(checkflag=="1" && z_ue_id!="33" )
			{
				// Only an alert and window close are written here; the rights check, save and load
				// all sit in the else branch, so none of them run.
				Response.Write("<script>alert('已经审核的不能在修改');self.close();</script>");
			}
			else
			{
			
			//判断权限**
			//判断权限**
			priroren.RightManager lkRht=new priroren.RightManager();  //声明权限处理对象
			// Any flag value other than "update" is checked and handled as an add.
			if (flag== "update")
			{
				if (!lkRht.ShowRightButton(z_ue_id,app_no,mod_name,"edit"))
				{
					Response.Write("<script>alert('您没有修改权限');self.close();</script>");
					return;
				}
			}				
			else
			{
				if (!lkRht.ShowRightButton(z_ue_id,app_no,mod_name,"add"))
				{
					Response.Write("<script>alert('您没有添加权限');self.close();</script>");
					return;
				}
			}		
			//判断权限**
			//判断权限**
			if (Request["km_typesid"]!=null && !Request["km_typesid"].Equals(""))
			{
				km_typesid = strFilter(Request["km_typesid"].ToString());
			}
			if (Request["content"]!=null && !Request["content"].Equals(""))
			{
				// The body is kept raw here because the save path encodes it with strHtml before
				// strReplaceUrl runs.
				content = Request["content"].ToString();
			}
			if (Request["km_types"]!=null && !Request["km_types"].Equals(""))
			{
				km_types = strFilter(Request["km_types"].ToString());
			}
			if (Request["doc_from"]!=null && !Request["doc_from"].Equals(""))
			{
				doc_from = strFilter(Request["doc_from"].ToString());
			}
			if (Request["writer"]!=null && !Request["writer"].Equals(""))
			{
				writer = strFilter(Request["writer"].ToString());
			}
			if (Request["topic_words"]!=null && !Request["topic_words"].Equals(""))
			{
				topic_words = strFilter(Request["topic_words"].ToString());
			}
			if (Request["subject"]!=null && !Request["subject"].Equals(""))
			{
				subject = strFilter(Request["subject"].ToString());
			}
			if (Request["description"]!=null && !Request["description"].Equals(""))
			{
				description = strFilter(Request["description"].ToString());
			}
			if (Request["safe_level"]!=null && !Request["safe_level"].Equals(""))
			{
				safe_level = Request["safe_level"].ToString();
			}
			if (Request["safe_level_list"]!=null && !Request["safe_level_list"].Equals(""))
			{
				safe_level_list = Request["safe_level_list"].ToString();
			}
			// Expected as "id|login;id|login", for example "5|abc;7|xyz"; only the part before
			// each '|' is used when saving.
			if (Request["reader_listid"]!=null && !Request["reader_listid"].Equals(""))
			{
				reader_listid = Request["reader_listid"].ToString();
			}
			if (Request["reader_listname"]!=null && !Request["reader_listname"].Equals(""))
			{
				reader_listname = Request["reader_listname"].ToString();
			}
			// Comma-separated temporary attachment ids; the load path builds it with a leading
			// comma, such as ",5,7", and the empty first piece is skipped when saving.
			if (Request["dtfid"]!=null && !Request["dtfid"].Equals(""))
			{
				dtfid = Request["dtfid"].ToString();
			}
			// A postback with a non-empty skiptype falls through to the load branch instead of
			// saving.
			if (this.Page.IsPostBack && skiptype=="")
			{
				string connectionString=ConfigurationManager.AppSettings["ConnectionString"];
				SqlConnection myconn=new SqlConnection();  //Connection对象
				myconn.ConnectionString=connectionString;  //设置连接字符串
				myconn.Open();  //打开数据库连接
				SqlCommand mycmd=new SqlCommand();  //SqlCommand对象
				mycmd.Connection=myconn;  //绑定连接对象
				try
				{
				string sql="";
				//设置要执行的SQL文
				if (flag== "update")
				{
					sql="eip_doc_infoUpdProc";//设置要执行的SQL文
					mycmd.CommandText=sql;
					mycmd.CommandType=CommandType.StoredProcedure;//设置执行方式
					mycmd.Parameters.Add("@subject",SqlDbType.VarChar); 
					mycmd.Parameters["@subject"].Value=subject;  
					// An unapproved record takes the current user as publisher; an approved one
					// keeps the publisher read from the database.
					if (checkflag!="1"){
						// 未审核的信息，可以修改发布人为存盘人
						mycmd.Parameters.Add("@publisher",SqlDbType.VarChar);  
						mycmd.Parameters["@publisher"].Value=(string)Session["employee_name"];
					}else{
						mycmd.Parameters.Add("@publisher",SqlDbType.VarChar);
						mycmd.Parameters["@publisher"].Value=publisher;
					}
					mycmd.Parameters.Add("@topic_words",SqlDbType.VarChar);  
					mycmd.Parameters["@topic_words"].Value=topic_words;  
					mycmd.Parameters.Add("@safe_level",SqlDbType.Int);
					// An empty or non-numeric safe_level makes int.Parse throw before the
					// procedure runs; the finally block still releases the command and connection.
					mycmd.Parameters["@safe_level"].Value=int.Parse(safe_level);
					mycmd.Parameters.Add("@description",SqlDbType.VarChar);  
					mycmd.Parameters["@description"].Value=description;  
					mycmd.Parameters.Add("@doc_from",SqlDbType.VarChar);  
					mycmd.Parameters["@doc_from"].Value=doc_from;  
					mycmd.Parameters.Add("@writer",SqlDbType.VarChar);  
					mycmd.Parameters["@writer"].Value=writer;
					// Same rule as the publisher: unapproved rows take the current user id,
					// approved rows keep the stored owner id.
					if (checkflag!="1") // 未审核的信息，可以修改发布人为存盘人
					{
						mycmd.Parameters.Add("@ue_id",SqlDbType.Int);
						mycmd.Parameters["@ue_id"].Value=int.Parse(z_ue_id);
					}else{
						mycmd.Parameters.Add("@ue_id",SqlDbType.Int);
						mycmd.Parameters["@ue_id"].Value=int.Parse(old_ue_id);
					}
					mycmd.Parameters.Add("@edid",SqlDbType.BigInt);
					mycmd.Parameters["@edid"].Value=int.Parse(edid);
					mycmd.Parameters.Add("@doc_text",SqlDbType.Text);  
					// Encoding must come first, because strReplaceUrl searches for the encoded img
					// tag form.
					mycmd.Parameters["@doc_text"].Value=strReplaceUrl(strHtml(content));  
					mycmd.Parameters.Add("@mod_name",SqlDbType.VarChar);  
					mycmd.Parameters["@mod_name"].Value=mod_name;  
					mycmd.ExecuteNonQuery();
					// The same command object is reused for every statement, so parameters are
					// cleared each time to keep names such as @edid from being added twice.
					mycmd.Parameters.Clear(); //清空参数集合，以备后用
									
					//更新知识分类
					sql="delete from eip_doc_info_kmtype where edid=@edid";
					// Category links are replaced wholesale: all existing rows for this edid are
					// deleted, then one row is inserted per id in km_typesid.
					mycmd.CommandText=sql;//设置要执行的SQL文
					mycmd.CommandType=CommandType.Text;//设置执行方式
					mycmd.Parameters.Add("@edid",SqlDbType.VarChar).Value=edid;
					mycmd.ExecuteNonQuery();
					mycmd.Parameters.Clear(); //清空参数集合，以备后用
					// "12;15;" splits into "12", "15" and "", and the empty piece is skipped; a
					// non-numeric piece makes int.Parse throw.
					string[] listtype =km_typesid.Split(';');
					for (int li=0;li<listtype.Length;li++)
					{
						if (listtype[li]!="")
						{
							sql="eip_doc_info_kmtypeInsProc"; 
							mycmd.CommandText=sql;//设置要执行的SQL文
							mycmd.CommandType=CommandType.StoredProcedure;//设置执行方式
							mycmd.Parameters.Add("@ptid",SqlDbType.Int);  
							mycmd.Parameters["@ptid"].Value=int.Parse(listtype[li].ToString());  
							mycmd.Parameters.Add("@edid",SqlDbType.Int);  
							mycmd.Parameters["@edid"].Value=int.Parse(edid);  
							mycmd.ExecuteNonQuery();  //执行SQL文
							mycmd.Parameters.Clear(); //清空参数集合，以备后用
						}
					}
					//更新阅读人
					sql="delete from eip_doc_info_reader where edid=@edid";
					mycmd.CommandText=sql;//设置要执行的SQL文
					mycmd.CommandType=CommandType.Text;//设置执行方式
					mycmd.Parameters.Add("@edid",SqlDbType.VarChar).Value=edid;
					mycmd.ExecuteNonQuery();
					mycmd.Parameters.Clear(); //清空参数集合，以备后用
					string[] listreader =reader_listid.Split(';');
					for (int li=0;li<listreader.Length;li++)
					{
						if (listreader[li]!="")
						{
							sql="eip_doc_info_readerInsProc";
							mycmd.CommandText=sql;//设置要执行的SQL文
							mycmd.CommandType=CommandType.StoredProcedure;//设置执行方式
							// Only the id before '|' is passed; the login name after it is
							// ignored.
							string[] readertmp =listreader[li].ToString().Split('|');
							mycmd.Parameters.Add("@ue_id",SqlDbType.Int);  
							mycmd.Parameters["@ue_id"].Value=int.Parse(readertmp[0].ToString());  
							mycmd.Parameters.Add("@edid",SqlDbType.Int);  
							mycmd.Parameters["@edid"].Value=int.Parse(edid);  
							mycmd.ExecuteNonQuery();  //执行SQL文
							mycmd.Parameters.Clear(); //清空参数集合，以备后用
						}
					}
					mycmd.CommandType=CommandType.Text;//设置执行方式
					// Logs the editing user and the server time, formatted into the SQL text, with
					// a fixed remark.
					mycmd.CommandText="insert into eip_doc_info_reader_history (edid,readerid,reader_date,remark) values (@edid,@readerid,'"+System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"','修改')";
					mycmd.Parameters.Add("@edid",SqlDbType.VarChar).Value=edid;
					mycmd.Parameters.Add("@readerid",SqlDbType.VarChar).Value=z_ue_id;
					mycmd.ExecuteNonQuery();  //执行SQL文
					mycmd.Parameters.Clear(); //清空参数集合，以备后用
					mycmd.Dispose();
					mycmd = null;
					//关闭数据库连接
					myconn.Close();
					myconn.Dispose();
					myconn = null;
					// After an update the opener is always reloaded with index_kmmap.aspx,
					// whatever the module.
					Response.Write("<script>\t opener.location.reload(\"index_kmmap.aspx?mod_name="+mod_name+"&mod_no="+mod_no+"&app_no="+app_no+"\");");
	
					Response.Write("self.close();</script>");
	
				}  //if (flag== "update")
				//执行添加语句
				else
				{
					// Insert path: the main row is written first so its generated edid can key the
					// category, reader and attachment rows.
					sql="eip_doc_infoInsProc";//设置要执行的SQL文
					mycmd.CommandText=sql;
					mycmd.CommandType=CommandType.StoredProcedure;//设置执行方式
					mycmd.Parameters.Add("@subject",SqlDbType.VarChar); 
					mycmd.Parameters["@subject"].Value=subject;  
					mycmd.Parameters.Add("@pubdate",SqlDbType.VarChar); 
					mycmd.Parameters["@pubdate"].Value=System.DateTime.Now.ToString("yyyy-MM-dd");  
					mycmd.Parameters.Add("@publisher",SqlDbType.VarChar);  
					mycmd.Parameters["@publisher"].Value=(string)Session["employee_name"];
					mycmd.Parameters.Add("@topic_words",SqlDbType.VarChar);  
					mycmd.Parameters["@topic_words"].Value=topic_words;  
					mycmd.Parameters.Add("@safe_level",SqlDbType.Int);
					mycmd.Parameters["@safe_level"].Value=int.Parse(safe_level);
					mycmd.Parameters.Add("@description",SqlDbType.VarChar);  
					mycmd.Parameters["@description"].Value=description;  
					mycmd.Parameters.Add("@doc_from",SqlDbType.VarChar);  
					mycmd.Parameters["@doc_from"].Value=doc_from;  
					mycmd.Parameters.Add("@writer",SqlDbType.VarChar);  
					mycmd.Parameters["@writer"].Value=writer;  
					mycmd.Parameters.Add("@ue_id",SqlDbType.Int);
					mycmd.Parameters["@ue_id"].Value=int.Parse(z_ue_id);
					mycmd.Parameters.Add("@doc_text",SqlDbType.Text);  
					mycmd.Parameters["@doc_text"].Value=strReplaceUrl(strHtml(content));  
					mycmd.Parameters.Add("@mod_name",SqlDbType.VarChar);  
					mycmd.Parameters["@mod_name"].Value=mod_name;  
					SqlParameter myParameter;
					// @edid is an output parameter filled by eip_doc_infoInsProc.
					myParameter=new SqlParameter("@edid",SqlDbType.BigInt);
					myParameter.Direction=ParameterDirection.Output;//传出参数
					mycmd.Parameters.Add(myParameter);
					mycmd.ExecuteNonQuery();
					// From here edid holds the new id, and every later int.Parse(edid) depends on
					// that value.
					edid=myParameter.Value.ToString();
					myParameter=null;
					mycmd.Parameters.Clear(); //清空参数集合，以备后用
									
					//更新知识分类
					string[] listtype =km_typesid.Split(';');
					for (int li=0;li<listtype.Length;li++)
					{
						if (listtype[li]!="")
						{
							sql="eip_doc_info_kmtypeInsProc"; 
							mycmd.CommandText=sql;//设置要执行的SQL文
							mycmd.CommandType=CommandType.StoredProcedure;//设置执行方式
							mycmd.Parameters.Add("@ptid",SqlDbType.Int);  
							mycmd.Parameters["@ptid"].Value=int.Parse(listtype[li].ToString());  
							mycmd.Parameters.Add("@edid",SqlDbType.Int);  
							mycmd.Parameters["@edid"].Value=int.Parse(edid);  
							mycmd.ExecuteNonQuery();  //执行SQL文
							mycmd.Parameters.Clear(); //清空参数集合，以备后用
						}
					}
					//更新阅读人
					string[] listreader =reader_listid.Split(';');
					for (int li=0;li<listreader.Length;li++)
					{
						if (listreader[li]!="")
						{
							sql="eip_doc_info_readerInsProc";
							mycmd.CommandText=sql;//设置要执行的SQL文
							mycmd.CommandType=CommandType.StoredProcedure;//设置执行方式
							string[] readertmp =listreader[li].ToString().Split('|');
							mycmd.Parameters.Add("@ue_id",SqlDbType.Int);  
							mycmd.Parameters["@ue_id"].Value=int.Parse(readertmp[0].ToString());  
							mycmd.Parameters.Add("@edid",SqlDbType.Int);  
							mycmd.Parameters["@edid"].Value=int.Parse(edid);  
							mycmd.ExecuteNonQuery();  //执行SQL文
							mycmd.Parameters.Clear(); //清空参数集合，以备后用
						}
					}
					//更新所有附件			
					SqlCommand selcmd=new SqlCommand();
					selcmd.Connection=myconn;  //绑定连接
					// Copies each listed temporary upload into eip_doc_info_files, reading its
					// bytes through a second command on the same connection.
					string[] listfiles =dtfid.Split(',');
					for (int li=0;li<listfiles.Length;li++)
					{
						if (listfiles[li]!="")
						{
							// Restricting to this module and the current user means ids belonging
							// to other users or modules find no row and are skipped.
							sql="select filename,mime,content,filesize,ue_id,mod_name,dtfid from eip_doc_temp_files where mod_name=@mod_name and  ue_id=@ue_id and dtfid=@dtfid";  //SQL文
							selcmd.CommandType=CommandType.Text;
							selcmd.CommandText=sql;  //绑定SQL文
							selcmd.Parameters.Clear();
							selcmd.Parameters.Add("@mod_name",SqlDbType.VarChar).Value=mod_name;
							selcmd.Parameters.Add("@ue_id",SqlDbType.VarChar).Value=z_ue_id;
							selcmd.Parameters.Add("@dtfid",SqlDbType.VarChar).Value=listfiles[li].ToString();
							SqlDataReader dr=selcmd.ExecuteReader();  //执行SQL，获取结果集
							if (dr.Read())
							{
								sql="eip_doc_info_filesInsProc";
								mycmd.CommandText=sql;//设置要执行的SQL文
								mycmd.CommandType=CommandType.StoredProcedure;//设置执行方式
								mycmd.Parameters.Add("@edid",SqlDbType.Int);  
								mycmd.Parameters["@edid"].Value=int.Parse(edid);  
								mycmd.Parameters.Add("@filename",SqlDbType.VarChar);  
								mycmd.Parameters["@filename"].Value=dr["filename"].ToString();  
								mycmd.Parameters.Add("@mime",SqlDbType.VarChar);  
								mycmd.Parameters["@mime"].Value=dr["mime"].ToString();  
								mycmd.Parameters.Add("@filesize",SqlDbType.Int);  
								mycmd.Parameters["@filesize"].Value=dr["filesize"].ToString();  
								mycmd.Parameters.Add("@ue_id",SqlDbType.Int);  
								mycmd.Parameters["@ue_id"].Value=int.Parse(z_ue_id);  
								mycmd.Parameters.Add("@image",SqlDbType.Image);  
								mycmd.Parameters["@image"].Value=(byte[]) dr["content"];  
								mycmd.Parameters.Add("@dtfid",SqlDbType.BigInt);  
								mycmd.Parameters["@dtfid"].Value=int.Parse(dr["dtfid"].ToString());  
								//关闭datareader
								dr.Close();
								// The reader was closed just above because ADO.NET will not run
								// another command on a connection with an open reader unless
								// multiple active result sets are enabled.
								mycmd.ExecuteNonQuery();  //执行SQL文
								mycmd.Parameters.Clear(); //清空参数集合，以备后用
							}
							dr.Close();
							dr.Dispose();
						}
					}
					selcmd.Dispose();
					selcmd = null;
					mycmd.Dispose();
					mycmd = null;
					//关闭数据库连接
					myconn.Close();
					myconn.Dispose();
					myconn = null;
					// Only km_comp, km_tech and km_busi return to index_kmmap.aspx; every other
					// module returns to index_kmpub.aspx.
					if (mod_name=="km_comp"||mod_name=="km_tech"||mod_name=="km_busi")
					{
						Response.Write("<script>\t opener.location.reload(\"index_kmmap.aspx?mod_name="+mod_name+"&mod_no="+mod_no+"&app_no="+app_no+"\");");
					}
					else
					{
						Response.Write("<script>\t opener.location.reload(\"index_kmpub.aspx?mod_name="+mod_name+"&mod_no="+mod_no+"&app_no="+app_no+"\");");
					}
					Response.Write("self.close();</script>");
				}
				
				}
				finally
				{
					// Runs on both success and exception; on success both references were already
					// set to null, so nothing is done twice.
					if (mycmd!=null) mycmd.Dispose();
					if (myconn!=null) myconn.Close();
				}
			}   //if (this.Page.IsPostBack)
			else
			{
					// Load branch: runs on first request or when skiptype is set, and prepares the
					// fields used to show the form.
					string connectionString=ConfigurationManager.AppSettings["ConnectionString"];
					SqlConnection myconn=new SqlConnection();  //Connection对象
					myconn.ConnectionString=connectionString;  //设置连接字符串
					myconn.Open();  //打开数据库连接
					SqlCommand mycmd=new SqlCommand();  //SqlCommand对象
					mycmd.Connection=myconn;  //绑定连接对象
					string sql="";
					//设置要执行的SQL文
					if (flag== "update")
					{
						if (skiptype!="") //***此页面用于doc_text取值时，此段语句有错误，故跳过****
						{

						}
						else
						{
							// Fills the form fields from the stored row; no match leaves them as
							// they were read from the request.
							sql="SELECT * FROM eip_doc_info  where edid=@edid";
							mycmd.CommandText=sql;//设置要执行的SQL文
							mycmd.CommandType=CommandType.Text;//设置执行方式
							mycmd.Parameters.Add("@edid",SqlDbType.VarChar).Value=edid;
							SqlDataReader dr=mycmd.ExecuteReader();  //执行SQL文
							//取得数据库中该记录，赋给相应变量
							if (dr.Read())
							{
								//******发布人，发布日期****

								publisher=dr["publisher"].ToString();  
								pubdate=dr["pubdate"].ToString(); 
								edid=dr["edid"].ToString();
								// Reverses the HtmlEncode done at save time so the editor receives
								// the original markup.
								content=strEnHtml(dr["doc_text"].ToString());
								checkflag=dr["status"].ToString();
								old_ue_id=dr["ue_id"].ToString();
								doc_from=dr["doc_from"].ToString();
								topic_words=dr["topic_words"].ToString();
								writer=dr["writer"].ToString();
								subject=dr["subject"].ToString();
								description=dr["description"].ToString();
								safe_level=dr["safe_level"].ToString();
								// Builds a table row showing publisher and publish date; publisher
								// is inserted without encoding.
								publish_info="<TR><TD  colspan=\"4\" align=\"right\" background=images/line.gif></TD></TR>";
								publish_info=publish_info+"<TR class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\"   onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">";
								publish_info=publish_info+"<TD align=right width=\"15%\"   height=25 class=head_info>&nbsp;&nbsp;发&nbsp;布&nbsp;人&nbsp;:&nbsp;</TD>";
								publish_info=publish_info+"<TD align=left width=\"35%\" class=head_info>"+publisher+"</TD>";
								publish_info=publish_info+" <TD align=right width=\"11%\"  class=head_info>发布日期:&nbsp;</TD>";
								publish_info=publish_info+" <TD align=left width=\"39%\" class=head_info>"+pubdate.ToString()+"</TD>";
								publish_info=publish_info+" </TR>";
								
							}  //if (dr.Read())
							dr.Close();
							mycmd.Parameters.Clear(); //清空参数集合，以备后用
						}
					}
					//以下人员公用
					sql="select ipid,name from eip_info_parameter_view where parent_name='文档类型' order by ipid";
					mycmd.CommandText=sql;//设置要执行的SQL文
					SqlDataReader dr1=mycmd.ExecuteReader();  //执行SQL文
					safe_level_list="";
					while (dr1.Read())
					{
						safe_level_list=safe_level_list+"<option value=\""+dr1["ipid"].ToString()+"\"";
						// Marks as selected the option whose ipid equals safe_level, so an edit
						// shows the stored level.
						if (safe_level.ToString()==dr1["ipid"].ToString())
						{
							safe_level_list+=" selected ";
						}
						safe_level_list=safe_level_list+">"+dr1["name"].ToString()+"</option>";
					}
					dr1.Close();
					//查询附件内容 start
					if (edid=="")
					{
						// With no edid, lists this user's unconsumed temporary uploads for the
						// module (flag null or 0) and resets dtfid so it can be rebuilt from them.
						sql="SELECT ue_id,mod_name,dtfid,filesize,filename,mime FROM eip_doc_temp_files where isnull(flag,0)=0 and mod_name=@mod_name and  ue_id=@ue_id";  //SQL文
						mycmd.Parameters.Add("@mod_name",SqlDbType.VarChar).Value=mod_name;
						mycmd.Parameters.Add("@ue_id",SqlDbType.VarChar).Value=z_ue_id;
						dtfid="";
					}
					else
					{
						// Aliasing difid as dtfid lets the table-building loop below read the same
						// column name in both cases.
						sql="SELECT filename, edid, difid as dtfid,filesize FROM eip_doc_info_files where edid=@edid";
						mycmd.Parameters.Add("@edid",SqlDbType.VarChar).Value=edid;
					}
					mycmd.CommandText=sql;//设置要执行的SQL文
					SqlDataReader dr3=mycmd.ExecuteReader();  //执行SQL文
					km_info_listdoc="";
					km_info_listdoc="<table width=\"400\"  border=\"0\" cellspacing=\"2\" cellpadding=\"0\">";
					while (dr3.Read())
					{
						km_info_listdoc+=" <tr>";
						// Links to the download page with the file id; for a new document edid is
						// empty in the link.
						km_info_listdoc+=" <td width=\"75%\"><img src=\"images/doc1.jpg\"  align=\"absmiddle\">&nbsp;&nbsp;&nbsp;<a href=\"km_info_doc_download.aspx?mod_no="+mod_no.ToString()+"&mod_name="+mod_name.ToString()+"&app_no="+app_no.ToString()+"&edid="+edid.ToString()+"&id="+dr3["dtfid"].ToString()+"\" target=_blank >"+strHtml(dr3["filename"].ToString())+"</a></td>";
						km_info_listdoc+="<td width=\"25%\"><label onclick=\"del_click('"+edid.ToString()+"','"+dr3["dtfid"].ToString()+"');\" style=\"cursor:hand\"><img src=\"images/btn_delete.jpg\" width=\"36\" height=\"20\" border=\"0\"></label></td>";
						km_info_listdoc+="</tr>";
						if (edid=="")
						{
							// For uploads 5 and 7 this yields ",5,7", which the save path splits
							// on commas.
							dtfid=dtfid+","+dr3["dtfid"].ToString();
						}

					} //end while
					km_info_listdoc+="</table>";
					dr3.Close();
					mycmd.Parameters.Clear(); //清空参数集合，以备后用
					//查询附件内容 end
					
					if (flag== "update")
					{
						if (skiptype!="")//***此页面用于doc_text取值时，此段语句有错误，故跳过****
						{
						}
						else
						{
							// Rebuilds km_types and km_typesid from the stored links, as "a;b" and
							// "12;15", the same format the save path splits.
							sql="SELECT a.dikid, a.ptid, a.edid, b.name FROM eip_doc_info_kmtype a INNER JOIN eip_product_type b ON a.ptid = b.ptid  where a.edid=@edid";
							mycmd.CommandText=sql;//设置要执行的SQL文
							mycmd.Parameters.Add("@edid",SqlDbType.VarChar).Value=edid;
							SqlDataReader dr2=mycmd.ExecuteReader();  //执行SQL文
							km_types="";
							km_typesid="";
							while (dr2.Read())
							{
								km_types=km_types+dr2["name"].ToString()+";";
								km_typesid=km_typesid+dr2["ptid"].ToString()+";";
							}
							dr2.Close();
							if (km_typesid!="")
							{
								// Drops the trailing ';' that every appended item leaves, only
								// when at least one row was read.
								km_types=km_types.ToString().Substring(0,km_types.Length-1);
								km_typesid=km_typesid.ToString().Substring(0,km_typesid.Length-1);
							}
	
							sql="SELECT a.edid, a.ue_id, b.employee_name, b.login_name FROM eip_doc_info_reader a INNER JOIN eip_united_employee b ON b.ue_id = a.ue_id  where a.edid=@edid";
							mycmd.CommandText=sql;//设置要执行的SQL文
							SqlDataReader dr1_1=mycmd.ExecuteReader();  //执行SQL文
							reader_listid="";
							reader_listname="";
							while (dr1_1.Read())
							{
								// Uses the same "id|login" format the save path expects, so an
								// unchanged form round-trips.
								reader_listid=reader_listid+dr1_1["ue_id"].ToString()+"|"+dr1_1["login_name"].ToString()+";";
								reader_listname=reader_listname+dr1_1["employee_name"].ToString()+";";
							}
							dr1_1.Close();
							mycmd.Parameters.Clear(); //清空参数集合，以备后用
							if (reader_listid!="")
							{
								reader_listid=reader_listid.ToString().Substring(0,reader_listid.Length-1);
								reader_listname=reader_listname.ToString().Substring(0,reader_listname.Length-1);
							}
							// listsafe_level is "none" only when safe_level equals 111, and empty
							// otherwise.
							if (safe_level=="111")
							{
								listsafe_level="none";
							}
							else
							{
								listsafe_level="";
							}
						}
					}
					dr1.Dispose();
					dr1=null;
					mycmd.Dispose();
					//关闭数据库连接
					myconn.Close();
					myconn.Dispose();
					myconn = null;
			}
		
		}  //else  已经审核过
	
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event, so it has to run before
		/// base.OnInit.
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
