/*
 * Keeps an ordered list of EipApplication objects in an ArrayList created with capacity 2. The
 * indexer returns null for any index outside 0..Count-1, whereas RemoveAt passes the index
 * straight to ArrayList without checking.
 */
using System;
using priroren.Orgnize.Abstract;

namespace priroren.Orgnize.EipUnited
{
	public class EipApplications
	{
		private System.Collections.ArrayList m_Applications;
		
		public EipApplications()
		{
			m_Applications = new System.Collections.ArrayList(2);
		}

		public int Count
		{
			get{ return m_Applications.Count; }
		}
		public EipApplication this[int index]
		{
			get
			{
				if( index<0 || index>=m_Applications.Count )
					return null;

				return (EipApplication)m_Applications[index];
			}
		}

		/// <summary>
		/// Returns the position at which the application was stored.
		/// </summary>
		public int Add( EipApplication application )
		{
			return m_Applications.Add(application);
		}
		public void Remove( EipApplication application )
		{
			m_Applications.Remove(application);
		}
		public void RemoveAt(int index)
		{
			m_Applications.RemoveAt(index);
		}

		public void Clear()
		{
			m_Applications.Clear();
		}
	}
}
