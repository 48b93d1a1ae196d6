using System.ServiceModel;
using System.ServiceModel.Activation;

namespace ValteMex.Netflow.Web.AsyncResultsCoreCharts
{
	/// <summary>
	/// Chart display flags
	/// </summary>
	public class AsyncResourceChartServiceFlags 
	{
		/// <summary>
		/// Legend loaded on client side
		/// </summary>
		public bool LegendLoaded { get; set; }
		/// <summary>
		/// Chart initialized on client side
		/// </summary>
		public bool ChartInitialized { get; set; }
		/// <summary>
		/// Chart data sent (last part)
		/// </summary>
		public bool LastDataSent { get; set; }
		/// <summary>
		/// No data available for chart
		/// </summary>
		public bool NoData { get; set; }
	}
}
