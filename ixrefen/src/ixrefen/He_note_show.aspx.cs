/*
 * Shows one note after checking the session login and whether the current user may read it. Query
 * values pass through strFilter into public fields, and RightManager decides showcheckbtn for the
 * "check" action. A first query confirms access by ownership, reader list or a safe_level of 111;
 * if no row matches, the page alerts and closes. A second query loads the publisher, the formatted
 * publication date and the HTML-decoded body into fields.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using priroren;
namespace ixrefen
{
    public class index_kmnote_show : System.Web.UI.Page
    {

        /// <summary>
        /// These public string fields start empty and keep that value when the matching query value
        /// or database column is not found.
        /// </summary>
        public string mod_name = "";
        public string edid = "";
        public string flag = "";
        public string dtfid = "";


        public string km_typesid = "";
        public string km_types = "";

        public string doc_from = "";
        public string topic_words = "";
        public string writer = "";
        public string subject = "";
        public string description = "";
        public string safe_level = "";
        public string safe_level_list = "";
        public string reader_listid = "";
        public string reader_listname = "";
        public string km_info_listdoc = "";
        public string ue_id = "";
        public string mod_no="";
        public string app_no="";
        public string listsafe_level = "";
        public string skiptype = "";
        public string pubdate = "";
        public string publisher = "";
        public string publish_info = "";
        public string content = "";
        /// <summary>
        /// This becomes true only when ShowRightButton returns true for the "check" action on this
        /// app and module.
        /// </summary>
        public bool showcheckbtn = false;
        public string discuss_list = "";
    
        /// <summary>
        /// Doubles quote characters and strips several tokens in a fixed order. For example,
        /// "O'Neil &lt;b&gt;50%" becomes "O''Neil b50".
        /// </summary>
        private static string strFilter(string str)
        {
            //过滤单引号 ','
            str = str.Replace("'", "''");
            //过滤双引号 '"'
            str = str.Replace("\"", "\"\"");
            //过滤& 号
            str = str.Replace("&", "");
            // "%20" is removed before the lone "%" rule, so "a%20b" becomes "ab" rather than
            // "a20b".
            str = str.Replace("%20", "");
            str = str.Replace("--","");
            str = str.Replace("==","");
            //过滤 <>
            str = str.Replace("<", "");
            str = str.Replace(">", "");
            //过滤 %
            str = str.Replace("%", "");
            return str;
        }
        /// <summary>
        /// HTML-encodes text through HttpUtility; strEnHtml below is its inverse.
        /// </summary>
        private static string strHtml(string str)
        {
            str = System.Web.HttpUtility.HtmlEncode(str);
            return str;
        }
        /// <summary>
        /// Turns stored encoded markup back into HTML, for example "&amp;lt;p&amp;gt;" into
        /// "&lt;p&gt;", so the body can be written out as markup.
        /// </summary>
        private static string strEnHtml(string str)
        {
            str = System.Web.HttpUtility.HtmlDecode(str);
            return str;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            string userid = "";
            try
            {
                if (!(bool)Session["login"])
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                else
                {
                    // If "ue_id" is absent, userid is null and the ToString calls in the access
                    // query throw; the SystemException catch below then handles it.
                    userid = (string)Session["ue_id"];
                }
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            // Each value is filtered only when present and non-empty; otherwise the field keeps
            // "".
            if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
            {
                mod_no = strFilter(Request["mod_no"].ToString());
            }
            if (Request["app_no"] != null && !Request["app_no"].Equals(""))
            {
                app_no = strFilter(Request["app_no"].ToString());
            }
            if (Request["modname"] != null && !Request["modname"].Equals(""))
            {
                mod_name = strFilter(Request["modname"].ToString());
            }
            if (Request["edid"] != null && !Request["edid"].Equals(""))
            {
                edid = strFilter(Request["edid"].ToString());
            }
            System.Data.SqlClient.SqlConnection conn = null;
            RightManager lr = new RightManager();
            if (lr.ShowRightButton(userid, app_no, mod_name, "check"))
            {
                showcheckbtn = true;
            }
            try
            {


                // The subject read happens inside the try, so a failure there is caught like the
                // database errors.
                if (Request["subject"] != null && !Request["subject"].Equals(""))
                {
                    subject = strFilter(Request["subject"].ToString());
                }

                string strconn = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
                conn = new System.Data.SqlClient.SqlConnection();
                conn.ConnectionString = strconn;
                conn.Open();

                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = conn;
                System.Data.SqlClient.SqlDataReader dr;
                string sql = "";

                // The reader-list test matches only ids enclosed by commas. For example, a
                // readerlist of ",u1,u2," matches user u2. The query accepts a note whose owner is
                // the user, whose list holds the user, or whose safe_level is 111.
                sql = "SELECT edid FROM eip_news_info_view  where edid='" + edid.ToString() + "' and ((ue_id ='" + userid.ToString() + "' or readerlist like '%," + userid.ToString() + ",%') or safe_level  =111)";
              
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;
                dr = cmd.ExecuteReader();
                // Only whether a row exists matters, so the found branch is empty.
                if (dr.Read())
                {
                }
                else
                {
                    // On denial everything is released and conn is set to null, so the finally
                    // block skips a second close.
                    Response.Write("<script>alert('您没有查看权限');self.close();</script>");
                    dr.Close();
                    dr.Dispose();
                    cmd.Dispose();
                    cmd = null;
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                    return;
                }
                dr.Close();



                sql = "SELECT * FROM eip_news_info  where edid='" + edid.ToString() + "'";
                cmd.CommandText = sql;
                cmd.CommandType = CommandType.Text;
                dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    publisher = dr["publisher"].ToString();
                    // DBNull or unparsable text makes DateTime.Parse throw FormatException, which
                    // is caught below. Valid text is rendered as year, month and day with Chinese
                    // unit characters.
                    pubdate = System.DateTime.Parse(dr["pubdate"].ToString()).ToString("yyyy年MM月dd日");
                   
                    
                    // edid is replaced by the stored value from the row that was read.
                    edid = dr["edid"].ToString();
                    content = strEnHtml(dr["doc_text"].ToString());
                    
                }
                dr.Close();
                dr.Dispose();
                cmd.Dispose();
                conn.Close();
                conn.Dispose();
                // Setting conn to null on success keeps the finally block from closing it twice.
                conn = null;
                
            }
            catch (System.SystemException ex)
            {
                // Only SystemException-derived errors are caught, and their message is written
                // into the page.
                Response.Write(ex.Message.ToString());
            }
            finally
            {
                // This closes the connection when an exception left it open.
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }


        }
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
        }
    }

   
}
