/*
 * Falls back to a default summary filter when the page has no NetflowObject. Builds links that
 * keep the current query string but replace NetObject with a summary filter ID.
 */
using System;
using ValteMex.Orion.NetFlow.Data;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class NetflowSummaryView : NetflowView
    {
        public override NetflowObject NetflowObject
        {
            // Null or a non-NetflowObject yields a newly created default filter on every read.
            get { return (NetObject as NetflowObject) ?? GetDefaultSummaryFilter(); }
        }

        public static NetflowObject GetDefaultSummaryFilter()
        {
            return
                (NetflowObject)ValteMex.Orion.Web.NetObjectFactory.Create(string.Format("NSF:T:" + Common.GlobalSettingsDALCached.DefaultSummaryTimePeriod));
        }
        public override string GetURLForFilterID(string filterID)
        {
            string urlParams = "";

            // Copies each key except NetObject (case ignored), so only the entry added below
            // remains.
            foreach (string key in Request.QueryString)
            {
                // Skip existing NetObject
                if (!key.Equals("NetObject", StringComparison.OrdinalIgnoreCase))
                {
                    urlParams += string.Format("&{0}={1}", key, Request[key]);
                }
            }

            urlParams += "&NetObject=NSF:" + filterID;

            // Every pair starts with '&', so trimming the first one turns ?a=1&NetObject=X with
            // filterID 5 into path?a=1&NetObject=NSF:5.
            urlParams = urlParams.TrimStart(new char[] { '&' });

            return string.Format("{0}?{1}", Request.Url.AbsolutePath, urlParams);
        }
    }
}
