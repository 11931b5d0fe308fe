/*
 * Stores pairs of one employee id with each id from a ';'-separated list, after checking the
 * session login flag. On first load it reads the row named by id or meid from
 * eip_united_manager_employees_view_list into the public string fields, which the page renders. On
 * postback it reads the same fields from the request and builds one batch of procedure calls,
 * validating every id with SqlNumber along the way. When flag is "update", it deletes the old
 * assignments first, then runs the batch through larkADB. On success it writes a script that
 * reloads the opener and closes the window; otherwise it writes the error message to the page.
 */
namespace alveDor {
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using priroren;
    using System.Configuration;
    using System.Data.SqlClient;

    /// <summary>
    /// manager_employee_add 的摘要说明。
    /// </summary>
    public class manager_employee_add : System.Web.UI.Page {
        protected System.Web.UI.HtmlControls.HtmlForm frmArea;

        public string employeelist = "";
        /// <summary>
        /// On postback this holds a ';'-separated id list. The split below drops empty pieces, such
        /// as those from "8;;9" or a trailing ';'.
        /// </summary>
        public string employeelistid = "";//员工id列表
        public string employee = "";
        public string employeeid = "";
        public string flag = "";
        /// <summary>
        /// Identifies the row being edited. On first load it comes from id or meid, and the view
        /// lookup may replace it with the stored value.
        /// </summary>
        public string meid = "";

        /// <summary>
        /// Same validation as the other pages. The value is returned unchanged, and null or ""
        /// passes through.
        /// </summary>
        private static string SqlNumber(string value) {
            if (value == null || value == "") {
                return value;
            }
            decimal number;
            // For example, " 12" and "-3.5" pass and are returned with their spaces and sign
            // intact, while "1,000" and "1e3" throw FormatException.
            NumberStyles styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            if (!decimal.TryParse(value, styles, CultureInfo.InvariantCulture, out number)) {
                throw new FormatException("Invalid number: " + value);
            }
            return value;
        }

