/*
 * Names three migration modes; ByInterval takes the value 2 implicitly.
 */
namespace ValteMex.Orion.NetFlow.Migration
{
	public enum MigrationType
	{
		ByID = 0,
		ByUniqueKey = 1,
		ByInterval
	};
}
