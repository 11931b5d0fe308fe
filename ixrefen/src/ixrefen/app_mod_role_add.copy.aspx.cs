/*
 * Lets a signed-in user pick rights for an application module from a paged list and store the
 * choices. Page_Load checks the session, reads flag, id and mod_no, and with flag=add batches one
 * eip_united_application_model_rightInsProc call per comma-separated right number, sharing a
 * single @mod_no, before redirecting to app_mod_add.aspx. Otherwise it looks up the module name
 * into mod_name and asks DataGridPager for the list of eip_united_right, feeding it the paging and
 * search values from getRequestParameter and the three column definitions from getListField.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using priroren;

namespace ixrefen
{
    public class app_mod_role_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Literal Literal1;//显示数据信息

        /// <summary>
        /// Set by Page_Load; both stay empty when the request has no mod_no or the lookup finds no
        /// row.
        /// </summary>
        public string mod_no = "";
        public string mod_name = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            string ue_id = "";
            try
            {
                // Unboxing a missing login entry throws, and the catch then redirects without
                // showing the alert.
                if (!((bool)Session["login"]))
                {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
                // A null ue_id is not caught here, since a null string does not equal ""; only an
                // explicit empty value is rejected.
                if (((string)Session["ue_id"] == ""))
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
            #region//获取传入的参数
            //弹出窗口时用
            string flag = "";
            string rights = "";
            // Each value is taken only when present and non-empty, so flag, rights and mod_no
            // default to ""; any flag other than add shows the list.
            if ((Request["flag"] != null) && !(Request["flag"].Equals("")))
            {
                flag = Request["flag"].ToString();
            }
            if ((Request["id"] != null) && !(Request["id"].Equals("")))
            {//选中的权限编号
                rights = Request["id"].ToString();
            }
            if ((Request["mod_no"] != null) && !(Request["mod_no"].Equals("")))
            {
                mod_no = Request["mod_no"].ToString();
            }
            #endregion
            #region//add

            if (flag == "add")
            {


                SqlConnection sqlConnection = new SqlConnection();
                string ConnectionString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];//读取连接字符串
                sqlConnection.ConnectionString = ConnectionString;
                // Opened before the try, so a failure to open skips the finally and its Close and
                // Dispose calls.
                sqlConnection.Open();
                try
                {
                string sql1 = "";
                string right_no = "";
                // Example: rights "12,30,31" splits into three entries; an empty id yields one
                // empty entry, so one call still runs.
                string[] str_right = rights.Split(',');

                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // Added before the loop and referenced by every exec line, so all inserts target
                // the same module.
                sqlCommand.Parameters.AddWithValue("@mod_no", mod_no);
                for (int i = 0; i < str_right.Length; i++)
                {
                    // Each entry already holds no commas, so the second Split returns it unchanged
                    // and [0] is the whole number.
                    right_no = str_right[i].Split(',')[0].ToString();
                    // For "12,30" this builds two lines calling the procedure with @right_no0 and
                    // @right_no1, bound to "12" and "30"; the indexed names keep each call's value
                    // distinct.
                    sql1 = sql1 + "\n exec eip_united_application_model_rightInsProc @right_no" + i + ",@mod_no\n";
                    sqlCommand.Parameters.AddWithValue("@right_no" + i, right_no);
                }
                str_right = null;
                sqlCommand.CommandText = sql1;
                // All calls run in one round trip; if any fails, the exception leaves the try and
                // no redirect is written.
                sqlCommand.ExecuteNonQuery();
                sqlCommand.Dispose();
                }
                finally
                {
                // Closes the connection whether or not the batch succeeded.
                sqlConnection.Close();
                sqlConnection.Dispose();
                }
                sqlConnection = null;
                Response.Write("<script language=javascript>");
                // Sends the browser to app_mod_add.aspx with only the URL-encoded mod_no as id.
                Response.Write("	 window.location=\"app_mod_add.aspx?id=" + HttpUtility.UrlEncode(mod_no.ToString()) + "\";");
                Response.Write("</script>");

            }
            #endregion
            else
            {
                #region//获取模块名
                SqlConnection sqlConnection = new SqlConnection();
                string ConnectionString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];//读取连接字符串
                sqlConnection.ConnectionString = ConnectionString;
                sqlConnection.Open();
                try
                {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = "select mod_name from eip_united_application_model where mod_no=@mod_no";
                // Parameterised lookup; if no row matches, Read returns false and mod_name keeps
                // its empty value.
                sqlCommand.Parameters.AddWithValue("@mod_no", mod_no.ToString());
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.Read())
                {
                    mod_name = sqlDataReader["mod_name"].ToString();
                }
                sqlDataReader.Close();
                sqlDataReader = null;
                sqlCommand.Dispose();
                sqlCommand = null;
                }
                finally
                {
                sqlConnection.Close();
                sqlConnection.Dispose();
                }
                sqlConnection = null;
                #endregion
                #region//数据列表
                string strString = "";
                string strSql = "";
                string sqlCounter = "";
                // Throws if the PageSize setting is absent or not numeric.
                int iPageSize = int.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"]);

                Hashtable ht = getRequestParameter();
                ArrayList fieldList = getListField("right_name|right_attribute|right_no", "权限名称|关键字|编号");
                DataGridPager dg = new DataGridPager();/*定义对象DataGrid(tablename,idField,pageSize,sumFieldstr)*/
                strSql = "select right_name,right_attribute,right_no from eip_united_right ";//sql 查询语句
                // Path plus the current query string, so the URL given to datagrid_show keeps
                // mod_no and any paging or search values.
                string myUrl = (Request.Path + "?" + Request.QueryString.ToString());
                // Button markup passed to datagrid_show; clicking it calls the client function
                // add_click with this page's name.
                string btn = "<a href='javascript:add_click(\"app_mod_role_add.aspx\")'><img src=\"images/btn_select.jpg\" align=\"absmiddle\" border=0></a>&nbsp;&nbsp;";
                // datagrid_show receives the title, SQL, page size, URL, button, columns, width
                // and request values, and its markup goes into Literal1.
                strString += dg.datagrid_show("权限列表", strSql, iPageSize, myUrl, btn, fieldList, "100%", ht);
                Literal1.Text = strString.ToString();
                #endregion
            }
        }

        #region//getRequestParameter 获取列表请求参数
        private Hashtable getRequestParameter()
        {
            // Always returns all seven keys, storing "" for any value that is missing or empty, so
            // readers never meet an absent key or a null.
            Hashtable hashtable = new Hashtable();
            if ((Request["search_con"] != null) && !(Request["search_con"].Equals("")))
            {//search 查询按钮
                hashtable.Add("search_con", Request["search_con"].ToString());
            }
            else
            {
                hashtable.Add("search_con", "");
            }
            if ((Request["search"] != null) && !(Request["search"].Equals("")))
            {//search 查询按钮
                hashtable.Add("search", Request["search"].ToString());
            }
            else
            {
                hashtable.Add("search", "");
            }
            if ((Request["s_condition"] != null) && !(Request["s_condition"].Equals("")))
            {//按查询字段
                hashtable.Add("s_condition", Request["s_condition"].ToString());
            }
            else
            {
                hashtable.Add("s_condition", "");
            }
            if ((Request["orders"] != null) && !(Request["orders"].Equals("")))
            {//按字段排序
                hashtable.Add("orders", Request["orders"].ToString());
            }
            else
            {
                hashtable.Add("orders", "");
            }
            if ((Request["curpage"] != null) && !(Request["curpage"].Equals("")))
            {//当前页
                hashtable.Add("curpage", Request["curpage"].ToString());
            }
            else
            {
                hashtable.Add("curpage", "");
            }
            if ((Request["s_field"] != null) && !(Request["s_field"].Equals("")))
            {//查询字段
                hashtable.Add("s_field", Request["s_field"].ToString());
            }
            else
            {
                hashtable.Add("s_field", "");
            }
            if ((Request["issubmit"] != null) && !(Request["issubmit"].Equals("")))
            {//符合条件
                hashtable.Add("issubmit", Request["issubmit"].ToString());
            }
            else
            {
                hashtable.Add("issubmit", "");
            }
            return hashtable;
        }
        #endregion
        #region//getListField 设置DataGrid的列
        private ArrayList getListField(string FieldName, string showField)
        {
            //dataGrid的列，按要求var newRow={fieldName:'关键字，唯一最好',tableWidth:'74',showFieldName:'审核状态',showFieldValue:'state',linkType:'auditState',linkUrl:'panel_apply_index.aspx'};
            //fieldName:'列名',tableWidth:'列宽度',showFieldName:'列显示字段名',showFieldValue:'列数据字段名',linkType:'列数据显示类型',linkUrl:'点击后链接地址,exp:'#aa?a?b',order:'字段是否支持排序'
            string[] name_1 = showField.Split('|');//列名 中文
            // The two lists are read by position: entry i of showField labels column i and entry i
            // of FieldName is its data field; fewer than three entries in FieldName, or two in
            // showField, makes an index throw.
            string[] value_1 = FieldName.Split('|');//列名字段
            ArrayList aryList = new ArrayList();
            Hashtable hashtable = new Hashtable();/*定义Hash存储数组 */
            int i = 0;
            hashtable.Add("tableWidth", "180");//列名宽度
            hashtable.Add("showFieldName", name_1[i].ToString());//标题文字
            hashtable.Add("showFieldValue", value_1[i].ToString());//该列数据库字段名
            hashtable.Add("linkType", "");//数据类型，checkbox(复合框),radio(单选按钮),showimg(显示图片),normal(正常链接),func(自定义函数,js),url(静态URL)
            hashtable.Add("linkUrl", "");//点击后链接地址,exp:#aa?a?b
            hashtable.Add("order", "t");//字段是否支持排序
            aryList.Add(hashtable);/*将hashtable存储到aryList里面去*/
            // A new Hashtable per column, because the ArrayList holds references and reusing one
            // table would make every entry share the same keys and values.
            hashtable = new Hashtable();
            i++;
            hashtable.Add("tableWidth", "180");
            hashtable.Add("showFieldName", name_1[i].ToString());
            hashtable.Add("showFieldValue", value_1[i].ToString());
            hashtable.Add("linkType", "");
            hashtable.Add("linkUrl", "");
            hashtable.Add("order", "t");
            aryList.Add(hashtable);/*将hashtable存储到aryList里面去*/
            hashtable = new Hashtable();
            i++;
            // Third column: narrow, fixed header, value from the third field (right_no here),
            // shown as a checkbox and not sortable.
            hashtable.Add("tableWidth", "40");
            hashtable.Add("showFieldName", "选择");
            hashtable.Add("showFieldValue", value_1[i].ToString());
            hashtable.Add("linkType", "checkbox");
            hashtable.Add("linkUrl", "");
            hashtable.Add("order", "f");
            aryList.Add(hashtable);/*将hashtable存储到aryList里面去*/

            return aryList;
        }
        #endregion

        #region Web 窗体设计器生成的代码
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
