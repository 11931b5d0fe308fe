/*
 * Maps rows of the eip_united_application_model table, each a module of an application, to objects
 * and back. The instance methods Add, Update, Delete and DeleteBatch run SQL on the object's own
 * connection. That connection is opened lazily from Configuration.ConnectionString when none was
 * assigned, and Dispose or the finalizer closes it. The static finders build select text from an
 * AppModKeyField and a FindType, bind the key as @KeyValue, and turn each returned row into an
 * object through LoadApp. The overloads that take no connection open a private one, call the
 * overload that takes a connection, and then close it.
 */
using System;

using System.Data;
using System.Data.SqlClient;


namespace priroren.Orgnize.EipUnited {
	/// <summary>
	///	应用的功能结构
	/// </summary>
	public class EipApplicationMod:IDisposable
	{
		public string ApplicationModName;
		public string Mod_key;
		public int ApplicationID; //应用
		public int ApplicationModID;
		public string Remark; //备注
        public int Order; //顺序号


		/// <summary>
		/// Shared by Roles, Add, Update, Delete and DeleteBatch. It is null until it is set through
		/// Connection or opened on first use, and Dispose sets it back to null after closing it.
		/// </summary>
		private SqlConnection m_Conn=null;
		/// <summary>
		/// Holds extra column values keyed by column name. LoadApp fills it only when a non-empty
		/// property list is passed; otherwise it stays the empty instance made by the constructor.
		/// </summary>
		public Properties Properties;
        public EipRoles Roles
        {
            get
            {
                // Uses the same connection check as the data methods. With no connection and an
                // empty connection string it throws -100001; otherwise a missing connection is
                // created and opened here.
                if (m_Conn == null && Configuration.ConnectionString.Equals(""))
                    throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
                if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
                {
                    m_Conn = new SqlConnection(Configuration.ConnectionString);
                    m_Conn.Open();
                }
                // The role lookup is keyed only on ApplicationID, not on ApplicationModID.
                return EipRole.FindByKey(RoleKeyField.ApplicationID, this.ApplicationID, FindType.CompleteMatch);
            }
        }
		/// <summary>
		/// A value of -1 in the two ID fields marks an object not yet stored. Delete refuses any
		/// ApplicationModID below zero, and Add replaces it with the number the database generates.
		/// </summary>
		public EipApplicationMod()
		{
			this.ApplicationModName="";
			this.ApplicationID=-1;
			this.Mod_key="";
			ApplicationModID=-1;
			Remark="";
            // 99 matches the value LoadApp uses when mod_order is null.
            this.Order = 99;
		    Properties=new Properties();
		}

		/// <summary>
		/// Closes a connection this object opened itself and still holds open.
		/// </summary>
		~EipApplicationMod()
		{
			this.Dispose();
		}
        #region 数据库连接对象

        public System.Data.SqlClient.SqlConnection Connection
        {
            get
            {
                return this.m_Conn;
            }
            set
            {
                this.m_Conn = value;
                // Once a caller supplies the connection, the finalizer no longer runs. Closing the
                // connection is then left to the caller or to an explicit Dispose.
                GC.SuppressFinalize(this);
            }
        }
		#endregion

        #region 非静态方法
		
