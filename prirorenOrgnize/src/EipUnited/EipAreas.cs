/*
 * Keeps EipArea objects in an ArrayList, adding, removing and reading them by position.
 */
namespace priroren.Orgnize.EipUnited
{
	#region 引入名称空间
	using System;
	using System.Collections;
	#endregion

	public class EipAreas
	{
		#region 变量声明
		private ArrayList m_Areas;
		#endregion

		#region 属性
		public int Count
		{
			get { return m_Areas.Count; }
		}

		public EipArea this [ int index ]
		{
			get 
			{ 
				// An out-of-range index returns null instead of throwing, unlike RemoveAt, which
				// passes the index straight to ArrayList and throws on a bad one.
				if ( index < 0 || index >= m_Areas.Count ) return null;
				else return (EipArea)m_Areas[ index ]; 
			}
		}
		#endregion

		#region 增加或移除组
		public int Add( EipArea area )
		{
			return m_Areas.Add( area );
		}

		public void Remove( EipArea area )
		{
			m_Areas.Remove( area );
		}

		public void RemoveAt( int index )
		{
			m_Areas.RemoveAt( index );
		}

		public void Clear()
		{
			m_Areas.Clear();
		}
		#endregion

		#region 构造函数
		public EipAreas()
		{
			m_Areas = new ArrayList( 2 );
		}
		#endregion
	}
}
