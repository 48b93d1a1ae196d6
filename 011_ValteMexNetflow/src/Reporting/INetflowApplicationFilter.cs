/*
 * A flow filter that also reports whether an unknown application exists.
 */
namespace ValteMex.Netflow.Reporting
{
	public interface INetflowApplicationFilter : INetflowFilter
	{
		bool ExistUnknownApplication{ get;}
	}
}
