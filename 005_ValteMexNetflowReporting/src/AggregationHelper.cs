/*
 * Builds SQL fragments that add up byte and packet columns for the chosen flow directions, and
 * decides whether a report may read the pre-aggregated top-XX tables instead of raw flow data. The
 * clause builders choose column names from the filter collection's Ingress and Egress flags,
 * combined with the tx and rx switches. The eligibility checks read two replaceable static
 * data-access fields. One gives feature switches from global settings. The other gives the oldest
 * and newest aggregated ages and the top flushing count per entity.
 */
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Netflow.Reporting.DAL;
using ValteMex.Netflow.Reporting.Filters;
using ValteMex.Orion.NetFlow.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Netflow.Reporting
{
    public static class AggregationHelper
    {
        /// <summary>
        /// Both fields are internal and not readonly, so code in the same assembly can replace
        /// them; every check below reads them at the moment it is called.
        /// </summary>
        internal static IAggregatedEntityDAL AggregatedEntityDAL = new AggregatedEntityDALCached();
        internal static IGlobalSettingsDAL SettingsDAL = GlobalSettingsDAL.Instance;

        /// <summary>
        /// With only Ingress set this yields "TotalInBytes AS TotalBytesIngress, 0 AS
        /// TotalBytesEgress, TotalInPackets AS TotalPacketsIngress, 0 AS TotalPacketsEgress,"; the
        /// trailing comma means more select items must follow.
        /// </summary>
        public static string BuildTopSumClause(IFilterCollection filters)
        {
            const string sumClauseTemplate =
@"
{0} AS TotalBytesIngress,
{1} AS TotalBytesEgress,
{2} AS TotalPacketsIngress,
{3} AS TotalPacketsEgress,";

            return string.Format(
                sumClauseTemplate,
                filters.Ingress ? "TotalInBytes" : "0",
                filters.Egress ? "TotalOutBytes" : "0",
                filters.Ingress ? "TotalInPackets" : "0",
                filters.Egress ? "TotalOutPackets" : "0");
        }

        /// <summary>
        /// Same four aliased columns, but each enabled one comes from the tx/rx template; with
        /// Ingress, tx and rx all true the first becomes "TotalInTxBytes + TotalInRxBytes AS
        /// TotalBytesIngress".
        /// </summary>
        public static string BuildTopSumClause(IFilterCollection filters, bool tx, bool rx)
        {
            const string sumClauseTemplate =
@"
{0} AS TotalBytesIngress,
{1} AS TotalBytesEgress,
{2} AS TotalPacketsIngress,
{3} AS TotalPacketsEgress,";

            return string.Format(
                sumClauseTemplate,
                filters.Ingress ? string.Format(BuildSelectClauseTemplate(tx, rx), "In", "Bytes") : "0",
                filters.Egress ? string.Format(BuildSelectClauseTemplate(tx, rx), "Out", "Bytes") : "0",
                filters.Ingress ? string.Format(BuildSelectClauseTemplate(tx, rx), "In", "Packets") : "0",
                filters.Egress ? string.Format(BuildSelectClauseTemplate(tx, rx), "Out", "Packets") : "0");
        }

        /// <summary>
        /// Returns a format string whose {0} is the direction ("In"/"Out") and {1} the measure; tx
        /// alone gives "Total{0}Tx{1}", both give "Total{0}Tx{1} + Total{0}Rx{1}", neither gives an
        /// empty string.
        /// </summary>
        private static string BuildSelectClauseTemplate(bool tx, bool rx)
        {
            var templatePart = string.Empty;

            if (tx)
            {
                templatePart += "Total{0}Tx{1}";
            }

            if (rx)
            {
                if (tx)
                {
                    templatePart += " + ";
                }

                templatePart += "Total{0}Rx{1}";
            }

            return templatePart;
        }

        /// <summary>
        /// Example: Ingress and Egress set, tx only, gives "TotalInTxBytes + TotalOutTxBytes"; with
        /// tx and rx both set the placeholder is empty, giving "TotalInBytes + TotalOutBytes".
        /// </summary>
        public static string SumBytesClause(IFilterCollection filters, bool tx, bool rx)
        {
            return string.Format(
                SumClauseFormatByFilters(filters),
                SumClauseDirectionPlaceholder(tx, rx),
                "Bytes");
        }

        public static string SumPacketsClause(IFilterCollection filters, bool tx, bool rx)
        {
            return string.Format(
                SumClauseFormatByFilters(filters),
                SumClauseDirectionPlaceholder(tx, rx),
                "Packets");
        }

        /// <summary>
        /// Always judged against the Endpoints entity's data range, whatever report asks.
        /// </summary>
        public static bool CanQueryPreaggregatedDataCommon(DateTime startTime, DateTime endTime)
        {
            if(!IsUsingOfAggregatedTablesEnabled())
            {
                return false;
            }

            var entity = AggregatedEntity.Endpoints;

            if(startTime < AggregatedEntityDAL.OldestEntityAge(entity))
            {
                return false;
            }

            // When TopXXAggregationEnabled is true, an end time past the newest aggregated data is
            // still accepted.
            if (!IsTrueString(SettingsDAL.GetGlobalSetting("TopXXAggregationEnabled", true)) && endTime > AggregatedEntityDAL.NewestEntityAge(entity))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// All three must hold: the database period filter exists and allows aggregated data, the
        /// filters have a top-XX-capable shape, and the request fits the flushed rows; e.g. a
        /// flushing count of 100 rejects topCount 150.
        /// </summary>
        public static bool CanQueryPreaggregatedData(AggregatedEntity entity, IFilterCollection filters, int topCount)
        {
            var dbPeriodFilter = filters.PeriodFilterDb();
            if (dbPeriodFilter == null || !dbPeriodFilter.CanUseAggregated)
            {
                return false;
            }

            if (!IsTopXXTablesCapableFilters(filters))
            {
                return false;
            }

            if (topCount > AggregatedEntityDAL.GetTopFlushingCountForEntity(entity.ToString()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True for a node or interface source with no further filters, or for exactly one filter
        /// that is a FlowDirectionFilter; any other filter forces raw data.
        /// </summary>
        public static bool IsTopXXTablesCapableFilters(IFilterCollection filters)
        {
            var nodeOrInterfaceUsed = filters.NetflowSource is InterfaceFilter || filters.NetflowSource is NodeFilter;
            var noAddFilters = filters.Count() == 0;
            var onlyDirectionFilter = filters.Count() == 1 && filters.First() is FlowDirectionFilter;
            return (nodeOrInterfaceUsed && noAddFilters) || onlyDirectionFilter;
        }

        /// <summary>
        /// A missing key throws ArgumentException; a non-numeric value makes Convert.ToInt32 throw
        /// FormatException.
        /// </summary>
        public static int GetTopCountFromCustomArguments(Dictionary<string, string> customArguments)
        {
            string topCountString;
            if (!customArguments.TryGetValue("TopCount", out topCountString))
            {
                throw new ArgumentException("TopCount argument not found.");
            }

            return Convert.ToInt32(topCountString);
        }

        /// <summary>
        /// tx only gives "Tx", tx and rx give "" (the combined column), and rx only or neither
        /// gives "Rx".
        /// </summary>
        private static string SumClauseDirectionPlaceholder(bool tx, bool rx)
        {
            if (tx)
            {
                if (rx)
                {
                    return string.Empty;
                }
                return "Tx";
            }
            return "Rx";
        }

        /// <summary>
        /// When neither Ingress nor Egress is set, this falls through to the egress-only form.
        /// </summary>
        private static string SumClauseFormatByFilters(IFilterCollection filters)
        {
            if (filters.Ingress)
            {
                if (filters.Egress)
                {
                    return "TotalIn{0}{1} + TotalOut{0}{1}";
                }
                return "TotalIn{0}{1}";
            }
            return "TotalOut{0}{1}";
        }

        /// <summary>
        /// Accepts "true" in any letter case or exactly "1"; null and anything else count as false.
        /// </summary>
        private static bool IsTrueString(string s)
        {
            return string.Equals("true", s, StringComparison.InvariantCultureIgnoreCase) || string.Equals("1", s);
        }

        private static bool IsUsingOfAggregatedTablesEnabled()
        {
            return IsTrueString(SettingsDAL.GetGlobalSetting("EnableTopXXTablesUsage", true));
        }
    }
}
