/*
 * Presents fee-type entities as tree nodes. Each node wraps one entity in m_Orgnize, and a null
 * entity marks the root. The root's children come from a query for FeeTypeLevel equal to null. A
 * fee type's children come from its OrderFeeTypes collection, read after AutomaticAttribute is
 * set. Every node reports kind Node and uses its fee type code as both key and value, and
 * SearchSpecalNode turns such a code back into a node. The user branches in CurrentLevel, GetKey
 * and GetChildren follow the same rules as SelPerson.
 */
using System;
using priroren.Tree.Node;
using priroren.Orgnize.EipUnited;
using priroren.Orgnize.Abstract;

namespace priroren.Tree.SqlNode
{
    public class SqlFeeType:INode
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
	
        public SqlFeeType()
        {}

        public SqlFeeType(IOrgnize orgnize)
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
            // The value is the fee type code, the same string GetKey returns for a fee type; any
            // other entity, or no entity, gives null.
            if(m_Orgnize!=null && m_Orgnize.GetType().Equals(typeof(EipFeeType)))
            {
                return ((EipFeeType)this.m_Orgnize).FeeTypeCode ;
            }
            else 
                return null;
        }

        public INode SearchSpecalNode(NodeType nodeType, string Key)
        {
             // A new node is always returned. Only kind Node with a non-null Key triggers a
             // lookup; every other call yields an empty node that behaves as the root.
             SqlFeeType node=new SqlFeeType( );
            if(nodeType==NodeType.Node && Key!=null)
            {
                // A code with no match leaves the node empty.
                EipFeeTypes myFeeTypes =EipFeeType.FindByKey(FeeTypeKeyField.FeeTypeCode,FindType.Equal,Key,FindScope.This);
                // The lookup searches FeeTypeCode in scope This only, and of several matches only
                // the first is kept.
                if(myFeeTypes.Count>0)
                    node.Orgnize=myFeeTypes[0];                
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
                }else if(typeName!="eipfeetype")
                {return index;}
                else
                {
                    // A fee type reports its stored FeeTypeLevel; every other type reaches -1.
                    return ((EipFeeType)this.m_Orgnize).FeeTypeLevel;
                }
            }
            else
            {
                return index;
            }            
        }

        public void SetProvider(string Provider)
        {
            // Writes the same shared connection setting that the other node classes in this
            // document write.
            priroren.Orgnize.Configuration.ConnectionString=Provider;
        }

        public int GetChildCount()
        {                            
            // The root count runs the same FeeTypeLevel-equals-null query that GetChildren uses
            // for the root, so both agree on the top-level fee types.
            if(this.m_Orgnize==null)
                return EipFeeType.FindByKey(FeeTypeKeyField.FeeTypeLevel,FindType.Equal,null,FindScope.This).Count;
            if(this.m_Orgnize.GetType().Equals(typeof(EipFeeType)))
            {
                ((EipFeeType)this.m_Orgnize).AutomaticAttribute=true;
                // The flag is set before OrderFeeTypes is read, as in GetChildren, so this count
                // equals the number of child nodes GetChildren builds.
                return ((EipFeeType)this.m_Orgnize).OrderFeeTypes.Count;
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
            // Fee types and departments show a checkbox, while users and the root do not; any
            // other type keeps false. LoginName is not consulted.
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
                show=true;
            }
            if(m_Orgnize.GetType().Equals(typeof(EipFeeType)))
            {                
                show=true;
            }
            return show;            
        }

        public string GetKey()
        {
            if(m_Orgnize!=null)
            {
                // A user's key is its ID and a fee type's key is its code; SearchSpecalNode only
                // resolves fee type codes.
                if(m_Orgnize.GetType().Equals(typeof(EipUser)))
                {
                    return ((EipUser)this.m_Orgnize).ID;
                }

                if(m_Orgnize.GetType().Equals(typeof(EipFeeType)))
                {
                    return ((EipFeeType)this.m_Orgnize).FeeTypeCode;
                }
            }      
            return null;
        }

        

        public NodeType GetNodeType()
        {
            // Every node, the root included, reports kind Node, which is the only kind
            // SearchSpecalNode looks up.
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
                // Top-level fee types are those whose FeeTypeLevel equals null, searched in scope
                // This only.
                EipFeeTypes orgFeeTypes=EipFeeType.FindByKey(FeeTypeKeyField.FeeTypeLevel,FindType.Equal,null,FindScope.This);
                          
                for(int i=0;i<orgFeeTypes.Count;i++)
                {
                    SqlFeeType aNode= new SqlFeeType(orgFeeTypes[i]);
                    returnNode.Add(aNode);
                }
   
                return returnNode;
            }        
            
            // User nodes are leaves and return null rather than an empty collection.
            if(this.m_Orgnize.GetType().Equals(typeof(EipUser)))
            {
                return null;
            }

            if(m_Orgnize.GetType().Equals(typeof(EipFeeType)))
            {
                Nodes returnNode=new Nodes();
                EipFeeType aDep=(EipFeeType)m_Orgnize;
                // Set before the ordered sub fee types are read in the loop.
                aDep.AutomaticAttribute=true;
                //返加下级顺序集
                for(int i=0;i<aDep.OrderFeeTypes.Count;i++)
                {
                    SqlFeeType aNode= new SqlFeeType(aDep.OrderFeeTypes[i]);
                    returnNode.Add(aNode);
                }
                return returnNode;
            }
            // Any other entity type returns null.
            return null;
        }
        

        /// <summary>
        ///如果Orgnize类型为EipFeeType,则返加其名称，否则返加null
        /// </summary>
        /// <returns></returns>        
        public string GetText()
        {
            // Only a fee type has text, its FeeTypeName; the root and other types give null.
            if(m_Orgnize!=null && m_Orgnize.GetType().Equals(typeof(EipFeeType)))
            {
                return ((EipFeeType)m_Orgnize).FeeTypeName;
            }
            else 
                return null;
        }
        #endregion

      
    }
}
