/*
 * Maps rows of the eip_product_info_view database view to product objects, and supplies static
 * lookups that build SELECT statements against that view, turning each returned row into an
 * instance through LoadProduct. Most lookups come in pairs: one overload opens its own connection
 * from Configuration.ConnectionString, calls the overload that takes an already open
 * SqlConnection, closes the connection on both success and failure, and wraps any error in an
 * OrgnizeException. An instance can also hold a connection of its own, which ProductTypes uses and
 * creates on demand. Dispose closes and releases that connection, and it acts only when the
 * connection is open.
 */
#region using

using System;
using System.Data;
using System.Data.SqlClient;
using priroren.Orgnize.Abstract;

#endregion

namespace priroren.Orgnize.EipUnited
{
    /// <summary>
    /// Implements IDisposable over the single connection in m_Conn. The finalizer and explicit
    /// callers both reach the same Dispose, but assigning Connection suppresses finalization, so
    /// after that the connection is closed only by an explicit Dispose call.
    /// </summary>
    [Serializable]
    public class EipProduct : Product, IDisposable
    {
        #region "私有变量"


        /// <summary>
        /// Either assigned by the caller through Connection or created and opened by ProductTypes
        /// when still null. Dispose sets it back to null after closing it.
        /// </summary>
        private SqlConnection m_Conn;

        /// <summary>
        /// Starts false in the constructor and is read and written only through AutomaticAttribute.
        /// </summary>
        private bool m_AutoGetAttribute;

        /// <summary>
        /// These fields hold the view columns of the same names. The constructor sets every text
        /// field to "" and every number to 0, which are the same defaults LoadProduct uses when a
        /// column is DBNull.
        /// </summary>
        private int m_prid;
        private string m_code;
        private string m_barcode;
        private string m_name;
        private string m_units;
        private string m_spec;
        /// <summary>
        /// The price fields are float and LoadProduct fills them by parsing the column's text, so
        /// values carry float precision. For example, a stored 19.99 comes back as the nearest
        /// float, not the exact decimal.
        /// </summary>
        private float m_ref_price;
        private float m_price;
        private float m_cost;
        private string m_package;
        private string m_productarea;
        private int m_companyid;
        private string m_company;
        private int m_ptid;
        private string m_remark;
        /// <summary>
        /// Kept as text copied from the column's ToString form; it is never parsed as a date here.
        /// </summary>
        private string m_sign_date;

        #endregion

        #region	"属性定义"

        public bool AutomaticAttribute
        {
            get { return m_AutoGetAttribute; }
            set { m_AutoGetAttribute = value; }
        }

        public SqlConnection Connection
        {
            get { return m_Conn; }
            // Calling GC.SuppressFinalize here means that once any connection is assigned, the
            // finalizer no longer runs for this object. Closing the connection then depends on an
            // explicit Dispose.
            set { m_Conn = value; GC.SuppressFinalize(this); }
        }


        #endregion

        #region "公共属性"

        public int prid
        {
            get { return m_prid; }
            set { m_prid = value; }
        }

        public string code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public string barcode
        {
            get { return m_barcode; }
            set { m_barcode = value; }
        }

        public string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string units
        {
            get { return m_units; }
            set { m_units = value; }
        }

        public string spec
        {
            get { return m_spec; }
            set { m_spec = value; }
        }

        public float ref_price
        {
            get { return m_ref_price; }
            set { m_ref_price = value; }
        }

        public float price
        {
            get { return m_price; }
            set { m_price = value; }
        }

        public float cost
        {
            get { return m_cost; }
            set { m_cost = value; }
        }

        public string package
        {
            get { return m_package; }
            set { m_package = value; }
        }

        public string productarea
        {
            get { return m_productarea; }
            set { m_productarea = value; }
        }

        public int companyid
        {
            get { return m_companyid; }
            set { m_companyid = value; }
        }

        public string company
        {
            get { return m_company; }
            set { m_company = value; }
        }

        public int ptid
        {
            get { return m_ptid; }
            set { m_ptid = value; }
        }

        public string remark
        {
            get { return m_remark; }
            set { m_remark = value; }
        }