		public void Add()
		{
			if(m_Conn==null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
			if(m_Conn==null && !Configuration.ConnectionString.Equals(""))
			{
				m_Conn=new SqlConnection(Configuration.ConnectionString);
				m_Conn.Open();
			}
			// This check is reached with a caller-assigned connection that is not open. It rejects
			// that connection with -100002 before any command is built.
			if(m_Conn.State!=ConnectionState.Open) 
				throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			
			try
			{
				SqlCommand Cmd=new SqlCommand();
				Cmd.Connection=m_Conn;
				Cmd.CommandText="eip_united_application_modelInsProc";
				Cmd.CommandType=System.Data.CommandType.StoredProcedure;

				Cmd.Parameters.AddWithValue("@mod_name",this.ApplicationModName);
				Cmd.Parameters.AddWithValue("@remark",this.Remark);
				Cmd.Parameters.AddWithValue("@mod_order",this.Order);
				Cmd.Parameters.AddWithValue("@mod_key",this.Mod_key);

				Cmd.Parameters.AddWithValue("@app_no",this.ApplicationID);

				Cmd.Parameters.AddWithValue("@mod_no",System.Data.SqlDbType.Int);
				Cmd.Parameters["@mod_no"].Direction=System.Data.ParameterDirection.Output;
				Cmd.ExecuteNonQuery();
				// If the output value is null, ApplicationModID keeps -1. A DBNull gives empty
				// text, int.Parse throws on it, and the catch below reports that as -100022.
				if(Cmd.Parameters["@mod_no"].Value!=null)
					this.ApplicationModID=int.Parse(Cmd.Parameters["@mod_no"].Value.ToString());

			}
			catch(Exception E)
			{
				throw new OrgnizeException(-100022,"新增应用模快失败."+E.Message);
				
			}
						
			
		}
		/// <summary>
		/// Writes every field back to the row named by ApplicationModID through
		/// eip_united_application_modelUpdProc. The ID is not checked here, so a -1 is passed to
		/// the procedure as it is.
		/// </summary>
		public void Update()
		{
			if(m_Conn==null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
			if(m_Conn==null && !Configuration.ConnectionString.Equals(""))
			{
				m_Conn=new SqlConnection(Configuration.ConnectionString);
				m_Conn.Open();
			}
			if(m_Conn.State!=ConnectionState.Open) throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			
			try
			{
				SqlCommand  Cmd=new SqlCommand();
				Cmd.Connection=m_Conn;
				Cmd.CommandText="eip_united_application_modelUpdProc";
				Cmd.CommandType=System.Data.CommandType.StoredProcedure;
				
				Cmd.Parameters.AddWithValue("@mod_name",this.ApplicationModName);
				Cmd.Parameters.AddWithValue("@remark",this.Remark);
				Cmd.Parameters.AddWithValue("@mod_key",this.Mod_key);
				Cmd.Parameters.AddWithValue("@mod_order",this.Order);

				Cmd.Parameters.AddWithValue("@app_no",this.ApplicationID);
				Cmd.Parameters.AddWithValue("@mod_no",this.ApplicationModID);
				Cmd.ExecuteNonQuery();

			}
			catch(Exception E)
			{
				throw new OrgnizeException(-100024,"修改应用模块失败."+E.Message);
			}
			
					
		}

		public void Delete()
		{ 
		
			if(m_Conn==null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
			if(m_Conn==null && !Configuration.ConnectionString.Equals(""))
			{
				m_Conn=new SqlConnection(Configuration.ConnectionString);
				m_Conn.Open();
			}
			if(m_Conn.State!=ConnectionState.Open) 
				throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			
			try
			{
				// This check sits inside the try block, so a negative ApplicationModID surfaces as
				// OrgnizeException -100025 rather than as a plain Exception.
				if(this.ApplicationModID<0)
					throw new Exception("应用的ApplicationID没有赋植");

				SqlCommand  Cmd=new SqlCommand();
				Cmd.Connection=m_Conn;
				Cmd.CommandText="eip_united_application_modelDelProc";
				Cmd.CommandType=System.Data.CommandType.StoredProcedure;
				Cmd.Parameters.AddWithValue("@mod_no",this.ApplicationModID);
				Cmd.ExecuteNonQuery();

			}
			catch(Exception E)
			{
				throw new OrgnizeException(-100025,"删除应用模块失败."+E.Message);
			}
			
					
	
		}
		/// <summary>
		/// Passes modno whole, as one string parameter, to eip_united_application_modelDelBatchProc
		/// through an exec text command. The procedure decides how any list inside it is split.
		/// This method neither reads nor changes ApplicationModID.
		/// </summary>
		public void DeleteBatch(string modno)
		{ 
		
			
			if(m_Conn==null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
			if(m_Conn==null && !Configuration.ConnectionString.Equals(""))
			{
				m_Conn=new SqlConnection(Configuration.ConnectionString);
				m_Conn.Open();
			}
			if(m_Conn.State!=ConnectionState.Open) 
				throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			
			try
			{
				if(modno=="")
					throw new Exception("应用的ApplicationModID没有赋植");

				SqlCommand  Cmd=new SqlCommand();
				Cmd.Connection=m_Conn;
				Cmd.CommandText="exec eip_united_application_modelDelBatchProc @modno";
				Cmd.CommandType=System.Data.CommandType.Text;
				Cmd.Parameters.AddWithValue("@modno",modno.ToString());
				Cmd.ExecuteNonQuery();

			}
			catch(SqlException e)
			{
			
				// Both kinds of failure are logged through Log.addErrLog, with the source in
				// brackets, before being rethrown as -100025. Add, Update and Delete only rethrow.
				Log.addErrLog("删除应用模块名称","["+e.Source+"]"+e.Message);
				throw new OrgnizeException(-100025,"删除应用模块名称失败."+e.Message);
			}
			catch(Exception E)
			{
				Log.addErrLog("删除应用模块名称","["+E.Source+"]"+E.Message);
				throw new OrgnizeException(-100025,"删除应用模块名称失败."+E.Message);
			}
			
					
		}
		
		
		public EipApplicationMods FindByAppModID(string ModId)
		{
				
			// Ignores this instance's fields and m_Conn. It runs the static complete-match lookup
			// on mod_no, which opens and closes its own connection.
			return EipApplicationMod.FindByKey(AppModKeyField.AppModId,FindType.CompleteMatch,ModId.ToString());
		}


		#endregion 

        #region IDisposable 成员

		public void Dispose()
		{
			// Only an open connection is closed and cleared; a closed one that is not null is left
			// as it is. Errors from Close or Dispose are swallowed, so Dispose never throws from
			// here.
			if(m_Conn!=null && m_Conn.State==ConnectionState.Open)
			{
				try
				{
					m_Conn.Close();
					m_Conn.Dispose();
					m_Conn=null;
				}
				catch
				{
				} 
			}
		}

		#endregion

      
		#region 静态方法

		/// <summary>
		/// 根据AppModKeyField枚举，返回数据库中相应的列名
		/// </summary>
		/// <param name="field">AppModKeyField</param>
		/// <returns>string</returns>
		public static string GetFieldName(AppModKeyField field)
		{
			// Any AppModKeyField without a case here returns String.Empty.
			string sRet=String.Empty;
			switch(field)
			{
				case  AppModKeyField.AppID:
					sRet="app_no";
					break;
                case AppModKeyField.AppModId:
                    sRet = "mod_no";
					break;
				case  AppModKeyField.AppModName:
					sRet="mod_name";
					break;
				case AppModKeyField.Order:
					sRet="mod_order";
					break;
				case AppModKeyField.AppModKey:
					sRet="mod_key";
					break;
				case  AppModKeyField.Remark:
					sRet="remark";
					break;
                 
			}
			return sRet;
		}
		/// <summary>
		///	根据条件字段和FindType返回查询文本
		/// </summary>
		/// <param name="field"></param>
		/// <param name="fType"></param>
		/// <param name="bIsCount">是否返回用于count(*) 的查询文本</param>
		/// <returns></returns>
		private static string GetCommandText(AppModKeyField field,FindType fType,bool bIsCount)
		{
			string sRet;
			// bIsCount only changes the select list; the where clause is the same either way.
			if(!bIsCount)
				sRet="select * from eip_united_application_model where ";
			else
				sRet="select count(*) from eip_united_application_model where ";
			// Only AppModName and Remark use like for InCompleteMatch; every other field compares
			// with = whatever fType is. For example, AppModName with InCompleteMatch gives "select
			// * from eip_united_application_model where mod_name like @KeyValue".
			switch(field)
			{
				case  AppModKeyField.AppID:
					sRet+="app_no = @KeyValue";
					break;


				case AppModKeyField.AppModName:
					if(fType==FindType.CompleteMatch)
						sRet+="mod_name = @KeyValue";
					else
						sRet+="mod_name like @KeyValue";

					break;
				case  AppModKeyField.AppModId:
					sRet+="mod_no = @KeyValue";
					break;
				case AppModKeyField.AppModKey:
					sRet+="mod_key = @KeyValue";
					break;
				case AppModKeyField.Order:
					sRet+="mod_order = @KeyValue";
					break;
				case AppModKeyField.Remark:
					if(fType==FindType.CompleteMatch)
						sRet+="remark = @KeyValue";
					else
						sRet+="remark like @KeyValue";
					break;

			}
			return sRet;
		}
	
		/// <summary>
		/// 根据条件返回应用模块数组
		/// </summary>
		/// <param name="Clause">查询条件，不包含 where字段</param>
		/// <returns></returns>
		public static EipApplicationMods FindByClause(string Clause)
		{
			EipApplicationMods ret=null;

			// A failure to open the connection becomes -100000. A failure in the query closes the
			// connection and becomes -100023, with the clause text attached.
			SqlConnection conn=new SqlConnection(Configuration.ConnectionString);

			try
			{
				conn.Open();
			}
			catch
			{ 
				throw new OrgnizeException(-100000,"数据库连接字符串有错误,不能打开数据库.","FindByID()");
			}	
			try
			{
				ret=EipApplicationMod.FindByClause(conn,Clause,null);
			}
			catch(Exception E)
			{
				conn.Close();
				throw new OrgnizeException(-100023,"查询应用模块失败."+E.Message,"FindByClause("+Clause+")");
			}
			
			conn.Close();
			
			return ret;
		}

		public static EipApplicationMods FindByClause(SqlConnection conn,string Clause,Properties props)
		{
			string sqlStr="";
			// Clause is placed as it is after "where". A null or empty clause selects every row of
			// the table.
			if(Clause!=null && !Clause.Equals(""))	
				sqlStr="select * from eip_united_application_model where "+Clause;
			else
				sqlStr="select * from eip_united_application_model";
			
		
			EipApplicationMods ret=new EipApplicationMods();
			
			
			try
			{	
				SqlCommand cmd=new SqlCommand(sqlStr,conn);
				
				SqlDataReader sr;
				
		
				sr=cmd.ExecuteReader();

				while(sr.Read())
				{
					// props names extra columns that LoadApp copies into each result's Properties.
					ret.Add(EipApplicationMod.LoadApp(sr,props));
				}

				sr.Close();
			}
			catch(Exception E)
			{
				throw new OrgnizeException(-100023,"查询应用模块失败."+E.Message,"FindByClause(conn,\""+Clause+"\",props");
			}
			
			return ret;
		}



		/// <summary>
		/// 根据关键字查找应用功能结构
		/// </summary>
		/// <param name="field">关键字列</param>
		/// <param name="fType">查找类型(完全匹配,模糊匹配)</param>
		/// <param name="keyValue">key值</param>
		/// <returns>ApplicationMods</returns>
		public static EipApplicationMods FindByKey(AppModKeyField field,FindType fType,Object keyValue)
		{
			EipApplicationMods ret=null;

			// Opens its own connection and closes it on both the success and the failure path. Any
			// query error is rewrapped as -100007.
			SqlConnection conn=new SqlConnection(Configuration.ConnectionString);

			try
			{
				conn.Open();
			}
			catch
			{ 
				throw new OrgnizeException(-100000,"数据库连接字符串有错误,不能打开数据库.","FindByID()");
			}	
			try
			{
				ret=EipApplicationMod.FindByKey(conn,field,fType,keyValue,null);
			}
			catch(Exception E)
			{
				conn.Close();
				throw new OrgnizeException(-100007,"根据员工关键字查找员工错误."+E.Message,"FindByID");
			}
			
			conn.Close();
			
			return ret;
		}
	    
		public static EipApplicationMods FindByKey(SqlConnection conn,AppModKeyField field,FindType fType,Object keyValue,Properties props)
		{
			string sqlStr=GetCommandText(field,fType,false);
			EipApplicationMods ret=new EipApplicationMods();
			
			try
			{	
                SqlCommand cmd = new SqlCommand(sqlStr, conn);
				if(keyValue!=null)
				{
					// Only string keys under InCompleteMatch are wrapped in percent signs: "sal"
					// becomes "%sal%", which matches the text anywhere in the column. Numbers, and
					// any key under CompleteMatch, are bound unchanged.
					if(keyValue.GetType().Name.ToLower().Equals("string")&& fType==FindType.InCompleteMatch)//判断此时keyvalue是不是字符
						keyValue="%"+keyValue+"%";
					cmd.Parameters.AddWithValue("@KeyValue",keyValue);
				}
		
				SqlDataReader sr;
				sr=cmd.ExecuteReader();

				while(sr.Read())
				{
					ret.Add(EipApplicationMod.LoadApp(sr,props));
				}

				sr.Close();
			}
			catch(Exception E)
			{
				throw new OrgnizeException(-100023,"查询应用模块失败."+E.Message,"FindByKey");
			}
			
			return ret;

		}

		public static EipApplicationMod LoadApp(SqlDataReader sr,Properties props)
		{
			
			EipApplicationMod ret=new EipApplicationMod();

			// app_no and mod_no are parsed from text, so a DBNull in either gives empty text and
			// int.Parse throws. The other columns fall back to empty text, or to order 99, when
			// they are null.
			ret.ApplicationID=int.Parse(sr["app_no"].ToString());
			ret.ApplicationModID=int.Parse(sr["mod_no"].ToString());
			ret.Mod_key=(sr["mod_key"]!=System.DBNull.Value)?sr["mod_key"].ToString():"";
            ret.ApplicationModName = (sr["mod_name"] != System.DBNull.Value) ? sr["mod_name"].ToString() : "";
            ret.Remark = (sr["remark"] != System.DBNull.Value) ? sr["remark"].ToString() : "";
            ret.Order = (sr["mod_order"] != System.DBNull.Value) ? int.Parse(sr["mod_order"].ToString()) : 99;
			if(props!=null &&  props.Length>0)
			{
				// Properties is cloned from props, and then each named column is read from the
				// current row. Every name in props must therefore be a column of the select
				// result, or reading it from the reader throws.
				ret.Properties=props.Clone();

				foreach(string prop in props)
				{
					ret.Properties[prop]=(sr[prop]!=System.DBNull.Value)?sr[prop].ToString():"";
				}
			}

			return ret;
		}

		
		/// <summary>
		/// 根据关键字查找应用结构
		/// </summary>
		/// <param name="conn">数据库连接对象</param>
		/// <param name="field">关键字列</param>
		/// <param name="fType">查找类型(完全匹配,模糊匹配)</param>
		/// <param name="keyValue">key值</param>
		/// <param name="scope">查询范围</param>
		/// <param name="orderfield">排序的字段</param>
		/// <param name="ordertype">排序的规则</param>
		/// <param name="props">查询结果的属性列表</param>
		/// <returns>ApplicationMods</returns>
		public static EipApplicationMods FindByKey(SqlConnection conn,AppModKeyField field,FindType fType,Object keyValue,FindScope scope, AppModKeyField orderfield,OrderType ordertype,Properties props)
		{
			string sqlStr=GetCommandText(field,fType,false);
			// The sort column comes from GetFieldName. The direction is DESC only for
			// OrderType.DESC; any other value gives ASC. For example, an orderfield of Order with
			// an ascending ordertype appends " Order by mod_order ASC".
			sqlStr=sqlStr+" Order by "+GetFieldName(orderfield)+" "+(ordertype==OrderType.DESC? "DESC":"ASC");
			
			
			EipApplicationMods ret=new EipApplicationMods();
			
			try
			{	
				SqlCommand cmd=new SqlCommand(sqlStr,conn);
                if (keyValue != null)
				{
					// Applies the same percent wrapping as the unsorted overload: only string keys
					// under InCompleteMatch are wrapped.
					if (keyValue.GetType().Name.ToLower().Equals("string")&& fType==FindType.InCompleteMatch) //判断此时keyvalue是不是字符
						keyValue="%"+keyValue+"%";
					cmd.Parameters.AddWithValue("@KeyValue",keyValue); 
				}
		
				SqlDataReader sr;
				sr=cmd.ExecuteReader();

				while(sr.Read())
				{
					ret.Add(EipApplicationMod.LoadApp(sr,props));
				}

				sr.Close();
			}
			catch(Exception E)
			{
				throw new OrgnizeException(-100023,"查询应用模块失败."+E.Message,"FindByKey");
			}
			
			return ret;

		}



		#endregion

        
		
	}
}
