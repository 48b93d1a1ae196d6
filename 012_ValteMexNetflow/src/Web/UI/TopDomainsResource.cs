/*
 * Base for "top domains" resources, feeding TopXXResourceBase with domain report calls that pass
 * ItemCount, the area-chart flag and the Tx and Rx flags. The resource appears only when the
 * global DNS persistence setting is on.
 */
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.DAL;
using ValteMex.Netflow.Web.Extensions;
using ValteMex.Netflow.Web.Utility;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopDomainsResource : TopXXResourceBase
    {
        protected override bool IsAllowed()
        {
            // Without DNS persistence there are no stored domains to report, so the resource is
            // hidden.
            return GlobalSettingsDAL.DnsPersistEnabled;
        }

        protected override sealed ReportingDS GetData()
        {
            return NetObject.GetDomainsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx);
        }

        protected override IAsyncNTAResult BeginGetData()
        {
            return NetObject.BeginGetDomainsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval)
        {
            return NetObject.BeginGetDomainsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx, interval);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval, System.Collections.ArrayList ids)
        {
            return NetObject.BeginGetDomainsReport(ItemCount, (ChartType == ChartType.Area), Tx, Rx, interval, ids);
        }

        protected override bool ContainsData()
        {
            // True when at least one DomainDetail row has TotalBytes above zero.
            return (DataSource.DomainDetail.Select(DataSource.DomainDetail.TotalBytesColumn.ColumnName + " > 0").Length > 0);
        }

        /// <summary>
        /// Both direction flags default to true; subclasses override them to limit the report to
        /// one direction.
        /// </summary>
        protected virtual bool Tx
        {
            get
            {
                return true;
            }
        }

        protected virtual bool Rx
        {
            get
            {
                return true;
            }
        }
    }
}
