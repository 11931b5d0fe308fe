/*
 * Presents product types from the organisation store as tree nodes behind INode, each node
 * wrapping one organisation object, with none marking the root. The root's children are the
 * product types whose TypeBelongs equals "3", and each wraps one EipProductType whose children
 * come from OrderProductTypes. GetKey returns the product type code, and SearchSpecalNode turns
 * that code back into a node, so a tree can be reopened at any product type. Apart from the "3"
 * filter, where SqlKM_BusiTypeList uses "1", the two classes behave the same.
 */
using System;

using priroren.Tree.Node;
using priroren.Orgnize;
using priroren.Orgnize.Abstract;
using priroren.Orgnize.EipUnited;
using OrgConfiguration = priroren.Orgnize.Configuration;


namespace priroren.Tree.SqlNode
{
    /// <summary>
    /// 采用SQL技术获得产品类型节点，这主要是用于本系统自己功能需要，后面若是
    /// 有第三方的系统要对接本系统组织架构时，可以采用此类，在此产品类型近路亦可采用
    /// 新技术替换，这样的话则可以采用最新的技术对本系统的组织架构进行托管。
    /// </summary>
    public class SqlKM_CompTypeList : INode
    {
        #region Define Object
        /// <summary>
        /// The wrapped object; null marks the root. Type checks compare exact runtime types, so
        /// objects of derived types fall through to the default branches.
        /// </summary>
        private IOrgnize m_Orgnize;
        public IOrgnize Orgnize { get { return m_Orgnize; } set { m_Orgnize = value; } }
        #endregion

        #region Construct
        public SqlKM_CompTypeList() { }

        /// <summary>
        /// GetChildren creates each child node through this constructor.
        /// </summary>
        public SqlKM_CompTypeList(IOrgnize orgnize)
        {
            m_Orgnize = orgnize;
        }
        #endregion

        #region INode Implemention Definition
        public void SetExtraInfo(object extrainfo) { }

        /// <summary>
        /// Always null: no parent link is kept, so traversal starts from a root and goes down.
        /// </summary>
        public INode GetParent()
        {
            return null;
        }

        /// <summary>
        /// For a product type the value equals the key, its ProductTypeCode; any other object, or
        /// none, gives null.
        /// </summary>
        public string GetValue()
        {
            if (m_Orgnize != null && m_Orgnize.GetType().Equals(typeof(EipProductType))) return ((ProductType)m_Orgnize).ProductTypeCode;
            return null;
        }

        /// <summary>
        /// Only NodeType.Department is handled. Any other type, or a null Key, returns a node with
        /// no organisation object, which behaves as the root.
        /// </summary>
        public INode SearchSpecalNode(NodeType nodeType, string Key)
        {
            // Starts with no object, so an unknown or null key still returns a root node.
            SqlKM_CompTypeList nExample = new SqlKM_CompTypeList();

            NodeType nType = nodeType;

            switch (nType)
            {
                case NodeType.Department: //获得指定的产品类型的节点类. 
                    if (Key != null)
                    {
                        EipProductTypes eTypeColl = EipProductType.FindByKey(ProductTypeKeyField.PTCode, FindType.Equal, Key, FindScope.CurrentLevel);
                        // Takes the first match for the code; an unknown code leaves the node empty.
                        if (eTypeColl.Count > 0) nExample.Orgnize = (EipProductType)eTypeColl[0];
                    }
                    break;
            }

            return nExample;
        }

        /// <summary>
        /// Depth is ProductTypeLevel for a product type, one below the first department for a user,
        /// otherwise -1. For example, a user whose first department has DepartmentLevel 0 gets 1.
        /// </summary>
        public int CurrentLevel()
        {
            int Level = -1;
            if (m_Orgnize == null) return Level;
            string LowerTypeName = m_Orgnize.GetType().Name.ToLower();

            if (LowerTypeName == null) return Level;

            // IsInterned returns the pooled copy or null. The literal labels are pooled, so
            // matching names still hit their case, while an unpooled name turns into null and ends
            // in default with -1.
            LowerTypeName = string.IsInterned(LowerTypeName);
            switch (LowerTypeName)
            {
                case "eipuser": // 当前表达式类型为用户

                    Level = ((EipUser)m_Orgnize).Departments[0].DepartmentLevel + 1;
                    return Level;

                case "eipproducttype": // 当前表达式类型为产品类别

                    Level = ((EipProductType)m_Orgnize).ProductTypeLevel;
                    return Level;

                default:

                    return Level;
            }
        }

