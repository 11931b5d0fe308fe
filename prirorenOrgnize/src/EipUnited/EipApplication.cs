/*
 * Maps rows of the eip_united_application table to application objects and back. Add, Update,
 * Delete and DeleteBatch open a connection from Configuration.ConnectionString on first use when
 * none was assigned through Connection, then call stored procedures. That connection stays on the
 * object until Dispose or the finalizer closes it. The static finders open their own connection or
 * take one from the caller, build SQL from GetCommandText or from a raw where-clause, and turn
 * each reader row into an object through LoadApp. Roles lists roles whose application ID matches
 * this object's.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// 应用对象
	/// </summary>
	public class EipApplication: IDisposable
	{
		/// <summary>
		/// Order starts at 99, the same default LoadApp uses when app_order is null; ApplicationID
		/// starts at -1, which Delete rejects.
		/// </summary>
		public EipApplication()
		{
			this.ApplicationName="";
			this.ApplicationID=-1;
			this.Assembly="";
			this.Type="";
			this.Provider="";
			this.Order=99;
			Properties=new Properties();
		}
		/// <summary>
		/// Runs only when Connection was never assigned, because the Connection setter suppresses
		/// finalization.
		/// </summary>
		~EipApplication()
		{
			Dispose();
		}
		/// <summary>
		/// The connection check runs in three steps: no connection and an empty connection string
		/// throws -100001; no connection otherwise opens a new one; a supplied connection that is
		/// not open throws -100002.
		/// </summary>
		public void Add()
		{
			if (this.m_Conn==null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");	
			if(this.m_Conn==null && !Configuration.ConnectionString.Equals(""))
			{
				this.m_Conn=new SqlConnection(Configuration.ConnectionString);	
				this.m_Conn.Open();
			}
			if (this.m_Conn.State!=System.Data.ConnectionState.Open)
				throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			try
			{
				SqlCommand cmd = new SqlCommand(); 
				cmd.Connection=this.m_Conn;
				cmd.CommandText="eip_united_applicationInsProc";
				cmd.CommandType=System.Data.CommandType.StoredProcedure;
				cmd.Parameters.AddWithValue("@app_name",this.ApplicationName);
				
				// A null or empty Assembly is sent as SQL NULL instead of an empty string.
				cmd.Parameters.AddWithValue("@app_path",this.Assembly!=null &&!this.Assembly.Equals("")?this.Assembly:System.Data.SqlTypes.SqlString.Null);
				
				cmd.Parameters.AddWithValue("@app_order",this.Order);
				
				cmd.Parameters.AddWithValue("@provider_info",this.Provider);

				
				// The procedure returns the new application number through @app_no, which becomes
				// an output parameter on the next line.
				cmd.Parameters.AddWithValue("@app_no",System.Data.SqlDbType.Int);
				cmd.Parameters["@app_no"].Direction = System.Data.ParameterDirection.Output;
				
				cmd.ExecuteNonQuery();
				// The returned number is parsed into ApplicationID so the same object can then be
				// updated or deleted.
				if (cmd.Parameters["@app_no"].Value!=null)
					this.ApplicationID=int.Parse(cmd.Parameters["@app_no"].Value.ToString());
			}
			catch(Exception e)
			{
				// Any failure, SQL or otherwise, is rethrown as -100022 with the inner message
				// appended.
				throw new OrgnizeException(-100022,"新增应用失败." + e.Message);
			}
		}
		public void Update()
		{
			if (this.m_Conn==null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");	
			if(this.m_Conn==null && !Configuration.ConnectionString.Equals(""))
			{
				this.m_Conn=new SqlConnection(Configuration.ConnectionString);	
				this.m_Conn.Open();
			}
			if (this.m_Conn.State!=System.Data.ConnectionState.Open)
				throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			try
			{
				SqlCommand cmd = new SqlCommand(); 
				cmd.Connection=this.m_Conn;
				cmd.CommandText="eip_united_applicationUpdProc";
				cmd.CommandType=System.Data.CommandType.StoredProcedure;
				cmd.Parameters.AddWithValue("@app_name",this.ApplicationName);
				cmd.Parameters.AddWithValue("@app_path",this.Assembly!=null &&!this.Assembly.Equals("")?this.Assembly:System.Data.SqlTypes.SqlString.Null);
				cmd.Parameters.AddWithValue("@app_order",this.Order);
				cmd.Parameters.AddWithValue("@provider_info",this.Provider);

				
				cmd.Parameters.AddWithValue("@app_no",this.ApplicationID);
				
				cmd.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw new OrgnizeException(-100024,"修改应用信息失败." + e.Message);
			}
		}
		public void Delete()
		{
			if (this.m_Conn==null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");	
			if(this.m_Conn==null && !Configuration.ConnectionString.Equals(""))
			{
				this.m_Conn=new SqlConnection(Configuration.ConnectionString);	
				this.m_Conn.Open();
			}
			if (this.m_Conn.State!=System.Data.ConnectionState.Open)
				throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			try
			{
				// The check is inside the try, so an unset ID surfaces as -100025 and not as a
				// plain Exception.
				if (this.ApplicationID<0)
					throw new Exception("应用的ApplicationID没有赋植");
				SqlCommand cmd = new SqlCommand(); 
				cmd.Connection=this.m_Conn;
				cmd.CommandText="eip_united_applicationDelProc";
				cmd.CommandType=System.Data.CommandType.StoredProcedure;
				cmd.Parameters.AddWithValue("@app_no",this.ApplicationID);
				cmd.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw new OrgnizeException(-100025,"删除应用信息失败." + e.Message);
			}
		}
		/// <summary>
		/// Passes the whole appno string as one parameter to the batch-delete procedure. An empty
		/// string is rejected, and errors are logged through Log.addErrLog before being rethrown as
		/// -100025.
		/// </summary>
		public void DeleteBatch(string appno)
		{
			if (this.m_Conn==null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");	
			if(this.m_Conn==null && !Configuration.ConnectionString.Equals(""))
			{
				this.m_Conn=new SqlConnection(Configuration.ConnectionString);	
				this.m_Conn.Open();
			}
			if (this.m_Conn.State!=System.Data.ConnectionState.Open)
				throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			try
			{
				if (appno=="")
					throw new Exception("应用的ApplicationID没有赋植");
				SqlCommand cmd = new SqlCommand(); 
				cmd.Connection=this.m_Conn;
				// A text command running exec is used so that the value still binds through
				// @appno.
				cmd.CommandText="exec eip_united_applicationDelBatchProc @appno";
				cmd.CommandType=System.Data.CommandType.Text;
				cmd.Parameters.AddWithValue("@appno",appno);
				cmd.ExecuteNonQuery();

			}
			catch(System.Data.SqlClient.SqlException se)
			{

				Log.addErrLog("删除应用系统名称","["+se.Source+"]" +se.Message);
				throw new OrgnizeException(-100025,"删除应用信息失败." + se.Message);
			}
			catch(Exception e)
			{
				Log.addErrLog("删除应用系统名称","["+e.Source+"]" +e.Message);
				throw new OrgnizeException(-100025,"删除应用信息失败." + e.Message);
			}
		}
		/// <summary>
		/// Uses only the static FindByKey with an exact match on app_no, opening and closing a
		/// separate connection, not m_Conn.
		/// </summary>
		public EipApplications FindByAppID(string AppID)
		{
			return EipApplication.FindByKey(AppKeyField.AppId,FindType.CompleteMatch,AppID);
		}
		/// <summary>
		/// Closes only an open connection; a closed one that was assigned is left in m_Conn.
		/// Exceptions thrown while closing are swallowed.
		/// </summary>
		public void Dispose()
		{	
			if(this.m_Conn!=null)
			{
				if (this.m_Conn.State==ConnectionState.Open) 
				{
					try
					{
						this.m_Conn.Close();
						this.m_Conn.Dispose();
						this.m_Conn=null;
					}
					catch
					{
						
					}	
				}
			}
		}
		#region 静态方法
		
		#region 用于数据库的访问
		/// <summary>
		/// 作用:取得指定字段的名称
		/// 参数:指定的字段
		/// 返回:指定字段的名称
		/// </summary>
		public static string GetFieldName(AppKeyField field)
		{
			string TableFieldName="";
			switch (field)
			{
				case AppKeyField.AppId:
					TableFieldName="app_no"; 
					break;	
				case AppKeyField.AppName:
					TableFieldName="app_name";
					break;
				case AppKeyField.Assembly:
					TableFieldName="app_path";
					break;
				case AppKeyField.Order:
					TableFieldName="app_order" ;
					break;
					
			}
			return TableFieldName;
		}
		private static string GetCommandText(AppKeyField field,FindType fType,bool bIsCount)
		{
			string commandText;
			if(!bIsCount) 
				commandText = "select * from " + "eip_united_application" + " where ";
			else
				commandText = "select count(*) from " + "eip_united_application" + " where ";

			// A field not in the switch leaves the text ending in "where ".
			switch (field)
			{
				case AppKeyField.AppId:
					commandText+="app_no = @KeyValue";
					break;
				case AppKeyField.AppName:
					if(fType.Equals(FindType.CompleteMatch))
						commandText+="app_name = @KeyValue";
					else
						commandText+="app_name like @KeyValue";
					break;
				case AppKeyField.Assembly:
					if(fType.Equals(FindType.CompleteMatch))
						commandText+="app_path = @KeyValue";
					else
						commandText+="app_path like @KeyValue";
					break;
				case AppKeyField.Order:
					commandText+="app_order = @KeyValue";
					break;
			}
			return commandText;
		}
		#endregion

		#region 公共的方法调用
		/// <summary>
		/// Opens a connection per call and closes it on both success and failure; a connection that
		/// cannot be opened throws -100000.
		/// </summary>
		public static EipApplications FindByClause(string Clause)
		{
			EipApplications collection;
			SqlConnection conn=new SqlConnection(priroren.Orgnize.Configuration.ConnectionString);
			try
			{
				conn.Open();
			}
			catch
			{
				throw new OrgnizeException(-100000
					,"数据库连接字符串有错误,不能打开数据库."
					,"FindByID()");
			}
			try
			{
				collection= EipApplication.FindByClause(conn
					,Clause
					,null);
			}
			catch(Exception e)
			{
				conn.Close();
				throw new OrgnizeException(-100023
					,"查询应用信息失败." + e.Message
					,"FindByClause(" + Clause +")");
			}
			conn.Close();
			return collection;
		}
		/// <summary>
		/// Clause is appended after "where" exactly as given, so any values in it must already be
		/// escaped; a null or empty clause returns every row. The caller owns conn, and it is not
		/// closed here.
		/// </summary>
		public static EipApplications FindByClause(SqlConnection conn,string Clause,Properties props)
		{
			
			string _sqlText="";
			if(Clause!=null && !Clause.Equals(""))
                _sqlText = "select * from eip_united_application where " + Clause;
			else
                _sqlText = "select * from eip_united_application";
			EipApplications eas=new EipApplications();

			try
			{
				SqlCommand cmd=new SqlCommand(_sqlText,conn);
				SqlDataReader sr=cmd.ExecuteReader();
				while(sr.Read())
				{
					eas.Add(LoadApp(sr,props));
				}
				sr.Close();

			}
			catch(Exception e)
			{
				throw new OrgnizeException(-100023
					,"查询应用信息失败." + e.Message
					,"FindByClause(conn,\"" + Clause +"\",props");
			}
			return eas;
		}
		/// <summary>
		/// Wraps the connection-taking overload with its own connection and no extra properties; an
		/// inner failure is rethrown as -100007.
		/// </summary>
		public static EipApplications FindByKey(AppKeyField field,FindType fType,object keyValue)
		{
			EipApplications collection;
			SqlConnection conn=new SqlConnection(priroren.Orgnize.Configuration.ConnectionString);
			try
			{
				conn.Open();
			}
			catch
			{
				throw new OrgnizeException(-100000
					,"数据库连接字符串有错误,不能打开数据库."
					,"FindByID()");
			}
			try
			{
				collection= EipApplication.FindByKey(conn
					,field
					,fType
					,keyValue
					,null);
			}
			catch(Exception e)
			{
				conn.Close();
				throw new OrgnizeException(-100007
					,"根据员工关键字查找员工错误." + e.Message
					,"FindByID");
			}
			conn.Close();
			return collection;
		}
		public static EipApplications FindByKey(SqlConnection conn,AppKeyField field,FindType fType,object keyValue,Properties props)
		{
			string _sqlText=GetCommandText(field,fType,false);
			EipApplications eas=new EipApplications();

			try
			{
				SqlCommand cmd=new SqlCommand(_sqlText,conn);
			
				if(keyValue!=null)
				{
					// Only string keys under InCompleteMatch get wildcards, so "erp" becomes
					// "%erp%" and matches anywhere in the column. The type is tested by comparing
					// its lowercased name with "string".
					if(keyValue.GetType().Name.ToLower().Equals("string") && fType.Equals(FindType.InCompleteMatch)) keyValue="%"+keyValue+"%";
					cmd.Parameters.AddWithValue("@KeyValue",keyValue);
				}
				

				SqlDataReader sr=cmd.ExecuteReader();
				while(sr.Read())
				{
					eas.Add(EipApplication.LoadApp(sr,props));
				}
				sr.Close();
			}
			catch(Exception e)
			{
				throw new OrgnizeException(-100023
					,"查询应用信息失败." + e.Message
					,"FindByKey");
			}
			return eas;
		}

		/// <summary>
		/// Reads the reader's current row. app_no is parsed with no null check, so it must hold a
		/// value. Other null columns become "", and a null app_order becomes 99. When props lists
		/// names, each name is read as a column of the same name into a clone of props.
		/// </summary>
		public static EipApplication LoadApp(SqlDataReader sr,Properties props)
		{
			EipApplication ea=new EipApplication();
			ea.ApplicationID=int.Parse(sr["app_no"].ToString());
			ea.ApplicationName=sr["app_name"]!=System.DBNull.Value?sr["app_name"].ToString():"";
			ea.Assembly=sr["app_path"]!=System.DBNull.Value?sr["app_path"].ToString():"";
			ea.Provider=sr["provider_info"]!=System.DBNull.Value?sr["provider_info"].ToString():"";
			ea.Order=sr["app_order"]!=System.DBNull.Value?int.Parse(sr["app_order"].ToString()):99;
			if(props!=null && props.Length>0)
			{
				ea.Properties=props.Clone();
				foreach(string s in props)
				{
					ea.Properties[s]=sr[s]!=System.DBNull.Value?sr[s].ToString():"";	
				}
			}
			return ea;
		}
		/// <summary>
		/// Same as the four-argument search but sorted. scope is ignored. Example: orderfield Order
		/// with DESC appends " Order by app_order DESC"; any other ordertype gives ASC.
		/// </summary>
		public static EipApplications FindByKey(SqlConnection conn
			,AppKeyField field
			,FindType fType
			,object keyValue
			,FindScope scope  //no use
			,AppKeyField orderfield
			,OrderType ordertype
			,Properties props)
		{
			string _sqlText=GetCommandText(field,fType,false);
			_sqlText += " Order by " + GetFieldName(orderfield) + " " + (ordertype == OrderType.DESC ? "DESC":"ASC");
			EipApplications eas=new EipApplications();
			try
			{
				SqlCommand cmd=new SqlCommand(_sqlText,conn);
			
				if(keyValue!=null)
				{
					if(keyValue.GetType().Name.ToLower().Equals("string") && fType.Equals(FindType.InCompleteMatch)) keyValue="%"+keyValue+"%";
					cmd.Parameters.AddWithValue("@KeyValue",keyValue);
				}
				

				SqlDataReader sr=cmd.ExecuteReader();
				while(sr.Read())
				{
					eas.Add(EipApplication.LoadApp(sr,props));
				}	
				sr.Close();
			}
			catch(Exception e)
			{
                
				throw new OrgnizeException(-100023
					,"查询应用信息失败." + e.Message
					,"FindByKey");
			}
			return eas;
		}
		#endregion
		#endregion
		#region properities

		/// <summary>
		/// 取和当前对象相关的角色
		/// </summary>
		public EipRoles Roles
		{
			// Opens m_Conn if needed, but the role lookup is delegated to EipRole.FindByKey with
			// this ApplicationID and an exact match.
			get
			{
				if(this.m_Conn==null && Configuration.ConnectionString.Equals(""))
					throw new OrgnizeException(-100001,"数据库连接对象没有赋值");	
				if(this.m_Conn==null && !Configuration.ConnectionString.Equals(""))
				{
					this.m_Conn=new SqlConnection(Configuration.ConnectionString);	
					this.m_Conn.Open();
				}
				return EipRole.FindByKey(RoleKeyField.ApplicationID,this.ApplicationID,FindType.CompleteMatch);
			}
		}
		public System.Data.SqlClient.SqlConnection Connection
		{
			get {return this.m_Conn;}
			// Assigning a connection suppresses the finalizer, so garbage collection never closes
			// a connection the caller supplied; the caller keeps ownership.
			set{this.m_Conn=value; GC.SuppressFinalize(this);}
		}

		#endregion
		#region fields 属性字段
		public string ApplicationName;
		public int ApplicationID;
		public string Assembly;
		public string Type;
		public string Provider;
		public int Order;

		private SqlConnection m_Conn;
		/// <summary>
		/// Names of extra columns to load; LoadApp fills their values from each row.
		/// </summary>
		public Properties Properties;
		#endregion 属性字段

	}
}
