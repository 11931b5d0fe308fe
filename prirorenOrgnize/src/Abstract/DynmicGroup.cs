namespace priroren.Orgnize.Abstract
{
	/// <summary>
	/// DynmicGroup 的摘要说明。
	/// </summary>
	public class DynmicGroup : IOrgnize
	{
		/// <summary>
		/// Placeholder group type; Update does nothing.
		/// </summary>
		public DynmicGroup()
		{
		}

		public void Update()
		{
		}
	}
}
