/*
 * Deletes one document attachment on the page's first load and records the deletion in the
 * document's reader history. After the session check, the request values pick between the
 * temp-file and info-file delete procedures and feed the permission check. A single SQL batch then
 * looks up the file name, runs the chosen procedure and writes the history row. On success the
 * page closes itself with an empty window.returnValue. Otherwise the database error text is
 * written to the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using priroren;

namespace ixrefen
{
    public class km_info_doc_del : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            string ue_id = "";
            try
            {
                // A missing Session["login"] makes the bool cast throw, so an expired session
                // lands in the catch below and is sent to login.aspx, just like a false flag.
                if (!(bool)Session["login"])
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                ue_id = (string)Session["ue_id"];
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }

            if (!Page.IsPostBack)
            {
                string edid = "";
                string sql = "";
                string mod_name = "";
                string id = "";

                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                {
                    mod_name = Request["mod_name"].ToString();
                }

                if (Request["id"] != null && !Request["id"].Equals(""))
                {
                    // Single quotes are doubled because id is concatenated into the SQL text
                    // below; for example 5'1 becomes 5''1.
                    id = Request["id"].ToString().Replace("'", "''");
                }

                //更新时由父页面请求传递过来
                if (Request["edid"] != null && !Request["edid"].Equals(""))
                {
                    edid = Request["edid"].ToString().Replace("'", "''");
                }

                // An empty edid asks for the "add" action and a non-empty one for "edit", matching
                // the temp-file versus info-file choice made below.
                if (!new RightManager().ShowRightButton(ue_id, "", mod_name, edid == "" ? "add" : "edit"))
                {
                    Response.Write("<script>alert('您没有删除权限');self.close();</script>");
                    return;
                }
                                
                try
                {                    
                    larkADB objADB = new larkADB();  
                    // The file name is read into @filename before the delete procedure runs in the
                    // same batch, so it is still available for the history remark after the row is
                    // gone.
                    sql = " declare @filename nvarchar(256); " +
                            "select @filename=filename from eip_doc_info_files where difid ='" + id + "'; ";
                    if(edid=="")
                    {
                        sql = sql + " execute eip_doc_temp_filesDelProc '" + id + "';";
                    }
                    else
                    {
                        sql = sql + " execute eip_doc_info_filesDelProc '" + id + "';";
                    }

                    // If no eip_doc_info_files row matches id, @filename stays NULL, and under SQL
                    // Server's default CONCAT_NULL_YIELDS_NULL setting the remark is then NULL.
                    sql = sql + "insert into eip_doc_info_reader_history (edid,readerid,reader_date,remark) values ('" + edid.ToString() + "','" + ue_id.ToString().Replace("'", "''") + "','" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','删除附件：'+@filename) ";
                    objADB.tmpSQL = sql;
                    long RecordsAffected = objADB.Execute();
                    objADB.closeDB();

                    // The affected-row count is not used; success is judged only by _errmsg being
                    // empty after the batch and closeDB.
                    if (objADB._errmsg != "")
                    {
                        Response.Write(objADB._errmsg.ToString());
                    }
                    else
                    {
                        Response.Write("<script language=javascript>");
                        Response.Write("window.returnValue=\""+"\";");
                        Response.Write("window.close();</script>");
                        Response.Write("</script>");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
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
