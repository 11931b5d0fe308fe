/*
 * Adapts organization records to the INode tree interface by wrapping one IOrgnize object, which
 * is an EipUser, an EipDepartment or null. A null wrapped object acts as the root: GetChildren
 * then runs a department lookup and wraps each result in a new DepartmentTree, and each department
 * node in turn wraps its ordered sub-departments. The other methods read key, text, value, level
 * and node kind from the wrapped object, choosing the field by its exact runtime type, so
 * subclasses of these types fall through to the null or default branches. SetProvider writes a
 * static connection string shared by every node.
 */
using priroren.Orgnize.EipUnited;
using priroren.Tree.Node;

namespace priroren.Tree.SqlNode
{
    /// <summary>
    /// ̳̾INode ʵĹʾϵͽṹ
    /// </summary>
    public class DepartmentTree : INode
    {
        #region SqlDepartmentTree 

        /// <summary>
        /// Wrapped record; null marks the root node, and each method treats that case before any
        /// type test.
        /// </summary>
        private priroren.Orgnize.Abstract.IOrgnize m_Orgnize;
        public Orgnize.Abstract.IOrgnize Orgnize
        {
            get { return m_Orgnize; }
            set { m_Orgnize = value; }
        }
        public DepartmentTree()
        {
                
        }
        /// <summary>
        /// ʼ 
        /// </summary>
        public DepartmentTree(Orgnize.Abstract.IOrgnize orgnize)
        {
            this.m_Orgnize = orgnize;
        }

        /// <summary>
        /// A user sits one level below its first department, so a user in a level-4 department
        /// reports 5. Other types, and the root, give -1.
        /// </summary>
        public int CurrentLevel()
        {
            const int result = -1;
            if (this.m_Orgnize == null)
                return result;
            // Matching is by lowercased simple class name rather than by type, so an EipDepartment
            // yields "eipdepartment" and reaches the second case.
            string type = this.m_Orgnize.GetType().Name.ToLower();
            if (null == type)
                return result;
            switch (type)
            {
                case "eipuser":
                    // Assumes the user has at least one department; only the first one is used, so
                    // membership in further departments never changes the level.
                    return (this.m_Orgnize as EipUser).Departments[0].DepartmentLevel + 1;
                case "eipdepartment":
                    return ((EipDepartment)m_Orgnize).DepartmentLevel;
            }
          
            return result;
        }

