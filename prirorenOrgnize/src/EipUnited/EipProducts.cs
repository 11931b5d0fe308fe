/*
 * Wraps an ArrayList of EipProduct items with a typed indexer and add, remove and clear members.
 * The indexer returns null for an out-of-range position instead of throwing.
 */
using System;
using System.Collections;
using priroren;
using System.Data.SqlClient;

namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// EIP系统所有产品对象集合,支持所有类型产品
	/// </summary>
	public class EipProducts
	{
		private ArrayList m_UserArray;
		public int Count
		{
			get{return m_UserArray.Count;}
		}

		public EipProduct this[int index]
		{
			get
			{
				// With Count 3, both -1 and 3 fall outside 0..2 and give null.
				if (index<0 || index>=m_UserArray.Count) return null;
				else return (EipProduct)m_UserArray[index];
			}
		}

		public int Add(EipProduct u)
		{
			return m_UserArray.Add(u);
		}

		public void Remove(EipProduct u)
		{
			m_UserArray.Remove(u);
		}

		public void RemoveAt(int index)
		{
			// Unlike the indexer, this passes a bad index straight to ArrayList, which throws.
			m_UserArray.RemoveAt(index);
		}

		public void Clear()
		{
			m_UserArray.Clear();
		}


		public EipProducts()
		{
			m_UserArray = new ArrayList(16);
		}
	}
}
