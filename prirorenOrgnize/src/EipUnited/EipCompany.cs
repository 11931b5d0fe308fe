/*
 * Maps rows of eip_united_company to company objects, with code and name as the columns always
 * loaded and optional extra ones. Add, Update, Delete and DeleteBatch open a connection on the
 * object from Configuration.ConnectionString on first use when none was assigned through
 * Connection, then run stored procedures; Dispose or the finalizer closes that connection. Static
 * finders open a connection per call or take one from the caller, build SQL from a key field or a
 * raw where-clause, and build objects with LoadCompany. FindManager and FindViceManager pass
 * hand-built clauses to EipUser.FindByClause to list staff linked to companies.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// 公司
	/// </summary>
	public class EipCompany: IDisposable
	{

		/// <summary>
		/// m_Conn starts null, so the first database call opens its own connection.
		/// </summary>
		public EipCompany()
		{
			this.m_CompanyName="";
			this.m_CompanyCode="" ;
			this.m_Conn=null;
			Properties=new Properties();
			
		}
		/// <summary>
		/// Runs only when Connection was never assigned, because the setter suppresses
		/// finalization.
		/// </summary>
		~EipCompany()
		{
			Dispose();
		}
		#region 静态方法
		
		#region 用于数据库的访问
		/// <summary>
		/// 作用:取得指定字段的名称
		/// 参数:指定的字段
		/// 返回:指定字段的名称
		/// </summary>
		public static string GetFieldName(CompanyKeyField field)
		{
			string TableFieldName="";
			switch (field)
			{
				case CompanyKeyField.CompanyCode:
					TableFieldName="company_code"; 
					break;	
				case CompanyKeyField.CompanyName:
					TableFieldName="company_name";
					break;
					
			}
			return TableFieldName;
		}
		
		/// <summary>
		/// 根据域得到对应的命令行
		/// </summary>
		private static string GetCommandText(CompanyKeyField field,FindType fType,bool bIsCount)
		{
			string commandText;
			if(!bIsCount) 
				commandText = "select * from " + "eip_united_company" + " where ";
			else
				commandText = "select count(*) from " + "eip_united_company" + " where ";

			switch (field)
			{
				case CompanyKeyField.CompanyCode:
					if(fType.Equals(FindType.CompleteMatch))
						commandText+="company_code = @KeyValue";
					else
						commandText+="company_code like @KeyValue";
					break;
				case CompanyKeyField.CompanyName:
					if(fType.Equals(FindType.CompleteMatch))
						commandText+="company_name = @KeyValue";
					else
						commandText+="company_name like @KeyValue";
					break;
			}
			return commandText;
		}
		/// <summary>
		/// 根据查询结果创建一个公司对象.
		/// </summary>
		/// <param name="sr">已经打开的查询结果.</param>
		/// <returns>查询结果创建一个公司对象</returns>
		public static EipCompany LoadCompany(SqlDataReader sr,Properties props)
		{
			EipCompany ec=new EipCompany();

			ec.CompanyCode=sr["company_code"]!=System.DBNull.Value?sr["company_code"].ToString():"";
			ec.CompanyName=sr["company_name"]!=System.DBNull.Value?sr["company_name"].ToString():"";
			if(props!=null && props.Length>0)
			{
				ec.Properties=props.Clone();
				foreach(string s in props)
				{
					ec.Properties[s]=sr[s]!=System.DBNull.Value?sr[s].ToString():"";	
				}
			}

			return ec;
		}

		
		#endregion

		#region 公共的方法调用
		//取得符合查询条件的对象集合
		/// <summary>
		/// 取得符合查询条件的对象集合
		/// </summary>
		public static EipCompanies FindByClause(string Clause)
		{
			EipCompanies collection;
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
				collection= EipCompany.FindByClause(conn
					,Clause
					,null);
			}
			catch(Exception e)
			{
				conn.Close();
				throw new OrgnizeException(-100010
					,"根据角色的相关信息查找角色错误." + e.Message
					,"FindByClause(" + Clause +")");
			}
			conn.Close();
			return collection;
		}

		
		/// <summary>
		/// 取得符合查询条件的对象集合
		/// </summary>
		/// <param name="conn">数据库连接对象</param>
		/// <param name="Clause">查询的Sql条件</param>
		public static EipCompanies FindByClause(SqlConnection conn,string Clause,Properties props)
		{
			
			string _sqlText="";
			if(Clause!=null && !Clause.Equals(""))
				_sqlText="select * from eip_united_company where " + Clause;
			else
				_sqlText="select * from eip_united_company";
			EipCompanies emps=new EipCompanies();

			try
			{
				SqlCommand cmd=new SqlCommand(_sqlText,conn);
				SqlDataReader sr=cmd.ExecuteReader();
				while(sr.Read())
				{
					emps.Add(EipCompany.LoadCompany(sr,props));
				}
				sr.Close();

			}
			catch(Exception e)
			{
				throw new OrgnizeException(-100041
					,"查找公司失败." + e.Message
					,"FindByClause(conn,\"" + Clause +"\",props");
			}
			return emps;
		}
		/// <summary>
		/// 根据公司对象的关键字查找公司
		/// </summary>
		/// <param name="field">如CompanyCode or CompanyName</param>
		/// <param name="keyValue">对应的值</param>
		/// <returns>返回查找的公司</returns>
		public static EipCompanies FindByKey(CompanyKeyField field,object keyValue,FindType fType)
		{
			string _sqlText=GetCommandText(field,fType,false);
			EipCompanies collection=null;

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
				collection=EipCompany.FindByKey(conn
					,field
					,keyValue
					,fType);
			}
			catch(Exception e)
			{
				throw new OrgnizeException(-100041
					,"查找公司失败." + e.Message
					,"FindByKey");
			}
			finally
			{
				conn.Close();
			}
			return collection;
		}

		
		/// <summary>
		/// 根据公司对象的关键字查找公司
		/// </summary>
		/// <param name="conn">数据库连接</param>
		/// <param name="field">如CompanyCode or CompanyName</param>
		/// <param name="keyValue">对应的值</param>
		/// <returns>返回查找的公司</returns>
		public static EipCompanies FindByKey(SqlConnection conn,CompanyKeyField field,object keyValue,FindType fType)
		{
			string _sqlText=GetCommandText(field,fType,false);
			EipCompanies emps=new EipCompanies();

			try
			{
				SqlCommand cmd=new SqlCommand(_sqlText,conn);
				// Only string keys under InCompleteMatch get wildcards: "bj" becomes "%bj%".
				if(keyValue.GetType().Name.ToLower().Equals("string") && fType.Equals(FindType.InCompleteMatch)) keyValue="%"+keyValue+"%";
				cmd.Parameters.AddWithValue("@KeyValue",keyValue);

				SqlDataReader sr=cmd.ExecuteReader();
				while(sr.Read())
				{
					// Extra properties are never loaded on this path, because null is passed.
					emps.Add(EipCompany.LoadCompany(sr,null));
				}
				sr.Close();
			}
			catch(Exception e)
			{
				throw new OrgnizeException(-100010
					,"根据角色的关键字查找角色错误." + e.Message
					,"FindByKey");
			}
			return emps;
		}
  
		
		/// <summary>
		/// Selects users whose ue_id appears in department links for departments of any company,
		/// and whose employee_duty equals one of two literal titles.
		/// </summary>
		public static EipUsers FindManager()
		{
			EipUsers ems=null;
			string clause=" ue_id in (select rowno from eip_united_dept_emp where department_no in (select department_no from eip_united_department where company_code in (select company_code from eip_united_company))) and (employee_duty='一级部门经理' or employee_duty='二级部门经理')";
		
			ems=EipUser.FindByClause(clause);
			return ems;
		}
		public static EipUsers FindManager(string CompanyName)
		{
			EipUsers ems=null;
			// The name is matched with like '%name%', with single quotes doubled so a quote in the
			// name stays inside the literal; a null name becomes "" and matches every company.
			string clause=" ue_id in (select rowno from eip_united_dept_emp where department_no in (select department_no from eip_united_department where company_code in (select company_code from eip_united_company where company_name like '%"+(CompanyName==null?"":CompanyName.Replace("'","''"))+"%'))) and (employee_duty='一级部门经理' or employee_duty='二级部门经理')";
		
			ems=EipUser.FindByClause(clause);
			return ems;
		}
		
		public static EipUsers FindViceManager()
		{
			EipUsers ems=null;
			// Matches rowno against the link table's ue_id, only in departments with Visible=1,
			// and keeps users whose employee_level equals one of several EipUser.UserLevel
			// entries.
			string clause=" rowno in (select ue_id from eip_united_dept_emp where department_no in (select department_no from eip_united_department where Visible=1 and company_code in (select company_code from eip_united_company))) and (employee_level='"+EipUser.UserLevel[3] +"' or employee_level='"+EipUser.UserLevel[2]+"' or employee_level='"+EipUser.UserLevel[8]+"' or employee_level='"+EipUser.UserLevel[2]+"' or employee_level='"+EipUser.UserLevel[6]+"' or employee_level='"+EipUser.UserLevel[7]+"' or employee_level='"+EipUser.UserLevel[0]+"' or employee_level='"+EipUser.UserLevel[1]+"')";
		
			ems=EipUser.FindByClause(clause);
			return ems;
		}
		public static EipUsers FindViceManager(string CompanyName)
		{
			EipUsers ems=null;
			// Same filter as the parameterless version, restricted to companies whose name
			// contains CompanyName, with quotes doubled and null treated as "".
			string clause=" rowno in (select ue_id from eip_united_dept_emp where Department_No in (select department_no from eip_united_department where Visible=1 and company_code in (select company_code from eip_united_company where company_name like '%"+(CompanyName==null?"":CompanyName.Replace("'","''"))+"%'))) and (employee_level='"+EipUser.UserLevel[3] +"' or employee_level='"+EipUser.UserLevel[2] +"' or employee_level='"+EipUser.UserLevel[8]+"' or employee_level='"+EipUser.UserLevel[2] +"' or employee_level='"+EipUser.UserLevel[6]+"' or employee_level='"+EipUser.UserLevel[7]+"' or employee_level='"+EipUser.UserLevel[0]+"' or employee_level='"+EipUser.UserLevel[1]+"')";
		
			ems=EipUser.FindByClause(clause);
			return ems;
		}
		#endregion
		/// <summary>
		/// 通过分公司代码查找分公司
		/// </summary>
		/// <param name="CompanyCode">分公司代码</param>
		/// <returns>分公司对象集合</returns>
		public EipCompanies FindByCompanyCode(string CompanyCode)
		{
			return EipCompany.FindByClause("company_code='"+(CompanyCode==null?"":CompanyCode.Replace("'","''"))+"'");
		}
		/// <summary>
		/// 释放对象内部相关的资源.GC会自动调用该方法.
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
		#endregion
		#region 数据库操作方法
		/// <summary>
		/// 新增一个分公司对象.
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
				cmd.CommandText="eip_united_companyInsProc";
				cmd.CommandType=System.Data.CommandType.StoredProcedure;
				cmd.Parameters.AddWithValue("@company_name",this.CompanyName);
				cmd.Parameters.AddWithValue("@company_code",this.CompanyCode);
				cmd.ExecuteNonQuery();

			}
			catch(Exception e)
			{
				// Any failure is rethrown as -100022 with the inner message appended.
				throw new OrgnizeException(-100022,"新增分公司失败." + e.Message);
			}
		}

		/// <summary>
		/// 更新分公司.
		/// </summary>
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
				cmd.CommandText="eip_united_companyUdpProc";
				cmd.CommandType=System.Data.CommandType.StoredProcedure;
				cmd.Parameters.AddWithValue("@company_name",this.CompanyName);
				cmd.Parameters.AddWithValue("@company_code",this.CompanyCode);
				cmd.ExecuteNonQuery();

			}
			catch(Exception e)
			{
				throw new OrgnizeException(-100024,"修改分公司信息失败." + e.Message);
			}
		}

		/// <summary>
		/// 删除分公司.
		/// </summary>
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
				// The check is inside the try, so an empty code is logged and surfaces as -100025.
				if (this.CompanyCode=="")
					throw new Exception("应用的CompanyCode没有赋植");
				SqlCommand cmd = new SqlCommand(); 
				cmd.Connection=this.m_Conn;
				cmd.CommandText="eip_united_companyDelProc";
				cmd.CommandType=System.Data.CommandType.StoredProcedure;
				cmd.Parameters.AddWithValue("@company_code",this.CompanyCode);
				cmd.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException se)
			{

				Log.addErrLog("删除分公司信息","["+se.Source+"]" +se.Message);
				throw new OrgnizeException(-100025,"删除应用信息失败." + se.Message);
			}
			catch(Exception e)
			{
				Log.addErrLog("删除分公司信息","["+e.Source+"]" +e.Message);
				throw new OrgnizeException(-100025,"删除应用信息失败." + e.Message);
			}
		}
		/// <summary>
		/// Turns a comma-separated code list into a quoted SQL list passed as one parameter. Quotes
		/// are doubled before commas become separators, so "A,B" becomes "'A','B'" and "O'K"
		/// becomes "'O''K'"; reversing the order would double the new separator quotes too.
		/// </summary>
		public void DeleteBatch(string companycode)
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
				// An empty string is rejected, and the error is logged before being rethrown as
				// -100025.
				if (companycode=="")
					throw new Exception("应用的companycode没有赋植");
				SqlCommand cmd = new SqlCommand(); 
				cmd.Connection=this.m_Conn;
				cmd.CommandText="exec eip_united_companyDelBatchProc @companycode";
				cmd.CommandType=System.Data.CommandType.Text;
				cmd.Parameters.AddWithValue("@companycode","'" + companycode.Replace("'","''").Replace(",","','") + "'");
				cmd.ExecuteNonQuery();

			}
			catch(System.Data.SqlClient.SqlException se)
			{

				Log.addErrLog("删除分公司信息","["+se.Source+"]" +se.Message);
				throw new OrgnizeException(-100025,"删除应用信息失败." + se.Message);
			}
			catch(Exception e)
			{
				Log.addErrLog("删除分公司信息","["+e.Source+"]" +e.Message);
				throw new OrgnizeException(-100025,"删除应用信息失败." + e.Message);
			}
		}

		#endregion
		#region properities

		public System.Data.SqlClient.SqlConnection Connection
		{
			get {return this.m_Conn;}
			// Assigning a connection suppresses the finalizer, so a caller-supplied connection is
			// not closed by garbage collection; the caller keeps ownership.
			set{this.m_Conn=value; GC.SuppressFinalize(this);}
		}

		#endregion
		#region 属性字段
		
		public string CompanyName {get{return this.m_CompanyName;}set{this.m_CompanyName=value;}}
		public string CompanyCode {get{return this.m_CompanyCode;}set{this.m_CompanyCode=value;}}
		private string m_CompanyName;
		private string m_CompanyCode;
		private SqlConnection m_Conn;
		/// <summary>
		/// Names of extra columns to load; LoadCompany fills them when props is given.
		/// </summary>
		public Properties Properties;
		#endregion 属性字段

	}
}
