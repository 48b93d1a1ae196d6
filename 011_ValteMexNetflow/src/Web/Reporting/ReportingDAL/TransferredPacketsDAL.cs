/*
 * Packet-count variant of transferred-data access, fixed to the Packets type.
 */
namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    public class TransferredPacketsDAL : TransferredDataDAL
    {
        public TransferredPacketsDAL() : base(TransferredDataType.Packets)
        {
        }
    }
}
