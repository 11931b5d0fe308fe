/*
 * Creates or updates a department record through EipDepartment. A first request that carries an id
 * loads that department's name, parent id, parent name and OrderNo into the public fields. A
 * postback reads the posted fields and derives the level from the parent. It then calls Update
 * when flag is "update" and Add otherwise, and writes script that reloads the opener and closes
 * this window. A session whose login flag is not true is sent to login.aspx before any of this
 * runs.
 */
using System;
using priroren.Orgnize;

namespace alveDor
{
    /// <summary>
    /// department_add 的摘要说明。
    /// </summary>
    public class department_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm frmArea;

        /// <summary>
        /// These public fields hold values either posted or loaded for editing. Each default stays
        /// in place when the matching request value is absent or empty, because a field is only
        /// overwritten with a non-empty value.
        /// </summary>
        public string dpt_name = "";
        public string dpt_type_id = "0";
        public string dpt_parent_id = "";
        public string dpt_parent_name = "";
        public string order = "99";
        public string company_code = "";
        public string flag = "";
        /// <summary>
        /// Kept as a string and parsed back to int just before saving. It stays "0" when no parent
        /// is given.
        /// </summary>
        public string dpt_level = "0";
        public string dptid = "0";



        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面

            try
            {
                // A missing login entry makes this unboxing cast throw, and the catch below then
                // redirects without the alert.
                if (!((bool)Session["login"]))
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

                // On postback every field is taken from the request as is, with no trimming or
                // filtering.
                if (Request["flag"] != null && !(Request["flag"].Equals("")))
                {
                    flag = Request["flag"].ToString();
                }
                if (Request["dpt_name"] != null && !(Request["dpt_name"].Equals("")))
                {
                    dpt_name = Request["dpt_name"].ToString();
                }
                if (Request["dpt_type_id"] != null && !(Request["dpt_type_id"].Equals("")))
                {
                    dpt_type_id = Request["dpt_type_id"].ToString(); ;
                }
                if (Request["order"] != null && !(Request["order"].Equals("")))
                {
                    order = Request["order"].ToString();

                }
                if (Request["dpt_parent_id"] != null && !(Request["dpt_parent_id"].Equals("")))
                {
                    dpt_parent_id = Request["dpt_parent_id"].ToString();

                }

                if (Request["dptid"] != null && !(Request["dptid"].Equals("")))
                {
                    dptid = Request["dptid"].ToString();

                }
                try
                {
                    priroren.Orgnize.EipUnited.EipDepartment eipDpt_Parent = null;
                    // Both "-1" and an empty parent id mean no parent, so no lookup is made and
                    // the level stays "0".
                    if (dpt_parent_id != "-1" && dpt_parent_id != "")
                    {
                        eipDpt_Parent = new priroren.Orgnize.EipUnited.EipDepartment();

                        // The new level is one more than the parent's DepartmentLevel. For
                        // example, a parent at level 2 gives "3".
                        dpt_level = (eipDpt_Parent.FindByDptNo(dpt_parent_id).DepartmentLevel + 1).ToString();
                        eipDpt_Parent.Dispose();
                    }

                    priroren.Orgnize.EipUnited.EipDepartment eipDpt = new priroren.Orgnize.EipUnited.EipDepartment();

                    eipDpt.DepartmentLevel = int.Parse(dpt_level.ToString());
                    eipDpt.DepartmentName = dpt_name;
                    // ParentDepartmentID is left unset when no parent id was posted. A posted "-1"
                    // is still parsed and stored as -1.
                    if (dpt_parent_id != "")
                        eipDpt.ParentDepartmentID = int.Parse(dpt_parent_id);

                    eipDpt.OrderNo = order;

                    // Only the exact value "update" switches to Update, keyed by dptid. If no
                    // dptid was posted, that key is the default "0".
                    if (flag == "update")
                    {
                        eipDpt.DepartmentID = int.Parse(dptid);
                        eipDpt.Update();

                    }
                    else
                    {
                        eipDpt.Add();
                    }

                    // Reached only when lookup, parsing and saving all returned without an
                    // exception.
                    Response.Write("<script language=javascript>");
                    Response.Write("\t opener.location.reload(\"index_role.aspx?mod_name=dptname\");");
                    Response.Write("self.close();");
                    Response.Write("</script>");
                }
                catch (Exception Exc)
                {
                    // Any failure writes just the exception message, so the window stays open and
                    // the opener is not reloaded.
                    Response.Write(Exc.Message.ToString());

                }
            }
            else
            {
                // On a first request, existing values are loaded only when a non-empty id is
                // given; otherwise every field keeps its default.
                if (Request["id"] != null && !(Request["id"].Equals("")))
                {
                    if (Request["flag"] != null && !(Request["flag"].Equals("")))
                    {
                        flag = Request["flag"].ToString();
                    }
                    dptid = Request["id"].ToString();
                    try
                    {
                        priroren.Orgnize.EipUnited.EipDepartment eipDpt = new priroren.Orgnize.EipUnited.EipDepartment();

                        // Each value comes from its own FindByDptNo call on the same object with
                        // the same id.
                        dpt_name = eipDpt.FindByDptNo(dptid).DepartmentName;
                        dpt_parent_id = eipDpt.FindByDptNo(dptid).ParentDepartmentID.ToString();
                        // A parent id of "-1" marks a department without a parent, so no parent
                        // name is looked up and dpt_parent_name stays empty.
                        if (dpt_parent_id != "-1")
                        {
                            dpt_parent_name = eipDpt.FindByDptNo(dpt_parent_id).DepartmentName;
                        }


                        order = eipDpt.FindByDptNo(dptid).OrderNo;
                        eipDpt.Dispose();
                    }
                    catch (Exception Exc)
                    {
                        Response.Write(Exc.Message.ToString());

                    }

                }
                else
                {

                    try
                    {

                    }
                    catch (Exception Exc)
                    {
                        Response.Write(Exc.Message.ToString());

                    }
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

        }
        #endregion
    }
}