        public string sign_date
        {
            get { return m_sign_date; }
            set { m_sign_date = value; }
        }

        /// <summary>
        /// Loads the product types lazily, on first read. The lookup matches ProductTypeCode
        /// exactly against this product's ptid, with LevelDept scope. A non-empty result is cached
        /// in m_ProductTypes. An empty result leaves the cache null, so every later read runs the
        /// query again and returns null again.
        /// </summary>
        public EipProductTypes ProductTypes
        {
            get
            {
                if (m_ProductTypes == null)
                {
                    // With no connection and an empty configured string there is no way to reach
                    // the database, so an exception is raised before any query.
                    if ((m_Conn == null) && (Configuration.ConnectionString.Equals("")))
                        throw new OrgnizeException(-100001, "数据库连接对象没有赋值");

                    // The connection created here is stored in m_Conn, so this object now owns it:
                    // Dispose closes it, and the same connection is reused on later reads.
                    if ((m_Conn == null) && (!Configuration.ConnectionString.Equals("")))
                    {
                        m_Conn = new SqlConnection(Configuration.ConnectionString);
                        m_Conn.Open();
                    }

                    // A caller-supplied connection that is not open is never reopened; instead
                    // this check throws. The caller must therefore open any connection before
                    // assigning it through Connection.
                    if (m_Conn.State != ConnectionState.Open)
                        throw new OrgnizeException(-100002, "数据库连接对象没有打开");


                    EipProductTypes pts = EipProductType.FindByKey(m_Conn,
                                                                   ProductTypeKeyField.ProductTypeCode,
                                                                   FindType.CompleteMatch,
                                                                   ptid,
                                                                   FindScope.LevelDept);
                    // Only a non-empty result is cached. The null branch keeps the "not loaded"
                    // state, so the lookup is retried on the next access.
                    if (pts.Count > 0)
                        m_ProductTypes = pts;
                    else
                        m_ProductTypes = null;
                }

                return m_ProductTypes;
            }
        }

        #endregion

        #region 私有属性

        /// <summary>
        /// Each instance gets its own empty collection from the constructor.
        /// </summary>
        private EipProducts m_Products = null;

        /// <summary>
        /// Null means either "not looked up yet" or "lookup found nothing"; ProductTypes treats the
        /// two cases the same way.
        /// </summary>
        private EipProductTypes m_ProductTypes = null;

        #endregion

        #region 构造函数和析构函数

        //默认构造函数
        public EipProduct()
        {
            m_Products = new EipProducts();

            // These defaults match what LoadProduct substitutes for DBNull, so a new object and a
            // row of all-null columns produce the same field values.
            m_prid = 0;
            m_code = "";
            m_barcode = "";
            m_name = "";
            m_units = "";
            m_spec = "";
            m_ref_price = 0;
            m_price = 0;
            m_cost = 0;
            m_package = "";
            m_productarea = "";
            m_companyid = 0;
            m_company = "";
            m_ptid = 0;
            m_remark = "";
            m_sign_date = "";
            m_AutoGetAttribute = false;
        }

        /// <summary>
        /// Destruction
        /// </summary>
        ~EipProduct()
        {
            // Runs only if GC.SuppressFinalize was never called, that is, only if Connection was
            // never assigned. Instances produced by Clone always get Connection assigned, so their
            // finalizer is suppressed.
            Dispose();
        }

        #endregion

        #region "Product相关操作的方法"


        /// <summary>
        /// 克隆对象
        /// </summary>
        public EipProduct Clone()
        {
            // The copy starts with a fresh m_Products and an empty product-type cache, so its
            // ProductTypes performs its own lookup.
            EipProduct tmpProduct = new EipProduct();

            tmpProduct.prid = prid;
            tmpProduct.code = code;
            tmpProduct.barcode = barcode;

            tmpProduct.name = name;
            tmpProduct.units = units;
            tmpProduct.spec = spec;
            tmpProduct.ref_price = ref_price;
            tmpProduct.price = price;
            tmpProduct.cost = cost;
            tmpProduct.package = package;
            tmpProduct.productarea = productarea;
            tmpProduct.companyid = companyid;
            tmpProduct.company = company;

            tmpProduct.ptid = ptid;
            tmpProduct.remark = remark;


            tmpProduct.sign_date = sign_date;
            // The clone receives the same SqlConnection object, not a new one. Disposing either
            // instance therefore closes the connection both are using.
            tmpProduct.Connection = Connection;


            return tmpProduct;
        }

