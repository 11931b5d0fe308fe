/*
 * Builds a mixed tree of product types and products over INode, wrapping one IOrgnize that is an
 * EipProductType, an EipProduct or null for the root. The root lists the types returned by a Level
 * lookup against null over all scopes, and each type node lists its ordered sub-types followed by
 * its products, so types and products share one child list. Products are the leaves: they report
 * NodeType.User, are the only nodes with a checkbox, and their value packs eight fields into one
 * pipe-separated string. SetProvider writes the static connection string shared with the other
 * tree classes.
 */
using priroren.Orgnize.EipUnited;
using priroren.Tree.Node;

namespace priroren.Tree.SqlNode
{
    /// <summary>
    ///  Providerͽڴ洢ڶ 
    /// </summary>
    public class SqlProduct : INode
    {
        #region INode 
        /// <summary>
        /// Null stands for the root; every type test below compares exact runtime types.
        /// </summary>
        private priroren.Orgnize.Abstract.IOrgnize m_Orgnize;
        public Orgnize.Abstract.IOrgnize Orgnize
        {
            get { return m_Orgnize; }
            set { m_Orgnize = value; }
        }
        public SqlProduct()
        {
        }
        public SqlProduct(Orgnize.Abstract.IOrgnize orgnize)
        {
            this.m_Orgnize = orgnize;
        }

        /// <summary>
        /// Products sit one level below their first product type, so a product under a level-2 type
        /// reports 3. Any other wrapped type, and the root, give -1.
        /// </summary>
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
                case "eipproduct":
                    // Only the first of the product's types decides the level.
                    return  ((EipProduct)m_Orgnize).ProductTypes[0].ProductTypeLevel+1;
                case "eipproducttype":
                    return  ((EipProductType)m_Orgnize).ProductTypeLevel;
            }
          
