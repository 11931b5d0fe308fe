using System;
using System.Collections;

namespace priroren.Orgnize.EipUnited
{
    /// <summary>
    /// 保存第三方差补的收费标准的集合类
    /// </summary>
	public class EipFeeTypes
	{
        private ArrayList   m_FeeTypes;

        /// <summary>
        /// 收费标准的总数
        /// </summary>
        public int Count
        {
            get{return m_FeeTypes.Count;}
        }

        /// <summary>
        /// 取得指定索引处的收费标准的对象
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public EipFeeType this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing, so callers must check
                // the result for null.
                if (index < 0 || index >= m_FeeTypes.Count)
                    return null;
                return (EipFeeType)m_FeeTypes[index];
            }
        }
        /// <summary>
        /// 添加一个收费标准的对象
        /// </summary>
        /// <param name="feetype"></param>
        /// <returns></returns>
        public int Add(EipFeeType feetype)
        {
            // Duplicates are allowed; the return value is the new item's index, which equals the
            // previous Count.
            return m_FeeTypes.Add(feetype);
        }
        /// <summary>
        /// 从列表中删除一个收费标准的对象
        /// </summary>
        /// <param name="feetype"></param>
        public void Remove(EipFeeType feetype)
        {
            // Only the first matching entry is removed, and an absent object is silently ignored.
            m_FeeTypes.Remove(feetype);
        }
        /// <summary>
        /// 在索引处，删除一个收费标准的对象
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // Unlike the indexer, an invalid index here throws ArgumentOutOfRangeException.
            m_FeeTypes.RemoveAt(index);
        }
        /// <summary>
        /// 清除所有的收费标准的对象
        /// </summary>
        public void Clear()
        {
            m_FeeTypes.Clear();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public EipFeeTypes()
        {
            // Starts with capacity 2 and grows as items are added.
            m_FeeTypes = new ArrayList(2);//收费
        }
	}
}
