/*
 * Checks a user's rights against SQL Server views and builds an XML menu from the same rights
 * data. Each method reads the connection string from app settings, opens its own connection and
 * runs parameterized queries, so no state is shared between calls. The two check methods return
 * true as soon as their query yields a row, and false when it yields none or when an exception is
 * logged. The menu builder loops over the user's applications and runs one module query per
 * application.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Text;
using System.Web;

namespace priroren
{
	/// <summary>
	/// RightManager权限管理的类
	/// </summary>
	public class RightManager
	{
		public RightManager()
		{

		}
        /// <summary>
        /// Returns true when the document whose edid equals id is readable by ue_id under any of
        /// the three conditions in the query.
        /// </summary>
        public bool ShowRightDownload(string ue_id, string app_no, string mod_key, string right_attribute,string id)
		{
			
			string sTemp = "";
            // The ue_id value "33" returns true without opening a connection.
            if (ue_id == "33")
			{
				return true;
			}
			else
			{
				SqlConnection con = null;
				try
				{
					string conString = ConfigurationManager.AppSettings["ConnectionString"];	
					
					con = new SqlConnection(conString);
					con.Open();
                    sTemp ="SELECT  safe_level,safe_level_name,subject,pubdate,publisher,edid  ";
                    sTemp = sTemp + " FROM eip_doc_info_view  where edid=@id and  ( ";
                    // Grants access if the user's ue_id is on the document row itself.
                    sTemp = sTemp + " (ue_id =@ue_id) or ";
                    // Matches ue_id inside the comma-delimited readerlist. For example, "5"
                    // matches ",5,33," but not ",55,".
                    sTemp = sTemp + "    (safe_level=112 and readerlist like '%,' + @ue_id + ',%') or  ";
                    // For level 111, one of the user's roles must have a kmtype right containing
                    // 下载 for a type name found in the document's comma-delimited typelistname.
                    sTemp = sTemp + " (safe_level  =111 and exists  ";
                    sTemp = sTemp + " (select bb.ue_id ";
                    sTemp = sTemp + " from eip_doc_kmtype_role_reader_right_view aa  ";
                    sTemp = sTemp + " inner join eip_united_role_relation bb on aa.role_no=bb.role_no and bb.ue_id=@ue_id  ";
                    sTemp = sTemp + " and eip_doc_info_view.typelistname like '%,'+aa.type_name+',%' and aa.kmtype_right like '%_下载%' )  ) ";
                    sTemp = sTemp + " )    ";
					
					SqlCommand cmd = new SqlCommand(sTemp,con);
					cmd.Parameters.AddWithValue("@id", id.ToString());
					cmd.Parameters.AddWithValue("@ue_id", ue_id.ToString());
					SqlDataReader rs = cmd.ExecuteReader();
					// Only whether a row exists matters; no column is read.
					if (rs.Read())
					{
						rs.Close();
						rs.Dispose();
						rs = null;
						cmd.Dispose();
						cmd = null;
						con.Close();
						con.Dispose();
						con = null;
						return true;
					}
					rs.Close();
					rs.Dispose();
					rs = null;
					cmd.Dispose();
					cmd = null;
					con.Close();
					con.Dispose();
					con = null;
				}
				catch(SystemException err)
				{
					// The SQL text is logged with the error, and control falls through to return
					// false.
					Log.addErrLog("执行ShowRightDownload操作权限按钮错误","[" + err.Source + "]" + err.Message+ "sql语句:" + sTemp + "");
				}
				finally
				{
					// This disposes the connection on the exception path, where the early cleanup
					// above did not run.
					if (con != null)
					{
						con.Dispose();
					}
				}
				return false;
			}
		}
		/// <summary>
		/// Returns true when the role-right view has any row for this user, right_attribute and
		/// mod_key.
		/// </summary>
		public bool ShowRightButton(string ue_id,string app_no,string mod_key,string right_attribute)
		{
			string sTemp = "";
            if (ue_id == "33")
			{
				return true;
			}
			else
			{
				SqlConnection con = null;
				try
				{
					string conString = ConfigurationManager.AppSettings["ConnectionString"];	
					
					con = new SqlConnection(conString);
					con.Open();
					sTemp = "select distinct app_name,app_path from eip_united_employee_role_right_view where ue_id=@ue_id and right_attribute=@right_attribute and mod_key=@mod_key";

					
					SqlCommand cmd = new SqlCommand(sTemp,con);
					cmd.Parameters.AddWithValue("@ue_id", ue_id.ToString());
					cmd.Parameters.AddWithValue("@right_attribute", right_attribute.ToString());
					cmd.Parameters.AddWithValue("@mod_key", mod_key.ToString());
					SqlDataReader rs = cmd.ExecuteReader();
					if (rs.Read())
					{
						rs.Close();
						rs.Dispose();
						rs = null;
						cmd.Dispose();
						cmd = null;
						con.Close();
						con.Dispose();
						con = null;
						return true;
					}
					rs.Close();
					rs.Dispose();
					rs = null;
					cmd.Dispose();
					cmd = null;
					con.Close();
					con.Dispose();
					con = null;
				}
				catch(SystemException err)
				{
					Log.addErrLog("执行ShowRightButton操作权限按钮错误","[" + err.Source + "]" + err.Message+ "sql语句:" + sTemp + "");
				}
				finally
				{
					if (con != null)
					{
						con.Dispose();
					}
				}
				return false;
			}
		}
        /// <summary>
        /// Returns the menu XML as a string. There is no catch, so unlike the check methods, query
        /// errors reach the caller.
        /// </summary>
        public string ShowMenuToXML(string ue_id,string typename)
		{
			string conString = ConfigurationManager.AppSettings["ConnectionString"];	
			
			SqlConnection con = new SqlConnection(conString);
			try
			{
			con.Open();

			string strSQL = "";
			strSQL = "select distinct app_no,app_name,app_path,app_order,icon from eip_united_employee_role_right_view where ue_id=@ue_id order by app_order ";
					
			SqlCommand cmd = new SqlCommand(strSQL,con);
			cmd.Parameters.AddWithValue("@ue_id", ue_id.ToString());
			SqlDataAdapter da = new SqlDataAdapter(cmd);
			DataSet ds = new DataSet();
			da.Fill(ds,"ListTable");
			DataView dvApp = ds.Tables[0].DefaultView;
				
			StringBuilder bui = new StringBuilder();
			bui.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n");
			bui.Append("<menu>");
			// One counter numbers both menuItem and item elements. For example, app A with two
			// modules followed by app B gives A=1, its items 2 and 3, and B=4.
			int id = 1;
            for (int k=0;k<dvApp.Table.Rows.Count;k++)
			{
				bui.Append("<menuItem id=\"" + id.ToString() + "\" name=\"" + dvApp.Table.Rows[k]["app_name"].ToString() + "\" url=\"" + dvApp.Table.Rows[k]["app_path"].ToString() + "\" icon=\"ico/"+dvApp.Table.Rows[k]["icon"].ToString()+"\" >\n");
				id = id + 1;
					
				string sSQL = "";
				// Runs on the same open connection, so each reader is closed at the end of its
				// application before the next command executes.
				sSQL = "select distinct mod_name,mod_key,mod_order,mod_no from eip_united_employee_role_right_view where ue_id=@ue_id and app_name=@app_name order by mod_order ";
				SqlCommand cmd3 = new SqlCommand(sSQL,con);
				cmd3.Parameters.AddWithValue("@ue_id", ue_id.ToString());
				cmd3.Parameters.AddWithValue("@app_name", dvApp.Table.Rows[k]["app_name"].ToString());
				SqlDataReader rs = cmd3.ExecuteReader();
				while (rs.Read())
				{
					// The url is the application's path plus mod_name, app_no and mod_no, with &
					// written as &amp; so the XML stays well formed.
					bui.Append("<item id=\"" + id.ToString() + "\" name=\"" + rs["mod_name"] + "\" url=\"" + dvApp.Table.Rows[k]["app_path"].ToString()+ "?mod_name="+rs["mod_key"]+"&amp;app_no="+dvApp.Table.Rows[k]["app_no"].ToString()+"&amp;mod_no="+rs["mod_no"].ToString()+"\" />\n");
					id = id + 1;
				}
				rs.Close();
				rs.Dispose();
				rs = null;
				cmd3.Dispose();
				cmd3 = null;
					
				bui.Append("</menuItem>\n");	
			}
			bui.Append("</menu>\n");	
				
			dvApp.Dispose();
			dvApp = null;
			ds.Clear();
			ds.Dispose();
			ds = null;
			da.Dispose();
			da = null;
			cmd.Dispose();
			cmd = null;
			con.Close();
			con.Dispose();
			con = null;
			
			
			return bui.ToString();
			}
			finally
			{
				// This disposes the connection when an exception skips the normal close above.
				if (con != null)
				{
					con.Dispose();
				}
			}
		}
	}
}
