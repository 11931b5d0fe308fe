/*
 * Serves a popup form that adds or edits an application module and, when editing, lists the rights
 * attached to it. A request without a true Session login flag is sent back to login.aspx. On first
 * load the form is filled: with an id it reads the module and its rights, otherwise it only builds
 * the application drop-down. On postback the posted fields are copied into an EipApplicationMod,
 * saved with Update when flag is "update" and with Add otherwise. A script then reloads the opener
 * window and closes the popup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using priroren.Orgnize.EipUnited;

namespace ixrefen
{
    public class app_mod_add : System.Web.UI.Page
    {
        public string mod_name = "";
        public string mod_no = "";
        /// <summary>
        /// Defaults to "0" so int.Parse has a number when the form posts no order.
        /// </summary>
        public string mod_order = "0";
        public string mod_key = "";
        /// <summary>
        /// On first load this holds the rendered option list; on postback it holds the posted
        /// option value, which is an app_no.
        /// </summary>
        public string app_name = "";
        public int app_no = 0;
        public string remark = "";
        public string flag = "";
        public string RoleNamelist = "";
        protected System.Web.UI.HtmlControls.HtmlForm frmArea;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing login entry makes the (bool) cast throw, and the catch turns that into
                // the same redirect; only a false flag also gets an alert first.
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

            if (this.Page.IsPostBack)
            {
                // Each posted value replaces its field only when present and non-empty, so blank
                // inputs keep the defaults above.
                if (Request["flag"] != null && !Request["flag"].Equals(""))
                {
                    flag = Request["flag"].ToString();
                }
                if (Request["mod_name"] != null && !Request["mod_name"].Equals(""))
                {
                    mod_name = Request["mod_name"].ToString();
                }
                if (Request["app_name"] != null && !Request["app_name"].Equals(""))
                {
                    app_name = Request["app_name"].ToString();
                }
                if (Request["remark"] != null && !Request["remark"].Equals(""))
                {
                    remark = Request["remark"].ToString();
                }
                if (Request["mod_order"] != null && !Request["mod_order"].Equals(""))
                {
                    mod_order = Request["mod_order"].ToString();
                }
                if (Request["mod_no"] != null && !Request["mod_no"].Equals(""))
                {
                    mod_no = Request["mod_no"].ToString();
                }
                if (Request["mod_key"] != null && !Request["mod_key"].Equals(""))
                {
                    mod_key = Request["mod_key"].ToString();
                }

                try
                {
                    EipApplicationMod newMod = new EipApplicationMod();
                    newMod.ApplicationModName = mod_name;
                    // The drop-down options carry app_no as their value; an empty selection leaves
                    // "" here, int.Parse throws, and the catch below writes the message.
                    newMod.ApplicationID = int.Parse(app_name);
                    newMod.Order = int.Parse(mod_order);
                    newMod.Remark = remark;
                    newMod.Mod_key = mod_key;
                    // Only an update reads the module key from mod_no; this code sets no
                    // ApplicationModID before Add.
                    if (flag == "update")
                    {
                        newMod.ApplicationModID = int.Parse(mod_no);
                        newMod.Update();
                    }
                    else
                    {
                        newMod.Add();
                    }
                    newMod.Dispose();
                    // The script is written only when the save returned without throwing; on
                    // failure the exception message is written instead and the popup stays open.
                    Response.Write("<script language=javascript>");
                    Response.Write("\t opener.location.reload(\"index_role.aspx?mod_name=appmod\");");
                    Response.Write("self.close();");
                    Response.Write("</script>");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message );
                }
            }
            else
            {

                if (Request["id"] != null && !Request["id"].Equals(""))
                {
                    mod_no = Request["id"].ToString();
                    priroren.larkADB updateSqlMethod1 = null;
                    priroren.larkADB updateSqlRole = null;
                    try
                    {
                        EipApplicationMod mdself = new EipApplicationMod();
                        // When no module matches, the fields keep their defaults, so app_no stays
                        // 0 and mod_order stays "0".
                        EipApplicationMods mdArray = mdself.FindByAppModID(mod_no.ToString());
                        if (mdArray.Count > 0)
                        {
                            mod_name = mdArray[0].ApplicationModName; 
                            app_no = mdArray[0].ApplicationID; 
                            remark = mdArray[0].Remark; 
                            mod_key = mdArray[0].Mod_key;
                            mod_order = mdArray[0].Order.ToString(); 
                        }
                        mdArray.Clear();
                        mdself.Dispose();
                        updateSqlMethod1 = new priroren.larkADB();
                        System.Data.DataSet items = new System.Data.DataSet();
                        items = updateSqlMethod1.GetDataSet("select * from eip_united_application order by app_name", "appmod");
                        app_name = "";
                        int num1 = items.Tables.Count;
                        for (int j = 0; j < items.Tables[0].Rows.Count; j++)
                        {
                            app_name = app_name + "<option value=" + items.Tables[0].Rows[j]["app_no"].ToString();
                            // The option whose app_no equals the module's gets selected; for
                            // example, app_no 5 marks only the option with value 5.
                            if (app_no.ToString() == items.Tables[0].Rows[j]["app_no"].ToString())
                            {
                                app_name += " selected ";
                            }
                            app_name = app_name + ">" + items.Tables[0].Rows[j]["app_name"].ToString() + "</option>";
                        }
                        items.Clear();
                        items.Dispose();
                        updateSqlMethod1.closeDB();
                        // Nulling the reference after closing keeps the finally block from closing
                        // and disposing it a second time; updateSqlRole is handled the same way.
                        updateSqlMethod1 = null;
                        updateSqlRole = new priroren.larkADB();
                        // mod_no comes from the request, so single quotes are doubled before it
                        // goes inside the quoted SQL literal; for example, 3'x becomes 3''x.
                        System.Data.DataSet rightItems = updateSqlRole.GetDataSet("select right_name,right_attribute,amrid from eip_united_application_model_right_view where mod_no='" + mod_no.Replace("'", "''") + "'", "appmodrole");
                        RoleNamelist = "";
                        int num = rightItems.Tables.Count;
                        // The count check guards the Tables[0] access against a result that has no
                        // table.
                        if (num > 0)
                        {
                            for (int i = 0; i < rightItems.Tables[0].Rows.Count; i++)
                            {
                                RoleNamelist = RoleNamelist + "<tr><td>" + rightItems.Tables[0].Rows[i]["right_name"].ToString();
                                RoleNamelist = RoleNamelist + "</td><td>" + rightItems.Tables[0].Rows[i]["right_attribute"].ToString();
                                // Each row links to app_mod_role_del.aspx with the module number
                                // and the right's amrid, both URL-encoded for the query string.
                                RoleNamelist = RoleNamelist + "&nbsp;&nbsp;&nbsp;&nbsp;[<a href=app_mod_role_del.aspx?mod_no=" + HttpUtility.UrlEncode(mod_no) + "&id=" + HttpUtility.UrlEncode(rightItems.Tables[0].Rows[i]["amrid"].ToString()) + ">删除</a>]</td></tr>";
                            }
                        }
                        rightItems.Clear();
                        rightItems.Dispose();
                        updateSqlRole.closeDB();
                        updateSqlRole.Dispose();
                        updateSqlRole = null;
                    }
                    catch (Exception ex)
                    {
                        Response.Write (ex.Message );
                    }
                    finally
                    {
                        if (updateSqlMethod1 != null)
                        {
                            updateSqlMethod1.closeDB();
                            updateSqlMethod1.Dispose();
                        }
                        if (updateSqlRole != null)
                        {
                            updateSqlRole.closeDB();
                            updateSqlRole.Dispose();
                        }
                    }
                }
                else
                {
                    // With no id this is a new module: app_no stays 0, so an option is marked
                    // selected only if some app_no reads "0".
                    try
                    {
                        priroren.larkADB updateSqlMethod1 = new priroren.larkADB();
                        System.Data.DataSet items = new System.Data.DataSet();
                        items = updateSqlMethod1.GetDataSet("select app_no,app_name from eip_united_application order by app_name", "appmod");
                        app_name = "";
                        for (int j = 0; j < items.Tables[0].Rows.Count; j++)
                        {
                            app_name = app_name + "<option value=" + items.Tables[0].Rows[j]["app_no"].ToString();
                            if (app_no.ToString() == items.Tables[0].Rows[j]["app_no"].ToString())
                            {
                                app_name += " selected ";
                            }
                            app_name = app_name + ">" + items.Tables[0].Rows[j]["app_name"].ToString() + "</option>";
                        }
                        items.Clear();
                        items.Dispose();
                        updateSqlMethod1.closeDB();
                    }
                    catch (Exception ex)
                    {
                        Response.Write ( ex.Message.ToString());
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
