namespace priroren.Orgnize.Abstract
{
	/// <summary>
	/// 一个应用系统实际包含的IApplication类
	/// </summary>
	public interface IApplication
	{
		/// <summary>
		/// 返回应用程序的名称
		/// </summary>
		/// <returns></returns>
		string GetName();

		/// <summary>
		/// 返回应用程序的描述
		/// </summary>
		/// <returns></returns>
		string GetDescription();

		/// <summary>
		/// 返回应用程序的权限列表
		/// </summary>
		/// <returns></returns>
		IRights GetRights();

		/// <summary>
		/// 设置权限层次类的动态解析类
		/// </summary>
		/// <param name="Provider"></param>
		void SetProvider( object Provider );

		/// <summary>
		/// 根据关键字在权限树中查找一个权限
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		IRight FindRightByKey( object key );

		/// <summary>
		/// 创建一空权限节点
		/// </summary>
		/// <returns></returns>
		IRight CreateRight();
	}
}
