/*
 * Report kinds numbered 0 to 11; Country and Endpoint each split into Rx, Tx and Both variants.
 */
namespace ValteMex.Netflow.Web.Utility
{
    public enum TopXXReportType
    {
        Application = 0,
        Conversation = 1,
        CountryRx = 2,
        CountryTx = 3,
        CountryBoth = 4,
        Domain = 5,
        EndpointRx = 6,
        EndpointTx = 7,
        EndpointBoth = 8,
        IPAddressGroup = 9,
        Protocol = 10,
        TypeOfService = 11
    }
}
