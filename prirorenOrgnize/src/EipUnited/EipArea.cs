/*
 * Represents a row of eip_united_area and loads areas by one key column. The static FindByKey
 * picks the column, builds an exact, like or is-null condition, opens its own connection and fills
 * an EipAreas list sorted by area_code. OrderAreas loads child areas on first read, only when
 * AutomaticAttribute is true, by calling that same finder with this AreaCode as the parent code.
 * Dispose only clears the cached child list.
 */
using System;
using System.Data.SqlClient;

namespace priroren.Orgnize.EipUnited
{
    /// <summary>
    /// 地区（表 eip_united_area）
    /// </summary>
    [Serializable]
    public class EipArea : Abstract.Area, IDisposable
    {
        private int m_AreaID;
        private int m_AreaLevel;
        private string m_ParentAreaCode;
        private bool m_AutoGetAttribute;
        private bool m_HasFindArea;
        private EipAreas m_Areas;

        /// <summary>
        /// 地区编号
        /// </summary>
        public int AreaID
        {
            get { return this.m_AreaID; }
            set { this.m_AreaID = value; }
        }

        /// <summary>
        /// 地区的层级
        /// </summary>
        public int AreaLevel
        {
            get { return this.m_AreaLevel; }
            set { this.m_AreaLevel = value; }
        }

        /// <summary>
        /// 父地区编码
        /// </summary>
        public string ParentAreaCode
        {
            get { return this.m_ParentAreaCode; }
            set { this.m_ParentAreaCode = value; }
        }

        /// <summary>
        /// 是否自动加载地区的属性
        /// </summary>
        public bool AutomaticAttribute
        {
            get { return this.m_AutoGetAttribute; }
            set { this.m_AutoGetAttribute = value; }
        }

        /// <summary>
        /// 下级地区
        /// </summary>
        public EipAreas OrderAreas
        {
            get
            {
                // The lookup runs at most once: m_HasFindArea stays true even when no children
                // were found, so an empty result is not queried again. With AutomaticAttribute
                // false, which is the default, the empty list is returned.
                if ((this.m_Areas.Count == 0) && (this.m_HasFindArea == false) && (this.m_AutoGetAttribute == true))
                {
                    this.m_Areas = FindByKey(AreaKeyField.ParentAreaCode, FindType.CompleteMatch, this.AreaCode, FindScope.LevelDept);
                    this.m_HasFindArea = true;
                }
                return this.m_Areas;
            }
        }

        public EipArea()
        {
            this.m_AreaID = -1;
            this.m_ParentAreaCode = "";
            this.m_Areas = new EipAreas();
        }

        /// <summary>
        /// 根据地区编码查找地区，没有则返回 null
        /// </summary>
        public EipArea FindByAreaCode(string areaCode)
        {
            EipAreas areas = FindByKey(AreaKeyField.AreaCode, FindType.CompleteMatch, areaCode, FindScope.LevelDept);
            return areas[0];
        }

        /// <summary>
        /// 根据关键字查找地区；值为 null 时查找该字段为空的地区（如顶级地区）
        /// </summary>
        public static EipAreas FindByKey(AreaKeyField field, FindType fType, object keyValue, FindScope scope)
        {
            // The enum's numeric value indexes this array, so AreaKeyField's values must match
            // these positions: 0 selects area_name and 4 selects aid.
            string[] columns = { "area_name", "area_code", "parent_area_code", "area_level", "aid" };
            string column = columns[(int)field];
            string strCommandText = "select * from eip_united_area where ";
            // A null key looks for rows where the column is null, and no parameter is bound.
            if (keyValue == null)
                strCommandText += column + " is null";
            else if (fType.Equals(FindType.CompleteMatch))
                strCommandText += column + " = @KeyValue";
            else
            {
                strCommandText += column + " like @KeyValue";
                // Any key type gets wildcards here, so "bei" becomes "%bei%"; the value is turned
                // into a string when bound.
                keyValue = "%" + keyValue + "%";
            }
            EipAreas areas = new EipAreas();
            SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
            try
            {
                conn.Open();
                SqlCommand comand = new SqlCommand(strCommandText + " order by area_code", conn);
                if (keyValue != null) comand.Parameters.AddWithValue("@KeyValue", keyValue.ToString());
                SqlDataReader reader = comand.ExecuteReader();
                while (reader.Read())
                {
                    EipArea area = new EipArea();
                    // aid must be non-null to parse. The string columns go through ToString, so a
                    // null code, name or parent becomes "".
                    area.AreaID = int.Parse(reader["aid"].ToString());
                    area.AreaCode = reader["area_code"].ToString();
                    area.AreaName = reader["area_name"].ToString();
                    area.ParentAreaCode = reader["parent_area_code"].ToString();
                    // A null level becomes 0.
                    area.AreaLevel = reader["area_level"] == DBNull.Value ? 0 : int.Parse(reader["area_level"].ToString());
                    areas.Add(area);
                }
                reader.Close();
            }
            catch (Exception _e)
            {
                // Any failure, including the connection failing to open, is rethrown as -100008.
                throw new OrgnizeException(-100008, "根据地区的关键字查找地区信息错误." + _e.Message, "EipArea.FindByKey");
            }
            finally
            {
                // The connection is closed whether reading succeeded or not.
                conn.Close();
            }
            return areas;
        }

        /// <summary>
        /// Only empties the child list; there is no connection to release.
        /// </summary>
        public void Dispose()
        {
            this.m_Areas.Clear();
        }
    }
}
