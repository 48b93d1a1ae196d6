// Stand-in for the platform web framework's ValteMex.Orion.Web.DisplayTypes.BitsPerSecond (the maker's
// platform, not available): a rate shown with decimal units.
namespace ValteMex.Orion.Web.DisplayTypes
{
    public class BitsPerSecond
    {
        private static readonly string[] Units = { "bps", "kbps", "Mbps", "Gbps", "Tbps" };

        public BitsPerSecond(double value)
        {
            Value = value;
        }

        public double Value { get; private set; }

        public override string ToString()
        {
            double value = Value;
            int unit = 0;
            while (value >= 1000 && unit < Units.Length - 1)
            {
                value /= 1000;
                unit++;
            }
            return string.Format("{0:0.##} {1}", value, Units[unit]);
        }
    }
}
