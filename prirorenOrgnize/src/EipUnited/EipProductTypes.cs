/*
 * Keeps EipProductType objects in insertion order in an ArrayList and offers the count, indexed
 * lookup, add, remove and clear.
 */
using System;

namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// EipProductTypes 的摘要说明。
	/// </summary>
	public class EipProductTypes
	{
		private System.Collections.ArrayList m_ProductTypes;

		public int Count
		{
			get{return m_ProductTypes.Count;}
		}

		public EipProductType this[int index]
		{
			// Returns null rather than throwing when index is negative or not below Count, whereas
			// RemoveAt passes its index straight to the ArrayList.
			get{if(index<0 || index >=m_ProductTypes.Count) return null;
					return (EipProductType)m_ProductTypes[index];}
			
		}

		public int Add(EipProductType ProductType)
		{
			return m_ProductTypes.Add(ProductType);
		}

		public void Remove(EipProductType ProductType)
		{
			m_ProductTypes.Remove(ProductType);
		}

		public void RemoveAt(int index)
		{
			m_ProductTypes.RemoveAt(index);
		}

		public void Clear()
		{
			m_ProductTypes.Clear();
		}

		public EipProductTypes()
		{
			m_ProductTypes=new System.Collections.ArrayList(2);
		}

	
		
	}
}
