/*
 * A flow filter tied to a single interface through its InterfaceID.
 */
namespace ValteMex.Netflow.Reporting
{
	public interface INetflowInterfaceFilter : INetflowFilter
	{
		long InterfaceID { get;}
	}
}
