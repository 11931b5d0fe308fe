/*
 * Checks the session login flag; when the flag is false or missing, it writes a script that sends
 * the parent window to login.aspx, and the page produces nothing else.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ixrefen
{
	/// <summary>
	/// index_left 的摘要说明。
	/// </summary>
	public class index_left : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if(!(bool)Session["login"])
				{
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}	
			}
			catch
			{
				Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
			}
		}
	}
}
