/*
 * This is a refreshable lookup whose TryFind returns an int plus a matched string and an offset.
 */
namespace ValteMex.Orion.NetFlow
{
	internal interface ITLDomainCache
	{
		void Refresh();
		int TryFind(string str, out string tldStr, out int offset);
	}
}
