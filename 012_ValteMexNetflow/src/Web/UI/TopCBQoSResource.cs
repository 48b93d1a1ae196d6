/*
 * Base for CBQoS resources on an interface. The constructor makes item count unlimited (-1) and
 * not editable. IsAllowed requires CBQoS to be enabled for the current node and interface. Every
 * report call passes the StatsID supplied by the subclass. HighestBitrate computes a peak rate
 * once from the pre-policy class-map resource on the same view and caches it in ViewState, so
 * later postbacks reuse the stored value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using ValteMex.Orion.Web;
using ValteMex.Orion.Web.Charting.v2;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Reporting.ReportingDAL;
using ValteMex.Netflow.Web.UI;
using ValteMex.Netflow.Web.Extensions;
using ValteMex.Netflow.Web.Utility;
using static ValteMex.Netflow.Reporting.FilterCollection;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopCBQoSResource : TopXXResourceBase
    {
        public TopCBQoSResource()
        {
            AllowedUnlimitedItemCount = true;
            AllowEditItemCount = false;
            // -1 is the unlimited value; it is also the fallback maxItems in HighestBitrate.
            DefaultItemCount = -1;
        }

        protected override bool IsAllowed()
        {
            return CBQoSDAL.IsCBQoSEnabled(NetObject.Node.NodeID, NetObject.Interface.InterfaceID);
        }

        protected override ReportingDS GetData()
        {
            return NetObject.GetCBQoSReport(ItemCount, (ChartType == ChartType.Area), StatsID);
        }

        protected override IAsyncNTAResult BeginGetData()
        {
            return NetObject.BeginGetCBQoSReport(ItemCount, (ChartType == ChartType.Area), StatsID);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval)
        {
            return NetObject.BeginGetCBQoSReport(ItemCount, (ChartType == ChartType.Area), interval, StatsID);
        }

        protected override IAsyncNTAResult BeginGetDataResult(int interval, ArrayList ids)
        {
            return NetObject.BeginGetCBQoSReport(ItemCount, (ChartType == ChartType.Area), interval, StatsID, ids);
        }

        protected override bool ContainsData()
        {
            return (DataSource.CBQoSDetail.Select(DataSource.CBQoSDetail.TotalBytesColumn.ColumnName + " > 0").Length > 0);
        }

        /// <summary>
        /// Supplied by subclasses and forwarded as the statistics selector to every report call.
        /// </summary>
        protected abstract string StatsID { get; }

        protected long HighestBitrate
        {
            get
            {
                // Without report rows the property returns 0 before consulting or filling the
                // cache.
                if ((DataSource == null) || (DataSource.TopCBQoS.Count == 0))
                {
                    return 0;
                }

                long bitrate = 0;
                if (this.ViewState["cbQoSHighectBitrate"] == null)
                {
                    ResourceInfoCollection resources = ValteMex.Orion.Web.ViewManager.GetResourcesForView(this.Resource.View);
                    Dictionary<string, ResourceInfo> statNames = new Dictionary<string, ResourceInfo>();
                    ResourceInfo res;
                    // Looks for the view's resource whose name starts with "CBQoS Pre-Policy Class
                    // Map", ignoring case. Only this one key is ever added, so the loop below sees
                    // at most one entry.
                    if ((res = resources.Find(n => n.Name.StartsWith("CBQoS Pre-Policy Class Map", StringComparison.InvariantCultureIgnoreCase))) != null)
                    {
                        statNames.Add(CBQoSSupport.PrePolicyStatsName, res);
                    }

                    if (statNames.Count == 0)
                    {
                        // With no matching resource the method returns 0 without caching, so the
                        // lookup repeats on each read.
                        return 0;
                    }

                    int maxItems;
                    long localBitrate;
                    foreach (var statid in statNames)
                    {
                        maxItems = DefaultItemCount;
                        if (statid.Value.Properties.ContainsKey("MaxMessages"))
                        {
                            // int.Parse throws if the MaxMessages property is not numeric.
                            maxItems = int.Parse(statid.Value.Properties["MaxMessages"]);
                        }
                        localBitrate = CBQoSDAL.GetHighestBitrate(NetObject.Filters, maxItems, NetObject.Tx, NetObject.Rx, statid.Key);

                        if (localBitrate > bitrate)
                        {
                            bitrate = localBitrate;
                        }
                    }
                    // Stored as a boxed long, which matches the unboxing cast in the else branch;
                    // SetDirty ensures the value is persisted.
                    this.ViewState["cbQoSHighectBitrate"] = bitrate;
                    this.ViewState.SetDirty(true);
                }
                else
                {
                    bitrate = (long)this.ViewState["cbQoSHighectBitrate"];
                }

                return bitrate;
            }
        }
    }
}
