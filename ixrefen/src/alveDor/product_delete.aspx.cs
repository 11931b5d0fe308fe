/*
 * Deletes one or more products in a batch when the page is first requested, then tells the opening
 * window to reload and closes itself. Page_Load first checks the session login flag, then
 * validates each comma-separated id with SqlNumber before building a single stored-procedure call
 * through larkADB.
 */
namespace alveDor {
    using System;
    using System.Globalization;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using priroren;


    /// <summary>
    /// product_delete 的摘要说明。
    /// </summary>
    public class product_delete : System.Web.UI.Page {

        /// <summary>
        /// Only validates: the input comes back unchanged, and a non-numeric value throws
        /// FormatException, which Page_Load catches and shows.
        /// </summary>
        private static string SqlNumber(string value) {
            // Null or empty values pass, so "3,,5" or an absent id still reaches the procedure.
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
                // A missing session value makes the unboxing cast throw, which the catch below
                // turns into a redirect.
                if (!((bool)Session["login"])) {
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
            }
            catch {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            if (!this.Page.IsPostBack) {
                string s_id = "";
                
                if (Request["id"] != null && !Request["id"].Equals("")) {
                    s_id = Request["id"].ToString();
                }

                try {
                    string[] ids = s_id.Split(',');
                    for (int i = 0; i < ids.Length; i++) {
                        SqlNumber(ids[i]);
                    }
                    larkADB kmdb = new larkADB();
                    // Turns the ids into one quoted list literal; for "3,5" the command is execute
                    // eip_product_infoDelBatchProc '''3'',''5''', passing the text '3','5'.
                    kmdb.tmpSQL = "execute eip_product_infoDelBatchProc '''" + s_id.Replace("'", "''''").Replace(",", "'',''") + "'''";
                    kmdb.Execute();
                    kmdb.closeDB();
                    // A non-empty error message means the procedure failed, and the message is
                    // written out as it is.
                    if (kmdb._errmsg != "") {
                        Response.Write(kmdb._errmsg.ToString());
                    }
                    else {
                        Response.Write("<script language=javascript>");
                        // Reloads the opener so its list no longer shows the deleted products
                        // before this popup closes.
                        Response.Write("\t opener.location.reload(\"index_parameter.aspx?mod_name=product\");");
                        Response.Write("self.close();");
                        Response.Write("</script>");
                    }
                    
                }
                catch (System.Exception ex) {
                    // HTML-encodes the message, which includes the FormatException raised for a
                    // non-numeric id.
                    this.Response.Write(HttpUtility.HtmlEncode(ex.Message));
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
