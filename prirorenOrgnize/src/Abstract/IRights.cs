namespace priroren.Orgnize.Abstract
{
	#region 引入名称空间
	#endregion

	/// <summary>
	/// IRights是一组权限数据集合,该集合中包含的元素有两种形式:1.一个操作权限集合,这样的权限集合包含的权限是一个功能意义上的复合权限.2.一个组织权限,这样的权限是按应用程序的需要而设置的.
	/// </summary>
	public interface IRights
	{
		/// <summary>
		/// 返回权限数量
		/// </summary>
		/// <returns></returns>
		int Count();

		/// <summary>
		/// 通过索引号返回一个权限
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		IRight GetItem( int index );

		/// <summary>
		/// 删除一个权限
		/// </summary>
		/// <param name="index"></param>
		void RemoveItem( int index );

		/// <summary>
		/// 增加一个权限
		/// </summary>
		/// <param name="right"></param>
		/// <returns></returns>
		int AddItem( IRight right );
	}
}
