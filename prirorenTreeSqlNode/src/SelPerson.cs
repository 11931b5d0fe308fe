/*
 * Turns department and user entities from the organization data layer into tree nodes for picking
 * people. Each node wraps one entity in m_Orgnize, and every method branches on its exact runtime
 * type. EipUser nodes are leaves of kind Key with a visible checkbox, EipDepartment nodes are
 * branches of kind Node, and a node with no entity acts as the root. GetChildren expands a node
 * into new SelPerson instances, with departments first and then users. GetKey and GetNodeType
 * supply what SearchSpecalNode needs to rebuild a node from a stored ID. SetProvider writes the
 * data layer's shared connection string.
 */
using System;
using priroren.Tree.Node;
using priroren.Orgnize.EipUnited;
using priroren.Orgnize.Abstract;

namespace priroren.Tree.SqlNode
{
    public class SelPerson : INode
    {
        /// <summary>
        /// Null marks the root node. Type checks in this class use GetType().Equals, so only an
        /// entity whose type is exactly EipUser or EipDepartment matches, and a subclass falls to
        /// the default branches.
        /// </summary>
        private IOrgnize m_Orgnize ;

        public IOrgnize Orgnize
        {
            get { return m_Orgnize; }
            set { m_Orgnize = value; }
        }
	
        /// <summary>
        /// Leaves the entity null, which gives a root node; SearchSpecalNode also starts from this
        /// form before it assigns a lookup result.
        /// </summary>
        public SelPerson()
        {}

        public SelPerson(IOrgnize orgnize)
        {
            m_Orgnize =orgnize;
        }

        /// <summary>
        /// 返加当前结点级别
        /// </summary>
        /// <returns></returns>
        public int CurrentLevel()
        {
            // Stays -1 for a node with no entity, or for any type other than user or department.
            int index=-1;
            if(m_Orgnize==null)
                return index;
            string typeName=m_Orgnize.GetType().Name.ToLower();
            if(typeName!=null)
            {
                // IsInterned returns the pooled instance of the name, or null if it is not pooled.
                // The literals compared below are pooled, so a matching name still compares equal,
                // and any other name ends at -1.
                typeName=string.IsInterned(typeName);
                if(typeName=="eipuser")
                {
                    // A user sits one level below its first department: a user whose
                    // Departments[0] has level 2 reports 3.
                    return ((EipUser)this.m_Orgnize).Departments[0].DepartmentLevel+1;
                }else if(typeName!="eipdepartment")
                {return index;}
                else
                {
                    return ((EipDepartment)this.m_Orgnize).DepartmentLevel;
                }
            }
            else
            {
                return index;
            }            
        }

