/*
 * Holds a role's numeric ID and name, starting as -1 and empty, with Add, Update and Delete hooks
 * that do nothing here and that subclasses may override.
 */
namespace priroren.Orgnize.Abstract
{
	/// <summary>
	/// 角色
	/// </summary>
	public class Role : IOrgnize
	{
		private int m_RoleID;
		private string m_RoleName;

		public int RoleID
		{
			get { return m_RoleID; }
			set { m_RoleID = value; }
		}

		public string RoleName
		{
			get { return m_RoleName; }
			set { m_RoleName = value; }
		}

		public Role()
		{
			m_RoleID = -1;
			m_RoleName = "";
		}

		public virtual void Add(object nokey)
		{
		}

		public virtual void Update()
		{
		}

		public virtual void Delete()
		{
		}
	}
}
