// Stand-in for the platform web framework's ValteMex.Orion.Web.Limitation (the maker's platform, not
// available): the account and view limitations of the signed-in user. Account sign-in is not rebuilt,
// so the current account and view have no limitations.
namespace ValteMex.Orion.Web
{
    public partial class Limitation
    {
        public Limitation(LimitationType type, string whereClause)
        {
            Type = type;
            WhereClause = whereClause;
        }

        public LimitationType Type { get; private set; }

        /// <summary>SQL condition over the limited table, beginning with AND.</summary>
        public string WhereClause { get; private set; }

        /// <summary>The node, volume and interface limitations of the current account: none here.</summary>
        public static void GetCurrentAccountLimitations(out Limitation nodeLimitations, out Limitation volumeLimitations, out Limitation interfaceLimitations)
        {
            nodeLimitations = null;
            volumeLimitations = null;
            interfaceLimitations = null;
        }

        /// <summary>The limitation of the view being shown; 0 is none.</summary>
        public static int GetCurrentViewLimitationID()
        {
            return 0;
        }
    }
}
