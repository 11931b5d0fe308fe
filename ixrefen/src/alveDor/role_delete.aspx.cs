/*
 * Deletes one or more roles given as a comma-separated "id" list, but only when no user is still
 * assigned to any of them. It first counts user-role rows for the listed role numbers with a
 * parameterised IN clause on the same command. It then either shows an alert or runs the delete
 * procedure, and finally reloads the opener and closes the popup. Login and postback handling
 * match the other pages.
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

namespace alveDor
{
    public class role_delete : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing login flag makes the unboxing throw; the catch then redirects to
                // login.aspx.
                if (!(bool)Session["login"])
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            if (!this.Page.IsPostBack)
            {
                string id = "";
                if (Request["id"] != null && !Request["id"].Equals(""))
                {
                    id = Request["id"].ToString();
                    
                }
                try
                {

                    string strconn = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
                    ;
                    System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection();

                    conn.ConnectionString = strconn;
                    conn.Open();
                    string s ="";

                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                    cmd.Connection = conn;
                    // One parameter is made per list element. For example, "R1, R2" gives the
                    // clause "@id0,@id1" with the trimmed values "R1" and "R2". An empty id yields
                    // one element "", so the IN list holds a single empty value.
                    string[] idlist = id.ToString().Split(',');
                    string inlist = "";
                    for (int n = 0; n < idlist.Length; n++)
                    {
                        if (inlist != "")
                        {
                            inlist += ",";
                        }
                        inlist += "@id" + n;
                        cmd.Parameters.AddWithValue("@id" + n, idlist[n].Trim());
                    }
                    // The count is over rows of a four-way inner join. A relation row counts only
                    // when its ue_id is in the employee view and its role_no appears in both the
                    // role table and the app role view.
                    s = "SELECT count(b.ue_id) as total ";
                    s += "FROM dbo.eip_united_role_relation a INNER JOIN ";
                    s += "      dbo.eip_united_employee_view b ON a.ue_id = b.ue_id INNER JOIN ";
                    s += "      dbo.eip_united_role c ON a.role_no = c.role_no INNER JOIN ";
                    s += "      dbo.eip_united_app_role_view d ON d.role_no = c.role_no  ";
                    s = s + "     where c.role_no  in (" + inlist + ")";

                    cmd.CommandText = s;
                    cmd.CommandType = CommandType.Text;
                    System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
                    int i = 0;
                    // COUNT returns one row, so Read succeeds and the total is parsed from its
                    // text.
                    if (dr.Read())
                    {
                        i = int.Parse(dr["total"].ToString());
                    }
                    // The reader must be closed before the same command and connection run another
                    // statement; an open reader on the connection would make the next execution
                    // fail.
                    dr.Close();
                    dr = null;
                    // When users remain, nothing is deleted, yet the reload-and-close script below
                    // still runs after the alert.
                    if (i > 0)
                    {
                        Response.Write("<script language=javascript>alert(\"此角色下面还有用户不能直接删除，若要删除此角色请先取消此角色的用户权限，再删除！\");</script>");
                    }
                    else
                    {
                        // The per-element @idN parameters are removed, and the procedure receives
                        // the whole unsplit list string as a single @id.
                        cmd.Parameters.Clear();
                        s = "exec eip_united_role_model_rightDelProc @id";
                        cmd.Parameters.AddWithValue("@id", id.ToString());
                        cmd.CommandText = s;
                        cmd.CommandType = CommandType.Text;    
                        cmd.ExecuteNonQuery();

                    }
                    cmd.Dispose();
                    cmd = null;
                    conn.Close();
                    conn.Dispose();
                    conn = null;


                    Response.Write("<script language=javascript>");
                    Response.Write("	 opener.location.reload(\"index_role.aspx?mod_name=rightname\");");


                    Response.Write("self.close();");
                    Response.Write("</script>");
                }
                catch (Exception ee)
                {
                    // On an exception only its message is written, so the popup stays open and the
                    // opener is not reloaded.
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
