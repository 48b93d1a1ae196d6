/*
 * This single-method contract turns a host name string into a domain string.
 */
namespace ValteMex.Orion.NetFlow
{
	internal interface IDNSObjectHelper
	{
		string ParseDomain(string hostName);
	}
}
