/*
 * Presents product-type entities as tree nodes for list display. A null entity marks the root,
 * whose children come from a ProductTypeLevel-equals-null query, and a product type's children
 * come from OrderProductTypes after AutomaticAttribute is set. Keys, values, text, levels and the
 * code lookup in SearchSpecalNode follow the same rules as SqlProductType. This class differs in
 * two ways: GetChildren creates SqlProductTypeList nodes, and IsShowCheck returns false for every
 * node, so no checkbox is shown.
 */
using System;
using priroren.Tree.Node;
using priroren.Orgnize.EipUnited;
using priroren.Orgnize.Abstract;

namespace priroren.Tree.SqlNode
{
    public class SqlProductTypeList:INode
    {
        /// <summary>
        /// Null marks the root. Type checks use exact GetType().Equals matches, so subclasses are
        /// not recognized.
        /// </summary>
        private IOrgnize m_Orgnize ;

        public IOrgnize Orgnize
        {
            get { return m_Orgnize; }
            set { m_Orgnize = value; }
        }
	
        public SqlProductTypeList()
        {}

        public SqlProductTypeList(IOrgnize orgnize)
        {
            m_Orgnize =orgnize;
        }
        #region INode 成员

        /// <summary>
        ///没有意义
        /// </summary>
        /// <param name="extrainfo">无意义</param>
        public void SetExtraInfo(object extrainfo)
        {}

        /// <summary>
        /// 因为无Parent所以为null或空
        /// </summary>
        /// <returns></returns>
        public INode GetParent()
        {
            return null;
        }

        public string GetValue()
        {
            // The value is the product type code, matching GetKey for a product type; any other
            // entity, or none, gives null.
            if(m_Orgnize!=null && m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                return ((EipProductType)this.m_Orgnize).ProductTypeCode ;
            }
            else 
                return null;
        }

        public INode SearchSpecalNode(NodeType nodeType, string Key)
        {
             // A new node is always returned, and it stays empty, so it behaves as the root,
             // unless kind Node with a non-null Key finds a match.
             SqlProductTypeList node=new SqlProductTypeList( );
            if(nodeType==NodeType.Node && Key!=null)
            {
                // The lookup uses scope This only; a code with no match leaves the node empty.
                EipProductTypes myProductTypes =EipProductType.FindByKey(ProductTypeKeyField.ProductTypeCode,FindType.Equal,Key,FindScope.This);
                // Of several matches only the first is kept.
                if(myProductTypes.Count>0)
                    node.Orgnize=myProductTypes[0];                
            }
            return node;
        }
        /// <summary>
        /// 返加当前结点级别
        /// </summary>
        /// <returns></returns>
        public int CurrentLevel()
        {
            int index=-1;
            if(m_Orgnize==null)
                return index;
            string typeName=m_Orgnize.GetType().Name.ToLower();
            if(typeName!=null)
            {
                // IsInterned returns the pooled name or null; the pooled literals below still
                // match, and any other name ends at -1.
                typeName=string.IsInterned(typeName);
                if(typeName=="eipuser")
                {
                    // A user reports its first department's level plus one, so a department at
                    // level 2 gives 3.
                    return ((EipUser)this.m_Orgnize).Departments[0].DepartmentLevel+1;
                }else if(typeName!="eipproducttype")
                {return index;}
                else
                {
                    // A product type reports its stored ProductTypeLevel; every other type reaches
                    // -1.
                    return ((EipProductType)this.m_Orgnize).ProductTypeLevel;
                }
            }
            else
            {
                return index;
            }            
        }

        public void SetProvider(string Provider)
        {
            // Writes the connection setting shared with the other node classes in this document.
            priroren.Orgnize.Configuration.ConnectionString=Provider;
        }

