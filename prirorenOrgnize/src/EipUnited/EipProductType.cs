/*
 * Maps rows of the eip_product_type table to product category objects and answers category lookups
 * against SQL Server. The static FindByCode, FindByKey and FindByClause methods each come in two
 * forms: one opens and closes its own connection from Configuration.ConnectionString, and the
 * other runs on a connection the caller has already opened. Every row becomes an object through
 * LoadProductType, and the scope argument decides whether child categories and their products are
 * also read. On an instance, the Parent, ProductTypes and Products properties load related data on
 * first read and cache it in private fields guarded by "has searched" flags.
 */
using System;
using System.Data.SqlClient;

namespace priroren.Orgnize.EipUnited
{
    /// <summary>
    /// 产品类别,属于商品的属性之一。
    /// </summary>
    [Serializable]
    public class EipProductType:Abstract.ProductType,IDisposable
    {
        #region 属性
        #region /// 是否自动加载产品类别的属性
        /// <summary>
        /// 是否自动加载产品类别的属性
        /// </summary>
        public  bool AutomaticAttribute
        {
            get
            {
                return this.m_AutoGetAttribute;
            }
            set
            {
                this.m_AutoGetAttribute = value;
            }
        }
        #endregion


        #region /// 产品类别的层级
        /// <summary>
        /// 产品类别的层级
        /// </summary>
        public int ProductTypeLevel
        {
            get
            {
                return this.m_ProductTypeLevel;
            }
            set
            {
                this.m_ProductTypeLevel = value;
            }
        } 

        #endregion

        #region /// 产品类别的子产品类别数
        /// <summary>
        /// 产品类别的子产品类别数
        /// </summary>
        public int ChildsCount
        {
            get
            {
                return this.m_ChildsCount;
            }
            set
            {
                this.m_ChildsCount = value;
            }
        }
        #endregion

        #region /// 产品类别的父产品类别
        /// <summary>
        /// 产品类别的父产品类别
        /// </summary>
        public EipProductType Parent
        {
            get
            {
                // The parent is looked up lazily and only once. m_HasFindParent is set even when
                // no row matches, so a missing parent is not queried again and later reads return
                // null without touching the database.
                if ((this.m_Parent == null) && (this.m_HasFindParent == false))
                {
                    // An empty parent code means there is nothing to search for, so this throws
                    // -100013 rather than running a query that cannot match.
                    if (this.ParentProductTypeCode == "")
                        throw new OrgnizeException(-100013, "查询父节点错误,没有父节点的编号", "EipProductType.ParentProductTypeCode");
                    // A lookup needs either a connection on this instance or a non-empty
                    // connection string for the self-opening overload, so with neither available
                    // it fails early with -100001.
                    if (this.m_Conn == null && Configuration.ConnectionString.Equals(""))
                        throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
                    #region 获取父结点
                    EipProductTypes eipProductTypes;
                    // An open connection held by this instance is reused. Otherwise the overload
                    // that opens and closes its own connection is used. Both ask for an exact ptid
                    // match at LevelDept scope, which reads the matched rows without their
                    // children, and take the first result.
                    if (this.m_Conn != null && this.m_Conn.State.Equals(System.Data.ConnectionState.Open))
                    {
                        eipProductTypes = EipProductType.FindByKey(this.m_Conn, ProductTypeKeyField.ProductTypeCode,
                           FindType.CompleteMatch, this.ParentProductTypeCode, FindScope.LevelDept);
                        if (eipProductTypes.Count > 0) this.m_Parent = eipProductTypes[0];
                    }
                    else
                    {
                        eipProductTypes = EipProductType.FindByKey(ProductTypeKeyField.ProductTypeCode,
                          FindType.CompleteMatch, this.ParentProductTypeCode, FindScope.LevelDept);
                        if (eipProductTypes.Count > 0) this.m_Parent = eipProductTypes[0];
                    }
                    #endregion
                    // The flag is set after the lookup whether or not a parent was found; only the
                    // thrown cases above leave it unset.
                    this.m_HasFindParent = true;
                }
                return this.m_Parent;
            }
            set
            {
                // Assigning a non-null parent makes the getter return it without a lookup.
                // Assigning null leaves the lazy lookup armed unless it has already run once.
                this.m_Parent = value;
            }
        }
        #endregion

