/*
 * Wraps one SQL Server connection, a current command and an optional transaction, so callers can
 * run SQL text and get back a row count, a DataSet, one row as a Hashtable or all rows as a list
 * of Hashtables. SQL is assigned through tmpSQL or passed to an overload; either way a fresh
 * command is built on the lazily created connection and bound to the current transaction. After
 * each run the command is disposed and, unless a transaction is open, the connection is closed and
 * cleared. Errors are caught and recorded in _errmsg rather than thrown, and the method then
 * returns its empty or -1 result.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;

namespace priroren
{
    /// <summary>
    /// 数据库访问类
    /// </summary>
    public class DataAccess
    {
        #region 字段
        /// <summary>
        /// Read by GetSqlConnection whenever a connection is built; null or "" means no connection
        /// can be made and Connection stays null.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Shared by every method; cleared after each run outside a transaction, so the Connection
        /// getter makes a new connection on the next use.
        /// </summary>
        private SqlConnection _connection;
        /// <summary>
        /// The current command; every tmpSQL assignment replaces it, and the run methods dispose it
        /// after use.
        /// </summary>
        private SqlCommand _cmd;
        /// <summary>
        /// Error text: Execute and closeDB overwrite it, while GetDataSet, GetHashtable,
        /// GetHashtableArray and GetRecordCount append to it, so messages from several calls can
        /// pile up until a caller clears it.
        /// </summary>
        public string _errmsg = "";
        /// <summary>
        /// Set by BeginTran and cleared by Commit, RollBack and Dispose; while it is non-null, new
        /// commands join it and the run methods leave the connection open.
        /// </summary>
        private SqlTransaction tran;
	    #endregion


        #region 属性

        #region 公开的属性
        /// <summary>
        /// 数据库连接对象的连接串
        /// </summary>
        public String ConnectionString
        {
            get { return _connectionString;}
            set { _connectionString = value; }
        }	    
        /// <summary>
        /// 获得数据连接对象 SqlConnection
        /// </summary>
        public SqlConnection Connection
        {
            get
            {
                // The connection is null only when the connection string is null or empty; in that
                // case the tmpSQL setter throws NullReferenceException at CreateCommand.
                if (_connection == null)
                {
                    _connection = GetSqlConnection();
                }
                return _connection;
            }
        }
        /// <summary>
        /// SQL语句属性，保存查询、调用等SQL类型语句
        /// </summary>
        public string tmpSQL
        {
            get
            {
                // Before any SQL is assigned, _cmd is null; the run methods treat the "" returned
                // here as nothing to run.
                if (_cmd == null)
                {
                    return "";
                }
                else
                {
                    return _cmd.CommandText;
                }
            }
            set
            {
                // Each assignment makes a new command and copies tran into it once. BeginTran must
                // therefore be called before the SQL is assigned, or the command runs outside the
                // transaction.
                _cmd = Connection.CreateCommand();
                _cmd.Transaction = tran;
                _cmd.CommandText = value;
            }
        }
        #endregion
	    #endregion

        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public DataAccess()
        {
            // AppSettings returns null when the key is absent, so the connection stays null and
            // nothing can be run.
            _connectionString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
            if (_connection != null)
            {
                _connection.Close();
                _connection.Dispose();
                _connection = null;
            }
            _connection = this.GetSqlConnection();
        }
        /// <summary>
        /// 指定连接字符串构造函数
        /// </summary>
        /// <param name="connectionString"></param>
        public DataAccess(string connectionString)
        {
            // Behaves like the default constructor but uses the caller's string; an empty string
            // leaves Connection null.
            _connectionString = connectionString;
            if (_connection != null)
            {
                _connection.Close();
                _connection.Dispose();
                _connection = null;
            }
            _connection = this.GetSqlConnection();
        }
        #endregion

        #region 事务处理：BeginTran、Commit、RollBack
        /// <summary>
        /// Returns false only when no connection string is set. A second call while a transaction
        /// is open makes SqlConnection throw InvalidOperationException, because it does not allow
        /// parallel transactions.
        /// </summary>
        public bool BeginTran()
        {
            if (Connection != null)
            {
                // The connection is opened here if needed and stays open until Commit or
                // RollBack ends the transaction.
                if (_connection.State != ConnectionState.Open)
                {
                    _connection.Open();
                }
                tran = _connection.BeginTransaction();
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Commits the work and then calls Dispose, which only closes the connection because tran
        /// is already null. Statements run after Commit use a new connection and no transaction.
        /// </summary>
        public void Commit()
        {
            if (tran != null)
            {
                tran.Commit();
                tran.Dispose();
                tran = null;
            }
            Dispose();
        }
        /// <summary>
        /// Rolls back the work, then closes the connection through Dispose, in the same way as
        /// Commit.
        /// </summary>
        public void RollBack()
        {
            if (tran != null)
            {
                tran.Rollback();
                tran.Dispose();
                tran = null;
            }
            Dispose();
        }
        public void Dispose()
        {
            try
            {
                // Dispose rolls back any open transaction and then closes the connection; any
                // exception from either step is swallowed.
                if (tran != null)
                {
                    tran.Rollback();
                    tran.Dispose();
                    tran = null;
                }
                closeDB();
            }
            catch
            {
            }
        }
        #endregion

        #region 内部私有方法：GetSqlConnection
        /// <summary>
        /// 取得连接对象的私有方法
        /// </summary>
        /// <returns></returns>
        protected SqlConnection GetSqlConnection()
        {
            // Returns null rather than throwing when no string is set. The SqlConnection
            // constructor rejects a malformed string with ArgumentException; the second catch
            // notes this in _errmsg and rethrows it.
            if (_connectionString != null && !_connectionString.Equals(""))
            {
                try
                {
                    return new SqlConnection(_connectionString);
                }
                catch (SqlException exc)
                {
                    _errmsg = exc.ToString();
                    throw exc;
                }
                catch (Exception exc)
                {
                    _errmsg += " 创建数据库连接对象错误！";
                    throw exc;
                }
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region 公开方法：Execute、GetDataSet、GetHashtable、GetHashtableArray
        /// <summary>
        /// 执行数据库操作
        /// </summary>
        /// <returns></returns>
        public long Execute()
        {
            // With no SQL assigned, nothing runs and -1 comes back. A failed statement also
            // returns -1, and ExecuteNonQuery itself returns -1 for statements such as SELECT, so
            // callers cannot tell these cases apart from the value alone.
            if (tmpSQL == "")
            {
                return -1;
            }

            int result = -1;
            SqlConnection mycon = this.Connection;
            try
            { 
                // The connection is opened here if needed, and closed and disposed in the cleanup
                // below unless a transaction started with BeginTran is still open.
                if (mycon.State != ConnectionState.Open)
                {
                    mycon.Open();
                }
                result = _cmd.ExecuteNonQuery();
            }
            catch (SqlException SqlExc)
            {
                // Errors are not rethrown. The message replaces _errmsg, is logged together with
                // the SQL text, and result stays at -1.
                _errmsg = " 查询返回哈稀数据错误！[" + SqlExc.Source + "]" + SqlExc.Message;
                Log.addErrLog("执行sql语句", "[" + SqlExc.Source + "][" + SqlExc.Message + "]" + "sql语句:" + tmpSQL + "");//记录日志
            }
            catch (Exception Exc)
            {
                _errmsg = " 查询返回哈稀数据错误！[" + Exc.Source + "]" + Exc.Message;
                Log.addErrLog("执行sql语句", "[" + Exc.Source + "]" + Exc.Message + "sql语句:" + tmpSQL + "");//记录日志
            }
            try
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }

                // While a transaction is open, the connection stays open for the next statement.
                // Otherwise it is closed and _connection is cleared, so the next call builds a new
                // connection.
                if (mycon != null && tran == null)
                {
                    mycon.Close();
                    mycon.Dispose();
                    _connection = null;
                }
            }
            catch (Exception _Exc)
            {
                // A failure during cleanup is ignored. Only the _cmd field is cleared here, so
                // tmpSQL returns "" afterwards.
                _cmd = null;
                mycon = null;
            }
            return result;
        }
        /// <summary>
        /// 执行数据库操作
        /// </summary>
        /// <returns></returns>
        public long Execute(string _tmpSQL)
        {
            if (_tmpSQL == "")
            {
                return -1;
            }

            // Assigning through tmpSQL builds a new command bound to the current transaction, as
            // the parameterless overload expects to find.
            this.tmpSQL = _tmpSQL;
            int result = -1;
            SqlConnection mycon = this.Connection;
            try
            {
                if (mycon.State != ConnectionState.Open)
                {
                    mycon.Open();
                }
                // CommandTimeout is in seconds, so 60000 allows about 16.7 hours; the
                // parameterless overload keeps SqlCommand's default of 30 seconds.
                _cmd.CommandTimeout = 60000;
                result = _cmd.ExecuteNonQuery();
            }
            catch (SqlException SqlExc)
            {
                _errmsg = " 查询返回哈稀数据错误！[" + SqlExc.Source + "]" + SqlExc.Message;
                Log.addErrLog("执行sql语句", "[" + SqlExc.Source + "][" + SqlExc.Message + "]" + "sql语句:" + tmpSQL + "");//记录日志
            }
            catch (Exception Exc)
            {
                _errmsg = " 查询返回哈稀数据错误！[" + Exc.Source + "]" + Exc.Message;
                Log.addErrLog("执行sql语句", "[" + Exc.Source + "][" + Exc.Message + "]" + "sql语句:" + tmpSQL + "");//记录日志
            }
            try
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (mycon != null && tran == null)
                {
                    mycon.Close();
                    mycon.Dispose();
                    _connection = null;
                }
            }
            catch (Exception _Exc)
            {
                _cmd = null;
                mycon = null;
            }

            return result;
        }
        /// <summary>
        /// 根据当前存储过程以及本类参数对象执行存储过程，将表名为指定的表名存储到DataSet中，并返回
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataSet(string tableAlias)
        {
            // Runs the SQL already assigned to tmpSQL as plain text; the result table is named
            // tableAlias.
            return GetDataSet(CommandType.Text, tableAlias);
        }
        /// <summary>
        /// 根据查询语句返回数据集
        /// </summary>
        /// <param name="commandType"></param>
        /// <param name="tableAlias"></param>
        /// <returns></returns>
        public DataSet GetDataSet(CommandType commandType, string tableAlias)
        {
            // With no SQL, an empty DataSet comes back. The same happens when the query fails,
            // since errors are only appended to _errmsg.
            if (tmpSQL == "")
            {
                return (new DataSet());
            }
            SqlConnection mycon = this.Connection;
            SqlDataAdapter myDataAdapter = new SqlDataAdapter();
            DataSet results = new DataSet();

            try
            {
                _cmd.CommandType = commandType;
                // The connection is not opened here. SqlDataAdapter.Fill opens a closed connection
                // and closes it again itself, and it leaves an already open one, as under a
                // transaction, open.
                myDataAdapter.SelectCommand = _cmd;
                // The first result set becomes a table named tableAlias; any further result sets
                // get the alias with a number appended, such as tableAlias1.
                myDataAdapter.Fill(results, tableAlias);
            }
            catch (SqlException SqlExc)
            {
                _errmsg = _errmsg + " 查询返回DataSet数据错误！[" + SqlExc.Source + "]" + SqlExc.Message;
            }
            catch (Exception Exc)
            {
                _errmsg = _errmsg + " 查询返回DataSet数据错误！[" + Exc.Source + "]" + Exc.Message;
            }

            try
            {
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (myDataAdapter != null)
                {
                    myDataAdapter.Dispose();
                }
                if (mycon != null && tran == null)
                {
                    mycon.Close();
                    mycon.Dispose();
                    _connection = null;
                }
            }
            catch (Exception _Exc)
            {
                _cmd = null;
                myDataAdapter = null;
                mycon = null;
            }
            return results;
        }
        /// <summary>
        /// 根据指定的查询语句返回以表名为指定的表名存储到DataSet中，并返回
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataSet(string sql, string tableAlias)
        {
            // Replaces the current command with one for sql before filling.
            tmpSQL = sql;
            return GetDataSet(CommandType.Text, tableAlias);
        }
        /// <summary>
        /// 从数据哈稀集合中获得指定格式的哈稀值字符串
        /// </summary>
        /// <param name="itemset">数据哈稀集合</param>
        /// <returns></returns>
        public string GetHashValue(Hashtable itemset)
        {
            string e = "";

            // Builds "key,value" pairs joined by ";". For example, entries a=1 and b=2 give
            // ";a,1;b,2", and the Substring below drops the leading ";" to leave "a,1;b,2". Pair
            // order follows Hashtable enumeration, which is not fixed. An empty table gives "",
            // and a null value makes ToString throw NullReferenceException.
            foreach (string _key in itemset.Keys)
            {
                e = e + ";" + _key + "," + itemset[_key].ToString();
            }

            if (e != "")
                e = e.Substring(1, e.Length - 1);
            return e;
        }
        /// <summary>
        /// 根据当前存储过程以及本类参数对象执行存储过程，并以专用格式返回，默认使用Text查询
        /// 只返回执行语句的Hashtable库
        /// </summary>
        /// <returns></returns>
        public Hashtable GetHashtable()
        {
            return GetHashtable(CommandType.Text);
        }
        /// <summary>
        /// 根据当前存储过程以及本类参数对象执行存储过程，并以专用格式返回，指定查询方式
        /// 只返回执行语句的Hashtable库
        /// </summary>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public Hashtable GetHashtable(CommandType commandType)
        {
            // Returns only the first row, keyed by column name. An empty result or missing SQL
            // gives an empty Hashtable.
            if (tmpSQL == "")
            {
                return (new Hashtable());
            }
            SqlConnection mycon = this.Connection;
            Hashtable itemset = new Hashtable();
            SqlDataReader reader=null;

            try
            {
                if (mycon.State != ConnectionState.Open)
                {
                    mycon.Open();
                }
                _cmd.CommandType = commandType;
                reader = _cmd.ExecuteReader();
                if (reader.HasRows)                
                {
                    reader.Read();
                    // Two columns with the same name make Hashtable.Add throw ArgumentException.
                    // The generic catch records it, and the Hashtable returned holds only the
                    // columns read before the duplicate.
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string tmp_type = reader.GetFieldType(i).ToString();
                        // SQL NULL becomes "0" for bit columns and "" for all others, so callers
                        // never see DBNull.
                        if (reader.GetValue(i) is System.DBNull)
                        {
                            if (tmp_type.Equals("System.Boolean"))
                            {
                                itemset.Add(reader.GetName(i),"0");
                            }
                            else
                            { 
                                itemset.Add(reader.GetName(i),"");
                            }
                            continue;
                        }
                        switch (tmp_type)
                        {
                            // The listed types are read with their own getter (booleans as
                            // "1"/"0"); columns of any other type, such as double or Guid, keep
                            // the value the reader gives.
                            case "System.Byte[]":
                                itemset.Add(reader.GetName(i), (byte[])reader.GetValue(i));
                                break;
                            case "System.String":
                                itemset.Add(reader.GetName(i), reader.GetString(i));
                                break;
                            case "System.Int64":
                                itemset.Add(reader.GetName(i), reader.GetInt64(i));
                                break;
                            case "System.Int32":
                                itemset.Add(reader.GetName(i), reader.GetInt32(i));
                                break;
                            case "System.Int16":
                                itemset.Add(reader.GetName(i), reader.GetInt16(i));
                                break;
                            case "System.Decimal":
                                itemset.Add(reader.GetName(i), reader.GetDecimal(i));
                                break;
                            case "System.DateTime":
                                itemset.Add(reader.GetName(i), reader.GetDateTime(i));
                                break;
                            case "System.Boolean":
                                if (reader.GetBoolean(i))
                                {
                                    itemset.Add(reader.GetName(i), "1");
                                }
                                else
                                {
                                    itemset.Add(reader.GetName(i), "0");
                                }
                                break;
                            default:
                                itemset.Add(reader.GetName(i), reader.GetValue(i));
                                break;
                        }
                    }
                }
            }
            catch (SqlException SqlExc)
            {
                _errmsg = _errmsg + " 查询返回哈稀数据错误！[" + SqlExc.Source + "]" + SqlExc.Message;
            }
            catch (Exception Exc)
            {
                _errmsg = _errmsg + " 查询返回哈稀数据错误！[" + Exc.Source + "]" + Exc.Message;
            }

            try
            {
                // The reader is closed before the command is disposed, so a connection kept open
                // for a transaction is free for the next command.
                if (reader != null)
                {
                    reader.Close();
                }
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                if (mycon != null && tran == null)
                {
                    mycon.Close();
                    mycon.Dispose();
                    _connection = null;
                }
            }
            catch (Exception _Exc)
            {
                reader = null;
                _cmd = null;
                mycon = null;
            }
            return itemset;
        }

        /// <summary>
        /// 根据当前存储过程以及本类参数对象执行存储过程，并以专用格式返回，默认使用Text查询
        /// 返回数据集
        /// </summary>
        /// <returns></returns>
        public IList GetHashtableArray()
        {
            return GetHashtableArray(CommandType.Text);
        }
        /// <summary>
        /// 根据当前存储过程以及本类参数对象执行存储过程，并以专用格式返回，指定查询方式
        /// 返回数据集
        /// </summary>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public IList GetHashtableArray(CommandType commandType)
        {
            // Unlike GetHashtable, this converts every non-null value with ToString. Numbers and
            // dates come back as text, booleans as "True"/"False" rather than "1"/"0", and NULL as
            // "" for every type.
            if (tmpSQL == "")
            {
                return (new ArrayList());
            }
            SqlConnection mycon = this.Connection;
            IList myResults = new ArrayList();
            SqlDataReader reader=null;

            try
            {
                if (mycon.State != ConnectionState.Open)
                {
                    mycon.Open();
                }
                _cmd.CommandType = commandType;
                reader = _cmd.ExecuteReader();
                while (reader.Read())
                {
                    // Each row gets its own Hashtable, added to the list in reader order.
                    Hashtable itemset = new Hashtable();
                    // Duplicate column names make Add throw on the first row, so the list comes
                    // back empty with the error in _errmsg.
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (reader.GetValue(i) is System.DBNull)
                        {
                            itemset.Add(reader.GetName(i), "");
                        }
                        else
                        {
                            itemset.Add(reader.GetName(i), reader.GetValue(i).ToString());
                        }
                    }
                    myResults.Add(itemset);
                }
            }
            catch (SqlException SqlExc)
            {
                _errmsg = _errmsg + " 查询返回哈稀数据错误！" + SqlExc.Message;
            }
            catch (Exception Exc)
            {
                _errmsg = _errmsg + " 查询返回哈稀数据错误！" + Exc.Message;
            }            
            
            try
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (_cmd != null)
                {
                    _cmd.Dispose();
                }
                    
                if (mycon != null && tran == null)
                {
                    mycon.Close();
                    mycon.Dispose();
                    _connection = null;
                }
            }
            catch (Exception _Exc)
            {
                reader = null;
                _cmd = null;
                mycon = null;
            }
            return myResults;
        }

        /// <summary>
        /// Dispose calls this after ending the transaction; any exception raised while closing
        /// replaces _errmsg.
        /// </summary>
        public void closeDB()
        {
            try
            {
                // Once _connection is cleared, the check below finds nothing left to close; the
                // Connection getter builds a new connection on the next use.
                if (_connection != null)
                {
                    _connection.Close();
                    _connection.Dispose();
                    _connection = null;
                }

                if (_connection != null)
                {
                    _connection.Close();
                    _connection.Dispose();
                }
            }
            catch (Exception Exc)
            {
                _errmsg = Exc.Message;
            }
        }
        /// <summary>
        /// 根据指定的查询语句返回数据集中数据的条数
        /// </summary>
        /// <param name="_mySQL"></param>
        /// <returns></returns>
        public int GetRecordCount(string _mySQL)
        {
            // Ignores tmpSQL and tran and builds its own command. It counts rows by pulling the
            // whole result into a DataSet and taking the row count of the first table, so "SELECT
            // * FROM t" on 250 rows gives 250.
            int mynum = 0;
            SqlConnection mycon = Connection;

            try
            {

                // When no connection string is set, mycon is null here. The NullReferenceException
                // is caught and the method returns 0.
                mycon.ConnectionString = this.ConnectionString;
                mycon.Open();

                SqlCommand myCommand = new SqlCommand(_mySQL, mycon);
                myCommand.CommandTimeout = 60000;

                SqlDataAdapter myDataAdapter = new SqlDataAdapter(myCommand);
                DataSet myDataSet = new DataSet();
                myDataAdapter.Fill(myDataSet);

                // A statement that returns no result set leaves Tables empty, so Tables[0] throws
                // IndexOutOfRangeException and the method returns 0.
                DataView myDataView = myDataSet.Tables[0].DefaultView;
                mynum = myDataView.Count;

                if (myDataSet != null)
                {
                    myDataSet.Clear();
                    myDataSet.Dispose();
                }
                if (myDataAdapter != null)
                {
                    myDataAdapter.Dispose();
                }

                if (myCommand != null)
                {
                    myCommand.Dispose();
                }

                if (mycon != null)
                {
                    mycon.Close();
                    mycon.Dispose();
                }
                // Connection still returns the same object as mycon here, because _connection is
                // cleared only on the next line, so these calls repeat the close above.
                Connection.Close();
                Connection.Dispose();
                _connection = null;
            }
            catch (Exception Exc)
            {
                // Errors give 0, which callers can tell apart from an empty result only through
                // _errmsg.
                _errmsg = _errmsg + " 查询返回哈稀数据错误！" + Exc.Message;
                if (mycon != null && tran == null)
                {
                    mycon.Close();
                }
            }
            return mynum;
        }
        #endregion
    }
}
