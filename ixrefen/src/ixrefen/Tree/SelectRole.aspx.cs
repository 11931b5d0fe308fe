/*
 * Builds HTML option markup for the roles in eip_united_role and stores it in the public field
 * list2. Each option carries the row index as accesskey, role_no as value and role_name as text,
 * with the class treeNodeUnSel.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace ixrefen.Tree
{
    /// <summary>
    /// SelectRole 的摘要说明。
    /// </summary>
    public class SelectRole : System.Web.UI.Page
    {
        /// <summary>
        /// After Page_Load this holds one option element per row of eip_united_role.
        /// </summary>
        public string list2 = "";

        public string list1 = "";

        private void Page_Load(object sender, System.EventArgs e)
        {

            priroren.larkADB galnoro = new priroren.larkADB();

            string role_rel_no = "";
            //返回应用系统模块权限帐户角色编号
            if (Request["role_rel_no"] != null && !Request["role_rel_no"].Equals(""))
            {
                // The default is the empty string, so a missing role_rel_no also counts as not
                // "0".
                role_rel_no = Request["role_rel_no"].ToString();
            }

            string strsql = "";
            string strsql1 = "";

            //全部角色
            if (role_rel_no != "0")
            {
                strsql = "select * from eip_united_role ";
                strsql1 = "select * from eip_united_role ";
                DataSet ds = galnoro.GetDataSet(strsql1, "appmodright");
                StringBuilder sbtmp = new StringBuilder();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    //字段
                    string strid = "";
                    string strtitle = "";
                    strid = ds.Tables[0].Rows[i]["role_no"].ToString();
                    strtitle = ds.Tables[0].Rows[i]["role_name"].ToString();
                    sbtmp.Append("<option accesskey='" + i.ToString());
                    sbtmp.Append("' value='" + strid);
                    sbtmp.Append("' class='treeNodeUnSel'>");
                    sbtmp.Append(strtitle);
                    sbtmp.Append("</option>");

                }
                ds.Clear();
                ds.Dispose();
                galnoro.closeDB();

            }
            else
            {
                // Either branch leaves strsql selecting every row of eip_united_role, so list2
                // comes out the same in both cases.
                strsql = "SELECT * FROM eip_united_role ";
            }

            galnoro.closeDB();

            // A second larkADB instance runs the query that fills list2.
            priroren.larkADB galnoro1 = new priroren.larkADB();


            DataSet ds1 = galnoro1.GetDataSet(strsql, "appmodrightx");

            StringBuilder sbtmp1 = new StringBuilder();
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                //字段

                string strid = "";
                string strtitle = "";
                strid = ds1.Tables[0].Rows[i]["role_no"].ToString();
                strtitle = ds1.Tables[0].Rows[i]["role_name"].ToString();
                // Example: a row with role_no 7 and role_name Admin at index 0 gives <option
                // accesskey='0' value='7' class='treeNodeUnSel'>Admin</option>, with the values
                // inserted as they are.
                sbtmp1.Append("<option accesskey='" + i.ToString());
                sbtmp1.Append("' value='" + strid);
                sbtmp1.Append("' class='treeNodeUnSel'>");
                sbtmp1.Append(strtitle);
                sbtmp1.Append("</option>");

            }
            ds1.Clear();
            ds1.Dispose();
            galnoro1.closeDB();

            // list2 is set only after the loop, so an exception earlier leaves it empty.
            list2 = sbtmp1.ToString();




        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load to Load here, before base.OnInit runs.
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
