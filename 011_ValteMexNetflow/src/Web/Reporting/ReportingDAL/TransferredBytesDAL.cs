/*
 * Binds the transferred-data report base to its Bytes data type through the constructor.
 */
namespace ValteMex.Netflow.Web.Reporting.ReportingDAL
{
    public class TransferredBytesDAL : TransferredDataDAL
    {
        public TransferredBytesDAL() : base(TransferredDataDAL.TransferredDataType.Bytes)
        {
        }
    }
}
