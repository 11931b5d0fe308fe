/*
 * Models one role row in SQL Server, with lazy loading of its member users and departments,
 * stored-procedure writes for the role and its memberships, and static finders that turn query
 * rows into EipRoles collections. Every instance database method uses m_Conn if it is set.
 * Otherwise it opens a connection from Configuration.ConnectionString, requires it to be open,
 * enlists m_Tran when present, and wraps any failure in an OrgnizeException with a negative code.
 * The Users and Departments getters close a connection they opened themselves. The write methods
 * keep a connection they opened in m_Conn until Dispose closes it. Static finders either use a
 * connection the caller passes in or open and close their own around that overload.
 */
using System;

using System.Data.SqlClient ;
using priroren.Orgnize.Abstract ;

namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// 
	/// EipRole 
	/// 说明：角色对象			
	/// 
	/// </summary>
	public class EipRole : Role,IDisposable 
	{

		#region 角色类成员变量声明
		/// <summary>
		/// 角色成员部门
		/// </summary>
		private EipDepartments m_Departments;
		/// <summary>
		/// 角色成员
		/// </summary>
		private EipUsers m_Users;

		/// <summary>
		/// 应用编号
		/// </summary>
		private int m_AppNo;
		/// <summary>
		/// 角色成员是否已经读取
		/// </summary>
		private bool m_UserHasFound;
		/// <summary>
		/// 角色部门是否已经读取
		/// </summary>
		private bool m_DeptHasFound;
		/// <summary>
		/// 关联的应用对象
		/// </summary>
		EipApplication m_App;
		/// <summary>
		/// 角色的扩展属性
		/// </summary>
		public Properties Properties;
		#endregion

		#region 属性
		/// <summary>
		/// 数据库连接对象的属性，用来连接数据库
		/// </summary>
		private SqlConnection m_Conn;

        /// <summary>
        /// 数据库连接事务
        /// </summary>
        private SqlTransaction m_Tran;

        /// <summary>
        /// 角色所属的应用对象信息
        /// </summary>
        public EipApplication Application
        {
            // Resolves the application lazily from m_AppNo, where -1 means no application and
            // returns null without a query. For example, with AppNo 5 and nothing cached, it calls
            // FindByKey(AppId, CompleteMatch, 5) and caches the first result. When nothing
            // matches, m_App stays null, so the next read queries again.
            get
            {
                if(m_AppNo == -1)return null;
                if (m_AppNo != -1 && m_App == null)
                {
                    EipApplications apps = EipApplication.FindByKey(AppKeyField.AppId, FindType.CompleteMatch, m_AppNo);
                    if (apps.Count > 0) m_App = apps[0];
                    else m_App = null;
                    return m_App;
                }
                // After an application is cached, later reads return it without touching the
                // database.
                if(m_AppNo != -1 && m_App != null)return m_App;
                return null; 
            }
            // Keeps m_AppNo in step with the object assigned, taken from its ApplicationID.
            // Assigning null resets the number to -1, so the getter then returns null without
            // querying.
            set
            {
                if (value != null)
                {
                    m_App = value; m_AppNo = m_App.ApplicationID; 
                }
                else
                {
                    m_App = value ;
                    m_AppNo = -1;
				}
            }
        }
		/// <summary>
		/// 数据库连接对象
		/// </summary>
		public SqlConnection Connection
		{
			// Returns whatever connection is currently held, including one opened and kept by a
			// write method.
			get{return m_Conn;}
			// Besides storing the connection, this removes the object from finalization, so the
			// finalizer's call to Dispose no longer happens. Closing the connection is then left
			// to the caller or to an explicit Dispose.
			set{m_Conn = value; GC.SuppressFinalize(this);}
		}
        /// <summary>
        /// 数据库连接事务
        /// </summary>
        public SqlTransaction Transaction
        {
            // When set, every command built by the instance methods enlists in this transaction.
            // SqlClient requires it to belong to the connection held in m_Conn.
            get { return m_Tran; }
            set { m_Tran = value; }
        }
		/// <summary>
		/// 所属的应用的编号
		/// </summary>
		public int AppNo{get {return m_AppNo;}set {m_AppNo = value;}}
            
        
		/// <summary>
		/// 每次访问的时候，如果成员访问标记为为false则调用刷新方法
		/// </summary>
		public EipUsers Users
		{
			/// <summary>
			/// 提取角色的成员信息
			/// </summary>
			get
			{
                // Loads only when the collection is empty and no load has succeeded yet. After the
                // first successful load, a role with no members is not queried again. A collection
                // already holding users is returned as it is.
                if(m_Users.Count == 0 && !m_UserHasFound)
                {
                    // Records whether this getter opened the connection, so that the finally block
                    // closes and clears only that connection and leaves a caller-supplied one
                    // open.
                    bool bOwnConn = false;
                    // A load needs either an assigned connection or a non-empty configured
                    // connection string. With neither, it fails with -100001 before any query.
                    if (m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
                    if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
                    {
                        m_Conn = new SqlConnection(Configuration.ConnectionString);
                        m_Conn.Open();
                        bOwnConn = true;
                    }
                    // This catches a caller-supplied connection that was assigned but not opened.
                    if (m_Conn.State != System.Data.ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = m_Conn;
                    if (m_Tran != null) cmd.Transaction = m_Tran;
                    SqlDataReader sr = null;
                    try
                    {
                        // Joins employees to their role relation rows for this RoleID and drops
                        // employees whose isdel is 1, with a null isdel counting as 0. The id is
                        // appended as text, so RoleID 7 gives "... and b.role_no = 7".
                        cmd.CommandText = "select * from eip_united_employee a,eip_united_role_relation b where a.ue_id = b.ue_id and isnull(a.isdel,0)<>1 and b.role_no = " + RoleID.ToString();
                        sr = cmd.ExecuteReader();
                        while (sr.Read())
                        {
                            // EipUser.LoadUser reads each user from the current reader row. Null
                            // is passed as its second argument.
                            m_Users.Add(EipUser.LoadUser(sr, null));
                        }
                        sr.Close();
                    }
                    catch (Exception e)
                    {
                        // The original message is appended to the wrapped error. The finally block
                        // still runs, and because the flag below is not set, a later read can try
                        // again.
                        throw new OrgnizeException(-100011, "根据角色获取对应的用户错误." + e.Message, "Users");
                    }
                    finally
                    {
                        // Covers the path where an exception skipped the normal close. The reader
                        // is closed before the connection it runs on.
                        if (sr != null && !sr.IsClosed) sr.Close();
                        if (bOwnConn)
                        {
                            m_Conn.Close();
                            m_Conn = null;
                        }
                    }
                    // Set only after every row was read without error.
                    m_UserHasFound = true;
                }
				return m_Users;
			}
		}
		/// <summary>
		/// 角色的部门集合，只读属性
		/// </summary>
		public EipDepartments Departments
		{
			get
			{
                // Same load rule as Users: the query runs only when the collection is empty and no
                // earlier load has succeeded.
                if(m_Departments.Count == 0 && !m_DeptHasFound)
                {
                    // Marks a connection opened here so that it is closed and cleared again once
                    // the load ends.
                    bool bOwnConn = false;
                    if (m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
                    if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
                    {
                        m_Conn = new SqlConnection(Configuration.ConnectionString);
                        m_Conn.Open();
                        bOwnConn = true;
                    }
                    // Rejects a supplied connection that is not open.
                    if (m_Conn.State != System.Data.ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = m_Conn;
                    if (m_Tran != null) cmd.Transaction = m_Tran;
                    SqlDataReader sr = null;
                    try
                    {
                        // Matches departments to this role's relation rows by department_no. The
                        // role id is appended to the text of the query.
                        cmd.CommandText = "select * from eip_united_department,eip_united_role_relation where eip_united_department.department_no = eip_united_role_relation.department_no and role_no = " + RoleID.ToString();
                        sr = cmd.ExecuteReader();
                        while (sr.Read())
                        {
                            // Each row becomes an EipDepartment through EipDepartment.LoadDept,
                            // with null passed as its second argument.
                            m_Departments.Add(EipDepartment.LoadDept(sr, null));
                        }
                        sr.Close();
                    }
                    catch (Exception e)
                    {
                        throw new OrgnizeException(-100011, "根据角色获取对应的用户错误." + e.Message, "Users");
                    }
                    finally
                    {
                        // Closes the reader first. Then, only for a connection this getter opened,
                        // closes it and sets m_Conn back to null.
                        if (sr != null && !sr.IsClosed) sr.Close();
                        if (bOwnConn)
                        {
                            m_Conn.Close();
                            m_Conn = null;
                        }
                    }
                    // Marks the departments as loaded so later reads return the cached collection.
                    m_DeptHasFound = true;
                }
                return m_Departments;
			}
		}
		#endregion

		#region 构造及析构方法
		/// <summary>
		/// Starts with empty member collections so the lazy getters can test Count. AppNo -1 means
		/// no application, and Properties starts as an empty set that LoadRole can replace.
		/// </summary>
		public  EipRole()
		{
			m_Departments = new EipDepartments() ;
			m_Users =new EipUsers();
			m_AppNo = -1;
			m_App = null ;
            Properties = new priroren.Orgnize.EipUnited.Properties();
		}
		/// <summary>
		/// Runs Dispose when the object is finalized, unless the Connection setter removed it from
		/// finalization.
		/// </summary>
		~EipRole()
		{
			Dispose() ;
		}
		#endregion

		#region 角色类的成员函数
		/// <summary>
		/// 指定的数据库用户是否该角色的用户
		/// </summary>
		/// <param name="UserIdentity">指定的用户标识</param>
		/// <returns>总是返回真</returns>
		public bool IsUserInRole(int UserIdentity)
		{
			return true;
		}
        /// <summary>
		/// 批量将用户信息添加到角色中
        /// </summary>
        /// <param name="users">用户信息</param>
        public void AddUsers(EipUsers users)
        {
            // Calls AddUser for each user in index order, and the first failure stops the loop.
            // Rows already written stay unless the caller rolls back a transaction set through
            // Transaction.
            for (int i = 0; i < users.Count; i++) AddUser(users[i]); 
        }
		/// <summary>
		/// 将用户信息添加到角色中
		/// </summary>
		/// <param name="user">用户信息</param>
		public void AddUser(EipUser user)
		{
			/// <summary>
			/// 数据库连接字符串是否为空
			/// </summary>
			if (m_Conn == null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
			/// <summary>
			/// 如果数据库类的连接对象指标为空，且连接字符串不为空，则试图打开连接
			/// </summary>
			if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
			{
				// A connection opened here is stored in m_Conn and not closed, so a batch through
				// AddUsers opens only one connection. It stays open until Dispose.
				m_Conn = new SqlConnection(Configuration.ConnectionString) ;
				m_Conn.Open();
			}
			/// <summary>
			/// 数据库连接指标是否打开
			/// </summary>
			if (m_Conn.State != System.Data.ConnectionState.Open)throw new OrgnizeException(-100002,"数据库连接对象没有打开");
            // RoleID -1 means the role has no id, and any negative user identity is rejected. The
            // connection is opened before this check, so a user with Identity -1 still leaves an
            // opened connection behind, then fails with -100030.
            if (RoleID == -1 || user.Identity < 0) throw new OrgnizeException(-100030,"添加角色的用户成员，角色的编号或用户的编号没有赋值","EipRole.AddUser()");						
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = m_Conn ;
                // The membership row is written by this stored procedure from @RoleID and @UserID.
                cmd.CommandText = "sp_Eip_Add_User_To_Role";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                if (m_Tran != null) cmd.Transaction = m_Tran;
                cmd.Parameters.AddWithValue("@RoleID", RoleID);
                cmd.Parameters.AddWithValue("@UserID", user.Identity);
                cmd.ExecuteNonQuery();
            }
			catch (Exception e)
			{
				// Any database error becomes -100031, with the provider's message appended.
				throw new OrgnizeException(-100031, "添加角色的用户成员失败." + e.Message,
					 "EipRole.AddUser(user)") ;
			}
		}
        /// <summary>
        /// 批量将用户从角色中删除
        /// </summary>
        /// <param name="users">用户信息</param>
        public void RemoveUsers(EipUsers users)
        {
            // Removes users one at a time in index order and stops at the first failure.
            for (int i = 0; i < users.Count; i++) RemoveUser(users[i]);
        }
        /// <summary>
		/// 将用户从角色中删除
        /// </summary>
        /// <param name="user">用户信息</param>
        public void RemoveUser(EipUser user)
        {
            /// <summary>
            /// 数据库连接字符串是否为空
            /// </summary>
            if (m_Conn == null && Configuration.ConnectionString.Equals(""))
                throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
            /// <summary>
            /// 如果数据库类的连接对象指标为空，且连接字符串不为空，则试图打开连接
            /// </summary>
            if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                // As in AddUser, the new connection stays in m_Conn for later calls on this
                // instance.
                m_Conn = new SqlConnection(Configuration.ConnectionString);
                m_Conn.Open();
            }
            /// <summary>
            /// 数据库连接指标是否打开
            /// </summary>
            if (m_Conn.State != System.Data.ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");
            // Needs a role id other than -1 and a non-negative user identity, otherwise it fails
            // with -100036.
            if (RoleID == -1 || user.Identity < 0) throw new OrgnizeException(-100036, "删除角色的用户成员，角色的编号或用户的编号没有赋值", "EipRole.AddUser()");
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = m_Conn;
                // The relation row is removed by this stored procedure, keyed by @RoleID and
                // @UserID.
                cmd.CommandText = "sp_Eip_Del_User_From_Role";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                if (m_Tran != null) cmd.Transaction = m_Tran;
                cmd.Parameters.AddWithValue("@RoleID", RoleID);
                cmd.Parameters.AddWithValue("@UserID", user.Identity);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Failures during the call are reported as -100037.
                throw new OrgnizeException(-100037, "删除角色的用户成员失败." + e.Message,
                     "EipRole.AddUser(user)");
            }
        }

        /// <summary>
        /// 批量将部门信息添加到角色中
        /// </summary>
        /// <param name="depts">部门信息</param>
        public void AddDepartments(EipDepartments depts)
        {
            // Adds departments in index order through AddDepartment, stopping at the first
            // exception.
            for (int i = 0; i < depts.Count; i++) AddDepartment(depts[i]);
        }
        /// <summary>
        /// 将部门信息添加到角色中
        /// </summary>
        /// <param name="dept">部门信息</param>
        public void AddDepartment(EipDepartment dept)
        {
            /// <summary>
            /// 数据库连接字符串是否为空
            /// </summary>
            if (m_Conn == null && Configuration.ConnectionString.Equals(""))
                throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
            /// <summary>
            /// 如果数据库类的连接对象指标为空，且连接字符串不为空，则试图打开连接
            /// </summary>
            if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                // A connection opened here is kept in m_Conn after the method returns.
                m_Conn = new SqlConnection(Configuration.ConnectionString);
                m_Conn.Open();
            }
            /// <summary>
            /// 数据库连接指标是否打开
            /// </summary>
            if (m_Conn.State != System.Data.ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");
            // Department ids below zero and a role id of -1 are rejected with -100032.
            if (RoleID == -1 || dept.DepartmentID < 0) throw new OrgnizeException(-100032, "添加角色的部门成员，角色的编号或部门的编号没有赋值", "EipRole.AddUser()");
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = m_Conn;

                // Links the department through this stored procedure, with @RoleID and @DeptID.
                cmd.CommandText = "sp_Eip_Add_Dept_To_Role";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                if (m_Tran != null) cmd.Transaction = m_Tran;
                cmd.Parameters.AddWithValue("@RoleID", RoleID);
                cmd.Parameters.AddWithValue("@DeptID", dept.DepartmentID);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Wraps the database error as -100033.
                throw new OrgnizeException(-100033, "添加角色的部门成员失败." + e.Message,
                     "EipRole.AddUser(user)");
            }
        }
        /// <summary>
        /// 批量将部门从角色中删除
        /// </summary>
        /// <param name="depts">部门信息</param>
        public void RemoveDepartments(EipDepartments depts)
        {
            // Removes each department in order through RemoveDepartment. Earlier removals are kept
            // if a later one throws, unless a transaction is rolled back.
            for (int i = 0; i < depts.Count; i++) RemoveDepartment(depts[i]);
        }
        /// <summary>
		/// 将部门从角色中删除
        /// </summary>
        /// <param name="dept">部门信息</param>
        public void RemoveDepartment(EipDepartment dept)
        {
            /// <summary>
            /// 数据库连接字符串是否为空
            /// </summary>
            if (m_Conn == null && Configuration.ConnectionString.Equals(""))
                throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
            /// <summary>
            /// 如果数据库类的连接对象指标为空，且连接字符串不为空，则试图打开连接
            /// </summary>
            if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                // The opened connection is kept in m_Conn for reuse by later calls.
                m_Conn = new SqlConnection(Configuration.ConnectionString);
                m_Conn.Open();
            }
            /// <summary>
            /// 数据库连接指标是否打开
            /// </summary>
            if (m_Conn.State != System.Data.ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");
            // Fails with -100034 when the role or department id is unset or negative.
            if (RoleID == -1 || dept.DepartmentID < 0) throw new OrgnizeException(-100034, "删除角色的部门成员，角色的编号或部门的编号没有赋值", "EipRole.AddUser()");
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = m_Conn;
                // Deletes the role-to-department link through this stored procedure.
                cmd.CommandText = "sp_Eip_Del_Dept_From_Role";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                if (m_Tran != null) cmd.Transaction = m_Tran;
                cmd.Parameters.AddWithValue("@RoleID", RoleID);
                cmd.Parameters.AddWithValue("@DeptID", dept.DepartmentID);
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Database errors surface as -100035.
                throw new OrgnizeException(-100035, "删除角色的部门成员失败." + e.Message,
                     "EipRole.AddUser(user)");
            }
        }


		/// <summary>
		/// 将角色信息入库，参数nokey没有用处，请传入null
		/// </summary>
		/// <param name="nokey">没用</param>
		public override void Add(object nokey)
		{
			/// <summary>
			/// 数据库连接字符串是否为空
			/// </summary>
			if (m_Conn == null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
			/// <summary>
			/// 如果数据库类的连接对象指标为空，且连接字符串不为空，则试图打开连接
			/// </summary>
			if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
			{
				// A connection opened here is not closed by this method and remains in m_Conn.
				m_Conn = new SqlConnection(Configuration.ConnectionString) ;
				m_Conn.Open();
			}
			/// <summary>
			/// 数据库连接指标是否打开
			/// </summary>
			if (m_Conn.State != System.Data.ConnectionState.Open)throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			/// <summary>
			/// 判断角色的名称是否为空
			/// </summary>
			if (this.AppNo == -1 || this.RoleName.Equals(""))
				throw new OrgnizeException(-100026,"添加角色时，角色的名称或角色所属应用没有赋值",
					"EipRole.Add()");
						
			// Inserts with only the name and AppNo. The nokey argument is ignored, and RoleID on
			// this instance is not changed afterwards.
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = m_Conn ;
				// The stored procedure receives @RoleName and @AppId.
				cmd.CommandText = "sp_EIP_Add_Role";
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
                if (m_Tran != null) cmd.Transaction = m_Tran;

                cmd.Parameters.AddWithValue("@RoleName", this.RoleName);
                cmd.Parameters.AddWithValue("@AppId", AppNo);
				cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				// Failures during the insert are reported as -100027.
				throw new OrgnizeException(-100027, "增加角色失败." + e.Message,
					 "EipRole.Add()") ;
			}
		}
		/// <summary>
		/// 更新角色信息
		/// </summary>
		public override void Update()
		{
			/// <summary>
			/// 数据库连接字符串是否为空
			/// </summary>
			if (m_Conn == null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
			/// <summary>
			/// 如果数据库类的连接对象指标为空，且连接字符串不为空，则试图打开连接
			/// </summary>
			if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
			{
				// Opens and keeps a connection when none is assigned, like the other write
				// methods.
				m_Conn = new SqlConnection(Configuration.ConnectionString) ;
				m_Conn.Open();
			}
			/// <summary>
			/// 数据库连接指标是否打开
			/// </summary>
			if (m_Conn.State != System.Data.ConnectionState.Open)throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			/// <summary>
			/// 判断角色的名称是否为空
			/// </summary>
			if (this.AppNo == -1 || this.RoleName.Equals("") || this.RoleID == -1)
				throw new OrgnizeException(-100026,"角色的名称或角色所属应用没有赋值",
					"EipRole.Add()");
						
			// Update also needs RoleID, because the stored procedure identifies the row by @RoleID
			// and rewrites its name and application.
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = m_Conn ;
				cmd.CommandText = "sp_EIP_Modify_Role";
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
                if (m_Tran != null) cmd.Transaction = m_Tran;

                cmd.Parameters.AddWithValue("@RoleName", this.RoleName);
                cmd.Parameters.AddWithValue("@AppId", this.AppNo);
                cmd.Parameters.AddWithValue("@RoleID", this.RoleID);

				cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				// Failures during the update are reported as -100028.
				throw new OrgnizeException(-100028, "修改角色失败." + e.Message,
					 "EipRole.Add()") ;
			}
		}

		/// <summary>
		/// 将角色信息从数据库中删除角色信息
		/// </summary>
		public override void Delete()
		{
			/// <summary>
			/// 数据库连接字符串是否为空
			/// </summary>
			if (m_Conn == null && Configuration.ConnectionString.Equals(""))
				throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
			/// <summary>
			/// 如果数据库类的连接对象指标为空，且连接字符串不为空，则试图打开连接
			/// </summary>
			if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
			{
				// The connection opened here stays in m_Conn.
				m_Conn = new SqlConnection(Configuration.ConnectionString) ;
				m_Conn.Open();
			}
			/// <summary>
			/// 数据库连接指标是否打开
			/// </summary>
			if (m_Conn.State != System.Data.ConnectionState.Open)throw new OrgnizeException(-100002,"数据库连接对象没有打开");
			/// <summary>
			/// 判断角色的编号是否为空
			/// </summary>
			if (this.RoleID == -1 )
				throw new OrgnizeException(-100026,"角色的编号没有赋值",
					"EipRole.Delete()");
						
			// Only RoleID is needed to delete. Users and Departments already cached on this
			// instance are left as they are.
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = m_Conn ;
				cmd.CommandText = "sp_Eip_Delete_Role" ;
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
                if (m_Tran != null) cmd.Transaction = m_Tran;
                cmd.Parameters.AddWithValue("@RoleID", this.RoleID);
				cmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				// Database errors during the delete are wrapped as -100029.
				throw new OrgnizeException(-100029, "删除角色失败." + e.Message,
					 "EipRole.Delete()") ;
			}
		}
		#endregion 

		#region 静态成员函数
		/// <summary>
		/// 角色的关键字，用作手工查找
		/// </summary>
		/// <param name="field">键值</param>
		/// <returns>字段名</returns>
		public static string GetFieldName(RoleKeyField field)
		{
			// Maps a key field to the column text used in ORDER BY by the FindByClause and
			// FindRDByClause overloads. Any field without a case here, such as UserID, returns the
			// empty string.
			string field_name = "";
			switch(field)
			{
				case RoleKeyField.RoleID :
					field_name = "Role_No" ;
					break;
				case RoleKeyField.RoleName :
					field_name = "Role_Name" ;
					break;
				case RoleKeyField.ApplicationID:
					// Qualified with the table name because FindRDByClause joins
					// Eip_United_Application, which also has an App_No column.
					field_name = "Eip_United_Role.App_no" ;
					break;
			}
			return field_name;
		}

		private static string GetCommandText(RoleKeyField field,FindType fType,bool bIsCount)
		{
			string strCommand ;
			if (!bIsCount)
				strCommand= "select * from EIP_United_Role where ";
			else
				strCommand = "select count(*) from EIP_United_Role where ";
			switch(field)
			{
				case RoleKeyField.RoleID :
					strCommand += "Role_No = @KeyValue" ;
					break;
				case RoleKeyField.RoleName :
					// Only the name field switches between equality and LIKE. Ids are always
					// compared with =.
					if (fType.Equals(FindType.CompleteMatch))
						strCommand += "Role_Name = @KeyValue" ;
					else
						strCommand += "Role_Name like @KeyValue" ;
					break;
                case RoleKeyField.ApplicationID:
                    strCommand += "Eip_United_Role.App_no = @KeyValue" ;
                    break;
                case RoleKeyField.UserID:
                    // Selects roles whose number appears in a relation row whose rowno equals the
                    // key value.
                    strCommand += "Role_No in (select Role_No from EIP_United_Role_Relation where rowno = @KeyValue)";
                    break;
			}
			return strCommand ;
		}
		/// <summary>
		/// 装载角色信息
		/// </summary>
		/// <param name="sr">从数据库读入的一行信息</param>
		/// <returns>角色信息</returns>
		public static EipRole LoadRole(SqlDataReader sr,Properties props) 
		{
			// Builds a role from the current reader row. Role_No that is null or empty becomes -1,
			// a null Role_Name becomes "", and a null App_No becomes -1. Numbers are parsed from
			// their text form.
			EipRole valRole = new EipRole() ;
			valRole.RoleID = sr["Role_No"] == DBNull.Value || sr["Role_No"].ToString().Equals("")?
				-1:int.Parse(sr["Role_No"].ToString());
			valRole.RoleName = sr["Role_Name"] != DBNull.Value ?
				sr["Role_Name"].ToString() : "";
			valRole.AppNo = sr["App_No"] != DBNull.Value?
				int.Parse(sr["App_No"].ToString()):-1;
			// With a non-empty props set, the role gets a clone of it, and each key is filled from
			// the column of the same name, with null giving "". SqlDataReader throws for a key
			// that is not a column in the result. With null or empty props, the role keeps the
			// empty Properties from its constructor.
			if (props != null && props.Length>0)
			{
				valRole.Properties = props.Clone();
				foreach(string key in props)
				{
					valRole.Properties[key] = sr[key] != DBNull.Value ?
						sr[key].ToString() : "";
				}
			}
			return valRole ;
		}
		/// <summary>
		/// 手工编写批量查找函数,提供基本SQL语句的操作，语句见注释，该操作为独立操作
		/// </summary>
		/// <param name="Clause">like '%%' or = ''</param>
		/// <returns></returns>
		public static EipRoles FindByClause(string Clause)
		{
			/// <summary>
			/// 建立并打开数据库连接对象
			/// </summary>
			/// <summary>
			/// select * from eip_Applications where app_name like '%userman%'
			/// </summary>
			EipRoles valRoles = null ;
			// Opens a private connection from the configured string. A failure to open becomes
			// -100000.
			SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
			try
			{
				conn.Open();
			}
			catch
			{
				throw new OrgnizeException(-100000,"数据库连接字符串有错误,不能打开数据库.",
					"FindByID()");
			}

			try 
			{
				// Delegates with props set to null, so the roles carry no extended properties. The
				// connection is closed on both the success path and the failure path.
				valRoles = FindByClause(conn,Clause,null) ;
			}
			catch (Exception e)
			{
				conn.Close() ;
				throw new OrgnizeException(-100010,
					"根据角色的相关信息查找角色错误." + e.Message,
					"FindByClause(" + Clause +")") ;
			}
			conn.Close() ;
			return valRoles;
		}

        /// <summary>
        /// 手工编写批量查找函数,提供基本SQL语句的操作，语句见注释，该操作为独立操作
        /// </summary>
        /// <param name="Clause">like '%%' or = ''</param>
        /// <returns></returns>
        public static EipRoles FindByClause(SqlConnection conn, string Clause,Properties props)
        {
            /// <summary>
            /// select * from eip_Applications where app_name like '%userman%'
            /// </summary>
            string strCommandText = "";
            // A null or empty clause selects every role. Otherwise the clause text follows WHERE
            // as given, for example "Role_Name like '%adm%'". The conn argument must already be
            // open, and the caller keeps ownership of it.
            if (Clause != null && !Clause.Equals(""))
                strCommandText = "select *,Eip_United_Role.App_No as App_No from EIP_United_Role where " + Clause;
            else
                strCommandText = "select *,Eip_United_Role.App_No as App_No from EIP_United_Role";
            EipRoles valRoles = new EipRoles();
            SqlDataReader sr = null;

            try
            {
                SqlCommand cmd = new SqlCommand(strCommandText, conn);
                sr = cmd.ExecuteReader();

                // LoadRole turns each row into a role, passing props through so each role gets the
                // listed extended columns.
                while (sr.Read())
                {
                    valRoles.Add(LoadRole(sr,props));
                }
                sr.Close();
            }
            catch (Exception e)
            {
                throw new OrgnizeException(-100010, "根据角色的相关信息查找角色错误." + e.Message,
                    "FindByClause(conn,\"" + Clause + "\",props");
            }
            finally
            {
                if (sr != null && !sr.IsClosed) sr.Close();
            }
            return valRoles;
        }
        /// <summary>
        /// 手工编写批量查找函数,提供基本SQL语句的操作，语句见注释，该操作为独立操作
        /// </summary>
        /// <param name="Clause">like '%%' or = ''</param>
        /// <returns></returns>
        public static EipRoles FindByClause(SqlConnection conn, string Clause, Properties props,RoleKeyField orderfield,OrderType ordertype)
        {
            /// <summary>
            /// select * from eip_Applications where app_name like '%userman%'
            /// </summary>
            string strCommandText = "";
            if (Clause != null && !Clause.Equals(""))
                strCommandText = "select * from EIP_United_Role where " + Clause;
            else
                strCommandText = "select * from EIP_United_Role";
            // An ordertype whose integer value is 0 gives DESC, and any other value gives ASC. For
            // example, RoleName with 0 appends " Order by Role_Name DESC".
            strCommandText += " Order by " + GetFieldName(orderfield) + " " + ((int)ordertype == 0 ? "DESC" : "ASC") ;

            EipRoles valRoles = new EipRoles();
            SqlDataReader sr = null;

            try
            {
                SqlCommand cmd = new SqlCommand(strCommandText, conn);
                sr = cmd.ExecuteReader();

                while (sr.Read())
                {
                    // Rows come back in the requested order, and each becomes a role through
                    // LoadRole with the given props.
                    valRoles.Add(LoadRole(sr, props));
                }
                sr.Close();
            }
            catch (Exception e)
            {
                throw new OrgnizeException(-100010, "根据角色的相关信息查找角色错误." + e.Message,
                    "FindByClause(conn,\"" + Clause + "\",props");
            }
            finally
            {
                if (sr != null && !sr.IsClosed) sr.Close();
            }
            return valRoles;
        }

        /// <summary>
        /// 手工编写批量查找函数,提供基本SQL语句的操作，语句见注释，该操作为独立操作
        /// </summary>
        /// <param name="Clause">like '%%' or = ''</param>
        /// <returns></returns>
        public static EipRoles FindRDByClause(SqlConnection conn, string Clause, Properties props, RoleKeyField orderfield, OrderType ordertype)
        {
            /// <summary>
            /// select * from eip_Applications where app_name like '%userman%'
            /// </summary>
            string strCommandText = "";
            // Joins every role to its application row, so roles without a matching application are
            // not returned. The clause is ANDed onto the join condition.
            if (Clause != null && !Clause.Equals(""))
                strCommandText = "select * from EIP_United_Role,Eip_United_Application where EIP_United_Role.App_No = Eip_United_Application.App_No and " + Clause;
            else
                strCommandText = "select * from EIP_United_Role,Eip_United_Application where EIP_United_Role.App_No = Eip_United_Application.App_No ";
            // Ordering works as in FindByClause, and ApplicationID maps to the table-qualified
            // column.
            strCommandText += " Order by " + GetFieldName(orderfield) + " " + ((int)ordertype == 0 ? "DESC" : "ASC");
            EipRoles valRoles = new EipRoles();
            SqlDataReader sr = null;

            try
            {
                SqlCommand cmd = new SqlCommand(strCommandText, conn);
                sr = cmd.ExecuteReader();

                while (sr.Read())
                {
                    EipRole rd = LoadRole(sr, props);
                    // Sets Application from the same joined row, and the setter copies its
                    // ApplicationID into AppNo. Later reads of Application then need no extra
                    // query.
                    rd.Application = EipApplication.LoadApp(sr, null);
                    valRoles.Add(rd);
                }
                sr.Close();
            }
            catch (Exception e)
            {
                throw new OrgnizeException(-100010, "根据角色的相关信息查找角色及部门信息错误." + e.Message,
                    "FindByClause(conn,\"" + Clause + "\",props");
            }
            finally
            {
                if (sr != null && !sr.IsClosed) sr.Close();
            }
            return valRoles;
        }

		/// <summary>
		/// 根据角色的特定关键字查找角色信息
		/// </summary>
		/// <param name="field">键关键字字段</param>
		/// <param name="keyValue">关键字值</param>
		/// <returns>满足条件的角色集合</returns>
		public static EipRoles FindByKey(RoleKeyField field,Object keyValue,FindType fType)
		{
			/// <summary>
			/// 将字段关键字翻译到字段名
			/// </summary>
			string strCommandText =GetCommandText(field,fType,false);
			// This overload opens and closes its own connection, then delegates to the
			// connection-taking FindByKey.
			EipRoles valRoles = null;

			/// <summary>
			/// 建立并打开数据库连接对象
			/// </summary>
			SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
			// An open failure becomes -100000, with "FindByID()" as its location text.
			try
			{
				conn.Open();				
			}
			catch
			{
				throw new OrgnizeException(-100000,"数据库连接字符串有错误,不能打开数据库.",
					"FindByID()");
			}

			try
			{
				// An error from the inner call is wrapped a second time, so its message contains
				// the inner OrgnizeException message.
				valRoles = FindByKey(conn,field,keyValue,fType);
			}
			catch (Exception e)
			{
				conn.Close();
				throw new OrgnizeException(-100010, "根据角色的关键字查找角色错误." + e.Message,
					"FindByKey");
			}
			conn.Close();

			return valRoles;
		}
		/// <summary>
		/// 根据角色的特定关键字查找角色信息，该函数的数据库连接可以由用户指定
		/// </summary>
		/// <param name="conn">数据库连接</param>
		/// <param name="field">键关键字字段</param>
		/// <param name="keyValue">关键字值</param>
		/// <returns>满足条件的角色集合</returns>
		public static EipRoles FindByKey(SqlConnection conn, RoleKeyField field,Object keyValue,FindType fType)
		{
			// Works on the caller's open connection and does not close it.
			string strCommandText = GetCommandText(field,fType,false);
			EipRoles valRoles = new EipRoles();
			SqlDataReader sr = null;

			try
			{
				SqlCommand cmd = new SqlCommand(strCommandText,conn) ;
				// Only string keys with InCompleteMatch are wrapped for LIKE, so "adm" becomes
				// "%adm%". Other keys are passed unchanged, and AddWithValue infers the parameter
				// type from the value.
				if (keyValue.GetType().Name.ToLower().Equals("string") && fType.Equals(FindType.InCompleteMatch))
					keyValue = "%" + keyValue + "%" ;
				cmd.Parameters.AddWithValue("@KeyValue", keyValue);
				sr = cmd.ExecuteReader();

				while(sr.Read())
				{
					// Passes no property set, so the roles found this way carry only id, name and
					// AppNo.
					valRoles.Add(LoadRole(sr,null));
				}
				sr.Close();
			}
			catch (Exception e)
			{
				throw new OrgnizeException(-100010, "根据角色的关键字查找角色错误." + e.Message,
					"FindByKey");
			}
			finally
			{
				if (sr != null && !sr.IsClosed) sr.Close();
			}
			return valRoles ;
		}

		#endregion

		#region 实现IDisposable接口
		/// <summary>
		/// 该函数不应直接调用，因为GC要检查该对象是否已经释放，所以应由GC自动调用
		/// </summary>
		public void Dispose()
		{
			/// <summary>
			/// 如果数据库连接对象已经打开，则关闭并释放连接
			/// </summary>
			if (m_Conn != null && m_Conn.State == System.Data.ConnectionState.Open)
			{
				// Acts only on an open connection, whether this object opened it or the caller
				// assigned it. Errors while closing are swallowed, and clearing m_Conn makes the
				// next database call open a fresh connection from the configuration.
				try
				{
					m_Conn.Close() ;
					m_Conn.Dispose();
					m_Conn = null ;
				}
				catch{}
			}
		}
		#endregion
	}

}
