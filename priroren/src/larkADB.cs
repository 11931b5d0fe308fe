namespace priroren
{
	/// <summary>
	/// 数据库访问类 DataAccess 的另一个名字
	/// </summary>
	public class larkADB : DataAccess
	{
	}
}
