/*
 * Presents product types as an INode tree, wrapping one IOrgnize object that is normally an
 * EipProductType, with null standing for the root. The root's children are the enabled types whose
 * level equals "2", and each type node's children are its OrderProductTypes, each wrapped in a new
 * SqlKM_TechTypeList. Keys and values come from ProductTypeCode and text from ProductTypeName, and
 * every node reports itself as a Department with no checkbox. Some branches also handle an EipUser
 * with the same level and key rules as DepartmentTree; SetProvider writes the same static
 * connection string.
 */
using priroren.Orgnize.EipUnited;
using priroren.Tree.Node;

namespace priroren.Tree.SqlNode
{
    /// <summary>
    /// KM_TechType  ֻԤ䵽 5ݿ
    /// </summary>
    public class SqlKM_TechTypeList : INode
    {
        #region INode 
        /// <summary>
        /// Null means the root; the type tests below compare exact runtime types, so subclasses do
        /// not match.
        /// </summary>
        private priroren.Orgnize.Abstract.IOrgnize m_Orgnize;
        public Orgnize.Abstract.IOrgnize Orgnize
        {
            get { return m_Orgnize; }
            set { m_Orgnize = value; }
        }
        public SqlKM_TechTypeList()
        {

        }
        /// <summary>
        /// ʼ 
        /// </summary>
        public SqlKM_TechTypeList(Orgnize.Abstract.IOrgnize orgnize)
        {
            this.m_Orgnize = orgnize;
        }

        /// <summary>
        /// ͨöʾнд˽ӿڵʵͬʱԶṩ˱ڵӵӿ֧֧Ƕͬʱֽ֧֧ݿͬݿ
        /// </summary>
        /// <param name="extrainfo">ͨöֶͨѲͬElement</param>
        public void SetExtraInfo(object extrainfo)
        {

        }
        public INode GetParent()
        {
            // No node reports a parent; this always returns null.
            return null;
        }

        /// <summary>
        /// ȡĵֵ
        /// </summary>
        /// <returns>ֵ</returns>
        public string GetValue()
        {
            if (this.m_Orgnize != null && this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                // The code serves as both value and key, so GetValue and GetKey agree for product
                // types.
                return ((EipProductType)this.m_Orgnize).ProductTypeCode;
            }
            return null;
        }

        /// <summary> 
        /// FindNodeĸΡ}
        /// </summary>
        /// <param name="nodeType"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public INode SearchSpecalNode(NodeType nodeType, string Key)
        {
            SqlKM_TechTypeList member=new SqlKM_TechTypeList();
            switch (nodeType)
            {
                case NodeType.Department:
                    if (Key != null)
                    {
                        // Lookup is by code in the enabled scope; Department is the only kind
                        // searched, and any other nodeType yields the empty root-like node.
                        EipProductTypes productTypes = EipProductType.FindByKey(ProductTypeKeyField.Code, FindType.Equal,  Key, FindScope.Enabled);
                        // Takes the first match; the node stays empty when no enabled type has this
                        // code.
                        if (productTypes.Count > 0)
                            member.Orgnize = productTypes[0];
                    }
                    return member;
            }
            return member;
        }

        /// <summary>
        /// 1.ֺ2.Ҫޡ5йػΪмݡƵýӿƣȿ
        /// </summary>
        /// <returns>ѯķΣ</returns>
        public int CurrentLevel()
        {
            const int result=-1;
            if (this.m_Orgnize == null)
                return result;
            string type = this.m_Orgnize.GetType().Name.ToLower();
            if (null == type)
                return result;

            switch (type)
            {
                case "eipuser":
                    // A user sits one below its first department, so a user in a level-4
                    // department reports 5; product types report ProductTypeLevel directly, e.g. 3
                    // for a level-3 type, and anything else gives -1.
                    return (this.m_Orgnize as EipUser).Departments[0].DepartmentLevel + 1;
                case "eipproducttype":
                    return ((EipProductType)m_Orgnize).ProductTypeLevel;
            }

            return result;
        }
        /// <summary>
        /// ʵͲ
        /// </summary>
        /// <param name="Provider">ͣ뽫𻵣</param>
        public void SetProvider(string Provider)
        {
            // Static setting shared with the other tree classes; it is not scoped to this node.
            priroren.Orgnize.Configuration.ConnectionString = Provider;
        }

