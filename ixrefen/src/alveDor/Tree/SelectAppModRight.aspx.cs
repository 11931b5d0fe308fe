/*
 * Builds two HTML option lists of application-module-right entries for a role picker, using the
 * role number given in the app_right_no query value. list1 holds the entries already tied to that
 * role through the select view, and list2 holds every entry not tied to it. When the value is
 * exactly "0", list1 stays empty and list2 gets every entry in the table. Both strings are public
 * fields, filled during Load, for the page markup to emit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace alveDor.Tree
{
    public class SelectAppModRight : System.Web.UI.Page
    {
        public string list2="";
        public string list1="";

        private void Page_Load(object sender, System.EventArgs e)
        {        
            priroren.larkADB mydb = new priroren.larkADB();
            string id = "";
            if(Request["app_right_no"]  != null && !Request["app_right_no"] .Equals(""))
            {
                id = Request["app_right_no"].ToString();
            }
            int roleNo = 0;
            // A missing, empty or non-numeric value leaves roleNo at 0, and both queries below are
            // built from roleNo rather than from the raw request text.
            int.TryParse(id, out roleNo);
            string lssql = "";
            string lssql0 = "";
            // The test is on the raw string, not on roleNo. With no app_right_no, id is "" and
            // still takes this branch, filtering against role 0; only the literal "0" takes the
            // unfiltered branch.
            if(id != "0" )
            {
                lssql = "select * from eip_united_appmodright where appmodright not in (SELECT a.appmodright FROM eip_united_appmodright a inner join eip_united_appmodright_select_view b on a.appmodright=b.appmodright and b.role_no=" + roleNo.ToString() + ") order by  app_name,mod_name,right_name";
                lssql0 = "select * from eip_united_appmodright_select_view where role_no=" + roleNo.ToString() + " order by appmodrightname";
                DataSet items0=mydb.GetDataSet(lssql0,"appmodright");
                StringBuilder PageBuilder=new StringBuilder();
                for(int i=0;i<items0.Tables[0].Rows.Count;i++)
                {
                    string tempid="";
                    string tempname="";
                    tempid=items0.Tables[0].Rows[i]["appmodright"].ToString();
                    tempname=items0.Tables[0].Rows[i]["appmodrightname"].ToString();
                    // accesskey is the row index, so the first option gets 0 and the second 1;
                    // value carries the appmodright key and the visible text is appmodrightname.
                    PageBuilder.Append("<option accesskey='"+i.ToString());
                    PageBuilder.Append("' value='"+tempid);
                    PageBuilder.Append("' class='treeNodeUnSel'>");
                    PageBuilder.Append(tempname);
                    PageBuilder.Append("</option>");
                }
                items0.Clear();
                items0.Dispose();
                mydb.closeDB();
                list1=PageBuilder.ToString();
            }
            else
            {
                lssql = "SELECT * FROM eip_united_appmodright order by app_name,mod_name,right_name";
            }
            mydb.closeDB();
            // A fresh connection runs lssql, which each branch above has set, so list2 is filled
            // for every request.
            priroren.larkADB mydb0 = new priroren.larkADB();
            DataSet items=mydb0.GetDataSet(lssql,"appmodrightx");
            StringBuilder PageBuilder0=new StringBuilder();
            for(int i=0;i<items.Tables[0].Rows.Count;i++)
            {
                string tempid="";
                string tempname="";
                tempid=items.Tables[0].Rows[i]["appmodright"].ToString();
                tempname=items.Tables[0].Rows[i]["appmodrightname"].ToString();
                PageBuilder0.Append("<option accesskey='"+i.ToString());
                PageBuilder0.Append("' value='"+tempid);
                PageBuilder0.Append("' class='treeNodeUnSel'>");
                PageBuilder0.Append(tempname);
                PageBuilder0.Append("</option>");
            }
            items.Clear();
            items.Dispose();
            mydb0.closeDB();
            list2=PageBuilder0.ToString();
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
