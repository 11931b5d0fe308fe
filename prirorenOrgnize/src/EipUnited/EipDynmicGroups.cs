/*
 * Declares a class with no members beyond an empty constructor.
 */
namespace priroren.Orgnize.EipUnited
{
	public class EipDynmicGroups
	{
		public EipDynmicGroups()
		{ 
		}
	}
}
