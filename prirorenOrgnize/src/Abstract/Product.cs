/*
 * Carries a product type ID string and exposes empty virtual Add, Delete, Update and Move methods
 * that do nothing unless a subclass overrides them.
 */
namespace priroren.Orgnize.Abstract
{
	/// <summary>
	/// product 的摘要说明。
	/// </summary>
	public class Product : IOrgnize
	{
		private string m_ptid;

		public string productTypeID
		{
			get
			{
				return m_ptid;
			}
			set
			{
				m_ptid = value;
			}
		}

		public Product()
		{
		}

		public virtual void Add()
		{
		}

		public virtual void Delete()
		{
		}
		public virtual void Update()
		{
		}

		public virtual void Move( object deptKey )
		{
		}
	}
}
