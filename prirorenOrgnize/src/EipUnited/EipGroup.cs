/*
 * Maps static groups to rows of the eip_united_group table: an instance holds one group's columns,
 * and the static finders build SQL, read rows into new instances and collect them in EipGroups
 * lists. The finders that take no connection open one from Configuration.ConnectionString, hand it
 * to the overload that takes a connection, and close it afterwards. The overloads that take a
 * connection do the query and wrap any failure in OrgnizeException. Add, Update and the lazy
 * Groups and Users readers use m_Conn, opening a connection from the configured string when none
 * was assigned; Dispose or the finalizer closes it. Add writes the group through a stored
 * procedure and then one membership row per user.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using priroren.Orgnize.Abstract;

namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// EipGroup 的摘要说明。
	/// </summary>
	public class EipGroup:priroren.Orgnize.Abstract.Group, System.IDisposable
	{
		/// <summary>
		/// Shared by Add, Update and the lazy getters. It is either assigned through Connection or
		/// opened here from Configuration.ConnectionString on first need, and Dispose closes it
		/// only while it is open.
		/// </summary>
		private SqlConnection		m_Conn;			//连接
		/// <summary>
		/// Member cache filled by the Users getter; Add writes one membership row for each entry.
		/// </summary>
		private EipUsers			m_Users;		//隶属下面的用户

		/// <summary>
		/// A value of -1 in DepartmentNo or GroupOrder means no value: Add and Update send SQL NULL
		/// for it, and the readers store -1 when the column is NULL or empty.
		/// </summary>
		public int					DepartmentNo, 
									ParentGroupNo,
									GroupOrder, 
									ChildsCount;
		/// <summary>
		/// 如果树 子节点包含用户与按组划分树的时候判断数量应该为child_counts + 单位数量 
		/// </summary>
		public Properties			Properties;
		/// <summary>
		/// Groups returns this list only when AutoAttribute is off or the database lookup finds
		/// nothing.
		/// </summary>
		private EipGroups		m_Groups;
		private string				m_sAMAccountName;
		/// <summary>
		/// 自动加载员工与群组
		/// </summary>
		public bool					AutoAttribute;
		/// <summary>
		/// 2003.12.30添加　由EIPADMIN控制　用于自动注册DOMAIN
		/// </summary>
		public string sAMAccountName
		{
			get{return m_sAMAccountName;}
			set{m_sAMAccountName = value;}
		}
		/// <summary>
		/// Defaults: GroupOrder is 99, so a new group is written with order 99 unless changed.
		/// There is no connection, so the first database use opens one.
		/// </summary>
		public EipGroup()
		{
			m_Conn				= null;
			m_Users				= new EipUsers();
			m_Groups			= new EipGroups();
			DepartmentNo		= -1;
			ParentGroupNo		= -1;
			GroupOrder			= 99; 
			ChildsCount			= 0;  
			AutoAttribute		= false; 
			m_sAMAccountName	= ""; 
			this.Properties		= new Properties();

		}
		/// <summary>
		/// Runs only if no connection was ever assigned through Connection, because that setter
		/// suppresses finalization; it then closes a connection the object opened itself.
		/// </summary>
		~EipGroup()
		{

			this.Dispose();
		}
		/// <summary>
		///  数据库连接对象；给定的连接归调用者所有，终结器不再关闭它
		/// </summary>
		public SqlConnection Connection
		{
			get{return m_Conn;}
			// Suppressing finalization here stops the finalizer from closing a connection the
			// caller still uses; after this point only an explicit Dispose closes it.
			set{m_Conn = value; GC.SuppressFinalize(this);}
		}
		/// <summary>
		/// 隶属下面的群组
		/// </summary>
		public EipGroups Groups
		{
			get
			{
				// The lazy lookup happens only when AutoAttribute is set and nothing has been
				// added to m_Groups.
				if(m_Groups.Count == 0 && AutoAttribute)
				{
					// Same three-step connection check as in Users, Add and Update. No connection
					// and no configured string throws -100001. No connection but a string opens a
					// new one and keeps it in m_Conn. A connection that is not open throws
					// -100002.
					if(m_Conn == null && Configuration.ConnectionString.Equals(""))		//连接对象没有赋值
						throw new OrgnizeException(-100001,"数据库连接对象没有赋值");

					if(m_Conn == null && ! Configuration.ConnectionString.Equals(""))
					{
						m_Conn		= new SqlConnection(Configuration.ConnectionString);
						m_Conn.Open();	
					}
					if(m_Conn.State != System.Data.ConnectionState.Open)							//连接没有打开
						throw new OrgnizeException(-100002,"数据库连接对象没有打开");

					EipGroups		ens;

					// Children are the groups whose static_group_no column equals this GroupID.
					// The result is not stored in m_Groups, so every read while m_Groups is empty
					// runs the query again.
					ens			= FindByClause(m_Conn,"static_group_no = "+GroupID);//查询本机下的群组

					// An empty result falls through and returns the empty m_Groups instead of the
					// new list.
					if(ens.Count > 0)
					{
						return ens;
					}
				}
				return m_Groups;
			}
		}

		
		/// <summary>
		/// 隶属下面的员工
		/// </summary>
		public EipUsers	Users
		{
			get
			{
				if(m_Users.Count == 0 && AutoAttribute)
				{
					if(m_Conn == null && Configuration.ConnectionString.Equals(""))		//连接对象没有赋值
						throw new OrgnizeException(-100001,"数据库连接对象没有赋值");

					if(m_Conn == null && ! Configuration.ConnectionString.Equals(""))
					{
						m_Conn		= new SqlConnection(Configuration.ConnectionString);
						m_Conn.Open();	
					}
					if(m_Conn.State != System.Data.ConnectionState.Open)							//连接没有打开
						throw new OrgnizeException(-100002,"数据库连接对象没有打开");

					// Members are loaded by group ID through EipUser.FindByKey and cached in
					// m_Users, so later reads skip the query unless the list came back empty.
					EipUsers	eus	= EipUser.FindByKey(m_Conn,UserKeyField.GroupID,GroupID);

					// An empty result leaves Count at 0, so the next read queries again.
					if(eus.Count > 0)
						m_Users = eus;
					else
						m_Users = new EipUsers();
				}
				return m_Users;
			
			}

		}

		/// <summary>
		/// 把群组写进数据库 如果存在群组的成员也会写入master(当然　成员的ID要肯定　）
		/// </summary>
		public override void Add()
		{
			if(m_Conn == null && Configuration.ConnectionString.Equals(""))		//连接对象没有赋值
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");

			if(m_Conn == null && ! Configuration.ConnectionString.Equals(""))
			{
				m_Conn		= new SqlConnection(Configuration.ConnectionString);
				m_Conn.Open();	
			}
			if(m_Conn.State != System.Data.ConnectionState.Open)							//连接没有打开
				throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			try
			{
				// The connection checks above run before the try block, so their exceptions escape
				// with their own codes instead of -100019.
				SqlCommand		cmd		= new SqlCommand("eip_united_groupInsProc",m_Conn);

				cmd.CommandType			= System.Data.CommandType.StoredProcedure;
				if(DepartmentNo == -1)
					cmd.Parameters.AddWithValue("@department_no",System.Data.SqlTypes.SqlInt32.Null);
				else
					cmd.Parameters.AddWithValue("@department_no",DepartmentNo);
				cmd.Parameters.AddWithValue("@static_group_name",GroupName);
				if(GroupOrder == -1)
					cmd.Parameters.AddWithValue("@group_order",System.Data.SqlTypes.SqlInt32.Null);
				else
					cmd.Parameters.AddWithValue("@group_order",GroupOrder);
				cmd.Parameters.AddWithValue("@groupid",System.Data.SqlDbType.Int);
				// The output direction lets the procedure return the new ID, which is stored in
				// GroupID and then used as the group number for the membership rows.
				cmd.Parameters["@groupid"].Direction		= System.Data.ParameterDirection.Output;
				cmd.ExecuteNonQuery();
				//取得id
				GroupID					= (int)cmd.Parameters["@groupid"].Value;
				//写人员
				cmd.CommandText				= "eip_united_group_empInsProc";
				// The same command object is reused for the membership procedure, so the group
				// parameters must be cleared first.
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@static_group_no",GroupID);
				// This value is overwritten with each user's ID before the procedure runs.
				cmd.Parameters.AddWithValue("@ue_id",System.Data.SqlDbType.Int);
				// Users is read on each iteration. If m_Users is empty and AutoAttribute is on, it
				// first loads members already recorded under the new GroupID.
				for (int i=0;i<this.Users.Count;i++)
				{
					cmd.Parameters["@ue_id"].Value		= this.Users[i].ID;
					cmd.ExecuteNonQuery();
				
				}

			}
			catch(System.Exception e)
			{
				throw new OrgnizeException(-100019,"新增静态群组失败."+e.Message,"Add()");
			}
			// base.Add runs only after the group and all memberships were written. Any earlier
			// failure is rethrown as -100019 with the driver message appended.
			base.Add ();
		}

		/// <summary>
		/// 删除群组
		/// </summary>
		public override void Delete()
		{
			
			// No database work happens here; deletion is left entirely to the base class.
			base.Delete ();
		}

		

		/// <summary>
		/// 更新群组
		/// </summary>
		public override void Update()
		{
			
			if(m_Conn == null && Configuration.ConnectionString.Equals(""))		//连接对象没有赋值
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");

			if(m_Conn == null && ! Configuration.ConnectionString.Equals(""))
			{
				m_Conn		= new SqlConnection(Configuration.ConnectionString);
				m_Conn.Open();	
			}
			if(m_Conn.State != System.Data.ConnectionState.Open)							//连接没有打开
				throw new OrgnizeException(-100002,"数据库连接对象没有打开");

			try
			{
				SqlCommand		cmd		= new SqlCommand("eip_united_groupUpdProc",m_Conn);

				cmd.CommandType			= System.Data.CommandType.StoredProcedure;
				// GroupID selects the row, and the other parameters follow the same -1 to NULL
				// rule as Add. Membership rows are not touched.
				cmd.Parameters.AddWithValue("@static_group_no",GroupID);
				if(DepartmentNo == -1)
					cmd.Parameters.AddWithValue("@department_no",System.Data.SqlTypes.SqlInt32.Null);
				else
					cmd.Parameters.AddWithValue("@department_no",DepartmentNo);
				cmd.Parameters.AddWithValue("@static_group_name",GroupName);
				if(GroupOrder == -1)
					cmd.Parameters.AddWithValue("@group_order",System.Data.SqlTypes.SqlInt32.Null);
				else
					cmd.Parameters.AddWithValue("@group_order",GroupOrder);
				cmd.ExecuteNonQuery();
			}
			catch(System.Exception e)
			{
				throw new OrgnizeException(-100039,"修改静态群组失败."+e.Message,"Add()");
			}
			// Reached only if the procedure call succeeded; failures are rethrown as -100039.
			base.Update ();
		}

		/// <summary>
		/// 把用户写入群组
		/// </summary>
		/// <param name="user"></param>
		public override void AddUser(priroren.Orgnize.Abstract.User user)
		{
			
			// Only the base behaviour runs; nothing is written to eip_united_group_emp here.
			base.AddUser (user);
		}
		/// <summary>
		/// 把多个用户写入群组
		/// </summary>
		/// <param name="users"></param>
		public override void AddUsers(priroren.Orgnize.Abstract.User[] users)
		{	
		}

		
		/// <summary>
		/// 取得列字段名
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public static string GetFieldName(GroupKeyField field)
		{
			// Maps a key field to its column name. Fields without a case, such as UserID, give an
			// empty string.
			string		ret		= "";
			switch(field)
			{
				case		GroupKeyField.DepartmentNo:		//部门编号
					ret		= "department_no";
					break;
				case		GroupKeyField.GroupName:	//姓名
					ret		= "static_group_name";
					break;
				case		GroupKeyField.ID:		//编号
					ret		= "static_group_no";
					break;
				case		GroupKeyField.Order:		//组别
					ret		= "group_order";
					break;
			}
			return ret;
		}
		
		/// <summary>
		/// 产生要查询的SQL语句的执行语句
		/// </summary>
		/// <param name="field"></param>
		/// <param name="fType"></param>
		/// <returns></returns>
		private static string GetCommandText(GroupKeyField field,FindType fType,bool bIsCount)
		{
			// Builds a WHERE clause on the @KeyValue parameter. For example, GroupName with
			// InCompleteMatch and bIsCount false gives: select * from eip_united_group where
			// static_group_name like @KeyValue. Only GroupName depends on fType.
			string		ret		= "";
			
			if(!bIsCount)
				ret	= "select * from eip_united_group where ";
			else
				ret	= "select count(*) from eip_united_group where ";


			switch(field)
			{
				case		GroupKeyField.DepartmentNo:		//部门编号
					ret			+= "department_no = @KeyValue";
					break;
				case		GroupKeyField.GroupName:	//姓名
					if(fType.Equals(FindType.CompleteMatch))
						ret		+= "static_group_name = @KeyValue";
					else
						ret		+= "static_group_name like @KeyValue";
					break;
				case		GroupKeyField.ID:		//编号
					ret			+= "static_group_no = @KeyValue";
					break;
				case		GroupKeyField.UserID:		//user编号	 
					// UserID matches groups through the membership table by rowno, so keyValue is
					// a member's number rather than a group number.
					ret			+= "static_group_no in (select Static_Group_No from eip_united_group_emp where rowno = @KeyValue)";
					break;
				case		GroupKeyField.Order:		//组别
					ret			+= "group_order = @KeyValue";
					break;
			}
			return ret;
		}
		/// <summary>
		/// 根据sql查询条件语句查询群组
		/// </summary>
		/// <param name="Clause">查询条件语句 注意不要带"where"　不然会查完所有的群组</param>
		/// <returns></returns>
		public static EipGroups FindByClause(string Clause)
		{
			EipGroups		ret	= null;

			// This call uses its own connection, which is closed on both the success path and the
			// failure path.
			SqlConnection	conn				= new SqlConnection(Configuration.ConnectionString);

			try
			{
				conn.Open ();

			}
			catch
			{
				// Any open failure becomes -100000, and the original exception is discarded.
				throw new OrgnizeException(-100000,"数据库连接字符串有错误,不能打开数据库.","FindByID()");
			}

			try
			{
				ret = FindByClause (conn,Clause);
			}
			catch(System.Exception e)
			{
				conn.Close ();
				throw new OrgnizeException(-100021,"根据静态组的条件查询静态组失败."+e.Message,"FindByClause("+Clause+")");
			}
			conn.Close ();

			return ret;

		}
		/// <summary>
		/// 根据sql查询条件语句查询群组
		/// </summary>
		/// <param name="Clause">查询条件语句 注意不要带"where"　不然会查完所有的群组</param>
		/// <param name="props">第二外部字段</param>
		/// <returns></returns>
		public static EipGroups FindByClause(string Clause,Properties props)
		{
			EipGroups		ret	= null;

			SqlConnection	conn				= new SqlConnection(Configuration.ConnectionString);

			try
			{
				conn.Open ();

			}
			catch
			{
				throw new OrgnizeException(-100000,"数据库连接字符串有错误,不能打开数据库.","FindByID()");
			}

			try
			{
				ret = FindByClause (conn,Clause,props);
			}
			catch(System.Exception e)
			{
				conn.Close ();
				throw new OrgnizeException(-100021,"根据静态组的条件查询静态组失败."+e.Message,"FindByClause("+Clause+",Properties)");
			}
			conn.Close ();

			return ret;

		}

		/// <summary>
		/// 根据sql查询条件语句查询静态群组
		/// </summary>
		/// <param name="conn">数据库连接</param>
		/// <param name="Clause">查询条件语句 注意不要带"where"　不然会查完所有的群组</param>
		/// <returns></returns>
		public static EipGroups FindByClause(SqlConnection conn,string Clause)
		{
			// Passing null props means only the four fixed columns are read.
			EipGroups ret	= FindByClause (conn,Clause,null);
			return ret;
		}

		/// <summary>
		/// 根据sql查询条件语句查询静态群组
		///<para>举例:thiz.FindByClause("conn","static_group_no in (select Static_Group_No from eip_united_group_emp where rowno = " + 1001 + ")",props);</para>
		/// </summary>
		/// <param name="conn">数据库连接</param>
		/// <param name="Clause">查询条件语句 注意不要带"where"　不然会查完所有的群组</param>
		/// <param name="props">第二外部字段</param>
		/// <returns></returns>
		public static EipGroups FindByClause(SqlConnection conn,string Clause,Properties props)
		{
			string			text		= "";
			// Clause is appended as is after "where", so it must be a bare condition such as
			// static_group_no = 5.
			if(Clause != null && ! Clause.Equals(""))
				text	= "select * from eip_united_group where "+Clause;
			else
				text	= "select * from eip_united_group where ";

			EipGroups		ret			= new EipGroups();

			try
			{
				SqlCommand		cmd		= new SqlCommand(text,conn);

				SqlDataReader	sr			= cmd.ExecuteReader();
				while (sr.Read())
				{
					EipGroup e					= new EipGroup();


					e.GroupName				= sr["static_group_name"]!=System.DBNull.Value ?sr["static_group_name"].ToString():"";
					// For example, a department_no of NULL or empty text gives -1, the same marker
					// that Add and Update turn back into NULL.
					e.DepartmentNo			= sr["department_no"]!=System.DBNull.Value && ! sr["department_no"].ToString().Equals("")?int.Parse(sr["department_no"].ToString()):-1;
					e.GroupID				= sr["static_group_no"]!=System.DBNull.Value && ! sr["static_group_no"].ToString().Equals("")?int.Parse(sr["static_group_no"].ToString()):-1;
					e.GroupOrder			= sr["group_order"]!=System.DBNull.Value && ! sr["group_order"].ToString().Equals("")?int.Parse(sr["group_order"].ToString()):-1;


					if(props != null && props.Length > 0)
					{
						// Each group gets its own copy of props, and every key is then filled from
						// the column of the same name. A key with no matching column makes the
						// reader throw, which ends in -100021.
						e.Properties		= props.Clone();

						foreach(string key in props)
						{
							e.Properties[key]	= sr[key]!=System.DBNull.Value ?sr[key].ToString():"";
						}
					}
					ret.Add(e);
				}
				sr.Close();	//关闭读取器
			}
			catch(System.Exception e)
			{
				throw new OrgnizeException(-100021,"根据静态组的条件查询静态组失败."+e.Message,"FindByClause(conn,"+Clause+",Properties)");
			}
			return ret;
		}

		/// <summary>
		/// 根据查询关键字
		/// </summary>
		/// <param name="field">关键字类型 enum </param>
		/// <param name="keyValue">关键字值</param>
		/// <returns></returns>
		public static EipGroups FindByKey(GroupKeyField field,object keyValue)
		{
			// Exact match by default; opens and closes its own connection through the
			// three-argument overload.
			return FindByKey (field,keyValue,	FindType.CompleteMatch);
		}

		/// <summary>
		/// 根据查询关键字
		/// </summary>
		/// <param name="conn">连接对象</param>
		/// <param name="field">关键字类型 enum </param>
		/// <param name="keyValue">关键字值</param>
		/// <returns></returns>
		public static EipGroups FindByKey(SqlConnection conn,GroupKeyField field,object keyValue)
		{
			// The default order is by static_group_no ascending, through the five- and
			// seven-argument overloads.
			return FindByKey (conn,field,keyValue,FindType.CompleteMatch,null);
		}
		/// <summary>
		/// 根据查询关键字字段
		/// </summary>
		/// <param name="field">关键字类型 enum</param>
		/// <param name="keyValue">关键字值</param>
		/// <param name="fType">查询的条件　完全匹配或者非完全匹配</param>
		/// <returns></returns>
		public static EipGroups FindByKey(GroupKeyField field,object keyValue,FindType fType)
		{
			EipGroups ret			= null;

			SqlConnection	conn				= new SqlConnection(Configuration.ConnectionString);

			try
			{
				conn.Open ();

			}
			catch
			{
				throw new OrgnizeException(-100000,"数据库连接字符串有错误,不能打开数据库.","FindByID()");
			}

			try
			{
				ret = FindByKey (conn,field,keyValue,fType,null);
			}
			catch(System.Exception e)
			{
				conn.Close ();
				throw new OrgnizeException(-100007,"根据员工关键字查找员工错误."+e.Message,"FindByID");
			}
			conn.Close ();

			return ret;

		}
		/// <summary>
		/// 根据查询关键字
		/// 
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="field">关键字类型 enum</param>
		/// <param name="keyValue">关键字值</param>
		/// <param name="fType">查询的条件　完全匹配或者非完全匹配</param>
		/// <returns></returns>
		public static EipGroups FindByKey(SqlConnection conn,GroupKeyField field,object keyValue,FindType fType,Properties props)
		{
			return FindByKey (conn,field,keyValue,fType,GroupKeyField.ID,OrderType.ASC,props);
		}

		/// <summary>
		/// Unlike FindByClause, this also reads child_counts, so the result set must have that
		/// column. A NULL there gives -1, not the constructor's 0.
		/// </summary>
		public static EipGroup LoadGroup(SqlDataReader sr,Properties props)
		{
			EipGroup ret			= new EipGroup();

			ret.GroupName			= sr["static_group_name"]!=System.DBNull.Value ?sr["static_group_name"].ToString():"";
			ret.DepartmentNo		= sr["department_no"]!=System.DBNull.Value && ! sr["department_no"].ToString().Equals("")?int.Parse(sr["department_no"].ToString()):-1;
			ret.GroupID				= sr["static_group_no"]!=System.DBNull.Value && ! sr["static_group_no"].ToString().Equals("")?int.Parse(sr["static_group_no"].ToString()):-1;
			ret.ChildsCount			= sr["child_counts"]!=System.DBNull.Value && ! sr["child_counts"].ToString().Equals("")?int.Parse(sr["child_counts"].ToString()):-1;
			ret.GroupOrder			= sr["group_order"]!=System.DBNull.Value && ! sr["group_order"].ToString().Equals("")?int.Parse(sr["group_order"].ToString()):-1;

			if(props != null && props.Length > 0)
			{
				ret.Properties		= props.Clone();

				foreach(string key in props)
				{
					ret.Properties[key]	= sr[key]!=System.DBNull.Value ?sr[key].ToString():"";
				}
			}
			return ret;
		}
		/// <summary>
		/// 根据查询关键字
		/// </summary>
		/// <param name="conn"></param>
		/// <param name="field">查询关键字类型</param>
		/// <param name="keyValue">关键字值</param>
		/// <param name="fType">查询的条件　完全匹配或者非完全匹配</param>
		/// <returns></returns>
		public static EipGroups FindByKey(SqlConnection conn,GroupKeyField field,object keyValue,FindType fType,GroupKeyField orderfield,OrderType ordertype,Properties props)
		{
			string			text		= GetCommandText(field,fType,false);
							// An ordertype whose numeric value is 0 gives DESC, and any other
							// value gives ASC. For example, orderfield ID with a value of 1
							// appends " Order by static_group_no ASC".
							text		+= " Order by "+GetFieldName(orderfield)+" " + ((int)ordertype==0?"DESC":"ASC");
			EipGroups		ret			= new EipGroups();

			try
			{
				SqlCommand		cmd		= new SqlCommand(text,conn);

				// Only string keys under InCompleteMatch are wrapped, so "sales" becomes "%sales%"
				// for the LIKE. Values of other types are sent unchanged.
				if(keyValue != null && keyValue.GetType().Name.ToLower().Equals("string") && fType.Equals(FindType.InCompleteMatch))
					keyValue			= "%" + keyValue + "%";
				cmd.Parameters.AddWithValue("@KeyValue",keyValue); 
				SqlDataReader	sr			= cmd.ExecuteReader();
				while (sr.Read())
				{
					ret.Add(LoadGroup(sr,props));
				}
				sr.Close();	//关闭读取器
			}
			catch(System.Exception e)
			{
				throw new OrgnizeException(-100021,"根据静态组的条件查询静态组失败."+e.Message,"FindByKey(conn,field,"+keyValue+","+fType+","+orderfield+",ordertype,props");
			}
			return ret;
		}

		public static EipGroups FindByKey(SqlConnection conn,GroupKeyField field,object keyValue,FindType fType,GroupKeyField orderfield,OrderType ordertype)
		{
			return FindByKey (conn,field,keyValue,fType,orderfield,ordertype,null);
		}

		/// <summary>
		/// 根据查询关键字
		/// </summary>
		/// <param name="field"></param>
		/// <param name="keyValue"></param>
		/// <param name="fType"></param>
		/// <param name="orderfield"></param>
		/// <param name="ordertype"></param>
		/// <returns></returns>
		public static EipGroups FindByKey(GroupKeyField field,object keyValue,FindType fType,GroupKeyField orderfield,OrderType ordertype)
		{
			EipGroups						ret		= null;

			// Same open, delegate and close pattern as the other overloads that take no
			// connection, passing null props.
			SqlConnection					conn	= new SqlConnection(Configuration.ConnectionString);

			try
			{
				conn.Open ();

			}
			catch
			{
				throw new OrgnizeException(-100000,"数据库连接字符串有错误,不能打开数据库.","FindByID()");
			}

			try
			{
				ret = FindByKey (conn,field,keyValue,fType,orderfield,ordertype,null);
			}
			catch(System.Exception e)
			{
				conn.Close ();
				throw new OrgnizeException(-100007,"根据员工关键字查找员工错误."+e.Message,"FindByID");
			}
			conn.Close ();

			return ret;
		}

		#region IDisposable 成员

		public void Dispose()
		{
			// Closes only an open connection. After a successful close m_Conn is null, so later
			// calls, including the finalizer's, do nothing. Close errors are ignored.
			if(m_Conn != null && m_Conn.State == ConnectionState.Open)
			{
				try
				{
					m_Conn.Close();
					m_Conn.Dispose();
					m_Conn = null;
				}
				catch
				{
				}
			}
		}

		#endregion

	}
}