        public int GetChildCount()
        {                            
            // Only a department reports children here, through its ChildsCount; the root node and
            // user nodes report 0.
            if(m_Orgnize!=null && this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
            {
                return ((EipDepartment)this.m_Orgnize).ChildsCount;
            }
            else
                return 0;
        }
        /// <summary>
        /// 先判断当前结点是否下层用户，
        /// 如果是则退出（返加NULL），因为如果是用户叶子结点，不许 加载
        /// </summary>
        /// <returns></returns>
        public Nodes GetChildren()
        {
            if(this.m_Orgnize==null)
            {
                //如果为根结点直给出下级。                
                Nodes returnNode=new Nodes();                
                // The root asks for departments whose ParentDeptNo equals null, searching this
                // level and sublevels, sorted ascending by display order. Each result becomes a
                // child node in that order.
                EipDepartments orgDepartments=EipDepartment.FindByKey(DeptKeyField.ParentDeptNo,FindType.Equal,null,FindScope.ThisAndSublevels,DeptKeyField.DepartmentDisplayOrder,OrderType.Ascending);
                          
                for(int i=0;i<orgDepartments.Count;i++)
                {
                    SelPerson aNode= new SelPerson(orgDepartments[i]);
                    returnNode.Add(aNode);
                }
   
                return returnNode;
            }        
            
            // Users are leaves, so expanding one returns null rather than an empty collection.
            if(this.m_Orgnize.GetType().Equals(typeof(EipUser)))
            {
                return null;
            }

            if(m_Orgnize.GetType().Equals(typeof(EipDepartment)))
            {
                Nodes returnNode=new Nodes();
                EipDepartment aDep=(EipDepartment)m_Orgnize;
                // The flag is set on the department before its ordered department and user
                // collections are read below.
                aDep.AutomaticAttribute=true;
                //返加下级顺序集
                //OrderDepartments
                EipDepartments orderDepartments=aDep.OrderDepartments;
                for(int i=0;i<orderDepartments.Count;i++)
                {
                    SelPerson aNode= new SelPerson(orderDepartments[i]);
                    returnNode.Add(aNode);
                }
                //添加用户
                EipUsers orderUsers=aDep.OrderUsers;
                // Users are appended after all sub-departments, so in the returned list branches
                // come before leaves.
                for(int i=0;i<orderUsers.Count;i++)
                {
                    SelPerson aNode= new SelPerson(orderUsers[i]);
                    returnNode.Add(aNode);
                }
                return returnNode;
            }
            // Any other entity type also yields null, as users do.
            return null;
        }

        public string GetKey()
        {
            // The key is the user's ID or the department's DepartmentID as text. SearchSpecalNode
            // looks up by these same fields, so GetKey and GetNodeType together are enough to
            // rebuild this node.
            if(m_Orgnize!=null)
            {
                if(m_Orgnize.GetType().Equals(typeof(EipUser)))
                {
                    return ((EipUser)this.m_Orgnize).ID;
                }

                if(m_Orgnize.GetType().Equals(typeof(EipDepartment)))
                {
                    return ((EipDepartment)this.m_Orgnize).DepartmentID.ToString();
                }
            }      
            return null;
        }

        public NodeType GetNodeType()
        {
            // EipUser maps to Key, EipDepartment maps to Node, and any other type maps to Buffer.
            // SearchSpecalNode dispatches on the same three kinds.
            if(m_Orgnize.GetType().Equals(typeof(EipUser)))
            {                
                return NodeType.Key;
            }
            if(m_Orgnize.GetType().Equals(typeof(EipDepartment)))
            {                
                return NodeType.Node;
            }		
            return  NodeType.Buffer;
        }
        /// <summary>
        /// 总是返加空
        /// </summary>
        /// <returns></returns>
        public INode GetParent()
        {
            if(m_Orgnize.GetType().Equals(typeof(EipUser)))
            {
            }
            if(m_Orgnize.GetType().Equals(typeof(EipDepartment)))
            {
            }            
            return null;
        }

        /// <summary>
        ///如果Orgnize类型为EipUser或EipDepartment,则返加对象实例中的名称
        /// </summary>
        /// <returns></returns>        
        public string GetText()
        {
            if(this.m_Orgnize!=null)
            {
                if(m_Orgnize.GetType().Equals(typeof(EipUser)))
                {
                    return ((EipUser)m_Orgnize).UserName ;
                }
                if(m_Orgnize.GetType().Equals(typeof(EipDepartment)))
                {
                    return ((EipDepartment)this.m_Orgnize).DepartmentName  ;
                }
            }      
            return null;
        }

        public string GetValue()
        {
            if(this.m_Orgnize!=null)
            {
                if(m_Orgnize.GetType().Equals(typeof(EipUser)))
                {
                    // A user's value joins ID and login name with a pipe: ID "7" and login "abc"
                    // give "7|abc". A department's value is its name, the same string GetText
                    // shows.
                    return ((EipUser)this.m_Orgnize).ID+"|"+((EipUser)this.m_Orgnize).LoginName  ;
                }
                if(m_Orgnize.GetType().Equals(typeof(EipDepartment)))
                {
                    return ((EipDepartment)this.m_Orgnize).DepartmentName ;
                }
            }
            return null;           
        }

        /// <summary>
        /// 此方法要返回当前节点中的CheckBox是否显示
        /// </summary>
        /// <param name="LoginName">当前登录账号</param>
        /// <returns>显示真假</returns>
        public bool IsShowCheck(string LoginName)
        {
            // Only an exact user node shows a checkbox; departments, the root and other types
            // return false. LoginName is not consulted.
            if(this.m_Orgnize!=null)
            {
                //判断类型，同时对现进行操作
                if(this.m_Orgnize.GetType().Equals(typeof(EipUser)))
                {
                    return true;
                }
                if(this.m_Orgnize.GetType().Equals(typeof(EipDepartment)))
                {
                    return false;
                }
            }            
            return false;
        }

        /// <summary>
        /// 查找存在的结点
        /// </summary>
        /// <param name="nodeType"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public INode SearchSpecalNode(NodeType nodeType, string Key)
        {
            // Always returns a new node, never this one. If nothing is assigned, its entity stays
            // null, so it behaves as the root node, and GetChildren on it lists the top-level
            // departments.
            SelPerson node=new SelPerson( );
            switch(nodeType)
            {
                case NodeType.Node:
                    if(Key!=null)
                    {
                        // Departments are matched on DepartmentID equal to Key across this level
                        // and its sublevels, and only the first match is kept.
                        EipDepartments myDepartments =EipDepartment.FindByKey(DeptKeyField.DepartmentID,FindType.Equal,Key,FindScope.ThisAndSublevels);
                        // An ID with no match leaves the node empty.
                        if(myDepartments.Count>0)
                            node.Orgnize=myDepartments[0];
                    }
                    return node;
                // Buffer and any unlisted kind return the empty node without a lookup.
                case NodeType.Buffer:
                    return node;
                case NodeType.Key:
                    if(Key!=null)
                    {
                        // Whatever FindByID returns for this ID is assigned as it is, with no
                        // further check.
                        EipUser user=EipUser.FindByID(Key);
                        node.Orgnize=user;
                    }
                    return node;
                default:
                    return node;
            }
        }

        public void SetExtraInfo(object extrainfo)
        {
        }

        public void SetProvider(string Provider)
        {
            // Writes the shared Configuration.ConnectionString. Every node class in this document
            // writes this same setting, so the last call made by any of them sets the value all of
            // them share.
            priroren.Orgnize.Configuration.ConnectionString =Provider;
        }
    }
}
