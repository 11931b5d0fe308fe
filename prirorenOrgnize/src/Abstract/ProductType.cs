/*
 * Holds a product type's name and code as plain strings. Its Add, Delete and Update members are
 * empty virtual methods that subclasses may override.
 */
using System.Data.Sql;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace priroren.Orgnize.Abstract	
{
	/// <summary>
	/// 产品类型对象
	/// </summary>
	public class ProductType:IOrgnize
	{
		private string m_ProductTypeName;
		private string m_ProductTypeID;

		public string ProductTypeName
		{
			get{return m_ProductTypeName;}
			set{m_ProductTypeName = value;}
		}

		/// <summary>
		/// Reads and writes m_ProductTypeID, so a newly constructed instance reports the code "-1".
		/// </summary>
		public string ProductTypeCode
		{
			get{return m_ProductTypeID;}
			set{m_ProductTypeID = value;}
		}

		//构造函数
		public ProductType()
		{
			m_ProductTypeName="";
			m_ProductTypeID="-1";
		}

		#region IOrgnize 成员

		public virtual void Add()
		{
		}

		public virtual void Delete()
		{
		}

		public virtual void Update()
		{
		}

		#endregion
	}
}