        /// <summary>
        /// Expects a reader already positioned on a row by Read, and reads every column by name, so
        /// the result set must contain all of these columns. Each value goes through ToString and
        /// then int.Parse or float.Parse; a DBNull column gives 0 or "" instead. For example, cost
        /// NULL gives 0, and price 12.5 becomes "12.5" and then 12.5f. The Connection property is
        /// left unset.
        /// </summary>
        public static EipProduct LoadProduct(SqlDataReader sr)
        {
            EipProduct tmpProduct = new EipProduct();

            // A value whose text is not a valid integer makes int.Parse throw a FormatException.
            // The FindBy callers catch that and rewrap it as an OrgnizeException.
            tmpProduct.prid = sr["prid"] != DBNull.Value? int.Parse(sr["prid"].ToString()) : 0;
            tmpProduct.code = sr["code"] != DBNull.Value? sr["code"].ToString() : "";
            tmpProduct.company = sr["company"] != DBNull.Value? sr["company"].ToString() : "";
            tmpProduct.companyid = sr["companyid"] != DBNull.Value? int.Parse(sr["companyid"].ToString()) : 0;
            tmpProduct.cost = sr["cost"] != DBNull.Value? float.Parse(sr["cost"].ToString()) : 0;
            tmpProduct.barcode = sr["barcode"] != DBNull.Value? sr["barcode"].ToString() : "";
            tmpProduct.name = sr["name"] != DBNull.Value? sr["name"].ToString() : "";
            tmpProduct.package = sr["package"] != DBNull.Value? sr["package"].ToString() : "";
            tmpProduct.price  = sr["price"] != DBNull.Value? float.Parse(sr["price"].ToString()) : 0;
            tmpProduct.productarea = sr["productarea"] != DBNull.Value? sr["productarea"].ToString() : "";
            tmpProduct.ptid= sr["ptid"] != DBNull.Value? int.Parse(sr["ptid"].ToString()) : 0;
            tmpProduct.ref_price= sr["ref_price"] != DBNull.Value? float.Parse(sr["ref_price"].ToString()) : 0;
            tmpProduct.remark= sr["remark"] != DBNull.Value? sr["remark"].ToString() : "";
            tmpProduct.sign_date= sr["sign_date"] != DBNull.Value? sr["sign_date"].ToString() : "";
            tmpProduct.spec= sr["spec"] != DBNull.Value? sr["spec"].ToString() : "";
            tmpProduct.units= sr["units"] != DBNull.Value? sr["units"].ToString() : "";


            return tmpProduct;
        }

        /// <summary>
        /// 根据产品Code找产品,
        /// 确保其内容准确性的前提下，大量查询时不要一次关闭数据库连接，会引起系统连接对象狂增。
        /// </summary>
        /// <param name="ProductCode">产品编码</param>
        /// <returns> 产品详细信息， 可能为null</returns>
        public static EipProduct FindByCode(string ProductCode)
        {
            EipProduct product = null;

            // Each call builds and opens its own connection from the configured string,
            // independent of any instance connection.
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);

            try
            {
                conn.Open();
            }
            catch
            {
                // Any failure while opening is replaced by this exception, and the original
                // exception's message is not included.
                throw new OrgnizeException(-100000, "数据库连接字符串有错误,不能打开数据库.", "FindByCode()");
            }

            try
            {
                product = FindByCode(conn, ProductCode);
            }
            catch (Exception err)
            {
                // Closes the connection before rethrowing, so a failed query does not leave this
                // method's connection open.
                conn.Close();

                throw new OrgnizeException(-100038, "根据产品类别编码察看产品类别失败." + err.Message, "FindByCode(\"" + ProductCode + "\"");
            }

            conn.Close();

            // Null when no row matched the given value.
            return product;
        }

