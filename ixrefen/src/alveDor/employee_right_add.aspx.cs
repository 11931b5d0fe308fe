/*
 * Assigns roles to employees in one batch, using one SqlCommand whose parameters serve both
 * queries. Page_Load redirects to login when the session flag is false or cannot be read. It then
 * copies each non-empty request value into the public fields, which otherwise stay "". Only on
 * postback does it find which submitted ids exist in eip_united_employee and run one
 * insert-procedure call for each existing employee and role. It then reloads the opener and closes
 * the window, or shows an alert if that work fails.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace alveDor
{
	public class employee_right_add : System.Web.UI.Page
	{
		protected HtmlForm frmArea;
		
		public string userlist="";
		public string userlist_id="";
		public string approles_name="";
		public string approles_no="";
		public string role_rel_no="";
		public string flag="";

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// A missing login value makes the unboxing throw, so that case goes to the catch
				// and redirects without the alert.
				if (! (Boolean)Session["login"])
				{
					Response.Write("<script language=javascript>alert('请重新登陆!');</script>");
   
					Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
					return;
				}
               
			}
			catch
			{
                
				Response.Write("<script language=javascript>parent.location.href='login.aspx';</script>");
				return;
			}

			if ((Request["userlist"]!=null)&&(!(Request["userlist"].Equals(""))))
			{
				userlist=Request["userlist"].ToString();
			}

			//取得用户编号
			if ((Request["userlist_id"]!=null)&&(!(Request["userlist_id"].Equals(""))))
			{
				userlist_id=Request["userlist_id"].ToString();
			}

			//取得标志
			if ((Request["flag"]!=null)&&(!(Request["flag"].Equals(""))))
			{
				flag=Request["flag"].ToString();
			}


			//取得角色名称
			if ((Request["approles_name"]!=null)&&(!(Request["approles_name"].Equals(""))))
			{
				approles_name=Request["approles_name"].ToString();
			}

			//取得角色编号
			if ((Request["approles_no"]!=null)&&(!(Request["approles_no"].Equals(""))))
			{
				approles_no=Request["approles_no"].ToString();
			}


			//取得角色关系编号
			if ((Request["role_rel_no"]!=null)&&(!(Request["role_rel_no"].Equals(""))))
			{
				role_rel_no=Request["role_rel_no"].ToString();
			}
			
			if(this.Page.IsPostBack)
			{
				SqlConnection myConnection = new SqlConnection();
				string ConnectionString= ConfigurationManager.AppSettings["ConnectionString"];
				myConnection.ConnectionString = ConnectionString;
				// The connection is opened outside the try, so a failure here does not produce the
				// failure alert.
				myConnection.Open();

				string userids="";
              
				//创建command对象
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;

               
				try
				{								
					// Each entry is id|name, and only the part before '|' is used. For example,
					// "12|A;15|B;" gives @u0=12 and @u1=15, and userids becomes "@u0,@u1" once the
					// last comma is cut. Empty entries are dropped, so an empty list leaves the IN
					// clause empty and the query fails into the catch.
					string[] user_lis=userlist_id.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					string[] app_role_lis=approles_no.Split('|');

					//组合用户编号
					for(int i=0;i<user_lis.Length;i++)
					{
						string[] user_li=user_lis[i].Split('|');
						userids=userids+"@u"+i.ToString()+",";
						myCommand.Parameters.AddWithValue("@u"+i.ToString(),user_li[0].ToString());
					}

					if (userids!="")
						userids=userids.Substring(0,userids.Length-1).ToString();

					// Role numbers are bound as @r0, @r1 and so on before either query runs. They
					// stay on the command, so they are still bound when the batch text that names
					// them executes.
					for(int i=0;i<app_role_lis.Length;i++)
					{
						myCommand.Parameters.AddWithValue("@r"+i.ToString(),app_role_lis[i].ToString());
					}


					string sql="";
					string user_rel="";

					myCommand.CommandText="select  ue_id from eip_united_employee where ue_id in ("+userids+")";
					SqlDataReader myReader = myCommand.ExecuteReader();
					while (myReader.Read())
					{
						// Only ids found in the table produce calls. With roles "3|7", employee 12
						// adds "… 12,@r0" and then "… 12,@r1".
						user_rel="exec eip_united_role_relationInsProc "+myReader["ue_id"].ToString()+",";
					
						for(int i=0;i<app_role_lis.Length;i++)
						{
							sql=sql+user_rel+"@r"+i.ToString()+"\n  ";
						}	
					}

					// The reader must be closed before the same connection can run the batch.
					myReader.Close();
					// If no submitted id matched, sql is empty and ExecuteNonQuery throws, which
					// leads to the failure alert.
					myCommand.CommandText = sql;
					myCommand.ExecuteNonQuery();
                            
					myCommand.Dispose();
					myConnection.Close();
					myConnection.Dispose();
					
					
					Response.Write("<script language=javascript>");

					Response.Write("\t opener.location.reload(\"index_role.aspx?mod_name=employeeright\");");
					Response.Write("self.close();");
					Response.Write("</script>");
				}
				catch
				{
					Response.Write("<script language=javascript>alert('分配权限失败!');</script>");
				}
				finally
				{
					// This runs on both paths. Closing and disposing again after the try already
					// did so is allowed.
					myConnection.Close();
					myConnection.Dispose();
				}
			}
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