        #region /// 产品类别的父产品类别编号
        /// <summary>
        /// 产品类别的父产品类别编号
        /// </summary>
        public string ParentProductTypeCode
        {
            get
            {
                return this.m_ParentProductTypeCode;
            }
            set
            {
                this.m_ParentProductTypeCode = value;
            }
        }
        #endregion

        #region /// 产品类别的备注
        /// <summary>
        /// 产品类别的备注
        /// </summary>
        public string Remark
        {
            get
            {
                return this.m_remark;
            }
            set
            {
                this.m_remark = value;
            }
        }
        #endregion

        #endregion 属性

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public EipProductType()
        {
            // Both collections start empty rather than null because the lazy getters test Count
            // before deciding to query. The parent code starts as "" so the Parent getter throws
            // -100013 until a code is set.
            this.m_ParentProductTypeCode = "";
            this.m_ProductTypes = new EipProductTypes();
            this.m_HasFindProducts = false;
            this.m_ChildsCount = 0;
            this.m_Products = new EipProducts();
            // Auto-loading starts off, so on a fresh or freshly loaded instance ProductTypes and
            // Products simply return their empty collections until AutomaticAttribute is set to
            // true.
            this.m_AutoGetAttribute = false;
            this.m_HasFindProductType = false;
            this.m_HasFindParent = false;
            this.m_ProductTypeLevel = 0;
        } 
        #endregion 构造函数

        #region/// 析构函数
        /// <summary>
        /// 析构函数
        /// </summary>
        ~EipProductType()
        {
            // The finalizer goes through the same Dispose path, which only closes the connection
            // when it is open.
            this.Dispose();
        }
        #endregion

        #region /// LoadProductType
        /// <summary>
        /// 读取数据库中的产品类别.
        /// </summary>
        /// <param name="sr">从数据库读取产品类别的当前数据集.</param>
        /// <returns>一个读出来的产品类别</returns>
        public static EipProductType LoadProductType(System.Data.SqlClient.SqlDataReader sr)
        {
            // Builds one category from the reader's current row, so the caller must already have
            // called Read. Null columns become "" for the text fields and 0 for the level.
            EipProductType productType = new EipProductType();
            productType.ProductTypeCode = (sr["ptid"] != System.DBNull.Value) ? sr["ptid"].ToString() : "";
            productType.ProductTypeName = (sr["name"] != System.DBNull.Value) ? sr["name"].ToString() : "";
            // The level is parsed only when the column is neither DBNull nor an empty string. For
            // example, a value of "3" gives 3, while null or "" gives 0. Any other non-numeric
            // text makes int.Parse throw.
            productType.ProductTypeLevel = (((sr["level"] != System.DBNull.Value) && (!sr["level"].ToString().Equals(""))) ? int.Parse(sr["level"].ToString()) : 0);
            productType.ParentProductTypeCode = (sr["pid"] != System.DBNull.Value) ? sr["pid"].ToString() : "";
            DataAccess adb = new DataAccess();
            int count = 0;
            // This count comes from a second query on its own DataAccess instance, so it does not
            // use the caller's reader or connection. It counts rows of eip_product_info_view whose
            // ptid equals this category's code, with the code placed straight into the SQL text.
            count = adb.GetRecordCount("select count(*) as total from eip_product_info_view where ptid=" + productType.ProductTypeCode);
            // A count of zero is stored as -1, not 0. For example, 5 matching rows give
            // ChildsCount 5, and none give -1.
            if (count > 0)
            {
                productType.ChildsCount = count;
            }
            else
            {
                productType.ChildsCount = -1;
            }
            // The helper connection is closed and released once per loaded row before the
            // remaining columns are read.
            adb.closeDB();
            adb.Dispose();
            adb = null;
            productType.Remark = (sr["remark"] != System.DBNull.Value) ? sr["remark"].ToString() : "";
            return productType;
        } 
        #endregion

