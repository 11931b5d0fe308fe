/*
 * Supplies the database connection string from one static field shared by the whole process,
 * falling back to the ConnectionString key in the application settings whenever the field is null
 * or empty.
 */
namespace priroren.Orgnize
{
	#region 引入名称空间
	using System;
	using System.Configuration;
	#endregion


	/// <summary>
	/// Configuration,用于存储全局性的信息,如数据库连接字符串.由于动态解析不能指定WebConfig,所以使用AppConfig中的Connection..Key字段.
	/// </summary>
	public class Configuration
	{
		#region 变量声名
		private static string m_ConnectionString;
		#endregion
	
		#region 构造函数
		/// <summary>
		/// Constructing any instance resets the shared static value to "", so a string set earlier
		/// is dropped and later reads go back to the settings.
		/// </summary>
		public Configuration()
		{
			m_ConnectionString = "";
		}
		#endregion

		#region 属性
		public static string ConnectionString
		{
			get 
			{
				if ( m_ConnectionString == null || m_ConnectionString.Equals("") )
				{
					if ( ConfigurationManager.AppSettings["ConnectionString"] == null || ConfigurationManager.AppSettings["ConnectionString"].Equals("") )
					{
						throw new EipUnited.OrgnizeException( -100012, "从配置文件读取数据库连接字符串错误");
					}
					// The settings value is returned but not stored in the field, so each read
					// repeats the lookup.
					return ConfigurationManager.AppSettings["ConnectionString"];			
				} else return m_ConnectionString;
			}
			set { m_ConnectionString = value; }
		}
		#endregion
	}
}
