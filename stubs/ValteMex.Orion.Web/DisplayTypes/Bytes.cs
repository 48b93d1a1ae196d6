// Stand-in for the platform web framework's ValteMex.Orion.Web.DisplayTypes.Bytes (the maker's platform,
// not available): a byte count shown with binary units.
namespace ValteMex.Orion.Web.DisplayTypes
{
    public class Bytes
    {
        private static readonly string[] Units = { "bytes", "KB", "MB", "GB", "TB", "PB" };

        public Bytes(long value)
        {
            Value = value;
        }

        public long Value { get; private set; }

        public override string ToString()
        {
            double value = Value;
            int unit = 0;
            while (value >= 1024 && unit < Units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            return unit == 0 ? string.Format("{0} {1}", Value, Units[0]) : string.Format("{0:0.0} {1}", value, Units[unit]);
        }
    }
}