        #region /// 根据产品类别编号查找产品类别
        /// <summary>
        /// 根据产品类别编号查找产品类别
        /// </summary>
        /// <param name="ProductTypeCode">产品类别编号</param>
        /// <returns>产品类别(EipProductType)</returns>
        public static EipProductType FindByCode(string ProductTypeCode)
        {
            // Self-opening form: it opens a connection, delegates to the connection-based
            // overload, and closes the connection on both the success path and the failure path.
            EipProductType pType = null;
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
            }
            catch
            {
                // Any failure to open is reported as -100000, a bad connection string, and the
                // original exception text is dropped.
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByCode()");
            }

            try
            {
                pType = FindByCode(conn, ProductTypeCode);
            }
            catch (Exception _e)
            {
                // The connection is closed before rethrowing. Because the inner overload already
                // wraps its errors as -100038, the final message carries both wrapper texts.
                conn.Close();
                throw new OrgnizeException(-100038, "根据产品类别编码察看产品类别失败." + _e.Message, "FindByCode(\"" + ProductTypeCode + "\"");
            }
            conn.Close();

            return pType;
        } 
        #endregion

        #region /// 根据产品类别编号查找产品类别
        /// <summary>
        /// 根据产品类别编号查找产品类别
        /// </summary>
        /// <param name="conn">数据库连接(System.Data.SqlClient.SqlConnection)</param>
        /// <param name="ProductTypeCode">产品类别编号</param>
        /// <returns>产品类别(EipProductType)</returns>
        public static EipProductType FindByCode(System.Data.SqlClient.SqlConnection conn, string ProductTypeCode)
        {
            // Returns the first row matching the code, or null when there is none. The code is
            // passed as a parameter, and the caller owns the connection and must keep it open.
            EipProductType pType = null;
            try
            {
                System.Data.SqlClient.SqlCommand comand = new SqlCommand("select * from eip_product_type where ptid=@ProductTypeCode", conn);
                comand.Parameters.AddWithValue("@ProductTypeCode", ProductTypeCode);
                System.Data.SqlClient.SqlDataReader reader = comand.ExecuteReader();
                // Only the first row is read, so if several rows share a ptid the rest are
                // ignored.
                if (reader.Read())
                {
                    pType = EipProductType.LoadProductType(reader);
                }
                reader.Close();
            }
            catch (Exception _e)
            {
                throw new OrgnizeException(-100038, "根据产品类别编码查看产品类别失败." + _e.Message, "FindByCode(conn,\"" + ProductTypeCode + "\"");
            }

            return pType;
        } 
        #endregion 

