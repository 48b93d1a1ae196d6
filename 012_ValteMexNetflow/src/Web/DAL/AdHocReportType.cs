/*
 * Enumerates ad hoc report kinds with fixed values 1 to 10, so default(AdHocReportType), which is
 * 0, matches no member.
 */
namespace ValteMex.Netflow.Web.DAL
{
    public enum AdHocReportType
    {
        Router = 1,
        Interface = 2,
        Application = 3,
        Country = 4,
        Domain = 5,
        Endpoint = 6,
        IPAddressGroup = 7,
        Protocol = 8,
        TypeOfService = 9,
        CBQoS = 10 // Class-Based Quality of Service
    }
}
