/*
 * Adds a new area or edits an existing one from a popup form, after checking that the session is
 * logged in. On first load with an "id" query value, it fills the public fields from the stored
 * area and its parent. On postback, it takes the posted values, derives the level from the
 * parent's level, and builds one SQL batch. That batch either inserts through a stored procedure,
 * or re-points child areas and then updates. Success reloads the opener window and closes this
 * one; otherwise the database error message is written to the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using priroren.Orgnize;
namespace priroren
{
    /// <summary>
    /// area_add 的摘要说明。
    /// </summary>
    public class area_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm frmArea;

   
        /// <summary>
        /// Form state, filled from the stored record on first load or from posted values on
        /// postback; empty posted values leave these defaults in place.
        /// </summary>
        public string area_code="";
        public string area_name="";
        public string parent_area_name="";
        public string parent_area_code="";
        /// <summary>
        /// Stays "0" when there is no parent, so a top-level area is saved at level 0.
        /// </summary>
        public string area_level = "0";
        public string flag = "";
        public int aid=0;

        /// <summary>
        /// Doubles single quotes so a value stays inside the quoted SQL literals built below, e.g.
        /// O'Neil becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string sqlStr(string str)
        {
            return str == null ? "" : str.Replace("'", "''");
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            //权限检查
            try
            {
                // Unboxing a missing session value to bool throws, so an absent login flag lands
                // in the catch and also redirects to login.
                if ((bool)Session["login"] != true)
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
            //权限检查
            if (Request["flag"]!=null && !Request["flag"].Equals(""))
            {
                flag = Request["flag"].ToString();
            }
            if (this.Page.IsPostBack == true)
            {
                if (Request["area_code"] != null && !Request["area_code"].Equals(""))
                {
                    area_code = Request["area_code"].ToString();
                }
                if (Request["area_name"] != null && !Request["area_name"].Equals(""))
                {
                    area_name = Request["area_name"].ToString();
                }
                if (Request["aid"] != null && !Request["aid"].Equals(""))
                {
                    aid = Int32.Parse( Request["aid"].ToString());
                }
                if (Request["parent_area_code"] != null && !Request["parent_area_code"].Equals(""))
                {
                    parent_area_code = Request["parent_area_code"].ToString();
                }
                try
                {

                    if (parent_area_code != "")
                    {
                        Orgnize.EipUnited.EipArea area = new Orgnize.EipUnited.EipArea();
                        // The new level is one below the parent, e.g. a parent at level 2 gives
                        // "3".
                        area_level = (area.FindByAreaCode(parent_area_code).AreaLevel + 1).ToString();
                        area.Dispose();
                    }



                    larkADB tmpDB = new larkADB();
                    if (flag == "update")
                    {
                         
                        if (parent_area_code != "")
                        { 
                              // Before the procedure runs, this joins the row with this aid to
                              // find its stored area_code, and gives every child that pointed at
                              // that code the newly posted code. It must come first in the batch,
                              // while the row still holds its old code, or the children would no
                              // longer match.
                              tmpDB.tmpSQL = " update eip_united_area set parent_area_code='"+sqlStr(area_code)+"'  from (select * from eip_united_area where aid="+aid.ToString()+")  a  where a.area_code= eip_united_area.parent_area_code    ";
                              tmpDB.tmpSQL=tmpDB.tmpSQL+"execute eip_united_areaUpdProc '"+sqlStr(area_name)+"','"+sqlStr(area_code)+"','"+sqlStr(parent_area_code)+"','"+area_level+"',"+aid.ToString();
                        }
                        else
                        {
                              tmpDB.tmpSQL = " update eip_united_area set parent_area_code='" + sqlStr(area_code) + "'  from (select * from eip_united_area where aid=" + aid.ToString() + ")  a  where a.area_code= eip_united_area.parent_area_code    ";
                              // With no parent, the parent code is passed as SQL null rather than
                              // as a quoted empty string.
                              tmpDB.tmpSQL=tmpDB.tmpSQL+"execute eip_united_areaUpdProc '"+sqlStr(area_name)+"','"+sqlStr(area_code)+"',null,'"+area_level+"',"+aid.ToString();                        
                        }

                    }
                    else
                    {
                        if (parent_area_code != "")
                        {
                            // An insert passes no aid, unlike the update procedure call.
                            tmpDB.tmpSQL = "execute eip_united_areaInsProc '" + sqlStr(area_name) + "','" + sqlStr(area_code) + "','"  + sqlStr(parent_area_code) + "','" + area_level + "'";
                        }
                        else
                        {
                            tmpDB.tmpSQL = "execute eip_united_areaInsProc '" + sqlStr(area_name) + "','" + sqlStr(area_code) + "',null,'" + area_level + "'";
                        }
                    }
                    long iRow = tmpDB.Execute();
                    tmpDB.closeDB();
                    // A non-empty error message means the batch failed, so the form stays open and
                    // shows the message.
                    if (tmpDB._errmsg != "")
                    {
                        Response.Write("<div class='td'>" + tmpDB._errmsg.ToString() + "</div>");
                    }
                    else
                    {
                        Response.Write("<script language=javascript>");
                        Response.Write("\t opener.location.reload(\"index_role.aspx?mod_name=area\");");
                        Response.Write("self.close();");
                        Response.Write("</script>");
                    }
                }
                catch (System.Exception err)
                {
                    Response.Write(err.Message);
                }
            }
            else
            {
                // The first load without an "id" leaves every field at its default, giving an
                // empty form for a new area.
                if (Request["id"] != null && !Request["id"].Equals(""))
                {
                    area_code = Request["id"].ToString();
                    try
                    {

                        Orgnize.EipUnited.EipArea area = new Orgnize.EipUnited.EipArea();
                        area_name = area.FindByAreaCode(area_code).AreaName;
                        parent_area_code = area.FindByAreaCode(area_code).ParentAreaCode;
                        aid = area.FindByAreaCode(area_code).AreaID ;
                        // The parent's name is looked up only when the stored area has a parent
                        // code.
                        if (parent_area_code != "")
                        {
                            parent_area_name = area.FindByAreaCode(parent_area_code).AreaName;

                        }


                        area.Dispose();

                    }
                    catch (System.Exception err)
                    {
                        Response.Write(err.Message);
                    }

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
            this.Load += new System.EventHandler(this.Page_Load);
        }

    }
}