        public int GetChildCount()
        {                            
            // The root count uses the same query as the root branch of GetChildren, so both agree
            // on the top-level product types.
            if(this.m_Orgnize==null)
                return EipProductType.FindByKey(ProductTypeKeyField.ProductTypeLevel,FindType.Equal,null,FindScope.This).Count;
            if(this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                ((EipProductType)this.m_Orgnize).AutomaticAttribute=true;
                // The flag is set before OrderProductTypes is read, as in GetChildren, so the
                // count equals the number of child nodes built there.
                return ((EipProductType)this.m_Orgnize).OrderProductTypes.Count;
            }
            else
                return 0;
        }       
    
        /// <summary>
        /// 此方法要返回当前节点中的CheckBox是否显示
        /// </summary>
        /// <param name="LoginName">当前登录账号</param>
        /// <returns>显示真假</returns>
        public bool IsShowCheck(string LoginName)
        {
            bool show=false;
            if(m_Orgnize==null)
                return false;
            /*判断类型，同时对现进行操作*/
            if(m_Orgnize.GetType().Equals(typeof(EipUser)))
            {
                show=false;
            }
            if(m_Orgnize.GetType().Equals(typeof(EipDepartment)))
            {
                show=false;
            }
            if(m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {                
                show=false;
            }
            // This final assignment makes the result false for every node with an entity, whatever
            // the type checks above set; a null entity already returned false, so no node shows a
            // checkbox.
            show=false;
            return show;            
        }

        public string GetKey()
        {
            if(m_Orgnize!=null)
            {
                // A user's key is its ID and a product type's key is its code; SearchSpecalNode
                // resolves only product type codes.
                if(m_Orgnize.GetType().Equals(typeof(EipUser)))
                {
                    return ((EipUser)this.m_Orgnize).ID;
                }

                if(m_Orgnize.GetType().Equals(typeof(EipProductType)))
                {
                    return ((EipProductType)this.m_Orgnize).ProductTypeCode;
                }
            }      
            return null;
        }

        

        public NodeType GetNodeType()
        {
            // Every node, the root included, reports kind Node, the only kind SearchSpecalNode
            // looks up.
            return NodeType.Node;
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
                // Top-level product types are those whose ProductTypeLevel equals null, searched
                // in scope This only.
                EipProductTypes orgProductTypes=EipProductType.FindByKey(ProductTypeKeyField.ProductTypeLevel,FindType.Equal,null,FindScope.This);
                          
                for(int i=0;i<orgProductTypes.Count;i++)
                {
                    SqlProductTypeList aNode= new SqlProductTypeList(orgProductTypes[i]);
                    returnNode.Add(aNode);
                }
   
                return returnNode;
            }        
            
            // User nodes are leaves and return null rather than an empty collection.
            if(this.m_Orgnize.GetType().Equals(typeof(EipUser)))
            {
                return null;
            }

            if(m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                Nodes returnNode=new Nodes();
                EipProductType aDep=(EipProductType)m_Orgnize;
                // Set before the ordered sub product types are read in the loop.
                aDep.AutomaticAttribute=true;
                //返加下级顺序集
                //OrderProductTypes
                for(int i=0;i<aDep.OrderProductTypes.Count;i++)
                {
                    // Children are wrapped as SqlProductTypeList, so the whole subtree keeps this
                    // class's behavior, including the hidden checkbox.
                    SqlProductTypeList aNode= new SqlProductTypeList(aDep.OrderProductTypes[i]);
                    returnNode.Add(aNode);
                }
                return returnNode;
            }
            // Any other entity type returns null.
            return null;
        }
        

        /// <summary>
        ///如果Orgnize类型为EipProductType,则返加其名称，否则返加null
        /// </summary>
        /// <returns></returns>        
        public string GetText()
        {
            // Only a product type has text, its ProductTypeName; the root and other types give
            // null.
            if(m_Orgnize!=null && m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                return ((EipProductType)m_Orgnize).ProductTypeName;
            }
            else 
                return null;
        }
        #endregion

    
    }
}
