/*
 * Guards a navigation page behind the session login flag and a non-empty user id, sending the
 * parent window to login.aspx otherwise. On the first load only, it reads mod_no, app_no and
 * mod_name from the request. For the two recognised mod_name values, it redirects to a tree list
 * page or a search page, forwarding all three values. Any other mod_name lets the page render
 * normally.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace ixrefen {
    public class index_nav : System.Web.UI.Page {
        protected HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e) {
            string user_id = "";
            //下面是权限验证脚本，视情况而用
            try {
                // A missing or non-bool login flag throws here and lands in the catch, which
                // redirects without showing the alert.
                if ((bool)Session["login"] == false) {//未登录
                    Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");//重新登陆
                    return;
                } else {
                    // Being logged in is not enough: an empty user id also forces a new login.
                    if ((string)Session["ue_id"] == "") {
                        Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
                        Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                        return;
                    }
                    user_id = (string)Session["ue_id"];//从session中获取用户账号
                }
            } catch {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            // Postbacks skip the redirect logic, so it runs only when the page is first requested.
            if (this.Page.IsPostBack == false) {
                string _mod_name = "", mod_no = "", app_no = "";
                string referenceURL = Request.Path + "?" + Request.QueryString.ToString();
                // Absent or empty parameters stay "", so the redirect then carries an empty value,
                // as in app_no=&.
                if (Request["mod_no"] != null && !Request["mod_no"].Equals("")) {
                    mod_no = Request["mod_no"].ToString();
                }
                if (Request["app_no"] != null && !Request["app_no"].Equals("")) {
                    app_no = Request["app_no"].ToString();
                }
                if (Request["mod_name"] != null && !Request["mod_name"].Equals("")) {
                    _mod_name = Request["mod_name"];
                    //注意输出字符串之间的相同处理,且名称一定相同！！！
                    switch (_mod_name.ToString()) {
                        case "km_all":
                            Response.Redirect("tree/index_km_list.aspx?treetype=11&app_no=" + app_no + "&mod_name=" + _mod_name + "&mod_no=" + mod_no + "");
                            break;
                        case "km_seach"://注意：相同的要求变量相同
                            Response.Redirect("index_search.aspx?app_no=" + app_no + "&mod_name=" + _mod_name + "&mod_no=" + mod_no + "");
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Runs the component setup before the base class raises the Init event.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent() {
        }
    }
}
