/*
 * A flow filter tied to a single node through its NodeID.
 */
namespace ValteMex.Netflow.Reporting
{
	public interface INetflowSourceFilter : INetflowFilter
	{
		long NodeID { get;}
	}
}
