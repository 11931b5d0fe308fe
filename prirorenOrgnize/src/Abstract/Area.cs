/*
 * Holds an area's code and name, both starting as empty strings, with an Update hook that does
 * nothing here and that subclasses may override.
 */
namespace priroren.Orgnize.Abstract
{
	/// <summary>
	/// 地区
	/// </summary>
	public class Area : IOrgnize
	{
		private string m_AreaCode;
		private string m_AreaName;

		public string AreaCode
		{
			get { return m_AreaCode; }
			set { m_AreaCode = value; }
		}

		public string AreaName
		{
			get { return m_AreaName; }
			set { m_AreaName = value; }
		}

		public Area()
		{
			m_AreaCode = "";
			m_AreaName = "";
		}

		public virtual void Update()
		{
		}
	}
}