        public void SetProvider(string Provider)
        {
            // Assigns the shared static configuration, changing the source for every node at once.
            OrgConfiguration.ConnectionString = Provider;
        }

        public int GetChildCount()
        {
            // Root count uses the same TypeBelongs "3" query as the root branch of GetChildren.
            if (m_Orgnize == null) return EipProductType.FindByKey(ProductTypeKeyField.TypeBelongs, FindType.Equal, "3", FindScope.CurrentLevel).Count;

            // AutomaticAttribute is set before OrderProductTypes is read, as GetChildren does, so
            // the count agrees with the children returned.
            if (m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                ((EipProductType)m_Orgnize).AutomaticAttribute = true;
                return ((EipProductType)m_Orgnize).OrderProductTypes.Count;
            }

            // Users and other types count as having no children.
            return 0;
        }

        /// <summary>
        /// Every branch yields false, so this tree never shows check boxes, whatever the node type
        /// or the login name.
        /// </summary>
        public bool IsShowCheck(string LoginName)
        {
            bool Show = false;

            if (m_Orgnize == null) return false;

            if (m_Orgnize.GetType().Equals(typeof(EipUser)))
                Show = false;

            if (m_Orgnize.GetType().Equals(typeof(EipDepartment)))
                Show = false;

            if (m_Orgnize.GetType().Equals(typeof(EipProductType)))
                Show = false;

            return Show = false;
        }

        /// <summary>
        /// Users are keyed by ID and product types by ProductTypeCode, which SearchSpecalNode looks
        /// up under PTCode.
        /// </summary>
        public string GetKey()
        {
            if (m_Orgnize != null)
            {
                if (m_Orgnize.GetType().Equals(typeof(EipUser))) return ((User)m_Orgnize).ID;
                if (m_Orgnize.GetType().Equals(typeof(EipProductType))) return ((ProductType)m_Orgnize).ProductTypeCode;
            }

            return null;
        }

        public NodeType GetNodeType()
        {
            // Always Department, the one type SearchSpecalNode handles.
            return NodeType.Department;
        }

        public Nodes GetChildren()
        {
            // Root: one child for each product type whose TypeBelongs is "3".
            if (m_Orgnize == null)
            {
                Nodes xNodes = new Nodes();
                EipProductTypes ListList = EipProductType.FindByKey(ProductTypeKeyField.TypeBelongs, FindType.Equal, "3", FindScope.CurrentLevel);
                for (int i = 0; i < ListList.Count; i++)
                {
                    SqlKM_CompTypeList command = new SqlKM_CompTypeList(ListList[i]);
                    xNodes.Add(command);
                }

                return xNodes;
            }

            // Users and non-product-type objects return null, not an empty list, so callers must
            // handle null at leaves.
            if (m_Orgnize.GetType().Equals(typeof(EipUser))) return null;

            if (!m_Orgnize.GetType().Equals(typeof(EipProductType))) return null;

            Nodes xNodesChild = new Nodes();
            EipProductType OrganizeType = (EipProductType)m_Orgnize;
            OrganizeType.AutomaticAttribute = true;
            for (int i = 0; i < OrganizeType.OrderProductTypes.Count; i++)
            {
                SqlKM_CompTypeList command = new SqlKM_CompTypeList(OrganizeType.OrderProductTypes[i]);
                xNodesChild.Add(command);
            }

            return xNodesChild;
        }

        /// <summary>
        /// Display text is ProductTypeName; null when the node has no product type.
        /// </summary>
        public string GetText()
        {
            if (m_Orgnize != null && m_Orgnize.GetType().Equals(typeof(EipProductType))) return ((ProductType)m_Orgnize).ProductTypeName;
            return null;
        }
        #endregion
    }
}