        /// <summary>
        /// 根据产品Code找产品,
        /// </summary>
        /// <param name="prid">产品编码</param>
        /// <returns> 产品详细信息， 可能为null</returns>
        public static EipProduct FindByCode(SqlConnection conn, string prid)
        {
            EipProduct product = null;

            try
            {
                // The string argument is compared with the view's prid column. It is bound through
                // the @prid parameter, not concatenated into the SQL text.
                SqlCommand cmd = new SqlCommand("select * from eip_product_info_view where prid=@prid", conn);

                cmd.Parameters.AddWithValue("@prid", prid);

                SqlDataReader sr = cmd.ExecuteReader();

                // Only the first matching row is read; any further rows are ignored. Product stays
                // null when there is no row at all.
                if (sr.Read())
                {
                    product = LoadProduct(sr);
                }

                // The reader must be closed before the same connection can run another command,
                // which matters because callers may reuse conn.
                sr.Close();
            }
            catch (Exception err)
            {
                // Failures from the query and from LoadProduct's parsing both end up here. The
                // inner message is appended to the text, and the searched value is included in the
                // location string.
                throw new OrgnizeException(-100038, "根据产品类别编码查看产品类别失败." + err.Message, "FindByCode(conn,\"" + prid + "\"");
            }

            return product;
        }

