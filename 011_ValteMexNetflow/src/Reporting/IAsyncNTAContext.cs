/*
 * Exposes the time period and progressive flag of an asynchronous reporting request.
 */
namespace ValteMex.Netflow.Reporting
{
	public interface IAsyncNTAContext
	{
		TimePeriod Period { get; }

		bool Progressive { get; }
	}
}
