
namespace priroren.Orgnize.Abstract
{
    /// <summary>
    /// 费用类型
    /// </summary>
    public class FeeType : IOrgnize 
    {
        /// <summary>
        /// 费用类型名称
        /// </summary>
        private string m_FeeTypeName;
        /// <summary>
        /// 费用类型名称
        /// </summary>
        public string FeeTypeName
        {
            get { return m_FeeTypeName; }
            set { m_FeeTypeName = value; }
        }

        /// <summary>
        /// 费用类型ID
        /// </summary>
        private string m_FeeTypeID;
        /// <summary>
        /// 费用类型编号
        /// </summary>
        public string FeeTypeCode
        {
            // FeeTypeCode reads and writes m_FeeTypeID, so the code and the ID are one stored
            // value under two names.
            get { return m_FeeTypeID; }
            set { m_FeeTypeID = value; }
        }

        /// <summary>
        /// 费用类型
        /// </summary>
        public FeeType()
        {
            // Defaults keep both values non-null; "-1" is the code a new fee type holds until
            // something assigns one.
            m_FeeTypeName = "";
            m_FeeTypeID = "-1"; 
        }

        /// <summary>
        /// 虚方法。增加费用类型
        /// </summary>
        public virtual void Add()
        {
            
        }
        
        /// <summary>
        /// 删除费用类型
        /// </summary>
        public virtual void Delete()
        {
           
        }

        /// <summary>
        /// 更新费用类型
        /// </summary>
        public virtual void Update()
        {
           
            
            
        }

       
    }
}