        public static EipProducts FindByKey(ProductKeyField field,
                                              FindType fType,
                                              object keyValue,
                                              FindScope scope)
        {
            EipProducts tmpProducts = null;

            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);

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
                // Calls the connection overload with no ordering. That overload already throws an
                // OrgnizeException with the same code on failure, so wrapping again here puts the
                // message prefix in the text twice.
                tmpProducts = FindByKey(conn, field, fType, keyValue, scope);
            }
            catch (Exception err)
            {
                conn.Close();

                throw new OrgnizeException(-100008, "根据产品类别的关键字查找产品类别信息错误." + err.Message, "FindByKey");
            }

            conn.Close();

            return tmpProducts;
        }

        private static string GetCommandText(ProductKeyField field,
                                              FindType fType,
                                              bool bIsCount,
                                              object objValue)
        {
            string tmpSqlText;

            // When bIsCount is true the same WHERE clause is prefixed with count(*), so it returns
            // a row count instead of rows.
            if (!bIsCount)
            {
                tmpSqlText = "select * from eip_product_info_view where ";
            }
            else
            {
                tmpSqlText = "select count(*) from eip_product_info_view where ";
            }

            switch (field)
            {
                case ProductKeyField.barcode:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "barcode = @KeyValue";
                        else
                            tmpSqlText += "barcode like @KeyValue";
                    }
                    else
                        tmpSqlText += "barcode is null";
                    break;
                case ProductKeyField.code:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "code = @KeyValue";
                        else
                            tmpSqlText += "code like @KeyValue";
                    }
                    else
                        tmpSqlText += "code is null";
                    break;
                case ProductKeyField.company:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "company = @KeyValue";
                        else
                            tmpSqlText += "company like @KeyValue";
                    }
                    else
                        tmpSqlText += "company is null";
                    break;
                case ProductKeyField.companyid:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "companyid = @KeyValue";
                        else
                            tmpSqlText += "companyid like @KeyValue";
                    }
                    else
                        tmpSqlText += "companyid is null";
                    break;
                case ProductKeyField.name:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "name = @KeyValue";
                        else
                            tmpSqlText += "name like @KeyValue";
                    }
                    else
                        tmpSqlText += "name is null";
                    break;
                case ProductKeyField.package:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "package = @KeyValue";
                        else
                            tmpSqlText += "package like @KeyValue";
                    }
                    else
                        tmpSqlText += "package is null";
                    break;
                case ProductKeyField.prid:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "prid = @KeyValue";
                        else
                            tmpSqlText += "prid like @KeyValue";
                    }
                    else
                        tmpSqlText += "prid is null";
                    break;
                case ProductKeyField.productarea:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "productarea = @KeyValue";
                        else
                            tmpSqlText += "productarea like @KeyValue";
                    }
                    else
                        tmpSqlText += "productarea is null";
                    break;
                case ProductKeyField.ptid:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "ptid = @KeyValue";
                        else
                            tmpSqlText += "ptid like @KeyValue";
                    }
                    else
                        tmpSqlText += "ptid is null";
                    break;
                case ProductKeyField.sign_date:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "sign_date = @KeyValue";
                        else
                            tmpSqlText += "sign_date like @KeyValue";
                    }
                    else
                        tmpSqlText += "sign_date is null";
                    break;
                case ProductKeyField.spec:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "spec = @KeyValue";
                        else
                            tmpSqlText += "spec like @KeyValue";
                    }
                    else
                        tmpSqlText += "spec is null";
                    break;
                case ProductKeyField.units:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += "units = @KeyValue";
                        else
                            tmpSqlText += "units like @KeyValue";
                    }
                    else
                        tmpSqlText += "units is null";
                    break;
                // These four cases build the column name from the enum member's name. Renaming
                // cost, price, ref_price or remark in ProductKeyField would therefore change the
                // SQL column that is queried.
                case ProductKeyField.cost:
                case ProductKeyField.price:
                case ProductKeyField.ref_price:
                case ProductKeyField.remark:
                    if (objValue != null)
                    {
                        if (fType.Equals(FindType.CompleteMatch))
                            tmpSqlText += field.ToString() + " = @KeyValue";
                        else
                            tmpSqlText += field.ToString() + " like @KeyValue";
                    }
                    else
                        tmpSqlText += field.ToString() + " is null";
                    break;
            }

            return tmpSqlText;
        }

        public static EipProducts FindByKey(SqlConnection conn,
                                              ProductKeyField field,
                                              FindType fType,
                                              object keyValue,
                                              FindScope scope,
                                              ProductKeyField? orderfield = null)
        {
            string tmpSqlText = GetCommandText(field, fType, false, keyValue);
            // A nullable enum's ToString gives the member name. For example, ProductKeyField.price
            // appends " order by price".
            if (orderfield != null)
                tmpSqlText += " order by " + orderfield.ToString();

            EipProducts outProducts = new EipProducts();
            try
            {
                SqlCommand cmd = new SqlCommand(tmpSqlText, conn);

                // When keyValue is null no parameter is added, which matches the "is null" text
                // that GetCommandText produced for that case.
                if (keyValue != null)
                {
                    //如果这个字段值不为null, 且类型是模糊匹配，则添加查询的前后缀%
                    if (keyValue.GetType().Name.ToLower().Equals("string") && (fType.Equals(FindType.InCompleteMatch)))
                        keyValue = "%" + keyValue + "%";

                    cmd.Parameters.AddWithValue("@KeyValue", keyValue);
                }

                

                // Every returned row is converted by LoadProduct and added in reader order, which
                // follows the order by clause when one was appended.
                SqlDataReader sr = cmd.ExecuteReader();
                while (sr.Read())
                {
                    outProducts.Add(LoadProduct(sr));
                }

                sr.Close();

                // None of the three scope cases does anything, so the result is the same whatever
                // scope is passed.
                switch (scope)
                {
                    case FindScope.LevelDept:
                        break;
                    case FindScope.AllDept:
                        break;
                    case FindScope.All:
                        break;
                }
            }
            catch (Exception err)
            {
                throw new OrgnizeException(-100008, "根据产品类别的关键字查找产品类别信息错误." + err.Message, "FindByKey");
            }

            return outProducts;
        }


        /// <summary>
        /// Same as the first connection-opening overload, except that results are always ordered,
        /// because orderfield here is not nullable.
        /// </summary>
        public static EipProducts FindByKey(ProductKeyField field,
                                              FindType fType,
                                              object keyValue,
                                              FindScope scope,
                                              ProductKeyField orderfield)
        {
            EipProducts tmpProducts = null;

            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);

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
                // The non-nullable orderfield converts implicitly to ProductKeyField? when it is
                // passed to the connection overload.
                tmpProducts = FindByKey(conn, field, fType, keyValue, scope, orderfield);
            }
            catch (Exception err)
            {
                conn.Close();

                throw new OrgnizeException(-100008, "根据产品类别的关键字查找产品类别信息错误." + err.Message, "FindByKey");
            }

            conn.Close();

            return tmpProducts;
        }


        public static EipProducts FindByClause(string Clause)
        {
            EipProducts tmpProducts = null;

            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);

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
                // Passes null for props; the clause is handed over unchanged.
                tmpProducts = FindByClause(conn, Clause, null);
            }
            catch (Exception err)
            {
                conn.Close();

                throw new OrgnizeException(-100010, "根据角色的相关信息查找角色错误." + err.Message, "FindByClause(" + Clause + ")");
            }

            conn.Close();

            return tmpProducts;
        }

        /// <summary>
        /// Clause is appended verbatim after "where", so it must be a complete SQL condition on the
        /// view's columns. For example, "ptid = 3" gives "select * from eip_product_info_view where
        /// ptid = 3". A null or empty clause returns every row in the view.
        /// </summary>
        public static EipProducts FindByClause(SqlConnection conn, string Clause, Properties props)
        {
            string sqlText = "";

            if (Clause != null && !Clause.Equals(""))
                sqlText = "select * from eip_product_info_view where " + Clause;
            else
                sqlText = "select * from eip_product_info_view ";

            EipProducts outProducts = new EipProducts();

            try
            {
                SqlCommand cmd = new SqlCommand(sqlText, conn);

                SqlDataReader sr = cmd.ExecuteReader();

                while (sr.Read())
                {
                    outProducts.Add(LoadProduct(sr));
                }
                // The reader is closed so the caller's connection can run further commands.
                sr.Close();
            }
            catch (Exception err)
            {
                throw new OrgnizeException(-100041, "查找产品类别失败." + err.Message, "FindByClause(conn,\"" + Clause + "\",props");
            }

            return outProducts;
        }


        /// <summary>
        /// Maps each ProductKeyField member to the column name of the same spelling. A value that
        /// matches no case returns "".
        /// </summary>
        private static string GetFieldName(ProductKeyField field)
        {
            string tmpField = "";
            switch (field)
            {
                case ProductKeyField.barcode:
                    tmpField = "barcode";
                    break;
                case ProductKeyField.code:
                    tmpField = "code";
                    break;
                case ProductKeyField.company:
                    tmpField = "company";
                    break;
                case ProductKeyField.companyid:
                    tmpField = "companyid";
                    break;
                case ProductKeyField.cost:
                    tmpField = "cost";
                    break;
                case ProductKeyField.name:
                    tmpField = "name";
                    break;
                case ProductKeyField.package:
                    tmpField = "package";
                    break;
                case ProductKeyField.price:
                    tmpField = "price";
                    break;
                case ProductKeyField.prid:
                    tmpField = "prid";
                    break;
                case ProductKeyField.productarea:
                    tmpField = "productarea";
                    break;
                case ProductKeyField.ptid:
                    tmpField = "ptid";
                    break;
                case ProductKeyField.ref_price:
                    tmpField = "ref_price";
                    break;
                case ProductKeyField.remark:
                    tmpField = "remark";
                    break;
                case ProductKeyField.sign_date:
                    tmpField = "sign_date";
                    break;
                case ProductKeyField.spec:
                    tmpField = "spec";
                    break;
                case ProductKeyField.units:
                    tmpField = "units";
                    break;
            }
            return tmpField;
        }

        /// <summary>
        /// Ignores this instance's fields and connection. It forwards to the static FindByCode,
        /// which opens and closes its own connection and matches the argument against prid.
        /// </summary>
        public EipProduct FindByProductID(string _prid)
        {
            return FindByCode(_prid);
        }


        #endregion

        public void Dispose()
        {
            // Acts only on an open connection. A connection that is set but closed stays in m_Conn
            // and is not nulled. Any exception from closing or disposing is swallowed, so Dispose
            // never throws. Once m_Conn is null, a later ProductTypes read creates a new
            // connection from the configured string.
            if (m_Conn != null && m_Conn.State == ConnectionState.Open)
            {
                try
                {
                    m_Conn.Close();
                    m_Conn.Dispose();
                    m_Conn = null;
                }
                catch
                {
                }
            }
        }
    }
}
