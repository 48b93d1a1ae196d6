/*
 * Exposes three statistic names, for pre-policy, post-policy and dropped bytes, as public static
 * fields that are not readonly.
 */
namespace ValteMex.Netflow.Web.Reporting
{
    public static class CBQoSSupport
    {
        public static string PrePolicyStatsName = "cbQosCMPrePolicyByte64";
        public static string PostPolicyStatsName = "cbQosCMPostPolicyByte64";
        public static string DropPolicyStatsName = "cbQosCMDropByte64";
    }
}
