/*
 * Holds a user's display name, login name and ID as strings, which the constructor sets to empty
 * strings so a new User never returns null from them. Its Add, Delete, Update and Move methods are
 * empty virtual methods that do nothing unless a subclass overrides them.
 */
namespace priroren.Orgnize.Abstract
{
	/// <summary>
	/// User 的摘要说明。
	/// </summary>
	public class User : IOrgnize
	{
		private string m_UserName;
		private string m_UserLoginName; 
		private string m_UserID;

		public string UserName
		{
			get
			{
				return m_UserName;
			}
			set
			{
				m_UserName = value;
			}
		}

		public string LoginName
		{
			get
			{
				return m_UserLoginName;
			}
			set
			{
				m_UserLoginName = value;
			}
		}
		/// <summary>
		/// [id]: 在数据库中的唯一标识(id+type可唯一确定)
		/// </summary>
		public string ID
		{
			get
			{
				return m_UserID;
			}
			set
			{
				m_UserID = value;
			}
		}


		public User()
		{
			m_UserName = "";
			m_UserLoginName = ""; 
			m_UserID = "";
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
		public virtual void Move ( object deptKey)
		{			
		}
	}
}
