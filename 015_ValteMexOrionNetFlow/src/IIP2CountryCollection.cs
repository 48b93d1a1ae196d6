/*
 * This country lookup is keyed by a numeric IP value and can be reloaded from a reader.
 */
namespace ValteMex.Orion.NetFlow
{
	internal interface IIP2CountryCollection
	{
		IP2Country GetCountry(double ipAddressSort);
		void Refresh(IIP2CountryReader reader);
	}
}
