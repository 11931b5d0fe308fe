/*
 * Represents one employee row of EIP_United_Employee_view and maps it to and from SQL Server.
 * Instance methods write the current object through the eip_united_employee stored procedures,
 * while static finders build SELECT text, run it and turn each row into a new EipUser through one
 * of the LoadUser overloads. Instance members share one lazily opened SqlConnection in m_Conn,
 * which is opened from Configuration.ConnectionString when none was assigned and stays with the
 * object until Dispose. Static finders without a connection argument open and close their own
 * connection; those taking a SqlConnection expect it open and leave it open. Every construction of
 * an EipUser, including each loaded row and each Clone, first runs the registration check and
 * throws OrgnizeException -100000 when it fails.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;
using priroren.Orgnize.Abstract;

namespace priroren.Orgnize.EipUnited
{
    /// <summary>
    /// 当前出帮/联合办公企业使用的员工对象；
    /// </summary>
    public class EipUser : User,IDisposable
    {
        /// <summary>
        /// Extra column values keyed by column name; LoadUser fills it only when a non-empty props
        /// list is passed, otherwise it stays null.
        /// </summary>
        public Properties Properties;
        /// <summary>
        /// 员工部门
        /// </summary>
        private string m_employee_department;

        public string employee_department
        {
            get { return m_employee_department; }
            set { m_employee_department = value; }
        }
        /// <summary>
        /// 员工职务
        /// </summary>
        private string m_employee_duty;

        public string employee_duty
        {
            get { return m_employee_duty; }
            set { m_employee_duty = value; }
        }
        /// <summary>
        /// 传真
        /// </summary>
        public string Fax;
        /// <summary>
        /// 家庭地址
        /// </summary>
        public string Address;
        /// <summary>
        /// 邮箱
        /// </summary>
        private string m_MailAddr;
        /// <summary>
        /// 外部邮箱
        /// </summary>
        private string m_OutterMailAddr;
        /// <summary>
        /// 手机
        /// </summary>
        private string m_Mobile;
        /// <summary>
        /// 短号码
        /// </summary>
        private string m_ShortCode;
        /// <summary>
        /// 籍贯
        /// </summary>
        private string m_Native;
        /// <summary>
        /// 密码
        /// </summary>
        private string m_password;
        /// <summary>
        /// 工号
        /// </summary>
        private string m_WorkerNo;

        /// <summary>
        /// 职务
        /// </summary>
        private string m_EmpDuty;
        /// <summary>
        /// 级别
        /// </summary>
        private string m_EmpLevel;
        /// <summary>
        /// 排序号
        /// </summary>
        private int m_EmpOrder;
        /// <summary>
        /// 唯一编号
        /// </summary>
        private int m_RowNo;
        /// <summary>
        /// 电话
        /// </summary>
        private string m_Telphone;
        /// <summary>
        /// 员工状态
        /// </summary>
        private UserStatus m_Status;
        /// <summary>
        /// 员工类型
        /// </summary>
        private UserType m_Type;
        /// <summary>
        /// 机构编号
        /// </summary>
        private string m_AreaCode;
        /// <summary>
        /// 数据库连接
        /// </summary>
        private SqlConnection m_Conn;
        /// <summary>
        /// Optional transaction. When set, Add, Update, Delete and DeleteBatch enlist their
        /// commands in it; the static finders never use it.
        /// </summary>
        private SqlTransaction m_Tran;
        /// <summary>
        /// Cache for Roles. It is reloaded whenever it is null or holds no roles.
        /// </summary>
        private EipRoles m_Roles;
        /// <summary>
        /// Cache for Departments. It stays null when the lookup found nothing, so the query repeats
        /// on the next read.
        /// </summary>
        private EipDepartments m_Departments;
        /// <summary>
        /// Value handed back by the ViceManager property.
        /// </summary>
        private EipUsers m_DeptLeader;

        /// <summary>
        /// 所属部门的编号
        /// </summary>
        private string m_department_no;
        /// <summary>
        /// 备注
        /// </summary>
        private string m_Remark;
        /// <summary>
        /// 所在部门名称
        /// </summary>
        private string m_departMent;
        /// <summary>
        /// 证件号码
        /// </summary>
        private string m_UserIDCode;
        /// <summary>
        /// 员工编号
        /// </summary>
        private string m_UserID;
        /// <summary>
        /// 出生日期
        /// </summary>
        private string m_Birthday;
        /// <summary>
        /// 入职日期
        /// </summary>
        private string m_EmployeeDate;
        /// <summary>
        /// 签约日期
        /// </summary>
        private string m_sign_date;
        /// <summary>
        /// Sets every string field to "" and Order to -1, so properties read back as empty rather
        /// than null and the Equals calls on them in LoadUser-free paths do not fail. Identity is
        /// left at the int default here. The registration check runs after the fields are set, so a
        /// failing check throws from the constructor and no instance reaches the caller.
        /// </summary>
        public EipUser()
        {
            m_Roles = null; m_Departments = null; m_DeptLeader = null;
            Address = "";
            Fax = "";
            m_MailAddr = "";
            m_OutterMailAddr = "";
            m_Mobile = "";
            m_ShortCode = "";
            m_WorkerNo = "";
            m_sign_date = "";
            m_EmpDuty = "";
            m_EmpLevel = "";
            m_EmpOrder = -1;
            m_AreaCode = "";
            DepartmentNo = "";
            Remark = "";
            m_EmployeeType = "";
            m_UserIDCode = "";
            m_UserID = "";
            m_Telphone = "";
            m_Native = "";
            m_password = "";
            m_employee_department = "";
            m_employee_duty = "";
            // The string from DriveSerial, passed through enCodeValue, is used only inside the
            // error message; whether construction continues depends solely on the IsReg result.
            larkReg.enCodeClass en = new larkReg.enCodeClass();
            larkLic.LicClass Lc = new larkLic.LicClass();
            bool isReg = false;
            string Mac_addr = en.DriveSerial();
            object Mac = Mac_addr;
            Mac_addr = en.enCodeValue(ref Mac);
            isReg = Lc.IsReg();
            Lc = null;
            en = null;
            // A false IsReg result aborts construction with OrgnizeException -100000. The message
            // text carries HTML markup and the encoded serial obtained above.
            if (isReg != true) throw new OrgnizeException(-100000,"系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>" + Mac_addr.ToString() + "</font><br>联系人：李先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!","EipUser");
        }
        #region 属性定义
        /// <summary>
        /// 地址簿中的对象实例
        /// </summary>
        public EipUser Ancestor
        {
            // Each read builds a new instance through Clone, so two reads never return the same
            // object, and every read runs the constructor's registration check again.
            get { return Clone(); }
        }

        public EipCompany Company
        {
            get
            {
                EipCompany company = null;
                // This three-step connection guard recurs in every instance member that touches
                // the database. With no connection and an empty connection string it throws
                // -100001. With no connection but a non-empty string it opens a new connection and
                // keeps it in m_Conn. A connection that exists but is not Open throws -100002 and
                // is not reopened.
                if (this.m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
                if (this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
                {
                    this.m_Conn = new SqlConnection(Configuration.ConnectionString); this.m_Conn.Open();
                }

                if (this.m_Conn.State != ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");

                // Looks up departments by this user's Identity at LevelDept scope. The first
                // department found supplies the company; when none is found the property returns
                // null.
                EipDepartments depts = EipDepartment.FindByKey(this.m_Conn, DeptKeyField.UserID, FindType.CompleteMatch, this.Identity, FindScope.LevelDept);
                if (depts.Count > 0)
                {
                    company = depts[0].Company;
                }
                return company;
            }
        }
        public EipUsers CompanyLeader
        {
            get
            {
                EipUsers users = null;
                if (this.m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
                if (this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
                {
                    this.m_Conn = new SqlConnection(Configuration.ConnectionString); this.m_Conn.Open();
                }

                if (this.m_Conn.State != ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");

                // The query runs through FindByClause(string), which opens its own connection and
                // adds employee_status = 1. It selects users in this user's area whose level is
                // UserLevel[0] or UserLevel[6]. AreaCode has single quotes doubled because the
                // clause is pasted into the SQL text. Example: area code a'b becomes area_code =
                // 'a''b'.
                users = EipUser.FindByClause(" area_code = '" + (this.AreaCode ?? "").Replace("'", "''") + "' and (employee_level='" + UserLevel[0] + "' or employee_level='" + UserLevel[6] + "')");
                return users;
            }
        }

        /// <summary>
        /// 高层领导基本类型
        /// </summary>
        public LeaderBasicType LeaderBasicType
        {
            get
            {
                // Maps Level plus Duty to a leader category, starting from CommonEmployee.
                // Company-top levels give Manager only for duty 总经理. Department-head levels give
                // Manager for 一级部门经理 or 二级部门经理. Any other duty at those levels gives ViceManager.
                // Example: Level 分公司部门领导 with Duty 副经理 reaches the else branch and yields
                // ViceManager.
                LeaderBasicType type = LeaderBasicType.CommonEmployee;
                EipUser user = this;
                switch (user.Level)
                {
                    case "集团公司领导":
                        // Duty is compared with Equals, so it has to be non-null. The constructor
                        // and both LoadUser overloads set it to at least "".
                        if (user.Duty.Equals("总经理"))
                        {
                            type = LeaderBasicType.Manager;
                        }
                        else
                            type = LeaderBasicType.ViceManager;
                        break;
                    // 综合部主任 is UserLevel[1]. It shares the department-head rule with UserLevel[2],
                    // [3] and [8]: both manager duties give Manager, and anything else gives
                    // ViceManager.
                    case "综合部主任":
                        {
                            if (user.Duty.Equals("一级部门经理"))
                            {
                                type = LeaderBasicType.Manager;
                            }
                            else if (user.Duty.Equals("二级部门经理"))
                            {
                                type = LeaderBasicType.Manager;
                            }
                            else
                                type = LeaderBasicType.ViceManager;
                            break;
                        }
                    case "集团公司二级经理":
                        {
                            if (user.Duty.Equals("一级部门经理"))
                            {
                                type = LeaderBasicType.Manager;
                            }
                            else if (user.Duty.Equals("二级部门经理"))
                            {
                                type = LeaderBasicType.Manager;
                            }
                            else
                                type = LeaderBasicType.ViceManager;
                            break;
                        }
                    case "部门领导(正职)":
                        {
                            if (user.Duty.Equals("一级部门经理"))
                            {
                                type = LeaderBasicType.Manager;
                            }
                            else if (user.Duty.Equals("二级部门经理"))
                            {
                                type = LeaderBasicType.Manager;
                            }
                            else
                                type = LeaderBasicType.ViceManager;
                            break;
                        }
                    // Staff levels UserLevel[4] and [5] give CommonEmployee regardless of Duty.
                    case "集团公司职能部门员工":
                    case "集团公司生产中心员工":
                        type = LeaderBasicType.CommonEmployee;
                        break;
                    // 分公司领导 is UserLevel[6]. It mirrors UserLevel[0], where only duty 总经理 gives
                    // Manager.
                    case "分公司领导":
                        if (user.Duty.Equals("总经理"))
                        {
                            type = LeaderBasicType.Manager;
                        }
                        else
                            type = LeaderBasicType.ViceManager;
                        break;
                    // 分公司部门领导 is UserLevel[8] and follows the same two-duty Manager rule as
                    // UserLevel[1] to [3].
                    case "分公司部门领导":
                        {
                            if (user.Duty.Equals("一级部门经理"))
                            {
                                type = LeaderBasicType.Manager;
                            }
                            else if (user.Duty.Equals("二级部门经理"))
                            {
                                type = LeaderBasicType.Manager;
                            }
                            else
                                type = LeaderBasicType.ViceManager;
                            break;
                        }
                    // Covers any level string not matched exactly. That includes UserLevel[7], [9]
                    // and [10] and an empty Level, all of which yield CommonEmployee.
                    default:
                        type = LeaderBasicType.CommonEmployee;
                        break;
                }
                return type;
            }
        }

        /// <summary>
        /// 获取或设置员工的电话
        /// </summary>
        public string Telephone
        {
            get { return this.m_Telphone; }
            set { this.m_Telphone = value; }
        }
        /// <summary>
        /// 获取或设置在联合办公企业中员工的唯一标识
        /// </summary>
        public int Identity
        {
            // Holds the database key ue_id. Add sets it from the @ue_id output parameter. LoadUser
            // sets it from the row, or to -1 when the column is null. Update, Delete, Roles,
            // Company and Departments use it to address this user.
            get { return this.m_RowNo; }
            set { this.m_RowNo = value; }
        }
        /// <summary>
        /// 获取或设置备注信息
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }
        /// <summary>
        /// 获取或设置员工入职日期
        /// </summary>
        public string EmployeeDate
        {
            get { return m_EmployeeDate; }
            set { m_EmployeeDate = value; }
        }
        /// <summary>
        /// 获取或设置员工的出生日期
        /// </summary>
        public string Birthday
        {
            get { return m_Birthday; }
            set { m_Birthday = value; }
        }
        /// <summary>
        /// 获取或设置员工证件号码
        /// </summary>
        public string IDCode
        {
            get { return m_UserIDCode; }
            set { m_UserIDCode = value; }
        }
        /// <summary>
        /// 获取或设置员工拥有的角色集合，返回的是对 "员工对象关联的角色" 的引用，对本对象操作可能会影响到 "员工对象关联的角色"
        /// </summary>
        public EipRoles Roles
        {
            get
            {
                // An empty cached collection is treated the same as no cache. A user who has no
                // roles therefore triggers the role query again on every read.
                if (m_Roles == null || m_Roles.Count == 0)
                {
                    if (this.m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
                    if (this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
                    {
                        this.m_Conn = new SqlConnection(Configuration.ConnectionString); this.m_Conn.Open();
                    }

                    if (this.m_Conn.State != ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");
                    m_Roles = EipRole.FindByKey(RoleKeyField.UserID, Identity, FindType.CompleteMatch);
                }
                return m_Roles;
            }
        }
        /// <summary>
        /// 获取或设置一个对象数组，返回当前员工所管理的部门列表
        /// </summary>
        public EipDepartments Departments
        {
            get
            {
                // Only a non-empty result is cached. With no departments, m_Departments stays null
                // and the next read queries again. The lookup is the same one Company uses, run on
                // the held m_Conn.
                if (m_Departments == null)
                {
                    if (this.m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
                    if (this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
                    {
                        this.m_Conn = new SqlConnection(Configuration.ConnectionString); this.m_Conn.Open();
                    }

                    if (this.m_Conn.State != ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");
                    EipDepartments depts = EipDepartment.FindByKey(this.m_Conn, DeptKeyField.UserID, FindType.CompleteMatch, this.Identity, FindScope.LevelDept);
                    if (depts.Count > 0) m_Departments = depts; else m_Departments = null;
                }
                return m_Departments;
            }
        }
        /// <summary>
        /// 获取员工的副部门经理集合
        /// </summary>
        public EipUsers ViceManager
        {
            get
            {
                if (m_DeptLeader == null)
                {
                    if (this.m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
                    if (this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
                    {
                        this.m_Conn = new SqlConnection(Configuration.ConnectionString); this.m_Conn.Open();
                    }
                }
                return m_DeptLeader;
            }
        }
        /// <summary>
        /// 获取或设置员工的排序字段
        /// </summary>
        public int Order
        {
            // -1 means no order value. The constructor sets it, and both LoadUser overloads use it
            // when the column is null or empty. Add and Update send the number unchanged.
            get { return this.m_EmpOrder; }
            set { this.m_EmpOrder = value; }
        }
        /// <summary>
        /// 获取或设置员工的编号
        /// </summary>
        public string UserID
        {
            get { return this.m_UserID; }
            set { this.m_UserID = value; }
        }
        /// <summary>
        /// 获取或设置员工的职务名称(职务)
        /// </summary>
        public string Duty
        {
            get { return this.m_EmpDuty; }
            set { this.m_EmpDuty = value; }
        }
        /// <summary>
        /// 获取或设置员工所属机构(或地区)
        /// </summary>
        public string AreaCode
        {
            get { return m_AreaCode; }
            // Update calls m_AreaCode.Equals, so this must not be set to null before Update runs.
            // An empty string is sent as SQL NULL.
            set { this.m_AreaCode = value; ; }
        }
        /// <summary>
        /// 获取或设置员工等级
        /// </summary>
        public string Level
        {
            get { return this.m_EmpLevel; }
            set { this.m_EmpLevel = value; }
        }

        /// <summary>
        /// 获取或设置员工的工号
        /// </summary>
        public string WorkNo
        {
            get { return m_WorkerNo; }
            set { m_WorkerNo = value; }
        }
        /// <summary>
        /// 获取或设置员工的邮箱
        /// </summary>
        public string Mail
        {
            get { return this.m_MailAddr; }
            set { this.m_MailAddr = value; }
        }
        /// <summary>
        /// 获取或设置员工的外部邮箱
        /// </summary>
        public string OutterMail
        {
            get { return this.m_OutterMailAddr; }
            set { this.m_OutterMailAddr = value; }
        }
        /// <summary>
        /// 获取或设置员工的手机
        /// </summary>
        public string Mobile
        {
            get { return this.m_Mobile; }
            set { this.m_Mobile = value; }
        }
        /// <summary>
        /// 获取或设置员工的状态(U_COMMON_BASE.UserStatus定义)
        /// </summary>
        public UserStatus Status
        {
            // Filled only by the DataRowView LoadUser, which defaults it to 4 when the column is
            // null or empty. Add and Update do not send it, and Clone copies it.
            get { return this.m_Status; }
            set { this.m_Status = value; }
        }
        /// <summary>
        /// 获取或设置员工的类型（1 PC员工 2 移动值班信息室员工）
        /// </summary>
        public UserType Type
        {
            // Filled only by the DataRowView LoadUser, which defaults it to 2 when
            // Employee_Type_No is null or empty. Add and Update send EmployeeType rather than this
            // value.
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }

        private string m_EmployeeType;
        /// <summary>
        /// 获取或设置员工类型
        /// </summary>
        public string EmployeeType
        {
            // Loaded from employee_type_no by the reader-based LoadUser. Add sends "" as SQL NULL,
            // but Update passes the string unchanged.
            get { return m_EmployeeType; }
            set { m_EmployeeType = value; }
        }

        /// <summary>
        /// 获取或设置员工的短信号码
        /// </summary>
        public string ShortMobile
        {
            get { return this.m_ShortCode; }
            set { this.m_ShortCode = value; }
        }
        /// <summary>
        /// 获取或设置员工的籍贯
        /// </summary>
        public string Native
        {
            get { return this.m_Native; }
            set { this.m_Native = value; }
        }
        /// <summary>
        /// 获取或设置员工的密码
        /// </summary>
        public string Password
        {
            // Stored and sent as given. Add and Update pass "" as SQL NULL, and the reader-based
            // LoadUser reads it back from the password column.
            get { return this.m_password; }
            set { this.m_password = value; }
        }
        /// <summary>
        /// 获取或设置部门编号
        /// </summary>
        public string DepartmentNo
        {
            get { return m_department_no; }
            set { m_department_no = value; }
        }
        /// <summary>
        /// 获取或设置所在的数据对象
        /// </summary>
        public SqlConnection Connection
        {
            get { return this.m_Conn; }
            // Assigning a connection, even null, also suppresses this object's finalizer, so from
            // then on only an explicit Dispose closes m_Conn. An assigned connection is not opened
            // here. If it is not Open, later database members throw -100002.
            set { this.m_Conn = value; GC.SuppressFinalize(this); }
        }
        /// <summary>
        /// 获取或设置员工所在的部门名称
        /// </summary>
        public string DepartmentName
        {
            get { return m_departMent; }
            set { m_departMent = value; }
        }
        /// <summary>
        /// 获取或设置SQL连接事务对象实例
        /// </summary>
        public SqlTransaction Transaction
        {
            // When set, it has to belong to m_Conn, because Add, Update, Delete and DeleteBatch
            // attach it to commands created on that connection.
            get { return this.m_Tran; }
            set { this.m_Tran = value; }
        }
        /// <summary>
        /// 获取或设置签约日期
        /// </summary>
        public string Sign_Date
        {
            get { return m_sign_date; }
            set { m_sign_date = value; }
        }
        #endregion
        /// <summary>
        /// 获取对象的克隆
        /// </summary>
        /// <returns></returns>
        public EipUser Clone()
        {
            // Copies the scalar fields and shares Connection and Transaction by reference. The
            // caches, Properties, DepartmentName and Native are not copied, so the copy reloads
            // lookups lazily. Because both objects hold the same connection, disposing either one
            // closes it for both. Creating the copy runs the registration check again.
            EipUser user1 = new EipUser();
            user1.Identity = this.Identity;
            user1.IDCode = this.IDCode;
            user1.ID = this.ID;
            user1.UserID = this.UserID;
            user1.Fax = Fax;
            user1.EmployeeDate = EmployeeDate;
            user1.Duty = Duty;
            user1.DepartmentNo = DepartmentNo;
            user1.Birthday = Birthday;
            user1.Address = Address;
            user1.Password = this.m_password;
            user1.Sign_Date = this.m_sign_date;
            user1.Level = Level;
            user1.LoginName = LoginName;
            user1.Mail = Mail;
            user1.Order = Order;
            user1.OutterMail = OutterMail;
            user1.Remark = Remark;
            user1.EmployeeType = EmployeeType;
            user1.ShortMobile = ShortMobile;
            user1.Mobile = Mobile;
            user1.Telephone = Telephone;
            user1.Status = Status;
            user1.Type = Type;
            user1.UserName = UserName;
            user1.Transaction = Transaction;
            user1.Connection = Connection;
            user1.WorkNo = WorkNo;
            user1.employee_department = employee_department;
            user1.employee_duty = employee_duty;
            user1.AreaCode = AreaCode;
            user1.Connection = Connection;
            return user1;
        }
        /// <summary>
        /// Calls Dispose during finalization, unless a Connection assignment suppressed
        /// finalization for this object.
        /// </summary>
        ~EipUser()
        {
            Dispose();
        }
        /// <summary>
        /// 添加当前员工的数据到数据对象中
        /// </summary>
        public override void Add()
        {
            if (this.m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
            if (this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                this.m_Conn = new SqlConnection(Configuration.ConnectionString);
                this.m_Conn.Open();
            }
            if (this.m_Conn.State != ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");
            // Only UserName is required here. LoginName is sent as it is, and the remaining
            // strings follow the empty-to-NULL rule below.
            if (this.UserName == null || this.UserName.Equals("")) throw new OrgnizeException(-100005, "员工基本属性没有设置(登陆名、唯一编号、部门编号、用户名称)", "EipUser.Add()");
            try
            {
                SqlCommand CmdOper = new SqlCommand();
                CmdOper.Connection = this.m_Conn;
                CmdOper.CommandText = "eip_united_employeeInsProc";
                CmdOper.CommandType = CommandType.StoredProcedure;
                if (this.m_Tran != null) CmdOper.Transaction = m_Tran;
                // Pattern for the optional columns: a null or "" value becomes SqlString.Null, so
                // the procedure receives NULL rather than an empty string. Example: Mobile ""
                // gives @mobile NULL, while Mobile "139" is sent as '139'.
                CmdOper.Parameters.AddWithValue("@employee_no", (m_UserID != null && !m_UserID.Equals("")) ? (SqlString)m_UserID : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@login_name", LoginName);
                CmdOper.Parameters.AddWithValue("@employee_name", UserName);
                CmdOper.Parameters.AddWithValue("@mail", (m_MailAddr != null && !m_MailAddr.Equals("")) ? (SqlString)m_MailAddr : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@outter_mail", (m_OutterMailAddr != null && !m_OutterMailAddr.Equals("")) ? (SqlString)m_OutterMailAddr : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_duty", (m_EmpDuty != null && !m_EmpDuty.Equals("")) ? (SqlString)m_EmpDuty : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_level", (m_EmpLevel != null && !m_EmpLevel.Equals("")) ? (SqlString)m_EmpLevel : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_order", m_EmpOrder);
                CmdOper.Parameters.AddWithValue("@mobile", (m_Mobile != null && !m_Mobile.Equals("")) ? (SqlString)m_Mobile : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_type_no", (m_EmployeeType != null && !m_EmployeeType.Equals("")) ? (SqlString)m_EmployeeType : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_id_code", (m_UserIDCode != null && !m_UserIDCode.Equals("")) ? (SqlString)m_UserIDCode : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@birthday", (m_Birthday != null && !m_Birthday.Equals("")) ? (SqlString)m_Birthday : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employ_date", (m_EmployeeDate != null && !m_EmployeeDate.Equals("")) ? (SqlString)m_EmployeeDate : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@sign_date", (m_sign_date != null && !m_sign_date.Equals("")) ? (SqlString)m_sign_date : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@tel", (m_Telphone != null && !m_Telphone.Equals("")) ? (SqlString)m_Telphone : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@fax", (Fax != null && !Fax.Equals("")) ? (SqlString)Fax : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@address", (Address != null && !Address.Equals("")) ? (SqlString)Address : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@native", (Native != null && !Native.Equals("")) ? (SqlString)Native : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@password", (Password != null && !Password.Equals("")) ? (SqlString)Password : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@department_no", (DepartmentNo != null && !DepartmentNo.Equals("")) ? (SqlString)DepartmentNo : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@remark", (m_Remark != null && !m_Remark.Equals("")) ? (SqlString)m_Remark : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_empduty", (m_employee_duty != null && !m_employee_duty.Equals("")) ? (SqlString)m_employee_duty : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_department", (m_employee_department != null && !m_employee_department.Equals("")) ? (SqlString)m_employee_department : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@ue_id", SqlDbType.Int);
                // @ue_id is marked as output. After the procedure runs, its value is parsed into
                // Identity, so the new user can be updated or deleted by key without being
                // reloaded.
                CmdOper.Parameters["@ue_id"].Direction = ParameterDirection.Output;
                CmdOper.ExecuteNonQuery();
                if (CmdOper.Parameters["@ue_id"].Value != null)
                    Identity = int.Parse(CmdOper.Parameters["@ue_id"].Value.ToString());
            }
            catch (Exception e)
            {
                // Any failure, including an error raised by the procedure, is rethrown as -100003
                // with the inner message. base.Add below runs only when the insert succeeded.
                throw new OrgnizeException(-100003, "新增用户失败." + e.Message);
            }
            base.Add();
        }
        /// <summary>
        /// 删除员工，如果存在关联将抛出异常
        /// </summary>
        public override void Delete()
        {
            if (m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
            if (m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                this.m_Conn = new SqlConnection(Configuration.ConnectionString);
                this.m_Conn.Open();
            }
            if (m_Conn.State != ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");
            // Only -1 is rejected. That is the value LoadUser assigns when ue_id was null in the
            // row.
            if (Identity == -1) throw new OrgnizeException(-100005, "员工基本属性没有设置(唯一编号)", "EipUser.Delete()");
            try
            {
                // Deletes by ue_id through eip_united_employeeDelProc. Failures, including ones
                // raised by the procedure, become -100040.
                SqlCommand CmdOper = new SqlCommand("eip_united_employeeDelProc", this.m_Conn);
                CmdOper.CommandType = CommandType.StoredProcedure;
                if (this.m_Tran != null) CmdOper.Transaction = m_Tran;
                CmdOper.Parameters.AddWithValue("@ue_id", Identity);
                CmdOper.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw new OrgnizeException(-100040, "删除用户失败." + e.Message);
            }
        }
        /// <summary>
        /// 修改当前员工的数据到数据对象中
        /// </summary>
        public override void Update()
        {
            if (this.m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
            if (this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                this.m_Conn = new SqlConnection(Configuration.ConnectionString);
                this.m_Conn.Open();
            }
            if (this.m_Conn.State != ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");
            // Update requires both LoginName and UserName to be non-empty before any command is
            // built.
            if (LoginName == null || LoginName.Equals("") || UserName == null || UserName.Equals("")) throw new OrgnizeException(-100005, "员工基本属性没有设置(登陆名、唯一编号、部门编号、用户名称)", "EipUser.Add()");
            try
            {
                SqlCommand CmdOper = new SqlCommand();
                CmdOper.Connection = this.m_Conn;
                CmdOper.CommandText = "eip_united_employeeUpdProc";
                CmdOper.CommandType = CommandType.StoredProcedure;
                if (this.m_Tran != null) CmdOper.Transaction = m_Tran;
                CmdOper.Parameters.AddWithValue("@ue_id", Identity);
                // Unlike Add, employee_no and employee_type_no are sent without the empty-to-NULL
                // conversion. Update also sends area_code, which Add does not, and leaves out
                // remark, which Add sends.
                CmdOper.Parameters.AddWithValue("@employee_no", UserID);
                CmdOper.Parameters.AddWithValue("@login_name", LoginName);
                CmdOper.Parameters.AddWithValue("@employee_name", UserName);
                CmdOper.Parameters.AddWithValue("@mail", (m_MailAddr != null && !m_MailAddr.Equals("")) ? (SqlString)m_MailAddr : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@outter_mail", (m_OutterMailAddr != null && !m_OutterMailAddr.Equals("")) ? (SqlString)m_OutterMailAddr : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_duty", (m_EmpDuty != null && !m_EmpDuty.Equals("")) ? (SqlString)m_EmpDuty : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_level", (m_EmpLevel != null && !m_EmpLevel.Equals("")) ? (SqlString)m_EmpLevel : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_order", m_EmpOrder);
                CmdOper.Parameters.AddWithValue("@mobile", (m_Mobile != null && !m_Mobile.Equals("")) ? (SqlString)m_Mobile : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_type_no", m_EmployeeType);
                if (!m_AreaCode.Equals(""))
                    CmdOper.Parameters.AddWithValue("@area_code", m_AreaCode);
                else
                    CmdOper.Parameters.AddWithValue("@area_code", SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_id_code", (m_UserIDCode != null && !m_UserIDCode.Equals("")) ? (SqlString)m_UserIDCode : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@birthday", (m_Birthday != null && !m_Birthday.Equals("")) ? (SqlString)m_Birthday : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employ_date", (m_EmployeeDate != null && !m_EmployeeDate.Equals("")) ? (SqlString)m_EmployeeDate : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@tel", (m_Telphone != null && !m_Telphone.Equals("")) ? (SqlString)m_Telphone : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@fax", (Fax != null && !Fax.Equals("")) ? (SqlString)Fax : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@address", (Address != null && !Address.Equals("")) ? (SqlString)Address : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@native", (Native != null && !Native.Equals("")) ? (SqlString)Native : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@password", (Password != null && !Password.Equals("")) ? (SqlString)Password : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@department_no", (DepartmentNo != null && !DepartmentNo.Equals("")) ? (SqlString)DepartmentNo : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@sign_date", (m_sign_date != null && !m_sign_date.Equals("")) ? (SqlString)m_sign_date : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_empduty", (m_employee_duty != null && !m_employee_duty.Equals("")) ? (SqlString)m_employee_duty : SqlString.Null);
                CmdOper.Parameters.AddWithValue("@employee_department", (m_employee_department != null && !m_employee_department.Equals("")) ? (SqlString)m_employee_department : SqlString.Null);
                CmdOper.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Errors become -100003, the same code Add uses. base.Update runs only after the
                // procedure succeeded.
                throw new OrgnizeException(-100003, "修改用户失败." + e.Message);
            }
            base.Update();
        }
        /// <summary>
        /// 将员工移动到另一个部门
        /// </summary>
        /// <param name="deptKey">部门的唯一标志，可以为名称、编号 、id</param>
        public override void Move(object deptKey)
        {


        }
        /// <summary>
        /// 员工级别列表
        /// </summary>
        public static string[] UserLevel = new string[]{
																	   "集团公司领导",
																	   "综合部主任",
																	   "集团公司二级经理",
																	   "部门领导(正职)",
																	   "集团公司职能部门员工",
																	   "集团公司生产中心员工",
																	   "分公司领导",
																	   "分公司综合部主任(正职)",
																	   "分公司部门领导",
																	   "分公司一般员工",
																	   "暂无级别"
																   };
        /// <summary>
        /// 获取指定关键字在数据对象中对应的字段名
        /// </summary>
        /// <param name="field">关键字</param>
        /// <returns></returns>
        public static string GetFieldName(UserKeyField field)
        {
            // Returns the view column used for ORDER BY by the ordered FindByKey. Fields without a
            // case, such as GroupID, return "". Example: UserKeyField.Order gives employee_order.
            string str = "";
            switch (field)
            {
                case UserKeyField.Duty:
                    str = "employee_duty";
                    break;
                case UserKeyField.Level:
                    str = "employee_level";
                    break;
                case UserKeyField.Mail:
                    str = "mail";
                    break;
                case UserKeyField.Mobile:
                    str = "mobile";
                    break;
                case UserKeyField.OutterMail:
                    str = "outter_mail";
                    break;
                case UserKeyField.UserID:
                    str = "employee_no";
                    break;
                case UserKeyField.UserName:
                    str = "employee_name";
                    break;
                case UserKeyField.LoginName:
                    str = "login_name";
                    break;
                case UserKeyField.Status:
                    str = "employee_status";
                    break;
                case UserKeyField.Type:
                    str = "employee_type_No";
                    break;
                case UserKeyField.DepartmentNo:
                    str = "department_no";
                    break;
                case UserKeyField.Order:
                    str = "employee_order";
                    break;
                case UserKeyField.ID:
                    str = "ue_id";
                    break;
            }
            return str;
        }
        /// <summary>
        /// 获取指定的关键字所对应个查找命令，根据查找方式确定条件，是完全匹配(=)还是部分匹配(like)
        /// </summary>
        /// <param name="field">关键字</param>
        /// <param name="fType">查找方式，U_COMMON_BASE.FindType定义</param>
        /// <param name="bIsCount">true 统计匹配数量 false 搜索匹配列表</param>
        /// <returns></returns>
        private static string GetCommandText(UserKeyField field, FindType fType, bool bIsCount, bool ShowAll)
        {
            // Builds SELECT * or SELECT COUNT(*) text with a single @KeyValue placeholder, which
            // the caller binds. CompleteMatch gives =, and any other FindType gives like. Example:
            // Mail with InCompleteMatch and bIsCount false gives select * from
            // EIP_United_Employee_view where Mail like @KeyValue.
            string strSql;
            if (!bIsCount)
                strSql = "select * from EIP_United_Employee_view where ";
            else
                strSql = "select count(*) from EIP_United_Employee_view where ";
            switch (field)
            {
                case UserKeyField.Duty:
                    if (fType.Equals(FindType.CompleteMatch))
                        strSql += "Employee_Duty = @KeyValue";
                    else
                        strSql += "Employee_Duty like @KeyValue";
                    break;
                case UserKeyField.Level:
                    if (fType.Equals(FindType.CompleteMatch))
                        strSql += "Employee_Level = @KeyValue";
                    else
                        strSql += "Employee_Level like @KeyValue";
                    break;
                case UserKeyField.Mail:
                    if (fType.Equals(FindType.CompleteMatch))
                        strSql += "Mail = @KeyValue";
                    else
                        strSql += "Mail like @KeyValue";
                    break;
                case UserKeyField.Mobile:
                    if (fType.Equals(FindType.CompleteMatch))
                        strSql += "Mobile = @KeyValue";
                    else
                        strSql += "Mobile like @KeyValue";
                    break;
                case UserKeyField.OutterMail:
                    if (fType.Equals(FindType.CompleteMatch))
                        strSql += "Outter_Mail = @KeyValue";
                    else
                        strSql += "Outter_Mail like @KeyValue";
                    break;
                case UserKeyField.UserID:
                    if (fType.Equals(FindType.CompleteMatch))
                        strSql += "Employee_No = @KeyValue";
                    else
                        strSql += "Employee_No like @KeyValue";
                    break;
                case UserKeyField.ID:
                    if (fType.Equals(FindType.CompleteMatch))
                        strSql += "ue_id = @KeyValue";
                    else
                        strSql += "ue_id like @KeyValue";
                    break;
                case UserKeyField.UserName:
                    if (fType.Equals(FindType.CompleteMatch))
                        strSql += "Employee_Name = @KeyValue";
                    else
                        strSql += "Employee_Name like @KeyValue";
                    break;
                case UserKeyField.LoginName:
                    if (fType.Equals(FindType.CompleteMatch))
                        strSql += "login_name = @KeyValue";
                    else
                        strSql += "login_name like @KeyValue";
                    break;
                // Type, Status, Order, DepartmentNo and GroupID always compare with =, whatever
                // fType is.
                case UserKeyField.Type:
                    strSql += "Employee_Type_No = @KeyValue";
                    break;
                case UserKeyField.Status:
                    strSql += "Employee_Status = @KeyValue";
                    break;
                case UserKeyField.Order:
                    strSql += "Employee_Order = @KeyValue";
                    break;
                case UserKeyField.DepartmentNo:
                    strSql += "  Department_No = @KeyValue";
                    break;
                case UserKeyField.GroupID:
                    // Matches employees listed in eip_united_group_emp for the static group number
                    // passed as @KeyValue.
                    strSql += "ue_id in (select ue_id from eip_united_group_emp where static_group_no = @KeyValue)";
                    break;
            }
            // When ShowAll is true, only rows with employee_status = 1 are kept. The
            // three-argument overload below passes false, so FindByKey and HasFindTotal return
            // rows of every status.
            if (ShowAll) strSql += " and employee_status = 1";
            return strSql;
        }

        private static string GetCommandText(UserKeyField field, FindType fType, bool bIsCount)
        {
            return GetCommandText(field, fType, bIsCount, false);
        }
        /// <summary>
        /// 根据SQL子句查找员工实例
        /// </summary>
        /// <param name="Clause">SQL条件子句</param>
        /// <returns>EipUsers </returns>
        public static EipUsers FindByClause(string Clause)
        {
            // Opens a private connection and delegates to FindByClause(conn, Clause). The
            // connection is closed on both the success path and the error path. Open failures
            // become -100000 and query failures -100006.
            EipUsers users = null;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByID()");
            }
            try
            {
                users = EipUser.FindByClause(conn, Clause);
            }
            catch (Exception e)
            {
                conn.Close();
                throw new OrgnizeException(-100006, "根据员工的条件查找员工错误." + e.Message, "FindByClause(" + Clause + ")");
            }
            conn.Close();
            return users;
        }
        /// <summary>
        /// 根据SQL子句查找员工实例
        /// </summary>
        /// <param name="Clause">SQL条件子句</param>
        /// <param name="props">返回的员工数据中只包含指定的属性名称列表，如果为null，则返回员工的所有属性</param>
        /// <returns>EipUsers </returns>
        public static EipUsers FindByClause(string Clause, Properties props)
        {
            // Same flow as the overload above, but props is passed through so each user's
            // Properties holds the listed columns.
            EipUsers users = null;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByID()");
            }
            try
            {
                users = EipUser.FindByClause(conn, Clause, props);
            }
            catch (Exception e)
            {
                conn.Close();
                throw new OrgnizeException(-100006, "根据员工的条件查找员工错误." + e.Message, "FindByClause(" + Clause + ",Properties)");
            }
            conn.Close();
            return users;
        }
        /// <summary>
        /// 根据SQL子句查找员工实例
        /// </summary>
        /// <param name="conn">数据库连接</param>
        /// <param name="Clause">SQL条件子句</param>
        /// <returns>EipUsers </returns>
        public static EipUsers FindByClause(SqlConnection conn, string Clause)
        {
            // Passes null props, so loaded users have Properties left null.
            EipUsers users = EipUser.FindByClause(conn, Clause, null);
            return users;
        }
        /// <summary>
        /// 加载员工对象的一行数据
        /// </summary>
        /// <param name="sr">包含员工对象数据表记录的结果集</param>
        /// <param name="props">返回的结果是只包含该列表中的员工属性，为null时，返回员工的所有属性</param>
        /// <returns>返回员工对象</returns>
        public static EipUser LoadUser(SqlDataReader sr, Properties props)
        {
            // Every column read here has to exist in the result set, or the reader indexer throws.
            // DBNull becomes "" for strings and -1 for Order and Identity. Status and Type are not
            // read, so they keep their default enum values.
            EipUser user = new EipUser();
            user.UserID = sr["employee_no"] != System.DBNull.Value ? sr["employee_no"].ToString() : "";
            // ue_id is read twice: as a string into the base class's ID and, further down, parsed
            // into Identity.
            user.ID = sr["ue_id"] != System.DBNull.Value ? sr["ue_id"].ToString() : "";
            user.UserName = sr["Employee_Name"] != System.DBNull.Value ? sr["Employee_Name"].ToString() : "";
            user.LoginName = sr["login_name"] != System.DBNull.Value ? sr["login_name"].ToString() : "";
            user.Level = sr["Employee_Level"] != System.DBNull.Value ? sr["Employee_Level"].ToString() : "";
            user.Duty = sr["Employee_Duty"] != System.DBNull.Value ? sr["Employee_Duty"].ToString() : "";
            user.EmployeeType = sr["employee_type_no"] != System.DBNull.Value ? sr["employee_type_no"].ToString() : "";
            user.Mobile = sr["Mobile"] != System.DBNull.Value ? sr["Mobile"].ToString() : "";
            user.Mail = sr["Mail"] != System.DBNull.Value ? sr["Mail"].ToString() : "";
            // Order is parsed only when the column is neither DBNull nor "". A non-numeric value
            // makes int.Parse throw, which the calling finder wraps.
            user.Order = !(sr["Employee_Order"] == System.DBNull.Value || sr["Employee_Order"].ToString().Equals("")) ? int.Parse(sr["Employee_Order"].ToString()) : -1;
            user.OutterMail = sr["Outter_Mail"] != System.DBNull.Value ? sr["Outter_Mail"].ToString() : "";
            user.Native = sr["native"] != System.DBNull.Value ? sr["native"].ToString() : "";
            user.Password = sr["password"] != System.DBNull.Value ? sr["password"].ToString() : "";
            user.Identity = sr["ue_id"] != System.DBNull.Value ? int.Parse(sr["ue_id"].ToString()) : -1;
            user.IDCode = sr["Employee_ID_code"] != System.DBNull.Value ? sr["Employee_ID_code"].ToString() : "";
            user.Birthday = sr["Birthday"] != System.DBNull.Value ? sr["Birthday"].ToString() : "";
            user.EmployeeDate = sr["Employ_Date"] != System.DBNull.Value ? sr["Employ_Date"].ToString() : "";
            user.Telephone = sr["Tel"] != System.DBNull.Value ? sr["Tel"].ToString() : "";
            user.Fax = sr["fax"] != System.DBNull.Value ? sr["fax"].ToString() : "";
            user.Remark = sr["remark"] != System.DBNull.Value ? sr["remark"].ToString() : "";
            user.Address = sr["address"] != System.DBNull.Value ? sr["address"].ToString() : "";
            user.Sign_Date = sr["sign_date"] != System.DBNull.Value ? sr["sign_date"].ToString() : "";
            user.DepartmentNo = sr["department_no"] != System.DBNull.Value ? sr["department_no"].ToString() : "";
            user.DepartmentName = sr["department_name"] != System.DBNull.Value ? sr["department_name"].ToString() : "";
            user.AreaCode = sr["area_code"] != System.DBNull.Value ? sr["area_code"].ToString() : "";
            // props is cloned into Properties, and each listed name is then read as a column of
            // the same row. Example: props holding mobile sets Properties["mobile"] to that row's
            // mobile or to "".
            if (props != null && props.Length > 0)
            {
                user.Properties = props.Clone();
                foreach (string str1 in props)
                {
                    user.Properties[str1] = sr[str1] != System.DBNull.Value ? sr[str1].ToString() : "";
                }
            }
            return user;
        }
        /// <summary>
        /// 根据SQL子句查找员工实例
        /// </summary>
        /// <param name="conn">数据库连接</param>
        /// <param name="Clause">SQL条件子句</param>
        /// <param name="props">返回的员工数据中只包含指定的属性名称列表，如果为null，则返回员工的所有属性</param>
        /// <returns>EipUsers </returns>
        public static EipUsers FindByClause(SqlConnection conn, string Clause, Properties props)
        {
            // Clause is appended as raw SQL after employee_status = 1 and, so callers quote and
            // escape values themselves, as CompanyLeader does. A null or "" clause returns every
            // row with status 1. Example: area_code = 'A1' gives ... where employee_status = 1 and
            // area_code = 'A1'.
            string strSql = "";
            if ((Clause != null && !Clause.Equals("")))
                strSql = "select * from EIP_United_Employee_view where employee_status = 1 and " + Clause;
            else strSql = "select * from EIP_United_Employee_view where employee_status = 1";
            EipUsers users = new EipUsers();
            try
            {
                SqlCommand CmdOper = new SqlCommand(strSql, conn);
                // Each row becomes a new EipUser through the reader LoadUser. The reader is closed
                // only on the success path, and the connection belongs to the caller and is left
                // open.
                SqlDataReader rSr = CmdOper.ExecuteReader();
                while (rSr.Read())
                {
                    users.Add(LoadUser(rSr, props));
                }
                rSr.Close();
            }
            catch (Exception e)
            {
                throw new OrgnizeException(-100006, "根据员工编号查找员工错误." + e.Message, "FindByClause(conn," + Clause + ",Properties)");
            }
            return users;
        }
        /// <summary>
        /// Instance wrapper over the static FindByID(string). It uses neither this object's
        /// connection nor its fields.
        /// </summary>
        public EipUser FindByEmployeeID(string id)
        {
            return EipUser.FindByID(id);
        }
        /// <summary>
        /// 根据员工的UE_ID查找员工实例
        /// </summary>
        /// <param name="id">emploeeID 员工编号</param>
        /// <returns>返回员工实例</returns>
        public static EipUser FindByID(string id)
        {
            EipUser user = null;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByID()");
            }
            try
            {
                // FindByID(id, null) opens and closes a connection of its own. Its errors are
                // rewrapped here as -100006.
                user = FindByID(id, null);
            }
            catch (Exception e)
            {
                conn.Close();
                throw new OrgnizeException(-100006, "根据员工编号查找员工错误." + e.Message, "FindByID");
            }
            conn.Close();
            return user;
        }
        /// <summary>
        /// 根据员工的UE_ID查找员工实例
        /// </summary>
        /// <param name="id">emploeeID 员工编号</param>
        /// <returns>返回员工实例</returns>
        public static EipUser FindByID(string id, Properties props)
        {
            EipUser user = null;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByID(" + id + ",props");
            }
            try
            {
                // Matches ue_id exactly through a parameter and without the employee_status
                // filter. It returns null when no row matches and loads only the first row
                // otherwise.
                SqlCommand CmdOper = new SqlCommand("select * from eip_united_employee_view where ue_id = @id", conn);
                CmdOper.Parameters.AddWithValue("@id", id);
                SqlDataReader rSr = CmdOper.ExecuteReader();
                if (rSr.Read())
                {
                    user = EipUser.LoadUser(rSr, props);
                }
                rSr.Close();
            }
            catch (Exception e)
            {
                conn.Close();
                throw new OrgnizeException(-100006, "根据员工编号查找员工错误." + e.Message, "FindByID(" + id + ",props");
            }
            conn.Close();
            return user;
        }
        /// <summary>
        /// 根据员工关键字查找员工对象集合，查找方式是完全匹配
        /// </summary>
        /// <param name="field">查找的关键字U_COMMON_BASE.UserKeyField</param>
        /// <param name="keyValue">查找的值</param>
        /// <returns>EipUsers:多个EipUser员工实例</returns>
        public static EipUsers FindByKey(UserKeyField field, object keyValue)
        {
            // Exact-match shortcut that opens and closes its own connection through the
            // three-argument overload.
            return FindByKey(field, keyValue, FindType.CompleteMatch);
        }
        public static EipUsers FindByKey(SqlConnection conn, UserKeyField field, object keyValue)
        {
            return FindByKey(conn, field, keyValue, FindType.CompleteMatch);
        }
        /// <summary>
        /// 根据员工关键字查找员工对象集合，并指定搜索的方式
        /// </summary>
        /// <param name="field">查找的关键字 U_COMMON_BASE.EipUsers.UserKeyField</param>
        /// <param name="keyValue">查找的值</param>
        /// <param name="fType">查找的方式 U_COMMON_BASE.FindType</param>
        /// <returns>多个员工实例</returns>
        public static EipUsers FindByKey(UserKeyField field, object keyValue, FindType fType)
        {
            EipUsers users = null;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByID()");
            }
            try
            {
                // Opens a private connection, delegates to the connection overload and closes the
                // connection on both paths. Errors become -100007.
                users = EipUser.FindByKey(conn, field, keyValue, fType);
            }
            catch (Exception e)
            {
                conn.Close();
                throw new OrgnizeException(-100007, "根据员工关键字查找员工错误." + e.Message, "FindByID");
            }
            conn.Close();
            return users;
        }
        /// <summary>
        /// 根据员工关键字查找员工对象集合，并指定搜索的方式
        /// </summary>
        /// <param name="field">查找的关键字 U_COMMON_BASE.UserKeyField</param>
        /// <param name="keyValue">查找的值</param>
        /// <param name="fType">查找的方式 U_COMMON_BASE.FindType</param>
        /// <returns>多个员工实例</returns>
        public static EipUsers FindByKey(UserKeyField field, object keyValue, FindType fType, Properties props)
        {
            EipUsers users = null;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByID()");
            }
            try
            {
                // Same as the overload above, but props is passed through so Properties holds the
                // listed columns.
                users = EipUser.FindByKey(conn, field, keyValue, fType, props);
            }
            catch (Exception e)
            {
                conn.Close();
                throw new OrgnizeException(-100007, "根据员工关键字查找员工错误." + e.Message, "FindByID");
            }
            conn.Close();
            return users;
        }
        /// <summary>
        /// 根据员工关键字查找员工对象集合，并指定搜索的方式
        /// </summary>
        /// <param name="field">查找的关键字 U_COMMON_BASE.UserKeyField</param>
        /// <param name="keyValue">查找的值</param>
        /// <param name="fType">查找的方式 U_COMMON_BASE.FindType</param>
        /// <returns>多个员工实例</returns>
        public static EipUsers FindByKey(SqlConnection conn, UserKeyField field, object keyValue, FindType fType)
        {
            return FindByKey(conn, field, keyValue, fType, null);
        }
        /// <summary>
        /// 根据员工关键字查找员工对象集合，并指定搜索的方式
        /// </summary>
        /// <param name="field">查找的关键字 EipUsers.UserKeyField</param>
        /// <param name="keyValue">查找的值</param>
        /// <param name="fType">查找的方式 U_COMMON_BASE.FindType</param>
        /// <returns>多个员工实例</returns>
        public static EipUsers FindByKey(SqlConnection conn, UserKeyField field, object keyValue, FindType fType, Properties props)
        {
            // Core keyed search. No employee_status filter is added, unlike FindByClause.
            string strSql = GetCommandText(field, fType, false);
            EipUsers users = new EipUsers();
            try
            {
                SqlCommand CmdOper = new SqlCommand(strSql, conn);
                if (keyValue != null && field.Equals(UserKeyField.LoginName))
                {
                    // For LoginName the value is reduced with Utility.GetLoginNameFromDN before
                    // binding, so it has to be a string.
                    keyValue = Utility.Utility.GetLoginNameFromDN((string)keyValue);
                }
                // Only string values get wildcards, and only for InCompleteMatch. Example: zhang
                // becomes %zhang%, so like matches it anywhere in the column. An int key is bound
                // unchanged.
                if (keyValue != null && keyValue.GetType().Name.ToLower().Equals("string") && fType.Equals(FindType.InCompleteMatch)) keyValue = "%" + keyValue + "%";
                CmdOper.Parameters.AddWithValue("@KeyValue", keyValue);
                SqlDataReader rSr = CmdOper.ExecuteReader();
                while (rSr.Read())
                {
                    users.Add(LoadUser(rSr, props));
                }
                rSr.Close();
            }
            catch (Exception e)
            {
                // The caller's connection is not closed here on either path. Errors are wrapped as
                // -100007 with the key value in the context text.
                throw new OrgnizeException(-100007, "根据员工关键字查找员工错误." + e.Message, "FindByKey(SqlConnection,UserKeyField," + keyValue.ToString() + ",FindType,Properties");
            }
            return users;
        }
        /// <summary>
        /// 根据员工关键字查找员工对象集合，并指定搜索的方式
        /// </summary>
        /// <param name="field">查找的关键字 EipUsers.UserKeyField</param>
        /// <param name="keyValue">查找的值</param>
        /// <param name="fType">查找的方式 U_COMMON_BASE.FindType</param>
        /// <returns>多个员工实例</returns>
        public static EipUsers FindByKey(UserKeyField field, object keyValue, FindType fType, UserKeyField orderfield, OrderType ordertype)
        {
            EipUsers users = null;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByKey()");
            }
            try
            {
                // Opens a private connection for the ordered search and closes it on both paths.
                users = FindByKey(conn, field, keyValue, fType, orderfield, ordertype);
            }
            catch (Exception e)
            {
                conn.Close();
                throw new OrgnizeException(-100007, "根据员工关键字查找员工错误." + e.Message, "FindByKey(field," + keyValue.ToString() + "," + orderfield.ToString() + "," + ordertype.ToString());
            }
            conn.Close();
            return users;
        }
        /// <summary>
        /// 根据员工关键字查找员工对象集合，并指定搜索的方式
        /// </summary>
        /// <param name="field">查找的关键字 EipUsers.UserKeyField</param>
        /// <param name="keyValue">查找的值</param>
        /// <param name="fType">查找的方式 U_COMMON_BASE.FindType</param>
        /// <returns>多个员工实例</returns>
        public static EipUsers FindByKey(SqlConnection conn, UserKeyField field, object keyValue, FindType fType, UserKeyField orderfield, OrderType ordertype)
        {
            return FindByKey(conn, field, keyValue, fType, orderfield, ordertype, null);
        }
        /// <summary>
        /// 根据员工关键字查找员工对象集合，并指定搜索的方式
        /// </summary>
        /// <param name="field">查找的关键字 EipUsers.UserKeyField</param>
        /// <param name="keyValue">查找的值</param>
        /// <param name="fType">查找的方式 U_COMMON_BASE.FindType</param>
        /// <returns>多个员工实例</returns>
        public static EipUsers FindByKey(SqlConnection conn, UserKeyField field, object keyValue, FindType fType, UserKeyField orderfield, OrderType ordertype, Properties props)
        {
            string strSql = GetCommandText(field, fType, false);
            // Appends ORDER BY on GetFieldName(orderfield). DESC gives DESC, and every other
            // OrderType gives ASC. Example: orderfield UserName with DESC gives ... Order by
            // employee_name DESC.
            strSql += " Order by " + GetFieldName(orderfield) + " " + (ordertype == OrderType.DESC ? "DESC" : "ASC");
            EipUsers users = new EipUsers();
            try
            {
                SqlCommand CmdOper = new SqlCommand(strSql, conn);
                // Same LoginName conversion and wildcard rule as the unordered core search,
                // applied after the ORDER BY text is built.
                if (keyValue != null && field.Equals(UserKeyField.LoginName))
                {
                    keyValue = Utility.Utility.GetLoginNameFromDN((string)keyValue);
                }
                if (keyValue != null && keyValue.GetType().Name.ToLower().Equals("string") && fType.Equals(FindType.InCompleteMatch)) keyValue = "%" + keyValue + "%";
                CmdOper.Parameters.AddWithValue("@KeyValue", keyValue);
                SqlDataReader rSr = CmdOper.ExecuteReader();
                while (rSr.Read())
                {
                    users.Add(LoadUser(rSr, props));
                }
                rSr.Close();
            }
            catch (Exception e)
            {
                throw new OrgnizeException(-100007, "根据员工关键字查找员工错误." + e.Message, "FindByKey(conn,field," + keyValue.ToString() + "," + fType.ToString() + "," + orderfield.ToString() + ",ordertype,props");
            }
            return users;
        }
        /// <summary>
        /// 根据指定的关键字查找员工实例
        /// </summary>
        /// <param name="field">关键字</param>
        /// <param name="keyValue">关键字的值</param>
        /// <param name="start">起始下标</param>
        /// <param name="count">数量</param>
        /// <returns>返回员工实例</returns>
        public static EipUsers FindByKey(UserKeyField field, object keyValue, int start, int count)
        {
            // Exact match with paging. start is the zero-based first record, and count is the
            // maximum number of records returned.
            EipUsers users = EipUser.FindByKey(field, keyValue, FindType.CompleteMatch, start, count);
            return users;
        }
        /// <summary>
        /// 统计关键字匹配的员工总数
        /// </summary>
        /// <param name="field">关键字</param>
        /// <param name="keyValue">关键字值</param>
        /// <param name="fType">查找的方式 U_COMMON_BASE.FindType</param>
        /// <returns>匹配的数量</returns>
        public static int HasFindTotal(UserKeyField field, object keyValue, FindType fType)
        {
            int total = 0;
            // Runs the COUNT form of the same WHERE text, with the same LoginName and wildcard
            // handling. It returns the first column of the single row, or 0 when no row is read.
            string strSql = GetCommandText(field, fType, true);
            EipUsers users = new EipUsers();
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByID()");
            }
            try
            {
                SqlCommand CmdOper = new SqlCommand(strSql, conn);
                if (field.Equals(UserKeyField.LoginName))
                {
                    keyValue = Utility.Utility.GetLoginNameFromDN((string)keyValue);
                }
                if (keyValue.GetType().Name.ToLower().Equals("string") && fType.Equals(FindType.InCompleteMatch)) keyValue = "%" + keyValue + "%";
                CmdOper.Parameters.AddWithValue("@KeyValue", keyValue);
                SqlDataReader rSr = CmdOper.ExecuteReader();
                // COUNT returns one row, so total is parsed from its first column.
                if (rSr.Read()) total = int.Parse(rSr[0].ToString());
                rSr.Close();
            }
            catch (Exception e)
            {
                conn.Close();
                throw new OrgnizeException(-100007, "根据员工的关键字查找员工错误." + e.Message, "FindByID");
            }
            conn.Close();
            return total;
        }
        /// <summary>
        /// 根据指定的关键字查找员工实例
        /// </summary>
        /// <param name="field">关键字</param>
        /// <param name="keyValue">关键字的值</param>
        /// <param name="fType">查找的方式 U_COMMON_BASE.FindType</param>
        /// <param name="start">起始下标</param>
        /// <param name="count">数量</param>
        /// <returns>返回员工实例</returns>
        public static EipUsers FindByKey(UserKeyField field, object keyValue, FindType fType, int start, int count)
        {
            string strSql = GetCommandText(field, fType, false);
            EipUsers users = null;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByID()");
            }
            try
            {
                // Opens a private connection for the paged query and closes it on both paths.
                // Errors become -100007.
                users = EipUser.FindByKey(conn, field, keyValue, fType, start, count);
            }
            catch (Exception e)
            {
                conn.Close();
                throw new OrgnizeException(-100007, "根据员工的关键字查找员工错误." + e.Message, "FindByID");
            }
            conn.Close();
            return users;
        }
        /// <summary>
        /// 根据指定的关键字查找员工实例
        /// </summary>
        /// <param name="field">关键字</param>
        /// <param name="keyValue">关键字的值</param>
        /// <param name="fType">查找的方式 U_COMMON_BASE.FindType</param>
        /// <param name="start">起始下标</param>
        /// <param name="count">数量</param>
        /// <returns>返回员工实例</returns>
        public static EipUsers FindByKey(UserKeyField field, object keyValue, FindType fType, int start, int count, Properties props)
        {
            // Runs the same registration check as the constructor before any database work. A
            // failed check throws -100000.
            larkReg.enCodeClass en = new larkReg.enCodeClass();
            larkLic.LicClass Lc = new larkLic.LicClass();
            bool isReg = false;
            string Mac_addr = en.DriveSerial();
            object Mac = Mac_addr;
            Mac_addr = en.enCodeValue(ref Mac);
            isReg = Lc.IsReg();
            Lc = null;
            en = null;
            if (isReg != true) throw new OrgnizeException(-100000, "系统未注册!请你与系统提供商取得联系获取试用注册码或正式注册码!你的系统硬件号码为:<font color=red>" + Mac_addr.ToString() + "</font><br>联系人：李先生&nbsp;&nbsp;&nbsp;&nbsp;联系电话：13800000000!", "FindByID()");
            string strSql = GetCommandText(field, fType, false);
            EipUsers users = null;
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByID()");
            }
            try
            {
                // Delegates to the paged connection overload, which builds and binds its own
                // command.
                users = EipUser.FindByKey(conn, field, keyValue, fType, start, count, props);
            }
            catch (Exception e)
            {
                conn.Close();
                throw new OrgnizeException(-100007, "根据员工的关键字查找员工错误." + e.Message, "FindByID");
            }
            conn.Close();
            return users;
        }
        /// <summary>
        /// 根据指定的关键字查找员工实例
        /// </summary>
        /// <param name="field">关键字</param>
        /// <param name="keyValue">关键字的值</param>
        /// <param name="fType">查找的条件</param>
        /// <param name="start">记录起始下标</param>
        /// <param name="count">返回的数量</param>
        /// <returns>返回员工实例</returns>
        public static EipUsers FindByKey(SqlConnection conn, UserKeyField field, object keyValue, FindType fType, int start, int count)
        {
            return FindByKey(conn, field, keyValue, fType, start, count, null);
        }
        private static EipUser LoadUser(System.Data.DataRowView drv, Properties props)
        {
            // Used by the paged search. Unlike the reader version, it fills Status and Type. It
            // does not read Native, Password, Fax, Remark, Address, Sign_Date, DepartmentNo or
            // DepartmentName, so those keep the constructor's "".
            EipUser user = new EipUser();
            // ue_id and Employee_No are converted with ToString directly, so a DBNull value gives
            // "".
            user.ID = drv.Row["ue_id"].ToString();
            user.UserID = drv.Row["Employee_No"].ToString();
            user.UserName = drv.Row["Employee_Name"] != System.DBNull.Value ? drv.Row["Employee_Name"].ToString() : "";
            user.LoginName = drv.Row["login_name"] != System.DBNull.Value ? drv.Row["login_name"].ToString() : "";
            user.Level = drv.Row["Employee_Level"] != System.DBNull.Value ? drv.Row["Employee_Level"].ToString() : "";
            user.Duty = drv.Row["Employee_Duty"] != System.DBNull.Value ? drv.Row["Employee_Duty"].ToString() : "";
            // Example: Employee_Status holding 1 gives (UserStatus)1, while null or "" gives
            // (UserStatus)4. Type follows the same pattern with default 2.
            user.Status = (UserStatus)(drv.Row["Employee_Status"] != System.DBNull.Value && !drv.Row["Employee_Status"].ToString().Equals("") ? int.Parse(drv.Row["Employee_Status"].ToString()) : 4);
            user.Type = (UserType)(drv.Row["Employee_Type_No"] != System.DBNull.Value && !drv.Row["Employee_Type_No"].ToString().Equals("") ? int.Parse(drv.Row["Employee_Type_No"].ToString()) : 2);
            user.Mobile = drv.Row["Mobile"] != System.DBNull.Value ? drv.Row["Mobile"].ToString() : "";
            user.Mail = drv.Row["Mail"] != System.DBNull.Value ? drv.Row["Mail"].ToString() : "";
            user.Order = drv.Row["Employee_Order"] != System.DBNull.Value && !drv.Row["Employee_Order"].ToString().Equals("") ? int.Parse(drv.Row["Employee_Order"].ToString()) : -1;
            user.OutterMail = drv.Row["Outter_Mail"] != System.DBNull.Value ? drv.Row["Outter_Mail"].ToString() : "";
            user.AreaCode = drv.Row["area_code"] != System.DBNull.Value ? drv.Row["area_code"].ToString() : "";
            user.Identity = drv.Row["ue_id"] != System.DBNull.Value ? int.Parse(drv.Row["ue_id"].ToString()) : -1;
            user.IDCode = drv.Row["Employee_ID_code"] != System.DBNull.Value ? drv.Row["Employee_ID_code"].ToString() : "";
            user.Birthday = drv.Row["Birthday"] != System.DBNull.Value ? drv.Row["Birthday"].ToString() : "";
            user.EmployeeDate = drv.Row["Employ_Date"] != System.DBNull.Value ? drv.Row["Employ_Date"].ToString() : "";
            user.Telephone = drv.Row["Tel"] != System.DBNull.Value ? drv.Row["Tel"].ToString() : "";
            if (props != null && props.Length > 0)
            {
                user.Properties = props.Clone();
                foreach (string str1 in props)
                {
                    user.Properties[str1] = drv.Row[str1] != System.DBNull.Value ? drv.Row[str1].ToString() : "";
                }
            }
            return user;
        }
        /// <summary>
        /// 根据指定的关键字查找员工实例
        /// </summary>
        /// <param name="field">关键字</param>
        /// <param name="keyValue">关键字的值</param>
        /// <param name="fType">查找的条件</param>
        /// <param name="start">记录起始下标</param>
        /// <param name="count">返回的数量</param>
        /// <returns>返回员工实例</returns>
        public static EipUsers FindByKey(SqlConnection conn, UserKeyField field, object keyValue, FindType fType, int start, int count, Properties props)
        {
            // Same key handling as the unpaged search. Rows are read through
            // SqlDataAdapter.Fill(ds, start, count, ...), which skips the first start records and
            // keeps at most count. Example: start 20 and count 10 give records 20 to 29, counted
            // from zero.
            string strSql = GetCommandText(field, fType, false);
            EipUsers users = new EipUsers();
            try
            {
                SqlCommand CmdOper = new SqlCommand(strSql, conn);
                if (field.Equals(UserKeyField.LoginName))
                {
                    keyValue = Utility.Utility.GetLoginNameFromDN((string)keyValue);
                }
                if (keyValue != null && keyValue.GetType().Name.ToLower().Equals("string") && fType.Equals(FindType.InCompleteMatch)) keyValue = "%" + keyValue + "%";
                CmdOper.Parameters.AddWithValue("@KeyValue", keyValue);
                SqlDataAdapter apter = new SqlDataAdapter(CmdOper);
                System.Data.DataSet ds = new System.Data.DataSet();
                apter.Fill(ds, start, count, "Employee");
                // The text has no ORDER BY, so which records fall in a page depends on the order
                // the view returns.
                System.Data.DataView dv = ds.Tables[0].DefaultView;
                for (int i = 0; i < dv.Count; i++)
                {
                    // Each DataRowView becomes a new EipUser, so every row also runs the
                    // constructor's registration check.
                    users.Add(LoadUser(dv[i], props));
                }
            }
            catch (Exception e)
            {
                throw new OrgnizeException(-100007, "根据员工的关键字查找员工错误." + e.Message, "FindByKey(conn,field," + keyValue.ToString() + "," + fType.ToString() + "," + start.ToString() + "," + count.ToString() + ")");
            }
            return users;
        }
        /// <summary>
        /// 批量删除用户。如果存在关联将抛出异常
        /// </summary>
        /// <param name="ueid">uid</param>
        public void DeleteBatch(string ueid)
        {
            if (this.m_Conn == null && Configuration.ConnectionString.Equals("")) throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
            if (this.m_Conn == null && !Configuration.ConnectionString.Equals(""))
            {
                this.m_Conn = new SqlConnection(Configuration.ConnectionString);
                this.m_Conn.Open();
            }
            if (this.m_Conn.State != ConnectionState.Open) throw new OrgnizeException(-100002, "数据库连接对象没有打开");

            try
            {
                // An empty ueid is rejected inside the try, so it is logged and surfaces as
                // -100025 like any other failure. A null ueid fails at ToString and ends the same
                // way.
                if (ueid == "")
                    throw new Exception("用户id没有赋植");
                SqlCommand CmdOper = new SqlCommand();
                CmdOper.Connection =m_Conn;
                if (this.m_Tran != null) CmdOper.Transaction = m_Tran;
                // The whole ueid string is bound as the single @ueid argument of
                // eip_united_employeeDelBatchProc and passed unchanged.
                CmdOper.CommandText = "exec eip_united_employeeDelBatchProc @ueid";
                CmdOper.Parameters.AddWithValue("@ueid", ueid.ToString());
                CmdOper.CommandType =CommandType.Text;
                CmdOper.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // Both catch blocks log through Log.addErrLog and rethrow -100025, so callers
                // cannot tell a SqlException from other errors.
                Log.addErrLog("删除用户",("[" + e.Source + "]" + e.Message));
                throw new OrgnizeException(-100025, "删除用户失败." + e.Message);
            }
            catch (Exception e)
            {
                Log.addErrLog("删除用户",("[" + e.Source + "]" + e.Message));
                throw new OrgnizeException(-100025, "删除用户失败." + e.Message);
            }
        }

        #region IDisposable 成员

        public void Dispose()
        {
            // Closes and disposes only a connection that is Open. A connection that exists but is
            // closed is left in m_Conn untouched.
            if (m_Conn != null && m_Conn.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    // Any error while closing is swallowed. m_Conn is set to null only when Close
                    // and Dispose both succeeded.
                    this.m_Conn.Close();
                    this.m_Conn.Dispose();
                    this.m_Conn = null;
                }
                catch
                {
                }
                
            }
        }
        #endregion
    }
}
