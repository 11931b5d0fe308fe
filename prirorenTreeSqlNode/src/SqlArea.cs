/*
 * Presents areas from the organisation store as tree nodes behind INode, each node wrapping one
 * organisation object in m_Orgnize. A node with no object acts as the root: its children are the
 * areas whose AreaParent equals null, and each child wraps one area whose own children come from
 * OrderAreas. SearchSpecalNode builds a node straight from an area code, so a tree can start at
 * any area. SetProvider writes the connection string into the shared Configuration type, so it
 * affects every node, not only the one it is called on.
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
    /// 采用基于SQL技术包括地区结构的树型节点类，此类主要是在采用此种数据结构时获得地区树型结构,
    /// 在标准版本中，将不使用该数据结构。
    /// </summary>
    public class SqlArea : INode
    {
        #region Define Object
        /// <summary>
        /// The wrapped organisation object; null marks the root node. Methods compare its runtime
        /// type exactly with typeof, so an object of a type derived from EipArea counts as neither
        /// area nor user.
        /// </summary>
        private IOrgnize m_Orgnize;
        public IOrgnize Orgnize { get { return m_Orgnize; } set { m_Orgnize = value; } }
        #endregion

        #region Construct
        public SqlArea() { }

        /// <summary>
        /// GetChildren uses this to turn each area it finds into a child node.
        /// </summary>
        public SqlArea(IOrgnize orgnize)
        {
            m_Orgnize = orgnize;
        }
        #endregion

        #region INode Implemention Definition
        public void SetExtraInfo(object extrainfo) { }

        /// <summary>
        /// Always null: nodes hold no link upward, so the tree can only be walked from a root down.
        /// </summary>
        public INode GetParent()
        {
            return null;
        }

        /// <summary>
        /// For an area the value and the key are both the area code; any other object, or none,
        /// gives null.
        /// </summary>
        public string GetValue()
        {
            if (m_Orgnize != null && m_Orgnize.GetType().Equals(typeof(EipArea))) return ((Area)m_Orgnize).AreaCode;
            return null;
        }

        /// <summary>
        /// Areas are searched under NodeType.Department, the same kind GetNodeType reports. Any
        /// other type, or a null Key, returns a root node.
        /// </summary>
        public INode SearchSpecalNode(NodeType nodeType, string Key)
        {
            // Starts with no object, so a failed search still returns a usable root node rather
            // than null.
            SqlArea nExample = new SqlArea();

            NodeType nType = nodeType;
            switch (nType)
            {
                case NodeType.Department: //获得指定的地区的节点类. 
                    if (Key != null)
                    {
                        EipAreas eipAreaColl = EipArea.FindByKey(AreaKeyField.AreaCode, FindType.Equal, Key, FindScope.CurrentLevel);
                        // Takes the first area with that code; an unknown code leaves the node empty.
                        if (eipAreaColl.Count > 0) nExample.Orgnize = (EipArea)eipAreaColl[0];
                    }
                    break;
            }

            return nExample;
        }

        /// <summary>
        /// Gives the depth of the wrapped object: an area's own AreaLevel, a user one below its
        /// first department, otherwise -1. For example, a user whose first department has
        /// DepartmentLevel 2 gets 3.
        /// </summary>
        public int CurrentLevel()
        {
            int Level = -1;
            if (m_Orgnize == null) return Level;
            // Lower-cased short type name, so EipArea becomes "eiparea".
            string LowerTypeName = m_Orgnize.GetType().Name.ToLower();

            if (LowerTypeName == null) return Level;

            // IsInterned returns the pooled copy or null. The case labels are literals and
            // therefore pooled, so a matching name passes through unchanged, while a name not in
            // the pool becomes null and falls to default with -1.
            LowerTypeName = string.IsInterned(LowerTypeName);
            switch (LowerTypeName)
            {
                case "eipuser": // 当前表达式类型为用户

                    Level = ((EipUser)m_Orgnize).Departments[0].DepartmentLevel + 1;
                    return Level;

                case "eiparea": // 当前表达式类型为地区

                    Level = ((EipArea)m_Orgnize).AreaLevel;
                    return Level;

                default:

                    return Level;
            }
        }

        public void SetProvider(string Provider)
        {
            // Static assignment on the shared configuration, not on this node.
            OrgConfiguration.ConnectionString = Provider;
        }

        public int GetChildCount()
        {
            // Root: counts top-level areas, those with a null AreaParent, using the same query
            // GetChildren uses for the root.
            if (m_Orgnize == null) return EipArea.FindByKey(AreaKeyField.AreaParent, FindType.Equal, null, FindScope.CurrentLevel).Count;

            // AutomaticAttribute is set before OrderAreas is read, as GetChildren does, so the
            // count and the child list come from the same property.
            if (m_Orgnize.GetType().Equals(typeof(EipArea)))
            {
                ((EipArea)m_Orgnize).AutomaticAttribute = true;
                return ((EipArea)m_Orgnize).OrderAreas.Count;
            }

            // Users and any other type count as leaves.
            return 0;
        }

        /// <summary>
        /// Check boxes are offered for departments and areas; users, other types and the root get
        /// none.
        /// </summary>
        public bool IsShowCheck(string LoginName)
        {
            bool Show = false;

            if (m_Orgnize == null) return false;

            if (m_Orgnize.GetType().Equals(typeof(EipUser))) Show = false;

            if (m_Orgnize.GetType().Equals(typeof(EipDepartment))) Show = true;

            if (m_Orgnize.GetType().Equals(typeof(EipArea))) Show = true;

            return Show;
        }

        /// <summary>
        /// Users are keyed by ID and areas by area code, the same code SearchSpecalNode looks up
        /// under AreaCode.
        /// </summary>
        public string GetKey()
        {
            if (m_Orgnize != null)
            {
                if (m_Orgnize.GetType().Equals(typeof(EipUser))) return ((User)m_Orgnize).ID;
                if (m_Orgnize.GetType().Equals(typeof(EipArea))) return ((Area)m_Orgnize).AreaCode;
            }

            return null;
        }

        public NodeType GetNodeType()
        {
            // Always Department, the one type SearchSpecalNode resolves, so a node's type and key
            // can be passed back to it to find the node again.
            return NodeType.Department;
        }

        public Nodes GetChildren()
        {
            // Root: one child per area with a null AreaParent.
            if (m_Orgnize == null)
            {
                Nodes xNodes = new Nodes();
                EipAreas ListList = EipArea.FindByKey(AreaKeyField.AreaParent, FindType.Equal, null, FindScope.CurrentLevel);
                for (int i = 0; i < ListList.Count; i++)
                {
                    SqlArea command = new SqlArea(ListList[i]);
                    xNodes.Add(command);
                }

                return xNodes;
            }

            // Users and non-area objects return null rather than an empty list, so callers must
            // check for null at leaves.
            if (m_Orgnize.GetType().Equals(typeof(EipUser))) return null;

            if (!m_Orgnize.GetType().Equals(typeof(EipArea))) return null;

            Nodes xNodesChild = new Nodes();
            EipArea OrganizeType = (EipArea)m_Orgnize;
            OrganizeType.AutomaticAttribute = true;
            for (int i = 0; i < OrganizeType.OrderAreas.Count; i++)
            {
                SqlArea command = new SqlArea(OrganizeType.OrderAreas[i]);
                xNodesChild.Add(command);
            }

            return xNodesChild;
        }

        /// <summary>
        /// Display text is the area name; null when the node holds no area.
        /// </summary>
        public string GetText()
        {
            if (m_Orgnize != null && m_Orgnize.GetType().Equals(typeof(EipArea))) return ((Area)m_Orgnize).AreaName;
            return null;
        }
        #endregion
    }
}
