namespace priroren.Orgnize.Abstract
{
	#region 引入命名空间

	using priroren.Orgnize.EipUnited;
	#endregion

	#region RightType枚举定义
	/// <summary>
	/// 权限节点类型
	/// </summary>
	public enum RightType
	{
		/// <summary>
		/// 超级链接
		/// </summary>
		Href,
		/// <summary>
		/// Assembly
		/// </summary>
		Assembly
	}
	#endregion
	/// <summary>
	/// 权限层,最小的数据单元.每一个权限层都包含着一个或多个用户,被一个或多个用户组使用,被一个或多个角色使用.
	/// 每一个权限层都包含着子权限层.
	/// 每个权限层都可以设置动态解析接口,用于权限`添加\删除\修改`的持久化,一般情况下,一个权限动态解析一个程序.
	/// </summary>
	public interface IRight
	{
		/// <summary>
		/// 增加到一个权限的子权限
		/// </summary>
		/// <param name="parentRight"></param>
		/// <returns></returns>
		bool Add( object parentRight );

		/// <summary>
		/// 返回子权限数量
		/// </summary>
		/// <returns></returns>
		int GetChildrenCount();

		/// <summary>
		/// 设置动态解析接口
		/// </summary>
		/// <param name="provider"></param>
		void SetProvider( object provider );

		/// <summary>
		/// 返回子权限对象列表
		/// </summary>
		/// <returns></returns>
		IRights GetChildren();

		/// <summary>
		/// 将一个用户添加到权限列表中
		/// </summary>
		/// <param name="user"></param>
		/// <returns></returns>
		bool AddUser( User user );

		/// <summary>
		/// 将一个组添加到权限列表中
		/// </summary>
		/// <param name="group"></param>
		/// <returns></returns>
		bool AddGroup( Group group );

		/// <summary>
		/// 将一个角色添加到权限列表中
		/// </summary>
		/// <param name="role"></param>
		/// <returns></returns>
		bool AddRole( Role role );

		/// <summary>
		/// 将一个部门添加到权限列表中
		/// </summary>
		/// <param name="dept"></param>
		/// <returns></returns>
		bool AddDepartment( Department dept );

		/// <summary>
		/// 将一个用户移除权限表
		/// </summary>
		/// <param name="user"></param>
		/// <returns></returns>
		bool RemoveUser( User user );

		/// <summary>
		/// 将一个组移除权限表
		/// </summary>
		/// <param name="group"></param>
		/// <returns></returns>
		bool RemoveGroup( Group group );

		/// <summary>
		/// 将一个角色移除权限表
		/// </summary>
		/// <param name="role"></param>
		/// <returns></returns>
		bool RemoveRole( Role role );

		/// <summary>
		/// 将一个部门移除权限表
		/// </summary>
		/// <param name="dept"></param>
		/// <returns></returns>
		bool RemoveDepartment( Department dept );

		/// <summary>
		/// 返回权限编号
		/// </summary>
		/// <returns></returns>
		string GetRightID();

		/// <summary>
		/// 返回权限名称
		/// </summary>
		/// <returns></returns>
		string GetRightName();

		/// <summary>
		/// 返回权限类型
		/// </summary>
		/// <returns></returns> 
		RightType GetRightType();

		/// <summary>
		/// 检验权限中是否已包含该用户
		/// </summary>
		/// <param name="user"></param>
		/// <returns></returns>
		bool ContainUser( User user );

		/// <summary>
		/// 检验权限中是否已包含该用户组
		/// </summary>
		/// <param name="group"></param>
		/// <returns></returns>
		bool ContainGroup( Group group );

		/// <summary>
		/// 检验权限中是否已包含该用户角色
		/// </summary>
		/// <param name="role"></param>
		/// <returns></returns>
		bool ContainRole( Role role );

		/// <summary>
		/// 检验权限中是否已包含该部门
		/// </summary>
		/// <param name="dept"></param>
		/// <returns></returns>
		bool ContainDepartment( Department dept );

		/// <summary>
		/// 获取权限中直接包含的用户
		/// </summary>
		/// <returns></returns>
		User[] GetUsers();

		/// <summary>
		/// 获取权限中直接包含的部门
		/// </summary>
		/// <returns></returns>
		EipDepartments GetDepartments();

		/// <summary>
		/// 获取权限中直接包含的角色
		/// </summary>
		/// <returns></returns>
		Role[] GetRoles();

		/// <summary>
		/// 获取权限中直接包含的组
		/// </summary>
		/// <returns></returns>
		EipGroups GetGroups();

		/// <summary>
		/// 设置权限名称
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		bool SetName( string name );
	}
}
