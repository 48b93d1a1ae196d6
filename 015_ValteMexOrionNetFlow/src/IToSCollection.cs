/*
 * This maps a DSCP byte to an int type ID through a Try-pattern lookup.
 */
namespace ValteMex.Orion.NetFlow
{
	internal interface IToSCollection
	{
		bool TryFindType(byte dscp, out int id);
		void Load();
		void Refresh();
	}
}
