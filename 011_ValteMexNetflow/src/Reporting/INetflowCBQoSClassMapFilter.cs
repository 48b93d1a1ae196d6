/*
 * A flow filter tied to a single class map through its ClassID.
 */
namespace ValteMex.Netflow.Reporting
{
	public interface INetflowCBQoSClassMapFilter : INetflowFilter
	{
		long ClassID { get;}
	}
}
