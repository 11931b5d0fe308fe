/*
 * Holds an application's name and ID as plain strings, and gives IOrgnize's Add, Delete and Update
 * as virtual methods with empty bodies. Calling them on this class changes nothing, so a subclass
 * must override them for any work to happen.
 */
namespace priroren.Orgnize.Abstract
{
	#region 引入名称空间
	#endregion

	/// <summary>
	/// 应用程序,从IOrgnize继承而来,定义了应用程序的基本属性.应用程序不能被添加、删除、修改.依靠这个类，
	/// 可以解决Rights的业务逻辑操作.
	/// 当调用权限增加时,程序首先由Application转到Rights的Add和Update方法.
	/// 一个用户要从属一个应用程序.
	/// </summary>
	public class Application : IOrgnize
	{
		#region 变量声名
		private string m_ApplicationName; //应用程序所属权限名称
		private string m_ApplicationID; //应用程序ID
		#endregion

		#region 属性定义
		/// <summary>
		/// 应用程序权限名称
		/// </summary>
		/// <returns></returns>
		public string ApplicationName
		{
			get { return m_ApplicationName; }
			set { m_ApplicationName = value; }
		}

		/// <summary>
		/// 应用程序ID,该ID是应用程序存储在数据库时的ID(该ID为提高速度与动态解析纗齟侄?由于不同的应用系统使用的数据库格式可能不一样)
		/// </summary>
		/// <returns></returns>
		public string ApplicationID
		{
			get { return m_ApplicationID; }
			set { m_ApplicationID = value; }
		}
		#endregion

		#region 构造函数
		public Application()
		{
			m_ApplicationName = "";
			// A new instance has an empty name and the ID "-1" rather than null, so reading either
			// property before assignment never yields null.
			m_ApplicationID = "-1";
		}
		#endregion

		#region 重载IOrganize方法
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
