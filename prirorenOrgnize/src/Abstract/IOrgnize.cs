namespace priroren.Orgnize.Abstract
{
	/// <summary>
	/// 组织对象的公共接口
	/// </summary>
	public interface IOrgnize
	{
		void Update();
	}
}
