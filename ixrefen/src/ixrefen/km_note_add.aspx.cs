/*
 * Serves a popup form that adds or edits a record in eip_news_info, together with its readers and
 * attached files. Each request checks the login, reads the routing fields and blocks records with
 * status "1" for any user other than "33". RightManager.ShowRightButton then decides whether the
 * edit or add action is allowed. A postback without skiptype saves through stored procedures and
 * then reloads the opener; any other request loads data and builds HTML fragments into public
 * fields.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;

namespace ixrefen
{
	/// <summary>
	/// km_note_add 的摘要说明
	/// </summary>
	public class km_note_add : System.Web.UI.Page
	{
        protected System.Web.UI.HtmlControls.HtmlForm frmArea;

		/// <summary>
		/// Each public field starts as "" and is replaced only by a non-empty request value or a
		/// database row.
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
		/// Rebuilt as &lt;option&gt; HTML on every request that does not save, with the option
		/// whose ipid equals safe_level marked selected.
		/// </summary>
		public string safe_level_list="";
		/// <summary>
		/// Holds entries of the form "ue_id|login_name" joined by ';'. Only the part before '|' is
		/// saved.
		/// </summary>
		public string reader_listid="";
	    public string reader_listname="";
		/// <summary>
		/// An HTML table of attached files, with a download link and a delete label for each file.
		/// </summary>
		public string km_info_listdoc="";
        public string ue_id = "";
		
		public string mod_no="";
		public string app_no="";
		/// <summary>
		/// Set to "none" when an edited record has safe_level "111", and to "" otherwise.
		/// </summary>
		public string listsafe_level="";
		public string skiptype="";
		public string pubdate="";
		public string publisher="";
		public string publish_info="";
		public string content="";
		 public string news_type="";
		/// <summary>
		/// Holds the record's status. A value of "1" blocks editing for every user id except "33",
		/// and on save it keeps the stored publisher and ue_id.
		/// </summary>
		public string checkflag="";
		public string old_ue_id="";

        #region "私有函数：strReplaceUrl——替换URL字符串"
        /// <summary>
        /// Rewrites image addresses in HTML-encoded content so that each one points at the relative
        /// path "UploadImage/ShowImgFromDatabase.aspx". The markers it searches for are in
        /// HtmlEncode's form, so strHtml must run first.
        /// </summary>
        private static string strReplaceUrl(string tmpstr)
        {
            string strSrc = "";
            string str = tmpstr;
            // The case-insensitive split removes every occurrence of the upload path. The path is
            // added back only after a segment that holds an encoded img src.
            string[] newSplitArr = System.Text.RegularExpressions.Regex.Split(str, "/uploadimage/showimgfromdatabase.aspx", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            int seg = 0;
            foreach (string item in newSplitArr)
            {
                seg = seg + 1;

                string strs = item.ToString();
                // More than one piece here means the segment contains at least one encoded img
                // src. The last piece is whatever follows the final marker, such as a host prefix.
                string[] newSplitArr1 = System.Text.RegularExpressions.Regex.Split(strs, "&lt;img src=&quot;", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                int int1 = 0;
                foreach (string item1 in newSplitArr1)
                {
                    int1 = int1 + 1;
                }
                // Only a segment that the upload page's path follows ends in that image's address.
                if (int1 > 1 && seg < newSplitArr.Length)
                {
                    int int2 = newSplitArr1[int1 - 1].ToString().Length;
                    if (item.Length - int2 > 0)
                    {
                        strSrc = strSrc + item.Substring(0, item.Length - int2) + "UploadImage/ShowImgFromDatabase.aspx";

                    }
                    else
                    {
                        strSrc = strSrc + item.Substring(0, item.Length);
                    }
                }
                else
                {
                    // Segments without a marker, and the final segment, are copied unchanged.
                    strSrc = strSrc + item.ToString();
                }
            }
            return strSrc;
        }
        #endregion

        #region "私有函数：strFilter——过滤字符串"
        /// <summary>
        /// Only HTML-encodes, so "a&lt;b" becomes "a&amp;lt;b". Every request field passed through
        /// it is stored and used in that encoded form.
        /// </summary>
        private static string strFilter(string str)
        {
            return strHtml(str);
        }
        #endregion

        #region "私有函数：strHtml——过滤htmlencode，对用户输入的字符串代码进行过滤"
        private static string strHtml(string str)
        {
            str = System.Web.HttpUtility.HtmlEncode(str);
            return str;
        }
		#endregion
		#region "私有函数：strEnHtml——过滤htmlencode，对用户输入的字符代码进行过滤"
		/// <summary>
		/// Reverses strHtml when doc_text is loaded for editing, so content stored encoded is
		/// returned as markup.
		/// </summary>
		private static string strEnHtml(string str)
		{
			str = System.Web.HttpUtility.HtmlDecode(str);
			return str;
		}
        #endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            string sId = "";
            try
            {
                // A missing login entry makes the cast throw, which the catch turns into a
                // redirect.
                if (!((bool)Session["login"]))
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                else
                {
                    sId = (string)Session["ue_id"];
                }
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }


            // These routing values are read before the status check and pass through strFilter;
            // checkflag is taken raw.
            if (Request["skiptype"] != null && !(Request["skiptype"].Equals("")))
            {
                skiptype = strFilter(Request["skiptype"].ToString()); ;
            }

            if (Request["flag"] != null && !(Request["flag"].Equals("")))
            {
                flag = strFilter(Request["flag"].ToString()); ;
            }
            if (Request["mod_no"] != null && !(Request["mod_no"].Equals("")))
            {
                mod_no = strFilter(Request["mod_no"].ToString()); ;
            }
            if (Request["app_no"] != null && !(Request["app_no"].Equals("")))
            {
                app_no = strFilter(Request["app_no"].ToString()); ;
            }

            if (Request["mod_name"] != null && !(Request["mod_name"].Equals("")))
            {
                mod_name = strFilter(Request["mod_name"].ToString()); ;
            }
            if (Request["edid"] != null && !(Request["edid"].Equals("")))
            {
                edid = strFilter(Request["edid"].ToString()); ;
            }
            if (Request["old_ue_id"] != null && !(Request["old_ue_id"].Equals("")))
            {
                old_ue_id = strFilter(Request["old_ue_id"].ToString()); ;
            }
            if (Request["checkflag"] != null && !Request["checkflag"].Equals("")) checkflag = Request["checkflag"].ToString();
            // On an update postback the status, publisher and ue_id are read again from the stored
            // row. This overrides any posted checkflag and old_ue_id, so the lock below uses the
            // stored status.
            if (this.Page.IsPostBack && skiptype == "" && flag == "update" && edid != "")
            {
                using (SqlConnection stconn = new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]))
                {
                    SqlCommand stcmd = new SqlCommand("select status,publisher,ue_id from eip_news_info where edid=@edid", stconn);
                    stcmd.Parameters.Add("@edid", SqlDbType.VarChar).Value = edid;
                    stconn.Open();
                    SqlDataReader stdr = stcmd.ExecuteReader();
                    if (stdr.Read())
                    {
                        checkflag = stdr["status"].ToString();
                        publisher = stdr["publisher"].ToString();
                        old_ue_id = stdr["ue_id"].ToString();
                    }
                    stdr.Close();
                    stcmd.Dispose();
                }
            }
            // For a status of "1", any user id other than "33" gets an alert and the window
            // closes. Everything else sits in the else branch, so nothing more runs.
            if (checkflag =="1" && sId !="33")
            {
                Response.Write("<script>alert('已经审核的不能修改！');self.close();</script>");
            }
            else
            {
                // Asks for "edit" when flag is "update" and for "add" otherwise. A denial alerts
                // and returns before the form fields are read or anything is saved.
                priroren.RightManager eRights = new priroren.RightManager();


                if (flag == "update")
                {
                    if (!eRights.ShowRightButton(sId, app_no, mod_name, "edit"))
                    {
                        Response.Write("<script>alert('您没有修改权限');self.close();</script>");
                        return;
                    }
                }
                else
                {

                    if (!eRights.ShowRightButton(sId, app_no, mod_name, "add"))
                    {
                        Response.Write("<script>alert('您没有添加权限');self.close();</script>");
                        return;
                    }
                }
            
                if (Request["content"] != null && !(Request["content"].Equals("")))
                {
                    // Content is kept raw here and is only encoded when it is saved.
                    content = Request["content"].ToString();
                }
                if (Request["km_types"] != null && !(Request["km_types"].Equals("")))
                {
                    km_types = strFilter(Request["km_types"].ToString()); ;
                }
                if (Request["subject"] != null && !(Request["subject"].Equals("")))
                {
                    subject = strFilter(Request["subject"].ToString()); ;
                }

                if (Request["safe_level"] != null && !(Request["safe_level"].Equals("")))
                {
                    safe_level = Request["safe_level"].ToString();
                }
                if (Request["safe_level_list"] != null && !(Request["safe_level_list"].Equals("")))
                {
                    safe_level_list = Request["safe_level_list"].ToString();
                }
                if (Request["reader_listid"] != null && !(Request["reader_listid"].Equals("")))
                {
                    reader_listid = Request["reader_listid"].ToString();
                }
                if (Request["reader_listname"] != null && !(Request["reader_listname"].Equals("")))
                {
                    reader_listname = Request["reader_listname"].ToString();
                }
                if (Request["dtfid"] != null && !(Request["dtfid"].Equals("")))
                {
                    dtfid = Request["dtfid"].ToString();
                }
                // news_type defaults to mod_no, and a posted news_type overrides it.
                if (Request["mod_no"] != null && !(Request["mod_no"].Equals("")))
                {
                    news_type = Request["mod_no"].ToString();
                }
                if (Request["news_type"] != null && !(Request["news_type"].Equals("")))
                {
                    news_type = Request["news_type"].ToString();
                }
                // Saving needs a postback without skiptype. A postback that has skiptype falls
                // through to the loading branch below.
                if (this.Page.IsPostBack && skiptype == "")
                {

                    string dbString = ConfigurationManager.AppSettings["ConnectionString"];
                    SqlConnection Connection = new SqlConnection();
                    Connection.ConnectionString = dbString;
                    Connection.Open();

                    // One command is reused for every statement, so Parameters.Clear() after each
                    // execution stops names such as @edid from being added a second time.
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = Connection;
                    string sSqlInsert = "";

                    if (flag == "update")
                    {
                        sSqlInsert = "eip_news_infoUpdProc";

                        cmd.CommandText = sSqlInsert;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@subject", SqlDbType.VarChar);
                        cmd.Parameters["@subject"].Value = subject;
                        
                        // For a status "1" record, which only user "33" can reach, the stored
                        // publisher and owner are kept. Otherwise the current session user becomes
                        // both.
                        if (checkflag !="1")
                        {
                            cmd.Parameters.Add("@publisher", SqlDbType.VarChar);
                            cmd.Parameters["@publisher"].Value = (string)Session["employee_name"];
                        }
                        else
                        {
                            cmd.Parameters.Add("@publisher", SqlDbType.VarChar);
                            cmd.Parameters["@publisher"].Value = publisher;
                        }
                        cmd.Parameters.Add("@safe_level", SqlDbType.Int);
                        // int.Parse throws on an empty or non-numeric safe_level, so the save
                        // fails before the procedure runs.
                        cmd.Parameters["@safe_level"].Value = int.Parse(safe_level);
                       if (checkflag !="1")
                        {
                            cmd.Parameters.Add("@ue_id", SqlDbType.Int);
                            cmd.Parameters["@ue_id"].Value =int.Parse( sId);
                        }
                        else
                        {
                            cmd.Parameters.Add("@ue_id", SqlDbType.Int);
                            cmd.Parameters["@ue_id"].Value =int.Parse( old_ue_id);
                        }
                        cmd.Parameters.Add("@edid", SqlDbType.BigInt);
                        // @edid is declared BigInt but filled through int.Parse, so edid must fit
                        // in a 32-bit int.
                        cmd.Parameters["@edid"].Value = int.Parse(edid);

                        cmd.Parameters.Add("@doc_text", SqlDbType.Text);

                        // The content is encoded first, then image addresses are rewritten.
                        // strReplaceUrl looks for the encoded img markers, so this order is
                        // required.
                        cmd.Parameters["@doc_text"].Value = strReplaceUrl(strHtml(content));
                        cmd.Parameters.Add("@news_type", SqlDbType.Int);
                        cmd.Parameters["@news_type"].Value = int.Parse(news_type);
                        cmd.Parameters.Add("@mod_name", SqlDbType.VarChar);
                        cmd.Parameters["@mod_name"].Value = mod_name;

                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();

                        // Readers are replaced as a whole: every row for this edid is deleted,
                        // then one row is inserted for each listed reader.
                        sSqlInsert = "delete from eip_news_info_reader where edid=@edid";

                        cmd.CommandText = sSqlInsert;
                        cmd.CommandType = CommandType.Text;
                        cmd.Parameters.Add("@edid", SqlDbType.VarChar);
                        cmd.Parameters["@edid"].Value = edid;
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();

                        // For example, "12|a;15|b;" inserts rows for ue_id 12 and 15. The empty
                        // piece after the trailing ';' is skipped.
                        string[] reader_list = reader_listid.Split(';');
                        for (int i = 0; i < reader_list.Length; i++)
                        {

                            if (reader_list[i] != "")
                            {
                                sSqlInsert = "eip_news_info_readerInsProc";
                                cmd.CommandText = sSqlInsert;
                                cmd.CommandType = CommandType.StoredProcedure;

                                string[] reader_array = reader_list[i].ToString().Split('|');

                                cmd.Parameters.Add("@ue_id", SqlDbType.Int);
                                cmd.Parameters["@ue_id"].Value = int.Parse(reader_array[0].ToString());
                                cmd.Parameters.Add("@edid", SqlDbType.Int);
                                cmd.Parameters["@edid"].Value = int.Parse(edid);
                               

                                cmd.ExecuteNonQuery();
                                cmd.Parameters.Clear();
                            }
                        }
                        cmd.CommandType = CommandType.Text;
                        // Each update adds a history row with the editing user and the time
                        // formatted as yyyy-MM-dd HH:mm:ss.
                        cmd.CommandText = "insert into eip_news_info_reader_history (edid,readerid,reader_date,remark) values (@edid,@readerid,@reader_date,'修改')";
                        cmd.Parameters.Add("@edid", SqlDbType.VarChar);
                        cmd.Parameters["@edid"].Value = edid;
                        cmd.Parameters.Add("@readerid", SqlDbType.VarChar);
                        cmd.Parameters["@readerid"].Value = sId;
                        cmd.Parameters.Add("@reader_date", SqlDbType.VarChar);
                        cmd.Parameters["@reader_date"].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();

                        cmd.Dispose();
                        cmd = null;

                        Connection.Close();
                        Connection.Dispose();
                        Connection = null;

                        // mod_name, mod_no and app_no go into the reload URL in their
                        // strFilter-encoded form.
                        Response.Write("<script>\t opener.location.reload(\"index_kmnote.aspx?mod_name=" + mod_name + "&mod_no=" + mod_no + "&app_no=" + app_no + "\");");
                        Response.Write("self.close();</script>");
                    }
                    else
                    {
                        sSqlInsert = "eip_news_infoInsProc";

                        cmd.CommandText = sSqlInsert;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@subject", SqlDbType.VarChar);
                        cmd.Parameters["@subject"].Value = subject;
                        cmd.Parameters.Add("@pubdate", SqlDbType.VarChar);
                        cmd.Parameters["@pubdate"].Value = DateTime.Now.ToString("yyyy-MM-dd");
                        cmd.Parameters.Add("@publisher", SqlDbType.VarChar);
                        cmd.Parameters["@publisher"].Value = (string)Session["employee_name"];
                        cmd.Parameters.Add("@safe_level", SqlDbType.Int);
                        cmd.Parameters["@safe_level"].Value = int.Parse(safe_level);
                        cmd.Parameters.Add("@ue_id", SqlDbType.Int);
                        cmd.Parameters["@ue_id"].Value = int.Parse(sId);

                        cmd.Parameters.Add("@doc_text", SqlDbType.Text);
                        cmd.Parameters["@doc_text"].Value = strReplaceUrl(strHtml(content));
                        cmd.Parameters.Add("@news_type", SqlDbType.Int);
                        cmd.Parameters["@news_type"].Value = int.Parse(news_type);
                        cmd.Parameters.Add("@mod_name", SqlDbType.VarChar);
                        cmd.Parameters["@mod_name"].Value = mod_name;

                        // The insert procedure returns the new id through this output parameter.
                        // edid is set from it before the reader and file rows, which both need it.
                        SqlParameter parm = new SqlParameter("@edid", SqlDbType.BigInt);
                        parm.Direction = ParameterDirection.Output;

                        cmd.Parameters.Add(parm);
                        cmd.ExecuteNonQuery();
                        edid = parm.Value.ToString();
                        parm = null;

                        cmd.Parameters.Clear();

                        string[] reader_list = reader_listid.Split(';');
                        for (int i = 0; i < reader_list.Length; i++)
                        {

                            if (reader_list[i] != "")
                            {
                                sSqlInsert = "eip_news_info_readerInsProc";
                                cmd.CommandText = sSqlInsert;
                                cmd.CommandType = CommandType.StoredProcedure;

                                string[] reader_array = reader_list[i].ToString().Split('|');

                                cmd.Parameters.Add("@ue_id", SqlDbType.Int);
                                cmd.Parameters["@ue_id"].Value = int.Parse(reader_array[0].ToString());
                                cmd.Parameters.Add("@edid", SqlDbType.Int);
                                cmd.Parameters["@edid"].Value = int.Parse(edid);

                                cmd.ExecuteNonQuery();
                                cmd.Parameters.Clear();
                            }
                        }
                        SqlCommand cmdSelect = new SqlCommand();
                        cmdSelect.Connection = Connection;

                        // dtfid is a comma list built by the loading branch with a leading comma.
                        // For example ",7,9" gives an empty first piece, which is skipped.
                        string[] dtfid_array = dtfid.Split(',');

                        for (int i = 0; i < dtfid_array.Length; i++)
                        {
                            if (dtfid_array[i] != "")
                            {
                                // A temporary file is copied only when its row matches this user's
                                // ue_id and this mod_name. Any other id finds no row and is
                                // skipped.
                                sSqlInsert = "select filename,mime,content,filesize,ue_id,mod_name,dtfid from eip_doc_temp_files where mod_name=@mod_name and  ue_id=@ue_id and dtfid=@dtfid";
                                cmdSelect.CommandType = CommandType.Text;
                                cmdSelect.CommandText = sSqlInsert;
                                cmdSelect.Parameters.Clear();
                                cmdSelect.Parameters.Add("@mod_name", SqlDbType.VarChar);
                                cmdSelect.Parameters["@mod_name"].Value = mod_name;
                                cmdSelect.Parameters.Add("@ue_id", SqlDbType.VarChar);
                                cmdSelect.Parameters["@ue_id"].Value = sId;
                                cmdSelect.Parameters.Add("@dtfid", SqlDbType.VarChar);
                                cmdSelect.Parameters["@dtfid"].Value = dtfid_array[i];
                                SqlDataReader myReader = cmdSelect.ExecuteReader();
                                if (myReader.Read())
                                {
                                    sSqlInsert = "eip_news_info_filesInsProc";

                                    cmd.CommandText = sSqlInsert;
                                    cmd.CommandType = CommandType.StoredProcedure;

                                    cmd.Parameters.Add("@edid", SqlDbType.Int);
                                    cmd.Parameters["@edid"].Value = int.Parse(edid);
                                    cmd.Parameters.Add("@filename", SqlDbType.VarChar);
                                    cmd.Parameters["@filename"].Value = myReader["filename"].ToString();
                                    cmd.Parameters.Add("@mime", SqlDbType.VarChar);
                                    cmd.Parameters["@mime"].Value = myReader["mime"].ToString();
                                    cmd.Parameters.Add("@filesize", SqlDbType.Int);
                                    cmd.Parameters["@filesize"].Value = myReader["filesize"].ToString();
                                    cmd.Parameters.Add("@ue_id", SqlDbType.Int);
                                    cmd.Parameters["@ue_id"].Value = int.Parse(sId);

                                    cmd.Parameters.Add("@image", SqlDbType.Image);
                                    // The file bytes come from the content column of the temporary
                                    // row.
                                    cmd.Parameters["@image"].Value = (byte[])myReader["content"];

                                    cmd.Parameters.Add("@dtfid", SqlDbType.BigInt);
                                    cmd.Parameters["@dtfid"].Value = int.Parse(myReader["dtfid"].ToString());
                                    // All column values have already been copied into parameters.
                                    // The reader is closed first because the insert runs on the
                                    // same connection, and an open reader blocks other commands
                                    // there unless multiple active result sets are enabled.
                                    myReader.Close();

                                    cmd.ExecuteNonQuery();
                                    cmd.Parameters.Clear();
                                }
                                myReader.Close();
                                myReader.Dispose();
                            }
                        }
                        cmdSelect.Dispose();
                        cmdSelect = null;


                        cmd.Dispose();
                        cmd = null;

                        Connection.Close();
                        Connection.Dispose();
                        Connection = null;
  						Response.Write("<script>\t opener.location.reload(\"index_kmnote.aspx?mod_name=" + mod_name + "&mod_no=" + mod_no + "&app_no=" + app_no + "\");");
                        Response.Write("self.close();</script>");
                    }
                }
                else
                {
                    // This branch runs on a first request, or on a postback with skiptype. It
                    // fills the display fields instead of saving.
                    string dbString = ConfigurationManager.AppSettings["ConnectionString"];
                    SqlConnection Connection = new SqlConnection();
                    Connection.ConnectionString = dbString;
                    Connection.Open();

                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = Connection;
                    string sSqlSelect = "";
                    if (flag == "update")
                    {

                        if (skiptype != "")
                        {

                        }
                        else
                        {

                            // Loads the record for editing and decodes doc_text back from its
                            // stored encoded form.
                            sSqlSelect = "SELECT * FROM eip_news_info  where edid=@edid";
                            cmd.CommandText = sSqlSelect;
                            cmd.CommandType = CommandType.Text;
                            cmd.Parameters.Add("@edid", SqlDbType.VarChar);
                            cmd.Parameters["@edid"].Value = edid;
                            SqlDataReader myReader = cmd.ExecuteReader();
                            if (myReader.Read())
                            {
                                publisher = myReader["publisher"].ToString();
                                pubdate = myReader["pubdate"].ToString();
                                edid = myReader["edid"].ToString();
                                content = strEnHtml(myReader["doc_text"].ToString());
                                checkflag = myReader["status"].ToString();
                                old_ue_id =  myReader["ue_id"].ToString();
                                subject = myReader["subject"].ToString();
                                safe_level = myReader["safe_level"].ToString();
                                // publish_info is built only when the record is found. It is a
                                // table row showing the publisher and pubdate.
                                publish_info = "<TR><TD  colspan=\"4\" align=\"right\" background=images/line.gif></TD></TR>";
                                publish_info = publish_info + "<TR class=head_info onmouseover=\"this.style.backgroundColor='#F7F7F7';return true;\"   onmouseout=\"this.style.backgroundColor='#FFFFFF';return true;\">";
                                publish_info = publish_info + "<TD align=right width=\"15%\"   height=25 class=head_info>&nbsp;&nbsp;发&nbsp;布&nbsp;人&nbsp;:&nbsp;</TD>";
                                publish_info = publish_info + "<TD align=left width=\"35%\" class=head_info>" + publisher + "</TD>";
                                publish_info = publish_info + " <TD align=right width=\"11%\"  class=head_info>发布日期:&nbsp;</TD>";
                                publish_info = publish_info + " <TD align=left width=\"39%\" class=head_info>" + pubdate.ToString() + "</TD>";
                                publish_info = publish_info + " </TR>";
                            }
                            myReader.Close();
                            cmd.Parameters.Clear();
                        }
                    }
                    // The options come from parameter rows under one fixed parent name, ordered by
                    // ipid. This query needs no parameters, since they were cleared above.
                    sSqlSelect = "select ipid,name from eip_info_parameter_view where parent_name='文档类型' order by ipid";
                    cmd.CommandText = sSqlSelect;


                    SqlDataReader mReader = cmd.ExecuteReader();
                    safe_level_list = "";
                    while (mReader.Read())
                    {
                        safe_level_list = safe_level_list + "<option value=\"" + mReader["ipid"].ToString() + "\"";
                        if (safe_level.ToString() == mReader["ipid"].ToString())
                        {
                            safe_level_list = safe_level_list + " selected ";
                        }
                        safe_level_list = safe_level_list + ">" + mReader["name"].ToString() + "</option>";
                    }
                    mReader.Close();

                    // Without an edid, the list shows this user's temporary files for mod_name
                    // whose flag is null or 0, and dtfid is rebuilt from them. With an edid, it
                    // shows the files already attached, with difid aliased to dtfid so the loop
                    // reads one column name.
                    if (edid == "")
                    {
                        sSqlSelect = "SELECT ue_id,mod_name,dtfid,filesize,filename,mime FROM eip_doc_temp_files where isnull(flag,0)=0 and mod_name=@mod_name and  ue_id=@ue_id";
                        cmd.Parameters.Add("@mod_name", SqlDbType.VarChar);
                        cmd.Parameters["@mod_name"].Value = mod_name;
                        cmd.Parameters.Add("@ue_id", SqlDbType.VarChar);
                        cmd.Parameters["@ue_id"].Value = sId;
                        dtfid = "";

                    }
                    else
                    {
                        sSqlSelect = "SELECT filename, edid, difid as dtfid,filesize FROM eip_news_info_files where edid=@edid";
                        cmd.Parameters.Add("@edid", SqlDbType.VarChar);
                        cmd.Parameters["@edid"].Value = edid;

                    }
                    cmd.CommandText = sSqlSelect;
                    SqlDataReader myReader1 = cmd.ExecuteReader();

                    km_info_listdoc = "";
                    km_info_listdoc = "<table width=\"400\"  border=\"0\" cellspacing=\"2\" cellpadding=\"0\">";

                    while (myReader1.Read())
                    {

                        km_info_listdoc = km_info_listdoc + " <tr>";
                        // File names are HTML-encoded for display, while the ids and routing
                        // values are inserted into the link as they are.
                        km_info_listdoc = km_info_listdoc + " <td width=\"75%\"><img src=\"images/doc1.jpg\"  align=\"absmiddle\">&nbsp;&nbsp;&nbsp;<a href=\"km_note_doc_download.aspx?mod_no=" + mod_no.ToString() + "&mod_name=" + mod_name.ToString() + "&app_no=" + app_no.ToString() + "&edid=" + edid.ToString() + "&id=" + myReader1["dtfid"].ToString() + "\" target=_blank >" + strHtml(myReader1["filename"].ToString()) + "</a></td>";
                        km_info_listdoc = km_info_listdoc + "<td width=\"25%\"><label onclick=\"del_click('" + edid.ToString() + "','" + myReader1["dtfid"].ToString() + "');\" style=\"cursor:hand\"><img src=\"images/btn_delete.jpg\" width=\"36\" height=\"20\" border=\"0\"></label></td>";
                        km_info_listdoc = km_info_listdoc + "</tr>";
                        if (edid == "")
                        {
                            // For example, temporary files 7 and 9 produce ",7,9", which the save
                            // branch later splits on ','.
                            dtfid = dtfid + "," + myReader1["dtfid"].ToString();
                        }

                    }
                    km_info_listdoc = km_info_listdoc + "</table>";
                    myReader1.Close();
                    cmd.Parameters.Clear();

                    if (flag == "update")
                    {

                        if (skiptype != "")
                        {

                        }
                        else
                        {

                            // Readers are rebuilt in the format the save branch parses:
                            // "ue_id|login_name;" for ids and "employee_name;" for names, in the
                            // order the join returns them.
                            sSqlSelect = "SELECT a.edid, a.ue_id, b.employee_name, b.login_name FROM eip_news_info_reader a INNER JOIN eip_united_employee b ON b.ue_id = a.ue_id  where a.edid=@edid";
                            cmd.CommandText = sSqlSelect;
                            cmd.Parameters.Add("@edid", SqlDbType.VarChar);
                            cmd.Parameters["@edid"].Value = edid;
                            SqlDataReader nReader = cmd.ExecuteReader();
                            reader_listid = "";
                            reader_listname = "";
                            while (nReader.Read())
                            {

                                reader_listid = reader_listid + "" + nReader["ue_id"].ToString() + "|" + nReader["login_name"].ToString() + ";";
                                reader_listname = reader_listname + nReader["employee_name"].ToString() + ";";
                            }
                            nReader.Close();
                            cmd.Parameters.Clear();

                            if (reader_listid != "")
                            {
                                // Trims the trailing ';' from both lists, so "12|a;15|b;" becomes
                                // "12|a;15|b".
                                reader_listid = reader_listid.ToString().Substring(0, reader_listid.Length - 1);
                                reader_listname = reader_listname.ToString().Substring(0, reader_listname.Length - 1);
                            }

                            if (safe_level == "111")
                            {
                                listsafe_level = "none";
                            }
                            else
                            {
                                listsafe_level = "";
                            }

                        }
                    }
                    myReader1.Dispose();
                    myReader1 = null;

                    cmd.Dispose();
                    cmd = null;

                    Connection.Close();
                    Connection.Dispose();
                    Connection = null;
                }
            }
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
            this.Load+=new System.EventHandler(Page_Load);
		}
		#endregion
	}
}
