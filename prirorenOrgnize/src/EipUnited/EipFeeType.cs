/*
 * Holds one fee-type row and reads such rows from eip_united_fee_type. FindByKey picks a column by
 * the FeeTypeKeyField value and builds an exact, substring or IS NULL filter. It opens its own
 * connection and returns new objects ordered by fee_type_code. OrderFeeTypes calls it lazily for
 * the rows whose parent code is this FeeTypeCode, and Dispose empties that cached list.
 */
using System;
using System.Data.SqlClient;

namespace priroren.Orgnize.EipUnited
{
    /// <summary>
    /// 费用类型（表 eip_united_fee_type）
    /// </summary>
    [Serializable]
    public class EipFeeType : Abstract.FeeType, IDisposable
    {
        private int m_FeeTypeLevel;
        private string m_ParentFeeTypeCode;
        private bool m_AutoGetAttribute;
        /// <summary>
        /// Set after the first lazy lookup, so a fee type with no children is not queried again.
        /// </summary>
        private bool m_HasFindFeeType;
        private EipFeeTypes m_FeeTypes;

        /// <summary>
        /// 费用类型的层级
        /// </summary>
        public int FeeTypeLevel
        {
            get { return this.m_FeeTypeLevel; }
            set { this.m_FeeTypeLevel = value; }
        }

        /// <summary>
        /// 父费用类型编号
        /// </summary>
        public string ParentFeeTypeCode
        {
            get { return this.m_ParentFeeTypeCode; }
            set { this.m_ParentFeeTypeCode = value; }
        }

        /// <summary>
        /// 是否自动加载费用类型的属性
        /// </summary>
        public bool AutomaticAttribute
        {
            get { return this.m_AutoGetAttribute; }
            set { this.m_AutoGetAttribute = value; }
        }

        /// <summary>
        /// 下级费用类型
        /// </summary>
        public EipFeeTypes OrderFeeTypes
        {
            get
            {
                // Queries at most once. With AutomaticAttribute true and no child rows, the first
                // read gets 0 rows and sets the flag, so later reads return the empty list. A list
                // that already holds items is returned without a query.
                if ((this.m_FeeTypes.Count == 0) && (this.m_HasFindFeeType == false) && (this.m_AutoGetAttribute == true))
                {
                    this.m_FeeTypes = FindByKey(FeeTypeKeyField.ParentFeeTypeCode, FindType.CompleteMatch, this.FeeTypeCode, FindScope.LevelDept);
                    this.m_HasFindFeeType = true;
                }
                return this.m_FeeTypes;
            }
        }

        public EipFeeType()
        {
            this.m_ParentFeeTypeCode = "";
            this.m_FeeTypes = new EipFeeTypes();
        }

        /// <summary>
        /// 根据关键字查找费用类型；层级为 null 时查找顶级费用类型
        /// </summary>
        public static EipFeeTypes FindByKey(FeeTypeKeyField field, FindType fType, object keyValue, FindScope scope)
        {
            string[] columns = { "fee_type_name", "fee_type_code", "parent_fee_type_code", "fee_type_level", "ftid" };
            // The enum's numeric value is used as the array index, so this column order must
            // follow FeeTypeKeyField.
            string column = columns[(int)field];
            string strCommandText = "select * from eip_united_fee_type where ";
            if (keyValue == null)
                strCommandText += (field == FeeTypeKeyField.FeeTypeLevel ? "parent_fee_type_code" : column) + " is null";
            else if (fType.Equals(FindType.CompleteMatch))
                strCommandText += column + " = @KeyValue";
            else
            {
                strCommandText += column + " like @KeyValue";
                // A key of "01" is bound as "%01%", which makes this a substring match.
                keyValue = "%" + keyValue + "%";
            }
            EipFeeTypes feeTypes = new EipFeeTypes();
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
                SqlCommand comand = new SqlCommand(strCommandText + " order by fee_type_code", conn);
                if (keyValue != null) comand.Parameters.AddWithValue("@KeyValue", keyValue.ToString());
                SqlDataReader reader = comand.ExecuteReader();
                while (reader.Read())
                {
                    EipFeeType feeType = new EipFeeType();
                    // ToString on a NULL column gives an empty string, not null.
                    feeType.FeeTypeCode = reader["fee_type_code"].ToString();
                    feeType.FeeTypeName = reader["fee_type_name"].ToString();
                    feeType.ParentFeeTypeCode = reader["parent_fee_type_code"].ToString();
                    feeType.FeeTypeLevel = reader["fee_type_level"] == DBNull.Value ? 0 : int.Parse(reader["fee_type_level"].ToString());
                    feeTypes.Add(feeType);
                }
                reader.Close();
            }
            catch (Exception _e)
            {
                // Every failure, including opening the connection, becomes OrgnizeException
                // -100008 with the original message appended.
                throw new OrgnizeException(-100008, "根据费用类型的关键字查找费用类型信息错误." + _e.Message, "EipFeeType.FindByKey");
            }
            finally
            {
                conn.Close();
            }
            return feeTypes;
        }

        public void Dispose()
        {
            this.m_FeeTypes.Clear();
        }
    }
}
