/*
 * Backs the help page; Page_Load is empty, so the page does no session check and sets no values.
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
	/// help 的摘要说明。
	/// </summary>
	public class help : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}
	}
}