            return result;
        }
        public int GetChildCount()
        {
            // Same lookup as the root branch of GetChildren, so the root's count equals the number
            // of nodes it lists.
            if (this.m_Orgnize == null)
                return EipProductType.FindByKey(ProductTypeKeyField.Level, FindType.Equal, null, FindScope.All).Count;
            if ( !this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
                return 0;
            (this.m_Orgnize as EipProductType).AutomaticAttribute = true;
            // For a type, ChildsCount is read after enabling AutomaticAttribute, while GetChildren
            // builds its list from OrderProductTypes and OrderProducts.
            return (this.m_Orgnize as EipProductType).ChildsCount;
        }
        public Nodes GetChildren() 
        {
            if (this.m_Orgnize == null)
            {
                Nodes nodes = new Nodes();
                EipProductTypes productTypes = EipProductType.FindByKey(ProductTypeKeyField.Level, FindType.Equal, null, FindScope.All);
                for (int i = 0; i < productTypes.Count; i++)
                {
                    SqlProduct subnode = new SqlProduct(productTypes[i]);
                    nodes.Add(subnode);
                }
                return nodes;
            }
            else if (this.m_Orgnize.GetType().Equals(typeof(EipProduct)))
            {
                // Products are leaves and return null rather than an empty Nodes; any type other
                // than EipProductType does too.
                return null;
            }
            else if (!this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                return null;
            }


            Nodes nodes2 = new Nodes();
            EipProductType type = (EipProductType)this.m_Orgnize;
            type.AutomaticAttribute = true;
            EipProductTypes productTypes2 = type.OrderProductTypes;
            // Sub-types are added before products, so a type with 2 sub-types and 3 products
            // yields 5 nodes, the sub-types at positions 0 and 1.
            for (int i = 0; i < productTypes2.Count; i++)
            {
                SqlProduct subnode = new SqlProduct(productTypes2[i]);
                nodes2.Add(subnode);
            }
            EipProducts products = type.OrderProducts;
            for (int i = 0; i < products.Count; i++)
            {
                SqlProduct subnode = new SqlProduct(products[i]);
                nodes2.Add(subnode);
            }
            return nodes2;
        }
        public string GetKey()
        {
            if (this.m_Orgnize != null)
            {
                // Products are keyed by prid and types by ProductTypeCode; the root and other
                // types give null.
                if (this.m_Orgnize.GetType().Equals(typeof(EipProduct)))
                {
                    return ((EipProduct)this.m_Orgnize).prid.ToString();
                }
                if (this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
                {
                    return ((EipProductType)this.m_Orgnize).ProductTypeCode.ToString();
                }
            }
            return null;
        }
        public NodeType GetNodeType() 
        {
            // Products reuse the User kind and types the Department kind; any other wrapped type
            // is Company.
            if (this.m_Orgnize.GetType().Equals(typeof(EipProduct)))
            {
                return NodeType.User;
            }
            if (this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                return NodeType.Department;
            }
            return NodeType.Company;
        }
        public INode GetParent() 
        {
            if (this.m_Orgnize.GetType().Equals(typeof(EipProduct)) || this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
            {
                return null;
            }
            return null;
        }
        public string GetText() 
        {
            if (this.m_Orgnize != null)
            {
                if (this.m_Orgnize.GetType().Equals(typeof(EipProduct)))
                {
                    // Products show name and types ProductTypeName.
                    return ((EipProduct)this.m_Orgnize).name;
                }
                if (this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
                {
                    return ((EipProductType)this.m_Orgnize).ProductTypeName;
                }
            }
            return null;
        }
        public string GetValue() 
        {
            if (this.m_Orgnize != null)
            {
                if (this.m_Orgnize.GetType().Equals(typeof(EipProduct)))
                {
                    // Eight fields joined by "|" in fixed order: prid, name, barcode, package,
                    // units, price, ref_price, cost; e.g. prid 7 named Bolt starts "7|Bolt|" and
                    // six more fields follow. The string splits back into eight parts only when no
                    // field contains "|".
                    return ((EipProduct)this.m_Orgnize).prid.ToString()+"|"+((EipProduct)this.m_Orgnize).name+"|"+((EipProduct)this.m_Orgnize).barcode+"|"+((EipProduct)this.m_Orgnize).package+"|"+
                    ((EipProduct)this.m_Orgnize).units + "|" + ((EipProduct)this.m_Orgnize).price.ToString() + "|" + ((EipProduct)this.m_Orgnize).ref_price.ToString() + "|" + ((EipProduct)this.m_Orgnize).cost.ToString();
                }
                if (this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
                {
                    // Types return their name as value, whereas GetKey returns their code.
                    return ((EipProductType)this.m_Orgnize).ProductTypeName;
                }
            }
            return null;
        }
        public bool IsShowCheck(string LoginName) 
        {
            if (this.m_Orgnize != null)
            {
                // Only products are checkable; types and the root are not, and LoginName is not
                // read.
                if (this.m_Orgnize.GetType().Equals(typeof(EipProduct)))
                {
                    return true;
                }
                if (this.m_Orgnize.GetType().Equals(typeof(EipProductType)))
                {
                    return false;
                }
            }
            return false;
        }
        public INode SearchSpecalNode(NodeType nodeType, string Key) 
        {
            SqlProduct member=new SqlProduct();
            switch (nodeType)
            {
                case NodeType.Department:
                    if (Key != null)
                    {
                        // Types are searched by code across all scopes, not only enabled ones as
                        // in SqlKM_TechTypeList.
                        EipProductTypes productTypes = EipProductType.FindByKey(ProductTypeKeyField.Code, FindType.Equal, Key, FindScope.All);
                        // Takes the first match; if no type has this code the node stays empty.
                        if (productTypes.Count > 0)
                            member.Orgnize = productTypes[0];
                    
                    }
                        return member;
                case NodeType.Company :
                        return member;
                case NodeType.User:
                    if (Key != null)
                    {
                        // The result of FindByCode is assigned without any check.
                        EipProduct product = EipProduct.FindByCode(Key);
                        member.Orgnize = product;
                    }
                        return member;
            }
            // Any other nodeType returns the empty node, which behaves as the root.
            return member;
        }
        public void SetExtraInfo(object extrainfo)
        {
        }
        public void SetProvider(string Provider)
        {
            // Static setting, so this changes the connection string for all nodes of all three
            // tree classes.
            priroren.Orgnize.Configuration.ConnectionString = Provider;
        }
        #endregion 
    }
}
