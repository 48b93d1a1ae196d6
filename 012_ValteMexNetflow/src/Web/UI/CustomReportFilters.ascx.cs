/*
 * Base for custom report filter controls, giving them the report type requested in the query
 * string and the net object key prefix that belongs to each report type.
 */
using System;
using System.Web.UI;
using ValteMex.Netflow.Web;
using Resources;
using ValteMex.Netflow.Web.DAL;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class CustomReportFilterBase : UserControl
    {
        public AdHocReportType ReportType
        {
            get 
            {
                // Parsed case-insensitively on every read; a missing or unknown ReportType value
                // makes Enum.Parse throw rather than fall back to a default.
                return (AdHocReportType)Enum.Parse(typeof(AdHocReportType), Request.QueryString["ReportType"], true); 
            }
        }

        protected string GetPrefix(AdHocReportType myReportType)
        {
            // Report types with no case below return this empty string.
            string prefix = string.Empty;
            switch (myReportType)
            {
                case AdHocReportType.Application:
                    prefix = "A:";
                    break;
                case AdHocReportType.Country:
                    // Countries use the two-character "L1:" prefix rather than a single letter.
                    prefix = "L1:";
                    break;
                case AdHocReportType.Domain:
                    prefix = "D:";
                    break;
                case AdHocReportType.Endpoint:
                    prefix = "E:";
                break;
                case AdHocReportType.IPAddressGroup:
                    prefix = "G:";
                    break;
                case AdHocReportType.Protocol:
                    prefix = "P:";
                    break;
                case AdHocReportType.TypeOfService:
                    prefix = "TS:";
                    break;
                case AdHocReportType.CBQoS:
                    prefix = "CCM:";
                    break;
            }

            return prefix;
        }
    }   
}
