/*
 * Deletes one or more notes after three checks: the session login, a RightManager "del" right for
 * mod_name, and a check that every listed id belongs to mod_name. It then builds one batch that
 * runs eip_news_infoDelProc with the whole id list and appends a reader-history insert per id.
 * That batch runs through larkADB. On success the page reloads the opener's list page chosen by
 * mod_name and closes.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using priroren;
namespace ixrefen
{
    public class km_note_delete : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        public string mod_no = "";
        public string app_no = "";
        /// <summary>
        /// Same filter as the display page: it doubles quotes and strips tokens in order, so
        /// "a--b==c" becomes "abc".
        /// </summary>
        private static string strFilter(string str)
        {
            //过滤单引号 ','
            str = str.Replace("'", "''");
            //过滤双引号 '"'
            str = str.Replace("\"", "\"\"");
            //过滤& 号
            str = str.Replace("&", "");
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
        protected void Page_Load(object sender, EventArgs e)
        {
            string userid = "";
            try
            {
                // A missing login flag throws on unboxing, and the catch redirects to login.aspx.
                if (!(bool)Session["login"])
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                else
                {
                    userid = (string)Session["ue_id"];
                }
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            // mod_no and app_no are filtered, while mod_name below is taken raw; it is used as a
            // SQL parameter value and URL-encoded where it reaches a link.
            if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
            {
                mod_no = strFilter(Request["mod_no"].ToString());
            }
            if (Request["app_no"] != null && !Request["app_no"].Equals(""))
            {
                app_no = strFilter(Request["app_no"].ToString());
            }
            if (!this.Page.IsPostBack)
            {
                string staff_id = "";
                string sql = "";
                string mod_name = "";
                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                {
                    mod_name = Request["mod_name"].ToString();
                }
                if (Request["id"] != null && !Request["id"].Equals(""))
                {
                    staff_id = Request["id"].ToString();
                }
                // "edid" is read after "id", so it wins when both are supplied.
                if (Request["edid"] != null && !Request["edid"].Equals(""))
                {
                    staff_id = Request["edid"].ToString();
                }
                RightManager lr = new RightManager();
                
                // The right is checked before any database work, so a denial touches nothing.
                if (!lr.ShowRightButton(userid, app_no, mod_name, "del"))
                {
                    Response.Write("<script>alert('您没有删除权限');self.close();</script>");
                    return;
                }
                try
                {
                    // 只删除属于所查权限模块的记录
                    using (SqlConnection mconn = new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]))
                    {
                        mconn.Open();
                        // Ids are checked one by one. For "12,,15", the empty middle element
                        // short-circuits before ExecuteScalar runs, and an id with no row counts 0
                        // and passes. Any id stored under another mod_name aborts the whole
                        // request.
                        foreach (string one in staff_id.Split(','))
                        {
                            SqlCommand mcmd = new SqlCommand("select count(*) from eip_news_info where edid=@edid and mod_name<>@mod_name", mconn);
                            mcmd.Parameters.Add("@edid", SqlDbType.VarChar).Value = one;
                            mcmd.Parameters.Add("@mod_name", SqlDbType.VarChar).Value = mod_name;
                            if (one != "" && Convert.ToInt32(mcmd.ExecuteScalar()) > 0)
                            {
                                Response.Write("<script>alert('您没有删除权限');self.close();</script>");
                                // Returning inside the using block still disposes mconn.
                                return;
                            }
                        }
                    }

                    larkADB ap = new larkADB();
                   
                    //删除 modname modno staffid
                    staff_id = staff_id.Replace("'", "''");
                    sql = "execute eip_news_infoDelProc  '" + staff_id + "'";
                    string[] idlist = staff_id.Split(',');
                    for (int i = 0; i < idlist.Length; i++)
                    {
                        if (idlist[i] != "")
                        {
                            // For "12,15" the batch becomes the procedure call with '12,15',
                            // followed by one history insert each for '12' and '15'. Each insert
                            // records the user, the current time as yyyy-MM-dd HH:mm:ss and a
                            // delete remark.
                            sql = sql + " insert into eip_news_info_reader_history (edid,readerid,reader_date,remark) values ('" + idlist[i].ToString() + "','" + userid.ToString() + "','" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','删除'); ";
                        }
                    }
                    ap.tmpSQL =sql;
                    // The whole batch goes to the database in a single Execute call, and the
                    // connection is closed right after.
                    long l = ap.Execute();
                    ap.closeDB();
   
                    // Failure is detected through a non-empty _errmsg rather than an exception; in
                    // that case the message is shown and the popup stays open.
                    if (ap._errmsg != "")
                    {

                       

                        Response.Write(ap._errmsg.ToString());
                        
                    }
                    else
                    {
                       
                            // The three mod_name values go to index_kmmap.aspx and any other to
                            // index_kmpub.aspx. All values are URL-encoded so characters such as &
                            // cannot split the query string.
                            if (mod_name == "km_comp" || mod_name == "km_tech" || mod_name == "km_busi")
                            {
                                Response.Write("<script>	 opener.location.reload(\"index_kmmap.aspx?mod_name=" + HttpUtility.UrlEncode(mod_name) + "&mod_no=" + HttpUtility.UrlEncode(mod_no) + "&app_no=" + HttpUtility.UrlEncode(app_no) + "\");");

                            }
                            else
                            {
                                Response.Write("<script>	 opener.location.reload(\"index_kmpub.aspx?mod_name=" + HttpUtility.UrlEncode(mod_name) + "&mod_no=" + HttpUtility.UrlEncode(mod_no) + "&app_no=" + HttpUtility.UrlEncode(app_no) + "\");");

                            }
                        
                        Response.Write("self.close();</script>");
                    }
                }
                catch (Exception ee)
                {
                    Response.Write(ee.Message);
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
