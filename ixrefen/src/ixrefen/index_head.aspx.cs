/*
 * Picks the highlighted tab images for the page header. It first checks the session login flag
 * and, if that check fails, writes a script that sends the parent frame to login.aspx and stops.
 * Otherwise it reads navtype from the request and sets the public fields home_pic and system_pic.
 * Only "sysmanager" shows the system tab in black. Every other value, including a missing one,
 * shows the home tab in black.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace ixrefen
{
    public partial class index_head : System.Web.UI.Page
    {
        public string home_pic = "";
        public string system_pic = "";
        string navtype = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            
             
            try
            {
                // Casting a missing or non-bool session value throws, so the catch below treats a
                // session without a login flag the same as a logged-out one.
                if ((bool)(Session["login"]) == false)
                {
                    Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                    return;
                }
            }
            catch
            {
                Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
                return;
            }
            if (Request["navtype"] != null && !Request["navtype"].Equals(""))
            {
                navtype = Request["navtype"].ToString();
            }

            string _var_0 = navtype;
            if (_var_0 != null)
            {
                switch (_var_0)
                {
                    case "home":
                        home_pic = "img/index_title_home_black.gif";
                        system_pic = "img/index_title_sysmanager_white.gif";
                        break;
                    case "sysmanager":
                        home_pic = "img/index_title_home_white.gif";
                        system_pic = "img/index_title_sysmanager_black.gif";
                        break;
                    // An empty navtype lands here, which gives the same images as "home".
                    default:
                        home_pic = "img/index_title_home_black.gif";
                        system_pic = "img/index_title_sysmanager_white.gif";
                        break;
                }
            }
        }
    }
}
