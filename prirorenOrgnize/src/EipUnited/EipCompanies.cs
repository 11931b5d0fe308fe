/*
 * Keeps EipCompany objects in insertion order in an ArrayList and exposes the count,
 * bounds-checked indexed reads, and add, remove and clear operations.
 */
using System;
using priroren.Orgnize.Abstract;

namespace priroren.Orgnize.EipUnited
{
	/// <summary>
	/// EipCompanies 的摘要说明。
	/// </summary>
	public class EipCompanies
	{
		private System.Collections.ArrayList m_Companies;

		public int Count
		{
			get{return m_Companies.Count;}
		}

		public EipCompany this[int index]
		{
			// An out-of-range index such as -1 or Count yields null instead of throwing, so
			// callers must check the result for null.
			get{if(index<0 || index >=m_Companies.Count) return null;
					return (EipCompany)m_Companies[index];}
			
		}

		public int Add(EipCompany company)
		{
			return m_Companies.Add(company);
		}

		public void Remove(EipCompany company)
		{
			m_Companies.Remove(company);
		}

		public void RemoveAt(int index)
		{
			m_Companies.RemoveAt(index);
		}

		public void Clear()
		{
			m_Companies.Clear();
		}

		public EipCompanies()
		{
			m_Companies=new System.Collections.ArrayList(2);
		}
	}
}
