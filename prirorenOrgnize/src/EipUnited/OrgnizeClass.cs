/*
 * Two list wrappers over ArrayList, one for groups and one for departments, each created with
 * capacity 10. Their indexers return null for an out-of-range index instead of throwing, while
 * RemoveAt passes the index to ArrayList unchecked. EipDepartments stores Department values but
 * reads them back as EipDepartment.
 */
using System;
using priroren.Orgnize.Abstract;

namespace priroren.Orgnize.EipUnited
{
	public class EipGroups
	{
		private System.Collections.ArrayList m_Groups;

		public EipGroup this[int index]
		{
			get
			{
				if ( index<0 || index>=m_Groups.Count )
					return null;

				return (EipGroup)m_Groups[index];
			}
		}

		public int Count
		{
			get
			{
				return m_Groups.Count;
			}
		}

		public int Add( EipGroup group )
		{
			return m_Groups.Add(group);
		}

		public void RemoveAt(int index)
		{
			m_Groups.RemoveAt(index);
		}

		public EipGroups()
		{
			m_Groups = new  System.Collections.ArrayList(10);
		}
	}

	public class EipDepartments
	{
		private System.Collections.ArrayList m_Departments;

		public EipDepartment this[int index]
		{
			get
			{
				if ( index<0 || index>=m_Departments.Count )
					return null; 
				
				return (EipDepartment)m_Departments[index];
			}
		}

		public int Count
		{
			get
			{
				return m_Departments.Count;
			}
		}

		/// <summary>
		/// Accepts any Department, but the indexer casts each stored item to EipDepartment when it
		/// is read.
		/// </summary>
		public int Add( Department dept )
		{
			return m_Departments.Add(dept);
		}

		public void Remove( Department dept )
		{
			m_Departments.Remove( dept );
		}

		public void RemoveAt(int index)
		{
			m_Departments.RemoveAt(index);
		}

		public void Clear()
		{
			m_Departments.Clear();
		}

		public EipDepartments()
		{
			m_Departments = new  System.Collections.ArrayList(10);
		}
	}
}
