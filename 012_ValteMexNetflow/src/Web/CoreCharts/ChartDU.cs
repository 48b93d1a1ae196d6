namespace ValteMex.Netflow.Web.CoreCharts
{
    /// <summary>
    /// Data unit texts of a top chart: the unit of its totals and of its rates.
    /// </summary>
    public static class ChartDU
    {
        public class ChartDataUnitText
        {
            public ChartDataUnitText(string unit, string rateUnit)
            {
                Unit = unit;
                RateUnit = rateUnit;
            }

            public string Unit { get; private set; }
            public string RateUnit { get; private set; }
        }

        /// <summary>Traffic in bytes, rates in bits per second.</summary>
        public static readonly ChartDataUnitText DefaultText = new ChartDataUnitText("Bytes", "bps");
    }
}
