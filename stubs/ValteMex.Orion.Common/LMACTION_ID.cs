// Stand-in for the platform's ValteMex.Orion.Common.LMACTION_ID (the maker's platform, not available): the
// action an event asks of the platform; None passes no net object.
namespace ValteMex.Orion.Common
{
    public static class LMACTION_ID
    {
        public const int None = 0;
    }
}
