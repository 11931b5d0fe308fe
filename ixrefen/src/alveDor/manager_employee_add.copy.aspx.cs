/*
 * Edits which employees are linked to a manager record. On the first request it takes the record
 * id from id or meid and fills the public fields from one row of
 * eip_united_manager_employees_view_list. On postback it uses the submitted values instead and
 * builds one procedure call for each entry of employeelistid. It runs the whole batch through
 * priroren.larkADB, then reloads the opener and closes the window. Both paths start with the
 * session login check, which redirects to login.aspx when the flag is false or cannot be read.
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
	/// <summary>
	/// employee_add 的摘要说明。
	/// </summary>
	public class manager_employee_add : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm frmArea;
		public string employeelist ="";
		public string employeelistid ="";
		public string employee ="";
		public string employeeid ="";
		public string flag ="";
		public string meid ="";

		/// <summary>
		/// Wraps a value as a T-SQL string literal and doubles its single quotes, so O'B becomes
		/// 'O''B'. A null argument throws.
		/// </summary>
		private static string sqlLiteral(string str)
		{
			return "'" + str.Replace("'","''") + "'";
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (!(bool)Session["login"])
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

			if (this.Page.IsPostBack)
			{
				// Each value is overwritten only when it is non-empty, so absent values stay "".
				if (Request["flag"]!=null&&!Request["flag"].Equals(""))
				{
					flag = Request["flag"].ToString();
				}
				if (Request["employeelist"]!=null&&!Request["employeelist"].Equals(""))
				{
					employeelist = Request["employeelist"].ToString();
				}
				if (Request["employeelistid"]!=null&&!Request["employeelistid"].Equals(""))
				{
					employeelistid = Request["employeelistid"];
				}
				if (Request["employee"]!=null&&!Request["employee"].Equals(""))
				{
					employee = Request["employee"].ToString();
				}
				if (Request["employeeid"]!=null&&!Request["employeeid"].Equals(""))
				{
					employeeid = Request["employeeid"].ToString();
				}
				if (Request["meid"]!=null&&!Request["meid"].Equals(""))
				{
					meid = Request["meid"].ToString();
				}
			
				priroren.larkADB   lkdb ;
				string sqlstr="";

				try
				{
					lkdb= new priroren.larkADB();
					

					// Every ';'-separated entry yields one call, empty ones included. For example,
					// employeeid 5 with employeelistid "8;9" gives two calls ending '5','8' and
					// '5','9'. An empty list still gives one call ending '5',''.
					string[] mng4employeeid = employeelistid.Split(';');
					string[] mng4employee = employeelist.Split(';');
				
					for(int i=0;i<mng4employeeid.Length;i++)
					{ 
					
					if (flag=="update")
					{
								sqlstr=sqlstr + " \n execute eip_united_manager_employeesInsProc " 
									+                sqlLiteral(employeeid)
									+ "," + sqlLiteral(mng4employeeid[i].ToString())
									+ "" ;
					}
						else
					{
						
					sqlstr= sqlstr +" \n execute eip_united_manager_employeesInsProc " 
								+  sqlLiteral(employeeid)
								+ "," + sqlLiteral(mng4employeeid[i].ToString())
								+ "";
							
					}
					}

					// The batch is handed over as one text and executed in a single call.
					lkdb.tmpSQL=sqlstr;
					lkdb.Execute();
					lkdb.closeDB();

					lkdb=null ;
									
					Response.Write("<script language=javascript>"
						+"\t opener.location.reload(\"index_role.aspx?mod_name=manager_employee\");"
						+"self.close();" 
						+"</script>");
				}
				catch (Exception er)
				{
					// On any error the exception message is written to the page, and the window
					// stays open.
					Response.Write(er.Message);
				}
			
			}
			else
			{
				// meid is taken from id first, and a non-empty meid parameter read below replaces
				// it.
				if (Request["id"]!=null&&!Request["id"].Equals(""))
				{
					meid = Request["id"].ToString();
				}
			
							
				//获取参数信息
				SqlConnection myConnection;
				string myConnectionString;
				myConnection =new SqlConnection();
				myConnectionString = ConfigurationSettings.AppSettings["ConnectionString"];
				myConnection.ConnectionString = myConnectionString;
				// The connection is opened before the try, so the finally covers only the query
				// that follows.
				myConnection.Open();
				try
				{


				if (Request["meid"]!=null&&!Request["meid"].Equals(""))
				{
					meid = Request["meid"].ToString();
				}

				SqlCommand myCommand;
							
				myCommand =new SqlCommand();
				myCommand.Connection =myConnection;
			
				// meid is bound as a parameter. When no row matches, the public fields keep their
				// "" defaults.
				myCommand.CommandText="select  * from eip_united_manager_employees_view_list where meid =@meid";
				myCommand.Parameters.AddWithValue("@meid", meid.ToString());

				SqlDataReader myReader ;
				myReader = myCommand.ExecuteReader();


				if(myReader.Read())
				{
					employeelistid =myReader["employeelistid"].ToString();
					employeelist =myReader["employeelist"].ToString();
					employee =myReader["employee"].ToString();
					employeeid =myReader["employeeid"].ToString();
					meid =myReader["meid"].ToString();
			 	}
				myReader.Close();
				myReader=null;
				myCommand.Dispose();
				myCommand=null;
				}
				finally
				{
				// This runs even when the query throws, so the connection is released on both
				// paths.
				myConnection.Close();
				myConnection.Dispose();
				myConnection =null;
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