        protected void Page_Load(object sender, System.EventArgs e) {
            try {
                // A missing or non-bool session value makes this unboxing cast throw, so the catch
                // redirects without the alert.
                if (!((bool)Session["login"])) {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
            } catch {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            if (this.Page.IsPostBack) {
                // A field posted empty or absent keeps its "" initializer, since each request
                // builds a new page instance.
                if (Request["flag"] != null && !Request["flag"].Equals("")) {
                    flag = Request["flag"].ToString();
                }
                if (Request["employeelist"] != null && !Request["employeelist"].Equals("")) {
                    employeelist = Request["employeelist"].ToString();
                }
                if (Request["employeelistid"] != null && !Request["employeelistid"].Equals("")) {
                    employeelistid = Request["employeelistid"];
                }
                if (Request["employee"] != null && !Request["employee"].Equals("")) {
                    employee = Request["employee"].ToString();
                }
                if (Request["employeeid"] != null && !Request["employeeid"].Equals("")) {
                    employeeid = Request["employeeid"].ToString();
                }
                // meid names the row being edited; an update first removes its manager's old list.
                if (Request["meid"] != null && !Request["meid"].Equals("")) {
                    meid = Request["meid"].ToString();
                }
                try {
                    larkADB kmdb = new larkADB();
                    string ssql = "";
                    // Employee ids arrive separated by ';', and each element becomes one procedure
                    // call in a single batch.
                    string[] employeeidlist = employeelistid.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    string[] employeelistname = employeelist.Split(';');
                    for (int i = 0; i < employeeidlist.Length; i++) {
                        if (flag == "update") {
                            // The batch is assembled in full before anything runs, so one
                            // non-numeric id throws here and no call executes. For example,
                            // employeeid 5 with list "8;9" gives two lines: "execute
                            // eip_united_manager_employeesInsProc 5,8" and "execute
                            // eip_united_manager_employeesInsProc 5,9".
                            ssql = ssql + " \n execute eip_united_manager_employeesInsProc " + SqlNumber(employeeid) + "," + SqlNumber(employeeidlist[i].ToString())+"";
                        }
                        else {
                            ssql = ssql + " \n execute eip_united_manager_employeesInsProc " + SqlNumber(employeeid) + "," + SqlNumber(employeeidlist[i].ToString())+"";
                        }
                    }
                    // The delete runs and completes on its own connection before the batch is
                    // sent. int.Parse throws on an empty or non-numeric meid, and the catch below
                    // then reports it before any insert runs.
                    if (flag == "update") {
                        using (SqlConnection dconn = new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"])) {
                            // The subquery collects the ue_id values of rows with this meid. The
                            // outer delete then removes every row carrying any of those ue_id
                            // values, including rows under other meid values.
                            SqlCommand dcmd = new SqlCommand("delete from eip_united_manager_employees where ue_id in (select ue_id from eip_united_manager_employees where meid = @meid)", dconn);
                            dcmd.Parameters.AddWithValue("@meid", int.Parse(meid));
                            dconn.Open();
                            dcmd.ExecuteNonQuery();
                        }
                    }
                    kmdb.tmpSQL = ssql;
                    // All calls go to the server in one Execute.
                    kmdb.Execute();
                    kmdb.closeDB();
                    // _errmsg is read after closeDB. A non-empty value is written as is and the
                    // method returns, so the window stays open.
                    if (kmdb._errmsg != "") { Response.Write(kmdb._errmsg); return; }
                    kmdb = null;

                    // On success the script reloads the opener page and closes this popup.
                    Response.Write("<script language=javascript>");
                    Response.Write("\t opener.location.reload(\"index_role.aspx?mod_name=manager_employee\");");
                    Response.Write("self.close();");
                    Response.Write("</script>");
                } catch (System.Exception ex) {
                    // HtmlEncode keeps the exception text from being read as markup in the
                    // response.
                    this.Response.Write(Server.HtmlEncode(ex.Message));
                }
            }
            else {
                // id is read first, but a non-empty meid parameter read below replaces it.
                if (Request["id"] != null && !Request["id"].Equals("")) {
                    meid = Request["id"].ToString();
                }

                // Open sits outside the try, so if it throws, the finally below never runs and the
                // exception leaves Page_Load.
                string connString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
                SqlConnection oConn = new System.Data.SqlClient.SqlConnection();
                oConn.ConnectionString = connString;
                oConn.Open();
                try {

                if (Request["meid"] != null && !Request["meid"].Equals("")) {
                        meid = Request["meid"].ToString();
                }
                SqlCommand oComm = new System.Data.SqlClient.SqlCommand();
                oComm.Connection = oConn;
                // The value is passed as a parameter, so meid is never spliced into the SQL text.
                oComm.CommandText = "select  * from eip_united_manager_employees_view_list where meid = @meid";
                // When neither id nor meid is given, meid is "" here and is still sent as the
                // parameter value.
                oComm.Parameters.AddWithValue("@meid", meid.ToString());
                System.Data.SqlClient.SqlDataReader oRead;
                oRead = oComm.ExecuteReader();
                // If no row matches, the fields stay "" and the form renders empty.
                if (oRead.Read()) {
                    employeelistid = oRead["employeelistid"].ToString();    
                    employeelist = oRead["employeelist"].ToString();
                    employee = oRead["employee"].ToString();
                    employeeid = oRead["employeeid"].ToString();
                    // The stored meid overwrites the requested one, so the page renders the value
                    // the view returned.
                    meid = oRead["meid"].ToString();
                }
                oRead.Close();
                oRead = null;
                oComm.Dispose();
                oComm = null;
                } finally {
                // Runs even if the query or reader throws, so a connection that opened is closed.
                oConn.Close();
                oConn.Dispose();
                oConn = null;
                }

            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent subscribes Page_Load to the Load event before base.OnInit runs.
        /// </summary>
        override protected void OnInit(EventArgs e) {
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
        private void InitializeComponent() {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }

}
