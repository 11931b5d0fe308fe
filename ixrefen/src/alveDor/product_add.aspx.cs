/*
 * Saves a product record through one of two stored procedures, and on a first visit loads an
 * existing product for editing. Page_Load first checks the session login flag. On a postback it
 * copies each non-empty request value into the public string fields, builds an execute statement
 * from them with SqlText and SqlNumber, and runs it through larkADB. It then emits script that
 * reloads the opener window and closes this one. On a first request that carries an id, it reads
 * that product's row from eip_product_info_view into the same fields instead.
 */
namespace alveDor {
    using System;
    using System.Data;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using priroren;
    using System.Configuration;
    using System.Data.SqlClient;

    /// <summary>
    /// product_add 的摘要说明。
    /// </summary>
    public class product_add : System.Web.UI.Page {
        protected System.Web.UI.HtmlControls.HtmlForm frmArea;
        /// <summary>
        /// When the request leaves a field empty, its default stands: prid, companyid and the three
        /// prices fall back to "0", so a blank price is sent as the number 0, while text fields
        /// fall back to an empty string.
        /// </summary>
        public string prid = "0";
        public string code = "";
        public string barcode = "";
        public string name = "";
        public string units = "";
        public string spec = "";
        public string ref_price = "0";
        public string price = "0";
        public string cost = "0";
        public string package = "";
        public string productarea = "";
        public string company = "";
        public string product_type_name = "";
        public string ptid = "";
        /// <summary>
        /// Only the exact value "update" selects the update procedure; any other value, including
        /// empty, inserts.
        /// </summary>
        public string flag = "";
        public string remark = "";
        public string sign_date = "";
        public string companyid = "0";

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. The fields passed in start non-null and are only overwritten
        /// with non-empty request strings.
        /// </summary>
        private static string SqlText(string value) {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Checks that the text reads as a plain decimal in the invariant culture and returns the
        /// original text unchanged, so it can be placed unquoted in the statement. Surrounding
        /// spaces, a leading sign and a point are allowed, so " -12.5 " passes while "1,000" or
        /// "1e3" throws FormatException; null and empty are returned as they are without any check.
        /// </summary>
        private static string SqlNumber(string value) {
            if (value == null || value == "") {
                return value;
            }
            decimal number;
            NumberStyles styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            if (!decimal.TryParse(value, styles, CultureInfo.InvariantCulture, out number)) {
                throw new FormatException("Invalid number: " + value);
            }
            return value;
        }

        protected void Page_Load(object sender, System.EventArgs e) {
            try {
                // Unboxing a missing Session entry to bool throws, so an absent login value goes
                // to the catch below, which redirects without the alert; only a stored false shows
                // the alert first.
                if (!((bool)Session["login"])) {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
            } catch {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            if (Request["flag"] != null && !Request["flag"].Equals("")) {
                flag = Request["flag"].ToString();
            }
            // A postback carries the form values to save; a plain request only loads an existing
            // record.
            if (this.Page.IsPostBack) {
                if (Request["prid"] != null && !Request["prid"].Equals("")) {
                    prid = Request["prid"].ToString();
                }
                if (Request["companyid"] != null && !Request["companyid"].Equals("")) {
                    companyid = Request["companyid"].ToString();
                }
                if (Request["code"] != null && !Request["code"].Equals("")) {
                    code = Request["code"].ToString();
                }
                if (Request["barcode"] != null && !Request["barcode"].Equals("")) {
                    barcode = Request["barcode"].ToString();
                }
                if (Request["name"] != null && !Request["name"].Equals("")) {
                    name = Request["name"].ToString();
                }
                if (Request["units"] != null && !Request["units"].Equals("")) {
                    units = Request["units"].ToString();
                }
                if (Request["spec"] != null && !Request["spec"].Equals("")) {
                    spec = Request["spec"].ToString();
                }
                if (Request["ref_price"] != null && !Request["ref_price"].Equals("")) {
                    ref_price = Request["ref_price"].ToString();
                }
                if (Request["price"] != null && !Request["price"].Equals("")) {
                    price = Request["price"].ToString();
                }
                if (Request["cost"] != null && !Request["cost"].Equals("")) {
                    cost = Request["cost"].ToString();
                }
                if (Request["package"] != null && !Request["package"].Equals("")) {
                    package = Request["package"].ToString();
                }
                if (Request["productarea"] != null && !Request["productarea"].Equals("")) {
                    productarea = Request["productarea"].ToString();
                }
                if (Request["company"] != null && !Request["company"].Equals("")) {
                    company = Request["company"].ToString();
                }
                if (Request["ptid"] != null && !Request["ptid"].Equals("")) {
                    ptid = Request["ptid"].ToString();
                }
                if (Request["flag"] != null && !Request["flag"].Equals("")) {
                    flag = Request["flag"].ToString();
                }
                if (Request["remark"] != null && !Request["remark"].Equals("")) {
                    remark = Request["remark"].ToString();
                }
                // Date parse errors, the number checks in SqlNumber and database exceptions all
                // land in the catch at the end, which writes the HTML-encoded message and leaves
                // the window open.
                try {
                if (Request["sign_date"] != null && !Request["sign_date"].Equals("")) {
                    // DateTime.Parse reads the date with the server's current culture, and the
                    // result is rewritten as zero-padded year-month-day, so the procedure always
                    // receives one fixed shape whatever the input form.
                    sign_date = DateTime.Parse(Request["sign_date"].ToString()).ToString("yyyy-MM-dd");
                }
                
                    larkADB kmdb = new larkADB();
                    if (flag == "update") {
                        // Arguments are positional and must follow the procedure's parameter
                        // order; this call differs from the insert below only by prid appended
                        // last to pick the row. Text values are quoted after SqlText, numeric ones
                        // go in bare after SqlNumber.
                        kmdb.tmpSQL = "execute eip_product_infoUpdProc '" + SqlText(code) + "','" + SqlText(barcode) + "','" + SqlText(name) + "','" + SqlText(units) + "','" + SqlText(spec) + "'," + SqlNumber(ref_price) + "," + SqlNumber(price) + "," + SqlNumber(cost) + ",'" + SqlText(package) + "','" + SqlText(productarea) + "'," + SqlNumber(companyid) + ",'" + SqlText(company) + "'," + SqlNumber(ptid) + ",'" + SqlText(remark) + "','" + SqlText(sign_date) + "'," + SqlNumber(prid);
                    }
                    else {
                        kmdb.tmpSQL = "execute eip_product_infoInsProc '" + SqlText(code) + "','" + SqlText(barcode) + "','" + SqlText(name) + "','" + SqlText(units) + "','" + SqlText(spec) + "'," + SqlNumber(ref_price) + "," + SqlNumber(price) + "," + SqlNumber(cost) + ",'" + SqlText(package) + "','" + SqlText(productarea) + "'," + SqlNumber(companyid) + ",'" + SqlText(company) + "'," + SqlNumber(ptid) + ",'" + SqlText(remark) + "','" + SqlText(sign_date) + "'";
                    }

                    long uuid = kmdb.Execute();
                    // The connection is closed before the error check; on an error the message is
                    // written and the method returns without the closing script.
                    kmdb.closeDB();
                    if (kmdb._errmsg != "") { Response.Write(kmdb._errmsg); return; }
                    kmdb = null;

                    // On success the script reloads the window that opened this page and then
                    // closes this one.
                    Response.Write("<script language=javascript>");
                    Response.Write("\t opener.location.reload(\"index_parameter.aspx?mod_name=product\");");
                    Response.Write("self.close();");
                    Response.Write("</script>");

                } catch (System.Exception ex) {
                    this.Response.Write(Server.HtmlEncode(ex.Message));
                }
            }
            else {
                // A first request with an id fills the fields from the stored product; without an
                // id the defaults remain for a new entry.
                if (Request["id"] != null && !Request["id"].Equals("")) {
                    prid = Request["id"].ToString();
                    try {
                        string connString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
                        using (SqlConnection oConn = new System.Data.SqlClient.SqlConnection()) {
                        oConn.ConnectionString = connString;
                        oConn.Open();

                        SqlCommand oComm = new System.Data.SqlClient.SqlCommand();
                        oComm.Connection = oConn;
                        oComm.CommandType = System.Data.CommandType.Text;
                        oComm.CommandText = "select * from eip_product_info_view where prid=@prid";
                        // The id travels as a command parameter rather than as part of the query
                        // text.
                        oComm.Parameters.AddWithValue("@prid", prid);

                        System.Data.SqlClient.SqlDataReader oRead;
                        oRead = oComm.ExecuteReader();
                        // Only the first matching row is read; if none matches, every field keeps
                        // its default except prid, which already holds the requested id. NULL
                        // columns become empty strings through ToString.
                        if (oRead.Read()) {
                            prid = oRead["prid"].ToString();
                            code = oRead["code"].ToString();
                            barcode = oRead["barcode"].ToString();
                            name = oRead["name"].ToString();
                            units = oRead["units"].ToString();
                            spec = oRead["spec"].ToString();
                            ref_price = oRead["ref_price"].ToString();
                            price = oRead["price"].ToString();
                            cost = oRead["cost"].ToString();
                            package = oRead["package"].ToString();
                            productarea = oRead["productarea"].ToString();
                            company = oRead["company"].ToString();
                            companyid = oRead["companyid"].ToString();
                            ptid = oRead["ptid"].ToString();
                            product_type_name = oRead["product_type_name"].ToString();
                            remark = oRead["remark"].ToString();
                            sign_date = oRead["sign_date"].ToString();
                        }

                        oRead.Close();
                        
                        oComm.Dispose();
                        oConn.Close();
                        oConn.Dispose();
                        }
                    } catch (System.Exception ex) {
                        // A failure here is written HTML-encoded into the page, and the fields
                        // keep whatever values were set before it.
                        this.Response.Write(Server.HtmlEncode(ex.Message));
                    }
                }
            }
        }

        #region Web 窗体设计器生成的代码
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

        }
        #endregion
    }

}
