/*
 * Validates and runs search requests, routing each search definition to the application or the
 * endpoint search processor according to which fixed name list holds it. Validation first rejects
 * empty and wildcard-only strings with localized messages, then delegates to the chosen processor.
 * Fetching results does no such checks and reads cached global settings to pick the acceleration
 * mode.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using ValteMex.Netflow.Reporting.Common.Filters;
using System.Data.SqlClient;
using ValteMex.Orion.Core.Common.i18n;
using ValteMex.Netflow.Strings;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Reporting.ReportingDAL;

namespace ValteMex.Netflow.Reporting.DAL
{
    public class SearchDAL
    {
        /// <summary>
        /// A definition in neither list fails validation with a message and makes GetSearchResults
        /// throw.
        /// </summary>
        private readonly List<string> applicationDefs;
        private readonly List<string> endpointDefs;

        public SearchDAL()
        {
            applicationDefs = new List<string> { "AppName", "Port" };
            endpointDefs = new List<string> { "Country", "Domain", "Hostname", "IPAddress", "IPAddressGroupName" };
        }

        public bool ValidateSearch(string searchDef, string searchStr, out string errorMessage)
        {
            // Resource messages are read while the primary locale is in force; the scope ends on
            // every return path.
            using (LocaleThreadState.EnsurePrimaryLocale())
            {
                if (String.IsNullOrEmpty(searchStr))
                {
                    errorMessage = Resources.NTALIBCODE_VB1_8;
                    return false;
                }

                // Inputs such as "%" or " %% " are rejected here.
                if (ContainsOnlyWildcards(searchStr))
                {
                    errorMessage = Resources.NTALIBCODE_VB1_9;
                    return false;
                }

                if (applicationDefs.Contains(searchDef))
                {
                    var searchProcessor = new SearchApplicationsActionDAL();
                    return searchProcessor.IsSearchQueryValid(searchDef, searchStr, out errorMessage);
                    
                }
                
                if (endpointDefs.Contains(searchDef))
                {
                    var searchProcessor = new SearchEndpointsActionDAL();
                    return searchProcessor.IsSearchQueryValid(searchDef, searchStr, out errorMessage);
                }

                errorMessage = String.Format(Resources.NTALIBCODE_VB1_10, searchDef);
                return false;
            }
        }

        /// <summary>
        /// Performs no empty or wildcard checks itself; an unknown definition throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerable<IDataRecord> GetSearchResults(string searchDef, string searchStr, int maxSearchResults, ITimePeriodFilter timePeriodFilter)
        {
            if (applicationDefs.Contains(searchDef))
            {
                var byPortAcceleration = GlobalSettingsDALCached.SearchByPortAccelerationEnabled;
                var searchProcessor = new SearchApplicationsActionDAL();
                return searchProcessor.GetSearchApplicationsDetails(searchDef, searchStr, maxSearchResults, timePeriodFilter, byPortAcceleration);
            }

            if (endpointDefs.Contains(searchDef))
            {
                // Address acceleration is on unless the setting disables it.
                var byAddressAcceleration = !GlobalSettingsDALCached.SearchByAddressDisabled;
                var searchProcessor = new SearchEndpointsActionDAL();
                return searchProcessor.GetSearchEndpointsDetails(searchDef, searchStr, maxSearchResults, timePeriodFilter, byAddressAcceleration);
            }
            
            throw new InvalidOperationException(string.Format("Invalid search definition Id - '{0}'", searchDef));
        }

        /// <summary>
        /// Trimming first means a whitespace-only string such as "   " becomes empty, where 0
        /// matches 0, so it is treated as wildcard-only.
        /// </summary>
        private bool ContainsOnlyWildcards(string searchString)
        {
            searchString = searchString.Trim();
            return searchString.Count(ch => ch == '%') == searchString.Length;
        }
    }
}