        /// <summary>
        /// ظòڵǶڵ
        /// </summary>
        /// <returns>ڵǶڵ</returns>
        public int GetChildCount()
        {
            // Only an exact EipDepartment is counted; users, any other type and the empty root all
            // report 0.
            if (this.m_Orgnize == null || !this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
                return 0;
            (this.m_Orgnize as EipDepartment).AutomaticAttribute = true;
            // AutomaticAttribute is turned on before this read and set back to false afterwards,
            // so the department is left with it off.
            int result= (this.m_Orgnize as EipDepartment).Departments.Count;
            (this.m_Orgnize as EipDepartment).AutomaticAttribute = false;
            return result;
        }

        /// <summary>
        /// ΪڵṩĬϵڵӼ÷ӽڵ
        /// </summary>
        /// <returns>ӽڵ</returns>
        public Nodes GetChildren()
        {
            if (this.m_Orgnize == null)
            {
                Nodes nodes = new Nodes();
                // The root's children come from this department-ID lookup in the current scope;
                // each match becomes its own wrapped node.
                EipDepartments departments = EipDepartment.FindByKey(DeptKeyField.DepartmentID, FindType.Equal, 3, FindScope.Current);
                for (int i = 0; i < departments.Count; i++)
                {
                    DepartmentTree subnode = new DepartmentTree(departments[i]);
                    nodes.Add(subnode);
                }
                return nodes;
            }
            else if (this.m_Orgnize.GetType().Equals(typeof(EipUser)))
            {
                // Users are leaves and return null rather than an empty Nodes, as does any type
                // other than EipDepartment, so callers must test for null.
                return null;
            }
            else if (!this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
            {
                return null;
            }


            Nodes nodes2 = new Nodes();
            EipDepartment department = (EipDepartment)this.m_Orgnize;
            // AutomaticAttribute is set before OrderDepartments is read and, unlike GetChildCount,
            // is not reset; children keep the order of OrderDepartments.
            department.AutomaticAttribute = true;
            EipDepartments departments2 = department.OrderDepartments;
            for (int i = 0; i < departments2.Count; i++)
            {
                DepartmentTree subnode = new DepartmentTree(departments2[i]);
                nodes2.Add(subnode);
            }
            return nodes2;
        }

        /// <summary>
        /// õùλID
        /// </summary>
        /// <returns>ظõùλID</returns>
        public string GetKey()
        {
            if (this.m_Orgnize != null)
            {
                // Users are keyed by their ID string and departments by DepartmentID; any other
                // type, and the root, give no key.
                if (this.m_Orgnize.GetType().Equals(typeof(EipUser)))
                {
                    return ((EipUser)this.m_Orgnize).ID;
                }
                if (this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
                {
                    return ((EipDepartment)this.m_Orgnize).DepartmentID.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// ýڵͣС˾ţ
        /// </summary>
        /// <returns>صǰڵͣС˾ţ</returns>
        public NodeType GetNodeType()
        {
            if (this.m_Orgnize == null)
            {
                // The empty root counts as a department; only an exact EipUser is a User, and any
                // other wrapped type is Company.
                return NodeType.Department;
            }
            if (this.m_Orgnize.GetType().Equals(typeof(EipUser)))
            {
                return NodeType.User;
            }
            if (this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
            {
                return NodeType.Department;
            }
            return NodeType.Company;
        }

        public INode GetParent()
        {
            if (this.m_Orgnize.GetType().Equals(typeof(EipUser)) || this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
            {
            }
            return null;
        }

        /// <summary>
        /// õڵı
        /// </summary>
        /// <returns>ص</returns>
        public string GetText()
        {
            if (this.m_Orgnize != null)
            {
                // Users show UserName and departments DepartmentName; the root and other types
                // have no text.
                if (this.m_Orgnize.GetType().Equals(typeof(EipUser)))
                {
                    return ((EipUser)this.m_Orgnize).UserName;
                }
                if (this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
                {
                    return ((EipDepartment)this.m_Orgnize).DepartmentName;
                }
            }
            return null;
        }

        /// <summary>
        /// ȡĵֵ
        /// </summary>
        /// <returns>ֵ</returns>
        public string GetValue()
        {
            if (this.m_Orgnize != null)
            {
                // For users the value differs from the key (LoginName instead of ID), while for
                // departments both are DepartmentID.
                if (this.m_Orgnize.GetType().Equals(typeof(EipUser)))
                {
                    return ((EipUser)this.m_Orgnize).LoginName;
                }
                if (this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
                {
                    return ((EipDepartment)this.m_Orgnize).DepartmentID.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Ƿʾѡ
        /// </summary>
        /// <param name="LoginName">ǰʹû</param>
        /// <returns>ֵΪ棬ʾֵΪ  ʾ</returns>
        public bool IsShowCheck(string LoginName)
        {
            bool result = false;
            if (this.m_Orgnize == null)
            {
                return result;
            }
            // Only exact EipDepartment nodes get a checkbox; users and the root do not, and
            // LoginName is never consulted.
            if (this.m_Orgnize.GetType().Equals(typeof(EipUser)))
            {
                result = false;
            }
            if (this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
            {
                result = true;
            }


            return result;
        }
        /// <summary> 
        /// FindNodeĸΡ}
        /// </summary>
        /// <param name="nodeType"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public INode SearchSpecalNode(NodeType nodeType, string Key)
        {
            // A fresh node is returned in every case, never null; when nothing is assigned it
            // wraps null and behaves as the root.
            DepartmentTree member=new DepartmentTree();
            switch (nodeType)
            {
                case NodeType.Department:
                    if (Key != null)
                    {
                        // Takes the first enabled match; the node stays empty when no enabled
                        // department has this ID. A null Key, or NodeType.Company, returns an
                        // empty root-like node.
                        EipDepartments departments = EipDepartment.FindByKey(DeptKeyField.DepartmentID, FindType.Equal, Key, FindScope.Enabled);
                        if (departments.Count > 0)
                            member.Orgnize = departments[0];
                    }
                    return member;
                case NodeType.Company:
                    return member;
                case NodeType.User:
                    if (Key != null)
                    {
                        // The result of FindByID is assigned as is, without the count check used
                        // in the Department case.
                        EipUser user = EipUser.FindByID(Key);
                        member.Orgnize = user;
                    }
                    return member;
            }
            return member;
        }
        public void SetExtraInfo(object extrainfo)
        {

        }

        /// <summary>
        /// ʵͲ
        /// </summary>
        /// <param name="Provider">ͣ뽫𻵣</param>
        public void SetProvider(string Provider)
        {
            // ConnectionString is set through a type, not this instance, so it changes the setting
            // for every node of every tree class here.
            priroren.Orgnize.Configuration.ConnectionString = Provider;
        }
        #endregion 
    }
}
