/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace priroren.Orgnize.EipUnited
{
	public class EipUserHistory
	{
		public EipUserHistory()
		{
		}
	}
}
