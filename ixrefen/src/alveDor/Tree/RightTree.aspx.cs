/*
 * Writes the application, module and right entries as HTML option elements inside a span in the
 * page body, after the tree stylesheet and script links. Page_Load writes the opening markup, then
 * createHtmlTree queries the rights table through larkADB and appends one option per row, then
 * Page_Load closes the span and body. Every piece goes straight to the response stream, so the
 * calls must stay in this order for the options to land inside the span.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace alveDor.Tree
{
	/// <summary>
	/// RightTree 的摘要说明。
	/// </summary>
	public class RightTree : System.Web.UI.Page
	{
	

		protected void Page_Load(object sender, System.EventArgs e)
		{
			
				Response.Write("<LINK href=\"css/tree.css\" rel=stylesheet type=text/css>");
				Response.Write("<script src=\"js/tree.js\" type=\"text/javascript\" language = \"javascript\"></script>");
				Response.Write("<script src=\"js/UserDefine.js\" type=\"text/javascript\" language = \"javascript\"></script>");

				Response.Write("<body onselectstart=\"return false\" >");
				Response.Write("<span id=spanROOT style='font-size:10pt'>");
				
				createHtmlTree();
				
				Response.Write("</span>");
				Response.Write("</body>");


			}
			
				
				
		/// <summary>
		/// Each option's value is "SpanDT_" plus the row's appmodright column, and its accesskey is
		/// the row index. For example, a third row with appmodright "A1" gives value 'SpanDT_A1'
		/// and accesskey '2'. An empty result writes nothing between the span tags.
		/// </summary>
		private void createHtmlTree()
			{


				priroren.larkADB lkdb;
			    lkdb= new priroren.larkADB();

			    string strSQL="SELECT * FROM eip_united_appmodright order by app_name,mod_name,right_name";

			    System.Data.DataSet myDS=lkdb.GetDataSet(strSQL,"appmodright");

				System.Text.StringBuilder objStrBuilder =new System.Text.StringBuilder();

				for (int Index=0;Index<myDS.Tables[0].Rows.Count;Index++)
				{


					 string NodeID;
					 string NodeText;
					 NodeID="SpanDT_"+myDS.Tables[0].Rows[Index]["appmodright"].ToString();
					 NodeText=myDS.Tables[0].Rows[Index]["appmodrightname"].ToString();


					objStrBuilder.Append("<option accesskey='"+Index+"' value='");
					objStrBuilder.Append(NodeID);
					objStrBuilder.Append("' class='treeNodeUnSel'>");
					objStrBuilder.Append(NodeText);
					objStrBuilder.Append("</option>");

				}

				myDS.Clear();
				myDS.Dispose();
			    
				lkdb.closeDB();

				Response.Write(objStrBuilder.ToString());



			}

		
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

		}
		#endregion
	}
}
