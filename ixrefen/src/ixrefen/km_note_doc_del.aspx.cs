/*
 * Deletes one attachment record and logs the deletion, on the first request only. After the
 * session check it reads mod_name, id and edid. It asks RightManager about the user from
 * Session["ue_id"], then rejects any id that is not a whole number. Next it sends one SQL batch
 * through larkADB that saves the file name, runs a delete procedure and inserts a reader-history
 * row. It then writes either the database error text or a script that closes the window with an
 * empty returnValue.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using priroren;

namespace ixrefen
{
    public class km_note_doc_del : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string branchid = "";
            try
            {
                if ((bool)(Session["login"]) == false)
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // The user id stored in the session is used both for the rights check and as
                // readerid in the history row.
                branchid = (string)Session["ue_id"];
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }

            if (!IsPostBack)
            {
                string id = "";
                string edid = "";
                string sq = "";
                string mod_name = "";
                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                {
                    mod_name = Request["mod_name"].ToString();
                }
                if (Request["id"] != null && !Request["id"].Equals(""))
                {
                    id = Request["id"].ToString();
                }
                if (Request["edid"] != null && !Request["edid"].Equals(""))
                {
                    edid = Request["edid"].ToString();
                }
                // With no edid the rights check asks about "add", otherwise about "edit", and the
                // delete below follows the same split.
                if (!new RightManager().ShowRightButton(branchid, "", mod_name, edid == "" ? "add" : "edit"))
                {
                    Response.Write("<script>alert('您没有删除权限');self.close();</script>");
                    return;
                }
                try
                {
                    long difid;
                    // Only text that parses as a long gets past this point, so id is numeric when
                    // it is joined into the SQL.
                    if (!long.TryParse(id, out difid))
                    {
                        Response.Write("参数错误");
                        return;
                    }

                    larkADB db = new larkADB();

                    // The name is read before the delete procedure removes the row. If no row
                    // matches, @filename stays NULL and, under SQL Server defaults, the remark
                    // becomes NULL too.
                    sq = "declare @filename nvarchar(256); select @filename=filename from eip_news_info_files where difid =" + id + "; ";
                    if (edid == "")
                    {
                        sq = sq + "execute eip_doc_temp_filesDelProc '" + id + "' ; ";
                    }
                    else
                    {
                        sq = sq + "execute eip_news_info_filesDelProc '" + id + "'; ";
                    }

                    // Doubling single quotes keeps edid inside its string literal. The timestamp
                    // is the web server's local time in sortable form.
                    sq = sq + "insert into eip_news_info_reader_history (edid,readerid,reader_date,remark) values ('" +
                        edid.Replace("'", "''") + "','" + branchid.ToString() + "','" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','删除附件：'+@filename) ";

                    db.tmpSQL = sq;
                    long insnum = db.Execute();
                    db.closeDB();

                    // Failures are reported through _errmsg rather than thrown, so its value is
                    // checked after the connection is closed.
                    if (db._errmsg != "")
                    {
                        Response.Write(db._errmsg.ToString());
                    }
                    else
                    {
                        Response.Write("<script language=javascript>");
                        // An empty returnValue passes the result back to the window that opened
                        // this one as a dialog.
                        Response.Write("window.returnValue=\"\";");
                        Response.Write("window.close();</script>");
                        Response.Write("</script>");
                    }
                }

                catch (Exception e1)
                {
                    // Exception messages are written to the response as plain text.
                    Response.Write(e1.Message);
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
            this.Load += new EventHandler(Page_Load);
        }
    }
}
