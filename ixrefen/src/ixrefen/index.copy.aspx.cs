/*
 * Guards the page behind a session login check and records which navigation type the request asked
 * for. When the login flag is missing, not a bool, or false, a script sends the parent window to
 * login.aspx and processing stops.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ixrefen {
    public class index : System.Web.UI.Page {
        /// <summary>
        /// Holds the request's navtype value, or an empty string when the request omits it or sends
        /// it empty.
        /// </summary>
        public string navtype = "";
        protected void Page_Load(object sender, EventArgs e) {
            //下面是权限验证脚本，视情况而用
            try {
                // Unboxing a missing or non-bool Session["login"] throws, and the catch below
                // treats that exactly like being logged out.
                if ((bool)Session["login"] == false) {//未登录
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");//重新登陆
                    return;
                }
            } catch {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            if (Request["navtype"] != null && !Request["navtype"].Equals("")) {
                navtype = Request["navtype"].ToString();
            }
            switch (navtype) {
                case "home":
                    break;
                case "sysmanager":
                    break;
            }
        }
    }
}
