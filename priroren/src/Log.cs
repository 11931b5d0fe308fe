/*
 * Inserts one error-log row per call on a new connection from the ConnectionString app setting;
 * the timestamp comes from the database server's getdate(), not the caller's clock.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;

namespace priroren
{
	/// <summary>
	/// 错误日志：写入 eip_operate_log（eip_operate_log_view 列出）
	/// </summary>
	public class Log
	{
		/// <summary>
		/// 记录错误来源、错误描述和时间；在 catch 中调用，自身从不抛出异常
		/// </summary>
		public static void addErrLog(string title, string message)
		{
			try
			{
				using (SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]))
				{
					con.Open();
					SqlCommand cmd = new SqlCommand("insert into eip_operate_log(source,remark,createtime) values(@source,@remark,getdate())", con);
					// Null arguments are stored as empty strings, not database NULL.
					cmd.Parameters.AddWithValue("@source", title ?? "");
					cmd.Parameters.AddWithValue("@remark", message ?? "");
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
