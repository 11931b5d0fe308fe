/*
 * Maps rows of eip_united_department_view to department objects, and creates, updates and deletes
 * departments through SQL Server stored procedures. Static finders build SELECT text against the
 * view. The create, update and delete methods take their connection from the Connection property,
 * or open one from Configuration.ConnectionString and keep it in the instance field until Dispose.
 * The static finders open and close their own connections. Finders read each row through LoadDept,
 * and for the wider scopes GetDepartmentChild walks the tree recursively on the same connection,
 * filling child departments and, for scope All, employees. Related users, groups, child
 * departments, parent and company are loaded lazily on first property access and cached, with
 * flags that record a finished lookup.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;

using priroren.Orgnize.Abstract;
using System.Data.SqlTypes;
using System.Data;

namespace priroren.Orgnize.EipUnited 
{
    /// <summary>
    /// EipMIS_Dept 的摘要说明。
    /// </summary>
    [System.Serializable]
    public class EipDepartment : Department ,IDisposable
    {
        private int m_DeptLevel;
        /// <summary>
        /// Number of child departments as read from the childs_count column; it is not recomputed
        /// from m_Departments.
        /// </summary>
        private int m_ChildsCount;
        /// <summary>
        /// Starts as "||" in the constructor and is only read or written through ChildNodesStr.
        /// </summary>
        private string m_ChildNodesStr;
        private string m_Guid;
        private string m_OrderNo;
        /// <summary>
        /// -1 means no parent. Add and Update send it as SQL NULL, LoadDept maps a null column to
        /// -1, and AllParent and Parent treat any negative value as the top of the tree.
        /// </summary>
        private int m_ParentDepartmentID;
        /// <summary>
        /// Set once the parent lookup has run, even when no row was found, so Parent does not query
        /// again and then returns null.
        /// </summary>
        private bool m_HasFindParent;
        private EipDepartment m_Parent;
        /// <summary>
        /// Child departments, filled by LoadDepartment, by GetDepartmentChild or by the lazy
        /// Departments getter.
        /// </summary>
        private EipDepartments m_Departments;
        private string m_InterfaceDepartment;
        private string m_AreaCode;
        private bool m_AutoFindHidden;
        private EipUsers m_Users;
        /// <summary>
        /// Together with m_HasFindGroups and m_HasFindDepartment, this stops a lazy getter from
        /// querying again after its lookup returned an empty collection.
        /// </summary>
        private bool m_HasFindUsers;
        private bool m_HasFindGroups;
        /// <summary>
        /// Gates the lazy lookups in Users, Groups and Departments. It is false after the
        /// constructor, and GetDepartmentChild forces it to false on the departments it fills, so
        /// their pre-loaded collections are returned as they are.
        /// </summary>
        private bool m_AutoGetAttribute;
        private bool m_bCompany;
        /// <summary>
        /// Used by Add, Update, Delete, DeleteBatch and LoadDepartment. When it is null, each of
        /// them opens a connection from Configuration.ConnectionString, and only LoadDepartment
        /// closes it again afterwards. Dispose closes it while it is open.
        /// </summary>
        private SqlConnection m_Conn;
        private string m_CompanyCode;
        private string m_DepartmentCode;
        /// <summary>
        /// When set, Add, Update and Delete run their commands inside it; ADO.NET requires it to
        /// belong to m_Conn.
        /// </summary>
        private SqlTransaction m_Tran;
        private EipGroups m_Groups;
        private EipCompany m_Company;
        /// <summary>
        /// Login name written only by the Leader setter. It is empty by default, which makes the
        /// Leader getter throw.
        /// </summary>
        private string m_CompanyLeader;
        private bool m_HasFindDepartment;
        private DeptFuncType m_Function;
        /// <summary>
        /// 获取部门下面的所有员工,不包括子部门
        /// </summary>
        public EipUsers Users
        {
            // Queries only when the cache is empty, no lookup has been made yet and
            // AutomaticAttribute is true; otherwise it returns the current collection, which is
            // empty for a fresh instance. Example: with AutomaticAttribute true and DepartmentID
            // 12, the first read loads the users of department 12 in ascending order, and later
            // reads return that same collection.
            get
            {
                if(this.m_Users.Count==0 && !this.m_HasFindUsers && this.m_AutoGetAttribute)
                {
                    // A department with no valid ID is refused before any lookup runs.
                    if(this.DepartmentID<=0)
                        throw new OrgnizeException(-100014,"根据部门编号获取部门员工错误","Users");

                    this.m_Users=EipUser.FindByKey(UserKeyField.DepartmentNo,this.DepartmentID,FindType.CompleteMatch,UserKeyField.Order,OrderType.ASC);
                    this.m_HasFindUsers=true;
                }
                return this.m_Users;
            }
        }
        /// <summary>
        /// 按照顺序号查找
        /// </summary>
        public EipUsers OrderUsers
        {
            get
            {
                // Returns the same collection as Users, which already loads its users in ascending
                // order.
                return this.Users;
            }
        }
        /// <summary>
        /// 获取部门下面的工作组
        /// </summary>
        public EipGroups Groups
        {
            get
            {
                // Uses the same three-part gate as Users; groups are matched on the department
                // number and no ordering is requested.
                if(this.m_Groups.Count==0 && !this.m_HasFindGroups && this.m_AutoGetAttribute)
                {
                    if(this.DepartmentID<=0)
                        throw new OrgnizeException(-100014,"根据部门编号获取部门员工错误","Users");

                    this.m_Groups=EipGroup.FindByKey(GroupKeyField.DepartmentNo,this.DepartmentID);
                    this.m_HasFindGroups=true;
                }
                return this.m_Groups;
            }
        }
        public EipDepartment()
        {
            // The defaults describe an unsaved top-level department: no parent (-1), no company
            // code, no lazy loading, and empty child, user and group collections.
            this.Guid = "";
            this.m_ChildsCount = 0;
            this.m_OrderNo ="";
            this.m_ChildNodesStr ="||";
            this.m_ParentDepartmentID=-1;
            this.m_HasFindParent =false;
            this.m_InterfaceDepartment = "";
            this.m_AreaCode = "";
            this.m_Departments = new EipDepartments();
            this.m_Users = new EipUsers();
            this.m_HasFindUsers = false;
            this.m_AutoGetAttribute = false;
            this.m_AutoFindHidden = false;
            this.m_bCompany = false;
            this.m_Groups = new EipGroups();
            this.m_Company = null;
            this.m_CompanyCode = "";
            this.m_CompanyLeader = "";
            this.m_Function = DeptFuncType.Unknow;
			//-----控制许可证生成机器码对应函数开始
            larkReg.enCodeClass enCode = new larkReg.enCodeClass();
            larkLic.LicClass lic = new larkLic.LicClass();			
			bool bIsReg = false;
			// Reads a drive serial and encodes it. The encoded text is used only in the error
			// message below; IsReg alone decides the outcome.
			string drivecode = enCode.DriveSerial();
			object objSerial = drivecode;
			drivecode = enCode.enCodeValue(ref objSerial);
			bIsReg = lic.IsReg();
			// When IsReg returned false, the constructor throws -100000 with the encoded hardware
			// code embedded as HTML. No instance can then be created, including the ones LoadDept
			// builds for each row.
			lic = null;
			enCode = null;
			//-----控制许可证生成机器码对应函数结束
            if(bIsReg==false)
				throw new OrgnizeException(-100000,"系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>"+drivecode.ToString()+"</font><br>联系人：张先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：000-00000000!","EipDepartment()");
		}
		//~~~~~~~~~~~析构函数~~~~~~~~~~~~
		~EipDepartment()
		{
			// Runs Dispose during finalization so a connection still open in m_Conn is closed. The
			// Connection setter suppresses this finalizer.
			Dispose();
		}
        /// <summary>
        /// 获取所有父节点
        /// </summary>
        public EipDepartments AllParent
        {
            // Builds the chain from the immediate parent up to the root, nearest first. Example:
            // department 5 under 3, under 1 (whose parent is -1), gives [3, 1]. For department 1
            // the Parent getter throws because its parent ID is negative, the catch turns that
            // into null and the loop ends.
            get
            {
                EipDepartments Depts = new EipDepartments();
                // A top-level department has no ancestors, so an empty list is returned without
                // touching the database.
                if(this.ParentDepartmentID< 0)
                    return Depts;
                // Only checks that some connection source exists. The lookup below uses the static
                // FindByKey, which opens its own connection from the configuration string rather
                // than using m_Conn.
                if(this.m_Conn == null && Configuration.ConnectionString.Equals(""))
                {
                    throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
                }
                EipDepartments ds = EipDepartment.FindByKey(DeptKeyField.DeptNo,FindType.CompleteMatch,this.ParentDepartmentID,FindScope.LevelDept);

                // If no row is found for the parent ID, the result is an empty list.
                if(ds.Count<=0)
                    return Depts;

                Depts.Add(ds[0]);
                EipDepartment Dept;
                // Any failure while reading a parent, including the -100013 thrown at the root,
                // ends the walk instead of propagating.
                try
                {
                    Dept = ds[0].Parent;
                }
                catch
                {
                    Dept = null;
                }
                while(Dept != null)
                {
                    Depts.Add(Dept);
                    try
                    {
                        Dept = Dept.Parent;
                    }
                    catch
                    {
                        Dept = null;
                    }
                }
                return Depts;
            }
        }
        public int ParentDepartmentID
        {
            get{return this.m_ParentDepartmentID;}
            set{this.m_ParentDepartmentID=value;}
        }

        public override void Add()
        {
            if(this.m_Conn == null && Configuration.ConnectionString.Equals(""))
                throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
            // A connection opened here is stored in m_Conn and stays open for later calls until
            // Dispose or the finalizer closes it.
            if(this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                m_Conn = new SqlConnection(Configuration.ConnectionString);
                m_Conn.Open();
            }
            // A connection supplied through the Connection property must already be open; it is
            // never opened here.
            if(this.m_Conn.State != ConnectionState.Open)
                throw new OrgnizeException(-100002,"数据库连接对象没有打开");

            int id;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection  = this.m_Conn;
                cmd.CommandText = "eip_united_departmentInsProc";
                cmd.CommandType = CommandType.StoredProcedure;
                if(this.m_Tran !=null)
                    cmd.Transaction =this.m_Tran;
                // -1 is the no-parent marker and goes to the database as NULL; any other value is
                // sent as an int.
                cmd.Parameters.AddWithValue("@Department_Parent_No", (this.m_ParentDepartmentID==-1)?SqlInt32.Null:(SqlInt32)this.m_ParentDepartmentID);
                // The type number is fixed at 1 for every insert.
                cmd.Parameters.AddWithValue("@department_type_no", 1);
                cmd.Parameters.AddWithValue("@department_name", this.DepartmentName);
                cmd.Parameters.AddWithValue("@department_order", this.m_OrderNo);
                cmd.Parameters.AddWithValue("@department_level", this.m_DeptLevel);
                // A null or empty company code is stored as NULL rather than as an empty string.
                cmd.Parameters.AddWithValue("@company_code",((this.m_CompanyCode!=null)&&!this.m_CompanyCode.Equals(""))?(SqlString)this.m_CompanyCode:SqlString.Null);
                
                // The parameter is created from a null SqlInt16, so its SQL type is smallint; the
                // procedure fills it during ExecuteNonQuery.
                SqlParameter paraResult = new SqlParameter("@cid",SqlInt16.Null);
                paraResult.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(paraResult);
                cmd.ExecuteNonQuery();
                
                string ff = cmd.Parameters["@cid"].Value.ToString();
                // The output is parsed as text, so a NULL output, which becomes an empty string,
                // throws here and is reported as -100003.
                id = int.Parse(cmd.Parameters["@cid"].Value.ToString());
            }
            catch(Exception ex)
            {
                // Every failure, SQL errors included, is rewrapped with code -100003 and the
                // original message appended.
                throw new OrgnizeException(-100003 , "新增部门失败." + ex.Message );
            }
            if(id == -1)
                throw new OrgnizeException(-100004 , "部门AD已经存在" );
            this.DepartmentID = id;
            base.Add();
        }

        /// <summary>
        /// Writes the current fields back through eip_united_departmentUpdProc, keyed by
        /// DepartmentID, then calls base.Update. It uses the same connection rules and parameter
        /// mapping as Add, and failures become -100020.
        /// </summary>
        public override void Update()
        {
            if(this.m_Conn == null && Configuration.ConnectionString.Equals(""))
                throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
            if(this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                m_Conn = new SqlConnection(Configuration.ConnectionString);
                m_Conn.Open();
            }
            if(this.m_Conn.State != ConnectionState.Open)
                throw new OrgnizeException(-100002,"数据库连接对象没有打开");
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection  = this.m_Conn;
                cmd.CommandText = "eip_united_departmentUpdProc";
                cmd.CommandType = CommandType.StoredProcedure;
                if(this.m_Tran !=null)
                    cmd.Transaction =this.m_Tran;
                cmd.Parameters.AddWithValue("@department_no", this.DepartmentID);
                cmd.Parameters.AddWithValue("@Department_Parent_No", (this.m_ParentDepartmentID==-1)?SqlInt32.Null:(SqlInt32)this.m_ParentDepartmentID);
                cmd.Parameters.AddWithValue("@department_type_no", 1);
                cmd.Parameters.AddWithValue("@department_name", this.DepartmentName);
                cmd.Parameters.AddWithValue("@department_order", this.m_OrderNo);
                cmd.Parameters.AddWithValue("@department_level", this.m_DeptLevel);
                cmd.Parameters.AddWithValue("@company_code",((this.m_CompanyCode!=null)&&!this.m_CompanyCode.Equals(""))?(SqlString)this.m_CompanyCode:SqlString.Null);
                cmd.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                throw new OrgnizeException(-100020 , "修改部门失败." + ex.Message );
            }
            base.Update();
        }

        /// <summary>
        /// Removes the row through eip_united_departmentDelProc, keyed by DepartmentID, with the
        /// same connection rules as Add. Failures are reported with code -100003.
        /// </summary>
        public override void Delete()
        {
            if(this.m_Conn == null && Configuration.ConnectionString.Equals(""))
                throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
            if(this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                m_Conn = new SqlConnection(Configuration.ConnectionString);
                m_Conn.Open();
            }
            if(this.m_Conn.State != ConnectionState.Open)
                throw new OrgnizeException(-100002,"数据库连接对象没有打开");
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection  = this.m_Conn;
                cmd.CommandText = "eip_united_departmentDelProc";
                cmd.CommandType = CommandType.StoredProcedure;
                if(this.m_Tran !=null)
                    cmd.Transaction =this.m_Tran;
                cmd.Parameters.AddWithValue("@department_no", this.DepartmentID);
                cmd.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                throw new OrgnizeException(-100003 , "删除部门失败." + ex.Message );
            }
            base.Update();
        }

        /// <summary>
        /// Replaces m_Departments with the children of this department, read with the given scope
        /// on the instance connection. AllDept also fills grandchildren, and All adds their
        /// employees as well. Only a connection opened here is closed again (tracked by bIsNew);
        /// one supplied by the caller stays open.
        /// </summary>
        public void LoadDepartment(FindScope scope)
        {
            bool bIsNew = false;
            if(this.m_Conn == null && Configuration.ConnectionString.Equals(""))
                throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
            
            if(this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                m_Conn = new SqlConnection(Configuration.ConnectionString);
                m_Conn.Open();
                bIsNew = true;
            }

            if(this.m_Conn.State != ConnectionState.Open)
                throw new OrgnizeException(-100002,"数据库连接对象没有打开");
            // An ID below 1 is treated as not set, so the query is refused with -100009.
            if(this.DepartmentID < 1)
                throw new OrgnizeException(-100009,"部门的编号为空,不能查询");
            

            // Children are matched on department_parent_no, and this overload of FindByKey keeps
            // only rows with Visible = 1.
            EipDepartments DeptsTemp= EipDepartment.FindByKey(this.m_Conn,DeptKeyField.ParentDeptNo,FindType.CompleteMatch,this.DepartmentID,scope);
            
            // The existing collection object is cleared and refilled rather than replaced, so
            // references already held to it see the new children.
            this.m_Departments.Clear();
            for(int i=0;i<DeptsTemp.Count;i++)
            {
                this.m_Departments.Add(DeptsTemp[i]);
            }

            if(bIsNew)
            {
                this.m_Conn.Close();
                this.m_Conn = null;
            }
        }

        #region Equitable
        /// <summary>
        /// Maps a key field to its view column for ORDER BY; fields not listed, such as UserID,
        /// yield an empty string.
        /// </summary>
        private static string GetFieldName(DeptKeyField field)
        {
            string fName="";
            switch(field)
            {
                case DeptKeyField.AreaCode:
                    fName="area_code";
                    break;
                case DeptKeyField.DeptName:
                    fName="department_name";
                    break;
                case DeptKeyField.DeptNo:
                    fName="department_no";
                    break;
                case DeptKeyField.ParentDeptNo:
                    fName="department_parent_no";
                    break;
                case DeptKeyField.TypeNo:
                    fName="department_type_no";
                    break;
                case DeptKeyField.Order:
                    fName="department_order";
                    break;
            }
            return fName;
        }

        /// <summary>
        /// Runs WHERE text supplied by the caller, unchanged, against the view on a connection that
        /// is already open. A null or empty clause returns every row ordered by department_order; a
        /// non-empty clause gets no ORDER BY unless it contains one. props is passed to LoadDept,
        /// which does not read it.
        /// </summary>
        public static EipDepartments FindByClause(System.Data.SqlClient.SqlConnection conn ,string Clause,Properties props)
        {
            string strSql  = "";
            if(Clause!=null&&!Clause.Equals(""))
                strSql = "select * from eip_united_department_view where " + Clause;
            else
                strSql = "select * from eip_united_department_view order by department_order";
            EipDepartments Depts = new EipDepartments();
            
            try
            {
                SqlCommand cmd = new SqlCommand(strSql ,conn );
                SqlDataReader reader = cmd.ExecuteReader();
                while(reader.Read())
                {
                    Depts.Add(LoadDept(reader,props));
                }
                // The reader is closed only on success. On error the exception is rewrapped as
                // -100008 with the clause in its source text.
                reader.Close();
            }
            catch(Exception ex)
            {
                throw new OrgnizeException(-100008 , "部门查找错误." + ex.Message, "FindByClause(conn,"+ Clause+",Properties)");
            }
            return Depts;
        }

        

        //根据关键字查找
        private static string GetCommandText(DeptKeyField field,FindType fType,bool bIsCount,object objValue,bool NeedFindMISDept)
        {
            // Builds the SELECT text for one key field, either the rows or count(*). The key value
            // is bound as @KeyValue rather than written into the text.
            string fName="";
            if(!bIsCount)
                fName = "select * from eip_united_department_view where ";
            else
                fName = "select count(*) from eip_united_department_view where ";


            // Only AreaCode and DeptName honour FindType: CompleteMatch uses = and any other type
            // uses LIKE, while the number fields always use =. A null value switches to an IS NULL
            // test, except for UserID, which always matches through the department-employee link
            // table.
            switch(field)
            {
                case DeptKeyField.AreaCode:
                    if(objValue!=null)
                    {
                        if(fType.Equals(FindType.CompleteMatch))
                            fName = fName + "area_code = @KeyValue";
                        else
                            fName = fName + "area_code like @KeyValue";
                    }
                    else
                        fName = fName + "area_code is null";
                    break;
                case DeptKeyField.DeptName:
                    if(objValue!=null)
                    {
                        if(fType.Equals(FindType.CompleteMatch))
                            fName = fName + "department_name = @KeyValue";
                        else
                            fName = fName + "department_name like @KeyValue";
                    }
                    else
                        fName = fName + "department_name is null";
                    break;
                case DeptKeyField.DeptNo:
                    if(objValue!=null)
                    {
                        fName = fName + "department_no = @KeyValue";
                    }
                    else
                        fName = fName + "department_no is null";
                    break;
                case DeptKeyField.ParentDeptNo:
                    if(objValue!=null)
                    {
                        fName = fName + "department_parent_no = @KeyValue";
                    }
                    else
                        fName = fName + "department_parent_no is null";
                    break;
                case DeptKeyField.TypeNo:
                    if(objValue!=null)
                    {
                        fName = fName + "department_type_no = @KeyValue";
                    }
                    else
                        fName = fName + "department_type_no is null";
                    break;
                case DeptKeyField.UserID:
                    fName = fName + "department_no in (select department_no from eip_united_dept_emp where ue_id = @KeyValue)";
                    break;
                
            }
            // Hidden departments are excluded unless NeedFindMISDept is true. Example: DeptName
            // with InCompleteMatch and NeedFindMISDept false gives select * from
            // eip_united_department_view where department_name like @KeyValue and Visible = 1.
            if (!NeedFindMISDept)
                fName =fName + " and Visible = 1";

            return fName;
        }

        /// <summary>
        /// Builds a department from the current reader row. Null or empty columns fall back to
        /// defaults: parent -1, childs_count 0, level 0, order "0", and empty name and company
        /// code. A row without a parent is flagged as a company. Each call runs the constructor,
        /// including its registration check.
        /// </summary>
        public static EipDepartment LoadDept(SqlDataReader sr,Properties props)
        {
            EipDepartment dept = new EipDepartment ();
            // department_no is parsed without a null check, so it must be present in every row.
            dept.DepartmentID = int.Parse(sr["department_no"].ToString());
            dept.ParentDepartmentID=(sr["department_parent_no"]==System.DBNull.Value || sr["department_parent_no"].ToString().Equals(""))?-1:int.Parse(sr["department_parent_no"].ToString());
            dept.DepartmentName = (sr["department_name"]!=System.DBNull.Value)?sr["department_name"].ToString():"";
            dept.ChildsCount = (sr["childs_count"]==System.DBNull.Value || sr["childs_count"].ToString().Equals(""))?0:int.Parse(sr["childs_count"].ToString());
            dept.DepartmentLevel = (sr["department_level"]==System.DBNull.Value || sr["department_level"].ToString().Equals(""))?0:int.Parse(sr["department_level"].ToString());
            dept.OrderNo= (sr["department_order"]!=System.DBNull.Value && !sr["department_order"].ToString().Equals(""))?sr["department_order"].ToString():"0";
            dept.m_CompanyCode = (sr["company_code"]!=System.DBNull.Value)?sr["company_code"].ToString():"";
            
            if(dept.ParentDepartmentID==-1)
                dept.IsCompany=true;
            return dept;
        }

        /// <summary>
        /// Opens a private connection from the configuration string and calls the connection
        /// overload, which excludes hidden departments. The connection is closed on both success
        /// and failure. An open error becomes -100000, and query errors are rewrapped again as
        /// -100008, so the message carries both wrapper texts.
        /// </summary>
        public static EipDepartments FindByKey(DeptKeyField field ,FindType fType,object keyValue,FindScope scope)
        {
            EipDepartments EipDeparts = null ;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000 , "数据库连接字符串有错误,不能打开数据库.","FindByID()");
            }
            try
            {
                EipDeparts=FindByKey(conn,field,fType,keyValue,scope);
            }
            catch(Exception ex)
            {
                conn.Close();
                throw new OrgnizeException(-100008 , "根据部门的关键字查找部门信息错误." + ex.Message, "FindByKey");
            }
            conn.Close();
            return EipDeparts ;
        }
        public static EipDepartments FindByKey(System.Data.SqlClient.SqlConnection conn,DeptKeyField field ,FindType fType,object keyValue,FindScope scope)
        {
            return FindByKey(conn,field,fType,keyValue,scope,false);
        }
        public static EipDepartments FindByKey(System.Data.SqlClient.SqlConnection conn,DeptKeyField field ,FindType fType,object keyValue,FindScope scope,bool NeedFindMISDept)
        {
            string strSql=GetCommandText(field ,fType, false ,keyValue ,NeedFindMISDept);
            

            EipDepartments departments = new EipDepartments();
            try
            {
                SqlCommand cmd = new SqlCommand(strSql ,conn );
                if(keyValue!=null)
                {
                    if(((keyValue.GetType()).Name.ToLower()).Equals("string") && fType.Equals(FindType.InCompleteMatch))
                        keyValue = "%" + keyValue + "%";

                    cmd.Parameters.AddWithValue("@KeyValue",keyValue);
                }
                SqlDataReader reader = cmd.ExecuteReader();
                
                while(reader.Read())
                {
                    departments.Add(LoadDept (reader,null));
                }
                // The reader must be closed before GetDepartmentChild runs more commands on this
                // connection. A SqlConnection allows only one open reader unless multiple active
                // result sets are enabled.
                reader.Close();


                switch(scope)
                {
                    case FindScope.LevelDept:
                        break;
                    case FindScope.AllDept:
                    case FindScope.All:
                        GetDepartmentChild(conn,departments,scope);
                        break;
                }
            }
            catch(Exception ex)
            {
                throw new OrgnizeException(-100008 , "根据部门的关键字查找部门信息错误." + ex.Message, "FindByKey");
            }
            return departments;
        }

        /// <summary>
        /// Same as the four-argument version, but the rows come back sorted by orderfield.
        /// </summary>
        public static EipDepartments FindByKey(DeptKeyField field ,FindType fType,
            object keyValue,FindScope scope,DeptKeyField orderfield,OrderType ordertype)
        {
            EipDepartments EipDeparts = null ;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000 , "数据库连接字符串有错误,不能打开数据库.","FindByID()");
            }
            try
            {
                EipDeparts=FindByKey(conn,field,fType,keyValue,scope,orderfield,ordertype);
            }
            catch(Exception ex)
            {
                conn.Close();
                throw new OrgnizeException(-100008 , "根据部门的关键字查找部门信息错误." + ex.Message, "FindByKey");
            }
            conn.Close();
            return EipDeparts ;
        }
        /// <summary>
        /// 按语句查找部门
        /// </summary>
        /// <param name="Clause"></param>
        /// <param name="props"></param>
        /// <returns></returns>
        public EipDepartments FindByClause(string Clause,Properties props)
        {
            // Ignores this object's m_Conn and runs the static FindByClause on a connection of its
            // own, which is closed in finally whatever the outcome.
            EipDepartments Depts = new EipDepartments();
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch(Exception ex)
            {
                throw new OrgnizeException(-10000 , "数据库联接出错."+ex.Message,"FindByClause('"+Clause+"',props)");
            }
            try
            {
                Depts = FindByClause(conn,Clause,props);
            }
            catch(Exception ex)
            {
                throw new OrgnizeException(-100008 , "根据部门的语句查找部门信息错误." + ex.Message, "FindByClause");
            }
            finally
            {
                conn.Close();
            }
            return Depts;
        }
        public static EipDepartments FindByKey(System.Data.SqlClient.SqlConnection conn,DeptKeyField field ,FindType fType,
            object keyValue,FindScope scope,DeptKeyField orderfield,OrderType ordertype)
        {
            return FindByKey(conn,field,fType,keyValue,scope,orderfield,ordertype,false);
        }
        /// <summary>
        /// Adds an ORDER BY after the filter. Only DESC sorts descending; every other OrderType
        /// sorts ascending. Example: orderfield Order with ASC appends Order by department_order
        /// ASC after the Visible filter.
        /// </summary>
        public static EipDepartments FindByKey(System.Data.SqlClient.SqlConnection conn,DeptKeyField field ,FindType fType,
            object keyValue,FindScope scope,DeptKeyField orderfield,OrderType ordertype,bool NeedFindMISDept)
        {
            string strSql=GetCommandText(field ,fType, false ,keyValue ,NeedFindMISDept);
            strSql+=" Order by "+GetFieldName(orderfield)+" "+((ordertype==OrderType.DESC)?"DESC":"ASC");

            EipDepartments departments = new EipDepartments();
            try
            {
                SqlCommand cmd = new SqlCommand(strSql ,conn );
                if(keyValue!=null)
                {
                    if(((keyValue.GetType()).Name.ToLower()).Equals("string") && fType.Equals(FindType.InCompleteMatch))
                        keyValue = "%" + keyValue + "%";

                    cmd.Parameters.AddWithValue("@KeyValue",keyValue);
                }
                SqlDataReader reader = cmd.ExecuteReader();
                
                while(reader.Read())
                {
                    departments.Add(LoadDept (reader,null));
                }
                reader.Close();


                switch(scope)
                {
                    case FindScope.LevelDept:
                        break;
                    case FindScope.AllDept:
                    case FindScope.All:
                        GetDepartmentChild(conn,departments,scope);
                        break;
                }
            }
            catch(Exception ex)
            {
                throw new OrgnizeException(-100008 , "根据部门的关键字查找部门信息错误." + ex.Message, "FindByKey");
            }
            return departments;
        }
        #endregion 
        
        /// <summary>
        /// Fills the tree below each department in depts, depth first, with one command on one
        /// connection. Child rows, ordered by department_order, go into dept.Departments, and the
        /// recursion handles those children. After that, for scope All, the department's employees
        /// are read in employee_order. Child rows here are not filtered on Visible.
        /// </summary>
        private static void GetDepartmentChild(System.Data.SqlClient.SqlConnection conn,EipDepartments depts,FindScope scope)
        {

            SqlDataReader reader = null;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection=conn;
            string  sqlUsers ;
            for(int i=0;i<depts.Count;i++)
            {
                
                EipDepartment dept = depts[i];
                // Turning off automatic loading makes the Departments and Users getters return the
                // collections filled here instead of starting their own queries.
                dept.AutomaticAttribute =false;
                // DepartmentID is an int, so concatenating it adds only digits to the SQL text.
                sqlUsers = "select * from eip_united_department_view where department_parent_no = " + dept.DepartmentID + " order by department_order ";
                cmd.CommandText=sqlUsers;
                reader = cmd.ExecuteReader();
                while(reader.Read())
                {
                    dept.Departments.Add(LoadDept(reader,null));
                } 
                reader.Close();
                
                switch(scope)
                {
                    case FindScope.AllDept:
                    case FindScope.All:
                        GetDepartmentChild(conn,dept.Departments,scope);
                        break;
                }

                // AllDept stops after the departments; only All goes on to read employees.
                if(scope!=FindScope.All)
                    continue;

                sqlUsers = "select * from eip_united_employee_view where department_no = " + dept.DepartmentID + "  order by employee_order ";
                cmd.CommandText = sqlUsers;
                reader = cmd.ExecuteReader();
                while(reader.Read())
                {
                    dept.Users.Add(EipUser.LoadUser(reader,null));
                }
                reader.Close();                
            }
        }

        //region 成员变量
        public string OrderNo
        {
            get
            {
                return m_OrderNo;
            }
            set
            {
                m_OrderNo= value;
            }
        }

        public string Guid
        {
            get
            {
                return m_Guid;
            }
            set
            {
                m_Guid = value;
            }
        }
        
        /// <summary>
        /// 部门级别
        /// </summary>
        public int DepartmentLevel
        {
            get
            {
                return this.m_DeptLevel;
            }
            set
            {
                this.m_DeptLevel = value;
            }
        }

        public int ChildsCount
        {
            get
            {
                return this.m_ChildsCount;
            }
            set
            {
                this.m_ChildsCount = value;
            }
        }

        public string ChildNodesStr
        {
            get
            {
                return this.m_ChildNodesStr;
            }
            set
            {
                this.m_ChildNodesStr = value;
            }
        }

        /// <summary>
        /// Loads the parent by ID on first read, over a connection of its own, and caches it. When
        /// no row is found it stays null and is not queried again. It throws -100013 for a
        /// top-level department, which AllParent relies on to stop its walk.
        /// </summary>
        public EipDepartment Parent
        {
            get
            {

                if(this.m_Parent==null && !this.m_HasFindParent)
                {
                    if(this.ParentDepartmentID<0)
                        throw new OrgnizeException(-100013,"查询父节点错误,没有父节点的编号","EipDepartment.Parent");

                    EipDepartments depts = EipDepartment.FindByKey(DeptKeyField.DeptNo,FindType.CompleteMatch,this.ParentDepartmentID,FindScope.LevelDept);

                    if(depts.Count>0)
                    {
                        this.m_Parent = depts[0];
                    }
                        
                        this.m_HasFindParent =true;
                }
                return this.m_Parent;
            }
            // Assigning does not set the found flag, so after assigning null the next read queries
            // again.
            set
            {
                this.m_Parent = value;
            }
        }

        public EipDepartments Departments
        {
            get
            {
                // Lazily loads the direct visible children, sorted ascending by department_order,
                // with the same gate as Users. When LoadDepartment or GetDepartmentChild has
                // already filled the collection, the count check skips the query.
                if(this.m_Departments.Count<=0 && !this.m_HasFindDepartment && this.m_AutoGetAttribute)
                {
                    this.m_Departments = EipDepartment.FindByKey(DeptKeyField.ParentDeptNo,FindType.CompleteMatch,this.DepartmentID,FindScope.LevelDept,DeptKeyField.Order,OrderType.ASC);
                    this.m_HasFindDepartment =true;
                }
                return m_Departments;
            }
        }

        /// <summary>
        /// 按照顺序号查找子部门
        /// </summary>
        public EipDepartments OrderDepartments
        {
            get
            {
                // Returns the same collection as Departments, which is already sorted by order
                // number.
                return this.Departments;
            }
        }

        public string InterfaceDepartment
        {
            get
            {
                return m_InterfaceDepartment;
            }
            set
            {
                m_InterfaceDepartment=value;
            }
        }
        
        public  string AreaCode
        {
            get
            {
                return m_AreaCode;
            }
            set
            {
                m_AreaCode=value;
            }
        }
        /// <summary>
        /// 是否自动查找隐藏部门
        /// </summary>
        public bool AutoFindHiddenDepartment
        {
            get
            {
                return this.m_AutoFindHidden;
            }
            set
            {
                this.m_AutoFindHidden=value;
            }
        }

        /// <summary>
        /// 自动获取属性
        /// </summary>
        public bool AutomaticAttribute
        {
            get
            {
                return this.m_AutoGetAttribute;
            }
            set
            {
                this.m_AutoGetAttribute=value;
            }
        }
        /// <summary>
        /// 判断是否分公司
        /// </summary>
        public bool IsCompany
        {
            get
            {
                return this.m_bCompany;
            }
            set
            {
                this.m_bCompany=value;
            }
        }

        /// <summary>
        /// 数据库连接
        /// </summary>
        public SqlConnection Connection
        {
            get
            {
                return this.m_Conn;
            }
            set
            {
                this.m_Conn=value;
                // Setting a connection suppresses this object's finalizer, so Dispose no longer
                // runs at garbage collection; the caller must close the connection or call
                // Dispose.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// 数据库事务
        /// </summary>
        public SqlTransaction Transaction
        {
            get
            {
                return this.m_Tran;
            }
            set
            {
                this.m_Tran=value;
            }
        }

        public string CompanyCode    //部门分公司代码
        {
            get
            {
                return this.m_CompanyCode;
            }
            set
            {
                this.m_CompanyCode=value;
            }
        }
        /// <summary>
        ///获取部门分公司
        /// </summary>
        public EipCompany Company
        {
            // Looks the company up by code on first read and caches it only when found; with no
            // match, every read repeats the query. With a null or empty code it returns whatever
            // was assigned, null by default.
            get
            {
                if((this.m_Company==null) && (this.m_CompanyCode!=null) && 
                                (!this.m_CompanyCode.Equals("")))
                {
                    EipCompanies comps=EipCompany.FindByKey(CompanyKeyField.CompanyCode,this.m_CompanyCode,FindType.CompleteMatch);
                    if(comps.Count>0)
                        this.m_Company=comps[0];
                }
                return this.m_Company;
            }
            set
            {
                this.m_Company=value;
            }
        }

        /// <summary>
        ///获取部门分管领导
        /// </summary>
        public EipUser Leader
        {
            // Resolves the stored login name to a user on every read and returns the first match,
            // or null if there is none. With no stored name it throws -100050. The setter keeps
            // only the login name of the given user.
            get
            {
                if(this.m_CompanyLeader==null || this.m_CompanyLeader.Equals(""))
                   throw new OrgnizeException (-100050,"获取部门分管领导失败,相关属性没有获取到","Leader");
                 else
                 {
                    EipUsers users=EipUser.FindByKey(UserKeyField.LoginName,this.m_CompanyLeader);
                    if(users.Count>0)
                        return users[0];
                    else
                        return null;
                 }
            }
            set
            {
                this.m_CompanyLeader=value.LoginName;
            }
        }
        /// <summary>
        /// 增加部门分公司副经理
        /// </summary>
        public EipUsers CompanyLeader
        {
            // Finds users in the same area code whose employee_level equals entry 0 or 6 of
            // EipUser.UserLevel. Single quotes in the area code are doubled before it is embedded,
            // so O'Hara becomes O''Hara inside the literal; a null area code is compared as an
            // empty string.
            get
            {
                bool bConn=false;EipUsers userList=null;
                string sq=" area_code = '"+(this.AreaCode ?? "").Replace("'","''")+"' and (employee_level='"+EipUser.UserLevel[0]+"' or employee_level='"+EipUser.UserLevel[6]+"')";
                    userList=EipUser.FindByClause(sq);
                
                if(bConn)
                    this.Dispose();
                return userList;
            }
        }
        /// <summary>
        /// 重设DptNo是为了适于web中的treeview
        /// </summary>
        public virtual string DepartmentCode 
        {
            // Kept apart from DepartmentID; LoadDept does not fill it.
            get{return m_DepartmentCode;}
            set{m_DepartmentCode=value;}
        }
        /// <summary>
        /// 部门领导
        /// </summary>
        public EipUsers Manager
        {
            // Returns users linked to this department through eip_united_dept_emp whose
            // Employee_Duty equals one of two literal duty names. An open m_Conn is reused;
            // otherwise the FindByClause overload without a connection is called. It needs a
            // connection source and an ID of at least 1.
            get
            {
                if(this.m_Conn == null && Configuration.ConnectionString.Equals(""))
                {
                    throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
                }
                if(this.DepartmentID < 1)
                {
                    throw new OrgnizeException(-100009,"部门的编号为空,不能查询");
                }
                if(this.m_Conn!= null && this.m_Conn.State.Equals(System.Data.ConnectionState.Open))
                    return EipUser.FindByClause(this.m_Conn," ue_id in (select ue_id from eip_united_dept_emp where Department_No="+this.DepartmentID+") and (Employee_Duty='一级部门经理' or Employee_Duty='二级部门经理')");
                else
                    return EipUser.FindByClause(" ue_id in (select ue_id from eip_united_dept_emp where Department_No="+this.DepartmentID+") and (Employee_Duty='一级部门经理' or Employee_Duty='二级部门经理')");
            }
        }
        /// <summary>
        /// 部门副领导
        /// </summary>
        public EipUsers ViceMananger
        {
            // Unlike Manager, matches users on their own Department_No column rather than through
            // the link table, and keeps those whose employee_level is one of several
            // EipUser.UserLevel entries. Connection handling and preconditions are the same as in
            // Manager.
            get
            {
                if(this.m_Conn == null && Configuration.ConnectionString.Equals(""))
                {
                    throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
                }
                if(this.DepartmentID < 1)
                {
                    throw new OrgnizeException(-100009,"部门的编号为空,不能查询");
                }
                if(this.m_Conn!= null && this.m_Conn.State.Equals(System.Data.ConnectionState.Open))
                    return EipUser.FindByClause(this.m_Conn," Department_No="+this.DepartmentID+" and (employee_level='"+EipUser.UserLevel[3]+"' or employee_level='"+EipUser.UserLevel[2]+
                        "' or employee_level='"+EipUser.UserLevel[8]+"' or employee_level='"+EipUser.UserLevel[2]+ "' or employee_level='"+EipUser.UserLevel[6]+"' or employee_level='"+EipUser.UserLevel[7]+
                        "' or employee_level='"+EipUser.UserLevel[0]+"' or employee_level='"+EipUser.UserLevel[1]+"')");
                else
                    return EipUser.FindByClause(" Department_No="+this.DepartmentID+" and (employee_level='"+EipUser.UserLevel[3]+"' or employee_level='"+EipUser.UserLevel[2]+
                        "' or employee_level='"+EipUser.UserLevel[8]+"' or employee_level='"+EipUser.UserLevel[2]+ "' or employee_level='"+EipUser.UserLevel[6]+"' or employee_level='"+EipUser.UserLevel[7]+
                        "' or employee_level='"+EipUser.UserLevel[0]+"' or employee_level='"+EipUser.UserLevel[1]+"')");
            }
        }
        /// <summary>
        /// 部门功能群
        /// </summary>
        public DeptFuncType Function
        {
            get
            {
                // Defaults to DeptFuncType.Unknow; LoadDept does not set it.
                return this.m_Function;
            }
            set
            {
                this.m_Function=value;
            }
        }
        /// <summary>
        /// 按照部门编号删除.
        /// </summary>
        /// <param name="dptno"></param>
        public void DeleteBatch(string dptno)
        {
            // Runs eip_united_departmentDelBatchProc with dptno bound as a parameter, on m_Conn
            // prepared as in Add. Every failure is written to the error log with its source and
            // rewrapped as -100025.
            if(this.m_Conn == null && Configuration.ConnectionString.Equals(""))
                throw new OrgnizeException(-100001,"数据库连接对象没有赋值");
            if(this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                m_Conn = new SqlConnection(Configuration.ConnectionString);
                m_Conn.Open();
            }
            if(this.m_Conn.State != ConnectionState.Open)
                throw new OrgnizeException(-100002,"数据库连接对象没有打开");
            try
            {
                // An empty dptno is rejected inside the try, so it too is logged and surfaces as
                // -100025.
                if(dptno=="")
                    throw new Exception ("应用的dptno没有赋植");

                SqlCommand cmd = new SqlCommand();
                cmd.Connection  = this.m_Conn;
                cmd.CommandText = "exec eip_united_departmentDelBatchProc @dptno";
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.AddWithValue("@dptno", dptno.ToString());
                cmd.ExecuteNonQuery();
            }
            catch(SqlException ex)
            {
                Log.addErrLog("删除部门名称",  "["+ex.Source+"]"+ex.Message);
                throw new OrgnizeException(-100025 , "删除部门名称失败." + ex.Message );
            }
            catch(Exception e)
            {
                Log.addErrLog("删除部门名称",  "["+e.Source+"]"+e.Message);
                throw new OrgnizeException(-100025 , "删除部门名称失败." + e.Message );
            }
        }

        /// <summary>
        /// 按部门id查询部门信息
        /// </summary>
        /// <param name="dptNo"></param>
        /// <returns></returns>
        public static EipDepartment FindByCode(string dptNo)
        {
            // Opens its own connection, calls the connection overload and closes the connection on
            // both paths. It returns null when no department has the given number.
            EipDepartment  dpt = null ;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000 , "数据库连接字符串有错误,不能打开数据库.","FindByCode()");
            }
            try
            {
                dpt=FindByCode(conn,dptNo);
            }
            catch(Exception ex)
            {
                conn.Close();
                throw new OrgnizeException(-100038 , "根据部门id察看部门失败." + ex.Message, "FindByCode(\""+dptNo+"\"");
            }
            conn.Close();
            return dpt;
        }	
	
        public static EipDepartment FindByCode(System.Data.SqlClient.SqlConnection conn,string dptNo)
        {
            EipDepartment dpt = null;
            try
            {
                // dptNo is bound as a string parameter, so SQL Server converts it for the
                // comparison with department_no. Only the first row read is used.
                SqlCommand cmd = new SqlCommand("select * from eip_united_department_view where department_no=@dptNo ",conn);
                cmd.Parameters.AddWithValue("@dptNo" ,dptNo );
                SqlDataReader rd = cmd.ExecuteReader();
                if(rd.Read())
                {
                    dpt = LoadDept(rd,null);
                }
                rd.Close();
            }
            catch(Exception ex)
            {
                throw new OrgnizeException(-100038 , "根据部门id查询部门名称失败." + ex.Message, "FindByCode(conn,\""+dptNo+"\"");
            }
            return dpt;        
        }
        /// <summary>
        /// 根据部门的ID号查询部门名
        /// </summary>
        /// <param name="DptNo"></param>
        /// <returns></returns>
        public EipDepartment FindByDptNo(string DptNo)
        {
            // Ignores this object's state and calls the static FindByCode.
            return FindByCode(DptNo);
        }
        
        /// <summary>
        /// Closes and releases m_Conn only while it is open, swallowing any error, then clears the
        /// field so later calls open a new connection. A closed but non-null connection is left in
        /// place, and m_Tran is not touched.
        /// </summary>
        public void Dispose()
        {
            if(this.m_Conn!= null && this.m_Conn.State == System.Data.ConnectionState.Open)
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
}