        #region 根据关键字来查找产品类别
        /// <summary>
        /// 根据关键字来查找产品类别
        /// </summary>
        /// <param name="field">搜索的关键字 "ProductTypeCode"为产品类别编号, "ProductTypeName"为产品类别名称.</param>
        /// <param name="fType">欲搜索的匹配方式 "CompleteMatch"为完全匹配,"InCompleteMatch"为非完全匹配(即模糊查询).</param>
        /// <param name="keyValue">欲寻关键字的值</param>       
        /// <param name="scope">子信息的范围</param>
        /// <returns>产品类别</returns>
        public static EipProductTypes FindByKey(ProductTypeKeyField field, FindType fType, object keyValue, FindScope scope)
        {
            // Self-opening form of the keyed search. It keeps the same open-then-close pattern,
            // reports a failure to open as -100000, and wraps any search error as -100008.
            EipProductTypes proTypes = null;

            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Configuration.ConnectionString);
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
                proTypes = FindByKey(conn, field, fType, keyValue, scope);
            }
            catch (Exception _e)
            {
                // The connection is closed before the error is rethrown, so a failed search does
                // not leave it open.
                conn.Close();
                throw new OrgnizeException(-100008, "根据产品类别的关键字查找产品类别信息错误." + _e.Message, "FindByKey");
            }

            conn.Close();
            return proTypes;
        }
        #endregion 根据关键字来查找产品类别

        #region 查找产品类别的数据库操作串
        /// <summary>
        /// 产品类别的数据库操作串
        /// </summary>
        /// <param name="field">关键字枚举值</param>
        /// <param name="fType">查找类型枚举值</param>
        /// <param name="bIsCount">是否计数</param>
        /// <param name="objValue">关键字的值</param>
        /// <returns>操作串</returns>
        private static string GetCommandText(ProductTypeKeyField field, FindType fType, bool bIsCount, object objValue)
        {
            // Builds the SQL text from a fixed select or count prefix plus one WHERE condition
            // picked by field. The value itself is never put in the text; it is always referenced
            // as @KeyValue.
            string strCommandText;
            if (!bIsCount)
                strCommandText = "select * from eip_product_type where ";
            else
                strCommandText = "select count(*) from eip_product_type where ";

            switch (field)
            {
                // For the three text-key fields, a null value becomes an "is null" test.
                // CompleteMatch gives "=", and any other match type gives "like". The wildcards
                // for "like" are added by the callers, not here.
                case ProductTypeKeyField.ProductTypeCode://产品类别编号
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            strCommandText += "ptid = @KeyValue";
                        else
                            strCommandText += "ptid like @KeyValue";
                    }
                    else
                    {
                        strCommandText += "ptid is null";
                    }
                    break;

                case ProductTypeKeyField.ProductTypeName://产品类别名称
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            strCommandText += "name = @KeyValue";
                        else
                            strCommandText += "name like @KeyValue";
                    }
                    else
                    {
                        strCommandText += "name is null";
                    }
                    break;

                case ProductTypeKeyField.ParentProductTypeCode://父产品类别编号
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            strCommandText += "pid = @KeyValue";
                        else
                            strCommandText += "pid like @KeyValue";
                    }
                    else
                    {
                        strCommandText += "pid is null";
                    }
                    break;

                // A null level selects rows whose pid is null, which the code treats as top-level
                // categories, rather than testing level for null.
                case ProductTypeKeyField.ProductTypeLevel://产品类别层级（null 为顶级）
                    strCommandText += (objValue != null) ? "level = @KeyValue" : "pid is null";
                    break;

                case ProductTypeKeyField.TypeBelongs://知识类别所属
                    strCommandText += (objValue != null) ? "type_belongs = @KeyValue" : "type_belongs is null";
                    break;
            }


            return strCommandText;
        }

        #region///查找子产品类别
        /// <summary>
        /// 查找子产品类别
        /// </summary>
        /// <param name="conn">数据库连接(System.Data.SqlClient.SqlConnection)</param>
        /// <param name="ProductTypes">当前产品类别(EipProductTypes)</param>
        /// <param name="scope">子信息的范围</param>
        private static void GetProductTypeChild(System.Data.SqlClient.SqlConnection conn, EipProductTypes ProductTypes, FindScope scope)
        {
            System.Data.SqlClient.SqlDataReader reader = null; ;
            System.Data.SqlClient.SqlCommand comand = new SqlCommand();
            comand.Connection = conn;
            string commandText;
            // Walks each category in the list and fills its ProductTypes with the direct children,
            // meaning rows whose pid equals its code. One command object is reused across the
            // loop, so each reader is closed before the next query runs.
            for (int i = 0; i < ProductTypes.Count; i++)
            {
                EipProductType pType = ProductTypes[i];
                // Auto-loading is turned off on each category whose children are read here, so its
                // lazy getters return what this method filled in.
                pType.AutomaticAttribute = false;
                commandText = "select * from eip_product_type where pid = @ProductTypeCode";
                comand.CommandText = commandText;
                // Parameters are cleared because the same command object runs once per category.
                // Leaving the old value in place would make adding @ProductTypeCode again fail.
                comand.Parameters.Clear();
                comand.Parameters.AddWithValue("@ProductTypeCode", pType.ProductTypeCode);
                reader = comand.ExecuteReader();
                while (reader.Read())
                {
                    pType.ProductTypes.Add(LoadProductType(reader));
                }
                reader.Close();
                // With AllDept the method recurses into the children just loaded, so the whole
                // subtree is read. The recursion stops at a level whose list is empty. With All
                // there is no recursion: only one level of children is read, plus each category's
                // products.
                switch (scope)
                {
                    case FindScope.AllDept:
                        GetProductTypeChild(conn, pType.ProductTypes, scope);
                        break;

                    case FindScope.All://如果查询的方式为全部
                        // The product query reuses the @ProductTypeCode parameter still attached
                        // to the command from the child query, so both queries match the same
                        // category code.
                        commandText = "select * from eip_product_info_view where ptid = @ProductTypeCode";
                        comand.CommandText = commandText;
                        reader = comand.ExecuteReader();
                        while (reader.Read())
                        {
                            pType.Products.Add(EipProduct.LoadProduct(reader));
                        }
                        reader.Close();
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// 查找产品类别
        /// </summary>
        /// <param name="conn">数据库连接(System.Data.SqlClient.SqlConnection)</param>
        /// <param name="field">搜索的关键字 "ProductTypeCode"为产品类别编号, "ProductTypeName"为产品类别名称.</param>
        /// <param name="fType">欲搜索的匹配方式.</param>
        /// <param name="keyValue">欲寻关键字的值</param>
        /// <param name="scope">商品商品类别子信息的范围</param>
        /// <returns>找到的产品类别(EipProductTypes)</returns>
        public static EipProductTypes FindByKey(System.Data.SqlClient.SqlConnection conn, ProductTypeKeyField field, FindType fType, object keyValue, FindScope scope)
        {
            // The caller owns the connection. This overload neither opens nor closes it, and it
            // also leaves it open when an error is thrown.
            string strCommandText = GetCommandText(field, fType, false, keyValue);
            EipProductTypes pTypes = new EipProductTypes();
            try
            {
                System.Data.SqlClient.SqlCommand comand = new SqlCommand(strCommandText, conn);
                // When keyValue is null, no parameter is added, which matches the "is null"
                // condition that GetCommandText produced for that case.
                if (keyValue != null)
                {
                    // Only string values get wildcards, and only for InCompleteMatch. For example,
                    // "ab" becomes "%ab%", so the like test matches any text containing ab.
                    // Non-string values are passed unchanged.
                    if (keyValue.GetType().Name.ToLower().Equals("string"))
                        if (fType.Equals(FindType.InCompleteMatch))
                            keyValue = "%" + keyValue + "%";
                    comand.Parameters.AddWithValue("@KeyValue", keyValue);
                }
                System.Data.SqlClient.SqlDataReader reader = comand.ExecuteReader();

                while (reader.Read())
                {
                    pTypes.Add(LoadProductType(reader));
                }

                reader.Close();
                // LevelDept returns only the matched rows. AllDept and All go on to load children,
                // and for All also products, through GetProductTypeChild on the same connection.
                switch (scope)
                {
                    case FindScope.LevelDept:
                        break;
                    case FindScope.AllDept:
                    case FindScope.All:
                        GetProductTypeChild(conn, pTypes, scope);
                        break;
                }
            }
            catch (Exception _e)
            {
                throw new OrgnizeException(-100008, "根据产品类别的关键字查找产品类别信息错误." + _e.Message, "FindByKey");
            }
            return pTypes;
        }

        /// <summary>
        /// 根据产品类别名称的值来获取该产品类别的实例
        /// </summary>
        /// <param name="field">关键字枚举值</param>
        /// <param name="fType">查找类型枚举值</param>
        /// <param name="keyValue">关键字的值</param>
        /// <param name="scope">查找子记录范围的枚举值</param>
        /// <param name="orderfield">排序的关键字枚举值</param>
        /// <returns>产品类别的实例</returns>
        public static EipProductTypes FindByKey(ProductTypeKeyField field, FindType fType, object keyValue, FindScope scope, ProductTypeKeyField orderfield)
        {
            EipProductTypes proTypes = null;

            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Configuration.ConnectionString);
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
                // Same search as the self-opening FindByKey, with an ORDER BY on the column that
                // GetFieldName maps orderfield to. The query runs inline here rather than through
                // the connection-based overload.
                string strCommandText = GetCommandText(field, fType, false, keyValue) + " order by " + GetFieldName(orderfield);
                proTypes = new EipProductTypes();
                System.Data.SqlClient.SqlCommand comand = new SqlCommand(strCommandText, conn);
                if (keyValue != null)
                {
                    if (keyValue.GetType().Name.ToLower().Equals("string"))
                        if (fType.Equals(FindType.InCompleteMatch))
                            keyValue = "%" + keyValue + "%";
                    comand.Parameters.AddWithValue("@KeyValue", keyValue);
                }
                System.Data.SqlClient.SqlDataReader reader = comand.ExecuteReader();
                while (reader.Read())
                {
                    proTypes.Add(LoadProductType(reader));
                }
                reader.Close();
                switch (scope)
                {
                    case FindScope.LevelDept:
                        break;
                    case FindScope.AllDept:
                    case FindScope.All:
                        GetProductTypeChild(conn, proTypes, scope);
                        break;
                }
            }
            catch (Exception _e)
            {
                // The connection is closed before rethrowing, matching the success path below.
                conn.Close();
                throw new OrgnizeException(-100008, "根据产品类别的关键字查找产品类别信息错误." + _e.Message, "FindByKey");
            }

            conn.Close();

            return proTypes;
        }
        #endregion 查找产品类别的数据库操作串

        #region /// 根据条件类别查找产品类别
        /// <summary>
        /// 根据条件类别查找产品类别
        /// </summary>
        /// <param name="Clause">查询条件</param>
        /// <returns>产品类别(EipProductTypes)</returns>
        public static EipProductTypes FindByClause(string Clause)
        {
            EipProductTypes productTypes = null;

            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Configuration.ConnectionString);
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
                productTypes = FindByClause(conn, Clause, null);
            }
            catch (Exception _e)
            {
                conn.Close();
                throw new OrgnizeException(-100010, "根据角色的相关信息查找角色错误." + _e.Message, "FindByClause(" + Clause + ")");
            }

            conn.Close();

            return productTypes;
        }
        #endregion 根据条件类别查找产品类别

        #region /// 根据序的产品类别
        /// <summary>
        /// 根据序的产品类别
        /// </summary>
        public EipProductTypes OrderProductTypes
        {
            get
            {
                // Lazy load of direct children: it runs only while the cached list is empty, no
                // search has run yet, and AutomaticAttribute is true. Once the search runs, the
                // flag keeps an empty result from being queried again.
                if ((this.m_ProductTypes.Count == 0) && (this.m_HasFindProductType == false) && (this.m_AutoGetAttribute == true))
                {
                    if (this.m_Conn == null && Configuration.ConnectionString.Equals(""))
                        throw new OrgnizeException(-100001, "数据库连接对象没有赋值");
                    if (this.ProductTypeCode == "")
                        throw new OrgnizeException(-100009, "产品类别的编号为空,不能查询");

                    // Both branches load the children through the self-opening FindByKey at
                    // LevelDept scope, so only one level is read.
                    if (this.m_Conn != null && this.m_Conn.State.Equals(System.Data.ConnectionState.Open))
                    {
                        this.m_ProductTypes = FindByKey(ProductTypeKeyField.ParentProductTypeCode,
                            FindType.CompleteMatch, this.ProductTypeCode, FindScope.LevelDept);
                    }
                    else
                    {
                        this.m_ProductTypes = FindByKey(ProductTypeKeyField.ParentProductTypeCode,
                          FindType.CompleteMatch, this.ProductTypeCode, FindScope.LevelDept);
                    }
                    // This getter and ProductTypes share m_ProductTypes and m_HasFindProductType,
                    // so whichever is read first fills the cache the other returns.
                    this.m_HasFindProductType = true;
                }

                return this.m_ProductTypes;
            }
        }
        #endregion 根据序的产品类别

        #region /// 根据序的产品类别
        /// <summary>
        /// 根据序的产品类别
        /// </summary>
        public EipProductTypes ProductTypes
        {
            get
            {
                // Same lazy condition as OrderProductTypes, but without the connection and
                // empty-code checks. An empty code is searched as an exact pid match.
                if ((this.m_ProductTypes.Count == 0) && (this.m_HasFindProductType == false) && (this.m_AutoGetAttribute == true))
                {

                    this.m_ProductTypes = FindByKey(ProductTypeKeyField.ParentProductTypeCode,
                          FindType.CompleteMatch, this.ProductTypeCode, FindScope.LevelDept);
                    this.m_HasFindProductType = true;
                }

                return this.m_ProductTypes;
            }
        }
        #endregion 

        #region /// 根据关键字来获取产品
        /// <summary>
        /// 根据关键字来获取产品
        /// </summary>
        public EipProducts Products
        {
            get
            {
                if ((this.m_Products.Count == 0) && (this.m_HasFindProducts == false) && (this.m_AutoGetAttribute == true))
                {
                    // The code must parse as an integer greater than 0. "0" or a negative number
                    // throws -100014, while a non-numeric or empty code makes int.Parse throw a
                    // FormatException first.
                    if (!(int.Parse(this.ProductTypeCode) > 0))
                    {
                        throw new OrgnizeException(-100014, "根据部门编号获取部门员工错误", "Users");
                    }
                    // Products are fetched through EipProduct.FindByKey by ptid with
                    // FindScope.All. This cache is shared with OrderProducts, so the first getter
                    // read decides the contents for both.
                    this.m_Products = EipProduct.FindByKey(ProductKeyField.ptid,
                        FindType.CompleteMatch, this.ProductTypeCode, FindScope.All);
                    this.m_HasFindProducts = true; 
                }
                return this.m_Products;
            }
        } 
        #endregion

        #region /// 根据类别查序的商品
        /// <summary>
        /// 根据类别查序的商品
        /// </summary>
        public EipProducts OrderProducts
        {
            get
            {
                // Unlike Products, only an empty code is rejected here, and the lookup uses
                // LevelDept scope. The code is not parsed as a number.
                if ((this.m_Products.Count == 0) && (this.m_HasFindProducts == false) && (this.m_AutoGetAttribute == true))
                {
                    if (this.ProductTypeCode == "")
                    {
                        throw new OrgnizeException(-100014, "根据部门编号获取部门员工错误", "Users");
                    }
                    this.m_Products = EipProduct.FindByKey(ProductKeyField.ptid,
                        FindType.CompleteMatch, this.ProductTypeCode, FindScope.LevelDept);
                    this.m_HasFindProducts = true;
                }
                return this.m_Products;
            }
        } 
        #endregion

        #region /// 根据条件类别查找产品类别
        /// <summary>
        /// 根据条件类别查找产品类别
        /// </summary>
        /// <param name="conn">数据库连接(System.Data.SqlClient.SqlConnection)</param>
        /// <param name="Clause">查询条件</param>
        /// <param name="props">属性(Properties)</param>
        /// <returns>产品类别(EipProductTypes)</returns>
        public static EipProductTypes FindByClause(System.Data.SqlClient.SqlConnection conn, string Clause, Properties props)
        {
            string strCommandText = "";
            // The clause is appended as raw SQL after "where". A null or empty clause returns
            // every category row. No children or products are loaded, whatever the other arguments
            // are.
            if (Clause != null && !Clause.Equals(""))
                strCommandText = "select * from eip_product_type where " + Clause;
            else
                strCommandText = "select * from eip_product_type ";

            EipProductTypes productTypes = new EipProductTypes();
            try
            {
                System.Data.SqlClient.SqlCommand comand = new SqlCommand(strCommandText, conn);
                System.Data.SqlClient.SqlDataReader reader = comand.ExecuteReader();

                while (reader.Read())
                {
                    productTypes.Add(EipProductType.LoadProductType(reader));
                }
                reader.Close();
            }
            catch (Exception _e)
            {
                throw new OrgnizeException(-100041, "查找产品类别失败." + _e.Message, "FindByClause(conn,\"" + Clause + "\",props");
            }

            return productTypes;
        }
        #endregion 根据条件类别查找产品类别

        #region /// 获取字段名
        /// <summary>
        /// 获取字段名
        /// </summary>
        /// <param name="field">字段</param>
        /// <returns>字段名</returns>
        private static string GetFieldName(ProductTypeKeyField field)
        {
            // Maps a key field to its column name for ORDER BY. Fields other than these four
            // return "".
            string fieldName = "";
            switch (field)
            {
                case ProductTypeKeyField.ProductTypeCode://产品类别编号
                    fieldName = "ptid";
                    break;
                case ProductTypeKeyField.ProductTypeName://产品类别名称
                    fieldName = "name";
                    break;
                case ProductTypeKeyField.ParentProductTypeCode://父产品类别编号
                    fieldName = "pid";
                    break;
                case ProductTypeKeyField.ProductTypeLevel://产品类别的等级
                    fieldName = "level";
                    break;
            }

            return fieldName;
        }
        #endregion 获取字段名

        /// <summary>
        /// 通过编号查询产品类别
        /// </summary>
        /// <param name="ProductTypeCode">产品类别编号</param>
        /// <returns>产品类别(EipProductType)</returns>
        public EipProductType FindByProductTypeCode(string ProductTypeCode)
        {
            // Ignores this instance's state and simply calls the static self-opening FindByCode.
            return FindByCode(ProductTypeCode);
        } 

        #region /// Dispose
        /// <summary>
        /// 关闭并释放数据库连接
        /// </summary>
        public void Dispose()
        {
            // Only an open connection is closed and released. Errors while closing are swallowed,
            // so Dispose, and the finalizer that calls it, do not throw from here.
            if (this.m_Conn != null && this.m_Conn.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    this.m_Conn.Close();
                    this.m_Conn.Dispose();
                    this.m_Conn = null;
                }
                catch
                { }
            }
        } 
        #endregion

        /// <summary>
        /// Raw parent code. The Parent getter reads it to look up the parent object.
        /// </summary>
        private string m_ParentProductTypeCode;
        /// <summary>
        /// Connection the lazy getters reuse when it is open. Dispose closes it and sets it to
        /// null.
        /// </summary>
        private System.Data.SqlClient.SqlConnection m_Conn;
        /// <summary>
        /// Cache of child categories, filled by GetProductTypeChild or lazily by the ProductTypes
        /// and OrderProductTypes getters.
        /// </summary>
        private EipProductTypes m_ProductTypes;
        private EipProductType m_Parent;
        /// <summary>
        /// Holds the product row count from LoadProductType, with -1 meaning none, unless a caller
        /// sets it to something else.
        /// </summary>
        private int m_ChildsCount;
        private EipProducts m_Products;
        /// <summary>
        /// Master switch for lazy loading. While it is false, the child and product getters never
        /// query.
        /// </summary>
        private bool m_AutoGetAttribute;
        /// <summary>
        /// Set once a lazy child search has run, so an empty result is not searched again.
        /// </summary>
        private bool m_HasFindProductType;
        private int m_ProductTypeLevel;
        /// <summary>
        /// Set once a lazy product search has run, so the Products and OrderProducts getters do not
        /// query again.
        /// </summary>
        private bool m_HasFindProducts;
        private string m_remark;
        /// <summary>
        /// Set once the parent lookup has run, even when no parent was found.
        /// </summary>
        private bool m_HasFindParent;
    }
}
