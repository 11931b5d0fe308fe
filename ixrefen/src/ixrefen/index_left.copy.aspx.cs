/*
 * Only checks the login: when the session login flag is false or absent, it writes script that
 * sends the parent frame to login.aspx and returns.
 */
using System;
using System.Data.SqlClient;

namespace ixrefen
{
	/// <summary>
	/// index_left 的摘要说明。
	/// </summary>
    public class index_left : System.Web.UI.Page
	{
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

            try
            {
                if (!((bool)Session["login"]))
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
		}
	}
}
