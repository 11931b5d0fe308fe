/*
 * Keeps EipUser objects in an ArrayList, starting with capacity 5. It is read through an indexer
 * that yields null outside 0..Count-1.
 */
using System;
using System.Collections;
using priroren;
using System.Data.SqlClient;

namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// EIP系统用户对象集合
	/// </summary>
	public class EipUsers
	{
		private ArrayList m_UserArray;
		public int Count
		{
			get{return m_UserArray.Count;}
		}

		public EipUser this[int index]
		{
			get
			{
				if (index<0 || index>=m_UserArray.Count) return null;
				else return (EipUser)m_UserArray[index];
			}
		}

		public int Add(EipUser u)
		{
			// Returns the zero-based position where u was appended.
			return m_UserArray.Add(u);
		}

		public void Remove(EipUser u)
		{
			// Removes only the first matching entry. It does nothing if u is absent.
			m_UserArray.Remove(u);
		}

		public void RemoveAt(int index)
		{
			m_UserArray.RemoveAt(index);
		}

		public void Clear()
		{
			m_UserArray.Clear();
		}


		public EipUsers()
		{
			m_UserArray = new ArrayList(5);
		}
	}
}
