/*
 * Builds two HTML option lists of knowledge-type rights for a role picker. list1 holds the rights
 * already linked to the requested role. list2 holds the remaining rights, or every right when
 * app_right_no is "0". Page_Load runs both queries at load time, making each row's km_right_no the
 * option value and its kmtype_right the option text, and leaves the results in the two public
 * strings.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using priroren;

namespace alveDor.Tree
{
	/// <summary>
	/// tree 的摘要说明。
	/// </summary>
	public class SelectKmTypeRight : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			larkADB adb=new larkADB();
			
			string reader_no="";
			if(Request["app_right_no"]!=null && !Request["app_right_no"].Equals(""))
			{
				reader_no = Request["app_right_no"].ToString();
			}
			string sql="";
			string sql2="";

			// A missing or empty app_right_no leaves reader_no as "", which is not "0", so this
			// branch still runs; TryParse then fails and role_no stays 0, so both queries filter
			// on role_no=0.
			if(reader_no!="0")
			{
				//全体信息浏览者==》角色设置选择
				int role_no = 0;
				int.TryParse(reader_no, out role_no);

				// Parsing to int before concatenating means only a number reaches the SQL text.
				// The NOT IN subquery makes list2 the complement of list1 for the same role.
				sql = "select * from eip_doc_kmtype_right_view where kmtype_right not in (SELECT b.kmtype_right FROM  eip_doc_kmtype_role_reader_right_view b where b.role_no=" + role_no.ToString() + ") order by kmtype_right ";
				sql2="select * from eip_doc_kmtype_role_reader_right_view where role_no=" + role_no.ToString() + " order by kmtype_right";
				System.Data.DataSet ds2 = adb.GetDataSet(sql2,"appmodright");
				System.Text.StringBuilder builder2=new System.Text.StringBuilder();
				string user_id="";
				string user_name="";
				for(int i = 0;i<ds2.Tables[0].Rows.Count;i++)
				{
					user_id="";
					user_name="";
					user_id = ds2.Tables[0].Rows[i]["km_right_no"].ToString();//取得模块编号
					user_name = ds2.Tables[0].Rows[i]["kmtype_right"].ToString();//取得模块名称

					// The accesskey is the row index, so the options in each list are numbered 0,
					// 1, 2 and so on in query order.
					builder2.Append("<option accesskey='" + i);
					builder2.Append("' value='" + user_id);
					builder2.Append("' class='treeNodeUnSel'>");
					builder2.Append(user_name);
					builder2.Append("</option>");
				}
				ds2.Clear();
				ds2.Dispose();
                adb.closeDB();
				this.list1 = builder2.ToString();


			}
			else
			{
				//全体信息浏览者
				sql = "SELECT * FROM eip_doc_kmtype_right_view order by kmtype_right ";
			}
            adb.closeDB();

			larkADB adb1=new larkADB();
			System.Data.DataSet ds = adb1.GetDataSet(sql,"appmodrightx");
			System.Text.StringBuilder builder=new System.Text.StringBuilder();
			string user_id1="";
			string user_name1="";
			for(int i = 0;i<ds.Tables[0].Rows.Count;i++)
			{
				user_id1="";
				user_name1="";
				user_id1 = ds.Tables[0].Rows[i]["km_right_no"].ToString();//取得模块编号
				user_name1 = ds.Tables[0].Rows[i]["kmtype_right"].ToString();//取得模块名称

				builder.Append("<option accesskey='" + i);
				builder.Append("' value='" + user_id1);
				builder.Append("' class='treeNodeUnSel'>");
				builder.Append(user_name1);
				builder.Append("</option>");
			}
			ds.Clear();
			ds.Dispose();
            adb1.closeDB();
			this.list2 = builder.ToString();

		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		public string list2="";
		public string list1="";
	}
}