        /// <summary>
        /// ظòڵǶڵ
        /// </summary>
        /// <returns>ڵǶڵ</returns>
        public int GetChildCount()
        {
            if (this.m_Orgnize == null)
            {
                // Same query as the root branch of GetChildren, so the root's count matches the
                // number of nodes it lists: enabled types whose level is "2".
                return EipProductType.FindByKey(ProductTypeKeyField.Level, FindType.Equal, "2", FindScope.Enabled).Count;
            }
            if (this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                (this.m_Orgnize as EipProductType).AutomaticAttribute = true;
                // AutomaticAttribute is set before reading OrderProductTypes, the same list
                // GetChildren iterates; it is not reset afterwards.
                return (this.m_Orgnize as EipProductType).OrderProductTypes.Count;
            }
            // Users and any other wrapped type have no children.
            return 0;
        }

        /// <summary>
        /// Ƿʾѡ
        /// </summary>
        /// <param name="LoginName">ǰʹû</param>
        /// <returns>ֵΪ棬ʾֵΪ  ʾ</returns>
        public bool IsShowCheck(string LoginName)
        {

            // Every branch leaves result false and it is set to false again before returning, so
            // no node of this tree shows a checkbox; LoginName is unused.
            bool result = false;
            if (this.m_Orgnize == null)
            {
                return false;
            }
            if (this.m_Orgnize.GetType().Equals(typeof(EipUser)))
            {
                result = false;
            }
            if (this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
            {
                result = false;
            }
            if (this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                result = false;
            }
            result = false;
            return result;
        }
        /// <summary>
        /// õùλID
        /// </summary>
        /// <returns>ظõùλID</returns>
        public string GetKey()
        {
            if (this.m_Orgnize != null)
            {
                // Users are keyed by ID, although GetText and GetValue return null for them.
                if (this.m_Orgnize.GetType().Equals(typeof(EipUser)))
                {
                    return ((EipUser)this.m_Orgnize).ID;
                }
                if (this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
                {
                    return ((EipProductType)this.m_Orgnize).ProductTypeCode;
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
            // Every node, including the empty root and any wrapped user, reports Department.
            return NodeType.Department;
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
                // The root lists only enabled types whose level equals "2", the level being passed
                // as a string.
                EipProductTypes productTypes = EipProductType.FindByKey(ProductTypeKeyField.Level, FindType.Equal, "2", FindScope.Enabled);
                for (int i = 0; i < productTypes.Count; i++)
                {
                    SqlKM_TechTypeList subnode = new SqlKM_TechTypeList(productTypes[i]);
                    nodes.Add(subnode);
                }
                return nodes;
            }
            else if (this.m_Orgnize.GetType().Equals(typeof(EipUser)))
            {
                // Users are leaves and return null rather than an empty Nodes, as does any type
                // other than EipProductType.
                return null;
            }
            else if (!this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                return null;
            }


            Nodes nodes2 = new Nodes();
            EipProductType type = (EipProductType)this.m_Orgnize;
            // AutomaticAttribute is set first as in GetChildCount; children follow the order of
            // OrderProductTypes.
            type.AutomaticAttribute = true;
            for (int i = 0; i < type.OrderProductTypes.Count; i++)
            {
                SqlKM_TechTypeList subnode = new SqlKM_TechTypeList(type.OrderProductTypes[i]);
                nodes2.Add(subnode);
            }
            return nodes2;
        }

        /// <summary>
        /// õڵı
        /// </summary>
        /// <returns>ص</returns>
        public string GetText()
        {
            if (this.m_Orgnize != null)
            {
                // Only product types have text; users, other types and the root give null.
                if (this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
                {
                    return ((EipProductType)this.m_Orgnize).ProductTypeName;
                }
            }
            return null;
        }
        #endregion
    }
}
