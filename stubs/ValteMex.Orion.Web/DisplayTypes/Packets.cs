// Stand-in for the platform web framework's ValteMex.Orion.Web.DisplayTypes.Packets (the maker's
// platform, not available): a packet count.
namespace ValteMex.Orion.Web.DisplayTypes
{
    public class Packets
    {
        public Packets(long value)
        {
            Value = value;
        }

        public long Value { get; private set; }

        public override string ToString()
        {
            return string.Format("{0:N0} packets", Value);
        }
    }
}
