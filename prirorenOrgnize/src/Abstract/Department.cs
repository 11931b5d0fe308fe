namespace priroren.Orgnize.Abstract
{
    public class Department : IOrgnize
    {
        #region 成员变量定义

        private string m_DepartmentName;

        private int m_DepartmentID;
        
        #endregion

        #region 属性存取

        /// <summary>
        /// 获取/设置 部门名称
        /// </summary>
        public string DepartmentName
        {
            get
            {
                return m_DepartmentName;
            }

            set
            {
                m_DepartmentName = value;
            }
        }

        /// <summary>
        /// 获取/设置 部门ID
        /// </summary>
        public int DepartmentID
        {
            get
            {
                return m_DepartmentID;
            }

            set
            {
                m_DepartmentID = value;
            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// Sets the backing fields so that a new Department reads an empty name, not null, and an
        /// ID of -1 until callers assign them.
        /// </summary>
        public Department()
        {
            m_DepartmentName = "";
            m_DepartmentID = -1;
        }

        #endregion

        #region IOrgnize 成员

        /// <summary>
        /// Satisfies IOrgnize with an empty body; because it is virtual, a derived class can
        /// override it with its own add behaviour.
        /// </summary>
        public virtual void Add()
        {
            
        }

        /// <summary>
        /// Like Add, this does nothing here and is left for subclasses to override.
        /// </summary>
        public virtual void Delete()
        {
            
        }

        /// <summary>
        /// Like Add, this does nothing here and is left for subclasses to override.
        /// </summary>
        public virtual void Update()
        {
            
        }

        #endregion
    }
}
