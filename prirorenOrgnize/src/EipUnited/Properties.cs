/*
 * Maps field names to Property wrappers in a Hashtable. A name must be added before the indexer
 * can read or write it, and enumerating yields only the names.
 */
namespace priroren.Orgnize.EipUnited
{
	#region 引入名称空间
	using System.Collections;
	#endregion

	public class Properties : IEnumerable 
	{
		#region 变量声明
		 private Hashtable m_Properties;
		#endregion

		#region 构造函数
		public Properties()
		{
			m_Properties = new Hashtable();
		}
		#endregion

		#region 方法
		/// <summary>
		/// 创建Properties的复本.
		/// </summary>
		/// <returns></returns>
		public Properties Clone()
		{
			Properties rs = new Properties();

			// Each value goes into a new Property, so changing the copy's values leaves this
			// instance unchanged.
			foreach ( string field in this )
			{
				rs.Add( field );
				rs[ field ] = this[ field ];
			}
			return rs;
		}
		#endregion

		#region 索引器
		public string this[ string FieldName ]
		{
			// For a name never added the Hashtable gives null, so reading or writing Value throws
			// NullReferenceException.
			get { return ((Property)m_Properties[ FieldName ]).Value; }
			set { ((Property)m_Properties[ FieldName ]).Value = value; }
		}
		#endregion

		#region 附加属性
		public void Add( string FieldName )
		{
			// Adding a name that is already present throws ArgumentException from Hashtable.Add.
			m_Properties.Add( FieldName, new Property() );
		}

		public int Length
		{
			get { return m_Properties.Keys.Count; }
		}
		#endregion

		#region IEnumerable成员

		public IEnumerator GetEnumerator()
		{
			return m_Properties.Keys.GetEnumerator();
		}

		#endregion

		public bool HasContain( string FieldName )
		{
			return m_Properties.ContainsKey( FieldName );
		}
	}

	public class Property
	{
		public string Value;

		public Property()
		{
			Value = "";
		}
	}
}
