/*
 * This maps a numeric IP address to an int group, with Load and Refresh to populate it.
 */
namespace ValteMex.Orion.NetFlow
{
	internal interface IIPAddressGroupCollection
	{
		int FindGroup(double ipAddress);
		void Load();
		void Refresh();
	}
}
