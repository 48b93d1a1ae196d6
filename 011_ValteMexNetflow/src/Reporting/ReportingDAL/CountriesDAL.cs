namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    #region Using Directives
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Linq;

    using NetflowConfig;

    using ValteMex.Logging;
    #endregion

    /// <summary>
    /// Builds the SQL batches for the country traffic reports by string formatting the templates
    /// below, and maps their results onto the TopCountries and CountryDetail tables.
    /// </summary>
    public class CountriesDAL : ReportingDALBase
    {
        #region Private Constants
        /// <summary>
        /// SQL to fetch the country code associated with a given IP address sort.
        /// </summary>
        private const string COUNTRY_GET_CODE = "SELECT TOP 1 CountryCode FROM IP2Country WHERE Low<={0} ORDER BY Low DESC";

        /// <summary>
        /// SQL to fetch the country name associated with a given country code.
        /// </summary>
        private const string COUNTRY_GET_NAME = "SELECT TOP 1 Country FROM IP2Country WHERE CountryCode='{0}'";


        /// <summary>
        /// Outer detail query.  This query produces one row for the sum
        /// of total bytes for a single country code and start time.  It
        /// is the outermost query in a stack of unions (in order to 
        /// return no null country codes).
        /// </summary>
        /// <remarks>0 parameter: Inner detail query
        /// 1 parameter: filter id</remarks>
        private const string COUNTRY_DETAIL_OUTER = "\r\n" +
            "-- Country Detail Report\r\n" +
            "-- {1}\r\n" +
            "SELECT CountryCode, StartTime, SUM(TotalBytes) AS TotalBytes\r\n" +
                "FROM (\r\n" +
                "    {0}\r\n" +
                ") AS FlowStats\r\n" +
                "GROUP BY CountryCode, StartTime\r\n" +
                "ORDER BY StartTime\r\n";


        /// <summary>
        /// Specific detail query.  It can be batched (unioned) with other 
        /// queries to avoid repeating complex date and country join logic.
        /// </summary>
        /// <remarks>0 parameter: date field
        /// 1 parameter: country table
        /// 2 parameter: join table
        /// 3 parameter: join conditions
        /// 4 parameter: where conditions</remarks>
        private const string COUNTRY_DETAIL = "\r\n" +
            "    SELECT {0} AS StartTime, isnull({1}.CountryCode, '--') AS CountryCode, SUM(TotalBytes) AS TotalBytes\r\n" +
                "    FROM {2}\r\n" +
                "    {3}\r\n" +
                "    WHERE {4}\r\n" +
                "    GROUP BY StartTime, isnull({1}.CountryCode,'--')\r\n";


        /// <summary>
        /// Specific detail query.  It can be batched (unioned) with other 
        /// queries to avoid repeating complex date and country join logic.
        /// </summary>
        /// <remarks>0 parameter: date field
        /// 1 parameter: country table
        /// 2 parameter: join table
        /// 3 parameter: join conditions
        /// 4 parameter: where conditions
        /// 5 parameter: Country Codes to Report</remarks>
        private const string COUNTRY_DETAIL_INNER = "" +
            "  \r\n" +
            "    SELECT {0} AS StartTime, isnull({1}.CountryCode, '--') AS CountryCode, SUM(TotalBytes) AS TotalBytes\r\n" +
                "    FROM {2}\r\n" +
                "    {3}\r\n" +
                "    WHERE isnull({1}.CountryCode, '--') IN ({5}) AND {4}\r\n" +
                "    GROUP BY {0}, isnull({1}.CountryCode, '--')\r\n";


        /// <summary>
        /// Specific detail query. This query groups by Interval Start time, not actual date and time
        /// </summary>
        /// <remarks>0 parameter: Interval StartTime
        /// 1 parameter: country table
        /// 2 parameter: join table
        /// 3 parameter: join conditions
        /// 4 parameter: where conditions
        /// 5 parameter: Country Codes to Report</remarks>
        private const string COUNTRY_DETAIL_INTERVAL_INNER = "" +
            "  \r\n" +
            "    SELECT {0} AS StartTime, isnull({1}.CountryCode, '--') AS CountryCode, SUM(TotalBytes) AS TotalBytes\r\n" +
                "    FROM {2}\r\n" +
                "    {3}\r\n" +
                "    WHERE isnull({1}.CountryCode, '--') IN ({5}) AND {4}\r\n" +
                "    GROUP BY StartTime, isnull({1}.CountryCode, '--')\r\n";




        /// <summary>
        /// Outer country query. 
        /// </summary>
        /// <remarks>0 parameter: Inner detail query</remarks>
        private const string COUNTRY_TOP_OUTER_FIRST_TIME = "\r\n" +
            "-- Top XX Country\r\n" +
            "-- {3}\r\n" +
            "SELECT TOP {2} CountryCode, CountryName, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets\r\n" +
                "FROM (\r\n" +
                "    {0}\r\n" +
                ") AS FlowStats\r\n" +
                "GROUP BY CountryName, CountryCode {1}\r\n" +
                "HAVING (CountryName IS NULL AND CountryCode IS NULL) OR ((CountryName IS NOT NULL) AND (CountryCode IS NOT NULL))\r\n" +
                "ORDER BY SUM(TotalBytes) DESC, CountryName\r\n";

        /// <summary>
        /// Outer country query. 
        /// </summary>
        /// <remarks>0 parameter: Inner detail query</remarks>
        private const string COUNTRY_TOP_OUTER = "\r\n" +
            "-- Top XX Country\r\n" +
            "-- {1}\r\n" +
            "SELECT CountryCode, CountryName, SUM(TotalBytes) AS TotalBytes, SUM(TotalPackets) AS TotalPackets\r\n" +
                "FROM (\r\n" +
                "    {0}\r\n" +
                ") AS FlowStats\r\n" +
                "GROUP BY CountryName, CountryCode\r\n" +
                "HAVING (CountryName IS NULL AND CountryCode IS NULL) OR ((CountryName IS NOT NULL) AND (CountryCode IS NOT NULL))\r\n" +
                "ORDER BY TotalBytes DESC, CountryName\r\n";

        /// <summary>
        /// Specific country query. Computes total sorted by total bytes.  
        /// Also joins the Country table.
        /// </summary>
        /// <remarks>0 parameter: country table
        /// 1 parameter: join table
        /// 2 parameter: where conditions</remarks>
        private const string COUNTRY_TOP_INNER = "\r\n" +
            "    SELECT  SUM(TotalBytes) AS TotalBytes\r\n" +
                "            , SUM(TotalPackets) AS TotalPackets\r\n" +
                "            , isnull({0}.CountryCode, '--') AS CountryCode\r\n" +
                "            , isnull({0}.Country, 'Unknown') AS CountryName\r\n" +
                "    FROM {1}\r\n" +
                "    {2}\r\n" +
                "    WHERE {3}\r\n" +
                "    GROUP BY isnull({0}.CountryCode, '--'), isnull({0}.Country,'Unknown')\r\n";

        /// <summary>
        /// Batch is split into two pieces: the country report generates 
        /// a table of countryIds which the detail reports are filtered on.
        /// This way, the complex joins which produce the data are not
        /// replicated to the detail query.
        /// </summary>
        /// <remarks>0 parameter: Top Countries Query
        /// 1 parameter: Detail Query</remarks>
        private const string COUNTRY_ASYNC_BATCH = "\r\n" +
            "DECLARE @TopCountries TABLE\r\n" +
            "(\r\n" +
            "    CountryCode char(2),\r\n" +
            "    CountryName varchar(50),\r\n" +
            "    TotalBytes bigint,\r\n" +
            "    TotalPackets bigint\r\n" +
            ")\r\n\r\n" +
            "INSERT INTO @TopCountries\r\n" +
            "{0}\r\n\r\n" +
            "SELECT * FROM @TopCountries ORDER BY TotalBytes DESC\r\n" +
            "\r\n" +
            "{1}\r\n";
        #endregion

        #region Public Static Methods

        /// <summary>
        /// Gets the country code for a certain IP address sort.
        /// </summary>
        /// <param name="ipSort">The IP address sort.</param>
        /// <returns>A string indicating country code.</returns>
        public static string GetCountryCode(long ipSort)
        {
            // The IP sort value is formatted straight into the SQL; the query picks the range with
            // the highest Low at or below it, so a value below every Low yields no row.
            return (string)GetSingleParameter(string.Format(COUNTRY_GET_CODE, ipSort));
        }

        /// <summary>
        /// Gets the country name associated with a given country code.
        /// </summary>
        /// <param name="countryCode">A two-character country code.</param>
        /// <returns>The name of the country.</returns>
        public static string GetCountryName(string countryCode)
        {
            // Single quotes are doubled so the code stays inside the SQL string literal; a null
            // code is searched as an empty string.
            return (string)GetSingleParameter(string.Format(COUNTRY_GET_NAME, (countryCode ?? string.Empty).Replace("'", "''")));
        }
        #endregion

        /// <summary>
        /// Sets the CountryResourceType enum.  This enum can be used to indicate 
        /// if the Country query should return: Top Countries, Top Source Countries, 
        /// or Top Dest Countries.
        /// </summary>
        public enum CountryResourceType
        {
            /// <summary>
            /// Each member selects a different settings key when deciding whether progressive
            /// charts are on.
            /// </summary>
            TopXXCountries,
            TopXXSourceCountries,
            TopXXDestCountries
        }


        #region Private Methods

        /// <summary>
        /// Gets the country detail outer query.  Calls the inner query to create the main join.
        /// </summary>
        /// <param name="parms">Used for filtering the inner query.</param>
        /// <param name="filters">Specifies the filter criteria used for sorting nodes.</param>
        /// <param name="tx">Transmitted (Tx) Netflow.</param>
        /// <param name="rx">Recieved (Rx) Netflow.</param>
        /// <returns>The inner query for the country total resource.</returns>
        private static string GetOuterDetailQuery(string parms, FilterCollection filters, bool tx, bool rx, ArrayList ids, CountryResourceType countryResourceType)
        {
            // The filter ID is written into a SQL comment line at the top of the detail query.
            return string.Format(COUNTRY_DETAIL_OUTER, GetInnerDetailQuery(parms, filters, tx, rx, ids, countryResourceType), filters.FilterID);
        }


        /// <summary>
        /// Gets the inner detail query for the country report.  The inner detail query contains the
        /// main table join and filtering clauses.
        /// </summary>
        /// <param name="parms">Used for filtering the inner query.</param>
        /// <param name="filters">Specifies the filter criteria used for sorting nodes.</param>
        /// <param name="tx">Transmitted (Tx) Netflow.</param>
        /// <param name="rx">Recieved (Rx) Netflow.</param>
        /// <returns>The inner query for the country total resource.</returns>
        private static string GetInnerDetailQuery(string parms, FilterCollection filters, bool tx, bool rx, ArrayList ids, CountryResourceType countryResourceType)
        {
            // Parts left empty stay out of the concatenation below, so a disabled direction adds
            // nothing to the UNION.
            string sourceDetail = string.Empty;
            string sourceDetailSpecial = string.Empty;
            string destDetail = string.Empty;
            string destDetailSpecial = string.Empty;
            string country;
            
            string filterSQL, clauseSQL, filterSQLSpecial = String.Empty, sourceDate = String.Empty;
            string insertedDateSourceSpecial = String.Empty;
            bool specialCase = false;
            bool supportsProgressiveCharts = true;

            // An unknown resource type keeps progressive charts on, the initial value.
            switch (countryResourceType)
            {

                case CountryResourceType.TopXXCountries:
                    supportsProgressiveCharts = FilterCollection.LoadByIntervals("TopXXCountries", filters.TurnOnProgressiveCharts);
                    break;
                case CountryResourceType.TopXXSourceCountries:
                    supportsProgressiveCharts = FilterCollection.LoadByIntervals("TopXXTrafficSourcesbyCountry", filters.TurnOnProgressiveCharts);
                    break;
                case CountryResourceType.TopXXDestCountries:
                    supportsProgressiveCharts = FilterCollection.LoadByIntervals("TopXXTrafficDestinationsbyCountry", filters.TurnOnProgressiveCharts);
                    break;
                default:
                    break;
            }

            if (supportsProgressiveCharts)
            {
                
                // The doubled braces leave a literal {1} in the filter, which is filled with parms
                // by the later Format call on the detail template.
                filterSQL = String.Format("{0} {{1}}", filters.GetIntervalFilterSQL());
                filterSQLSpecial = String.Format("{0} {{1}}", filters.GetPreviousIntervalFilterSQL());
                sourceDate = "'" + filters.GetIntervalStartTime() + "'";
                insertedDateSourceSpecial = "'" + filters.GetPreviousIntervalStartTime() + "'";

                // Before the last interval only the plain detail template is used; on the last one
                // the previous interval is also queried and unioned in.
                if(filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
                {
                    country = COUNTRY_DETAIL;
                }
                else
                {
                    specialCase = true;
                    country = COUNTRY_DETAIL_INTERVAL_INNER;    
                }
            }
            else
            {
                // Without progressive charts the date column comes from the sample-minute bucket
                // for the period, and the IN list in COUNTRY_DETAIL_INNER limits countries to
                // parms.
                filterSQL = String.Format("{0} {{1}}", filters.FilterSQL);
                country = COUNTRY_DETAIL_INNER;
                sourceDate = String.Format(SqlTemplates.DT_FIELD, TimePeriodSettingsHelper.GetSampleMinutes(filters.Period));    
            }
            
            // The "{0}" passed below as the join table survives this Format call, so the join text
            // is presumably filled in later by FormatQueryForRetentionExtended.
            string clause = string.Format("{0}", filters.GetCorrelationJoin("CountryCode")); ;
            clauseSQL = clause;
            if (tx)
            {
                // Source rows are limited to the requested ids through SourceCorrelation; an empty
                // ids list adds no limit.
                string filter = filterSQL + GetTopFilter(ids, true);
                string filterSpecial = filterSQLSpecial + GetTopFilter(ids, true);
                sourceDetail = string.Format(country, sourceDate, "SourceCorrelation", "{0}", clauseSQL, filter, parms);
                if (rx)
                {
                    // UNION ALL is appended only when a dest query will follow, so the batch never
                    // ends in a dangling UNION.
                    sourceDetail = string.Format("{0}\nUNION ALL\n", sourceDetail);
                }
                if (specialCase)
                {
                    sourceDetailSpecial = string.Format(country,
                                                        insertedDateSourceSpecial,
                                                        "SourceCorrelation",
                                                        "{0}",
                                                        clauseSQL,
                                                        filterSpecial, parms);


                    if (rx)
                    {
                        sourceDetailSpecial = string.Format("{0}\nUNION ALL\n", sourceDetailSpecial);
                    }
                }
                
            }

            if (rx)
            {
                string filter2 = filterSQL;
                string filter2Special = filterSQLSpecial;
                filter2 += GetTopFilter(ids, false);
                filter2Special += GetTopFilter(ids, false);

                if (tx)
                {
                    // With both directions, flows whose source and dest countries match are
                    // dropped from the dest half, so they are counted once and not twice. Nulls
                    // compare as empty strings here.
                    filter2 = string.Format("{0} AND (isnull(SourceCorrelation.CountryCode,'') <> isnull(DestCorrelation.CountryCode,''))", filter2);
                    filter2Special = string.Format("{0} AND (isnull(SourceCorrelation.CountryCode,'') <> isnull(DestCorrelation.CountryCode,''))", filter2Special);
                }
                destDetail = string.Format(country, sourceDate, "DestCorrelation", "{0}", clauseSQL, filter2, parms);
                
                if (specialCase)
                {
                    destDetailSpecial = string.Format(country,
                                                      insertedDateSourceSpecial,
                                                      "DestCorrelation",
                                                      "{0}",
                                                      clauseSQL,
                                                      filter2Special, parms);
                }
            }

            if(specialCase)
            {
                // The current and previous interval parts are each wrapped separately before being
                // joined with UNION ALL.
                return TimePeriodSettingsHelper.FormatQueryForRetentionExtended(string.Format("{0}{1}", sourceDetail, destDetail),
                        filters) 
                        + " UNION ALL " + TimePeriodSettingsHelper.FormatQueryForRetentionExtended(string.Format("{0}{1}", sourceDetailSpecial, destDetailSpecial), filters);    
            }
            else
            {
                return TimePeriodSettingsHelper.FormatQueryForRetentionExtended(string.Format("{0}{1}", sourceDetail, destDetail),
                        filters);        
            }
            
        }


        /// <summary>
        /// Gets the inner query for the country report.  The inner query contains the
        /// main table join and summarization.
        /// </summary>
        /// <param name="filters">Specifies the filter criteria used for sorting nodes.</param>
        /// <param name="tx">Transmitted (Tx) Netflow.</param>
        /// <param name="rx">Recieved (Rx) Netflow.</param>
        /// <returns>The inner query for the country report.</returns>
        private static string GetInnerTopQuery(FilterCollection filters, bool tx, bool rx)
        {
            // With neither direction there would be no SELECT at all to wrap.
            if (!rx && !tx)
                throw new ArgumentException("At least one of \"tx\" or \"rx\" must be true.");
           
            string destCountry = string.Empty;
            string sourceCountry = string.Empty;
            
            // On the last interval the full filter is used; earlier intervals use the interval
            // filter. The literal {1} is left for later formatting.
            string filterSQL = String.Format("{0} {{1}}", (filters.PeriodFilter.Interval == filters.PeriodFilter.Period.IntervalsCount)?filters.FilterSQL:filters.GetIntervalFilterSQL());
            
            string clause = string.Format("{0}", filters.GetCorrelationJoin("Country", "CountryCode")); ;
            string clauseSQL = clause;
            
            if (tx)
            {
                sourceCountry = string.Format(COUNTRY_TOP_INNER, "SourceCorrelation", "{0}", clauseSQL, filterSQL);
                if (rx)
                {
                    sourceCountry = string.Format("{0}\nUNION ALL\n", sourceCountry);
                }
            }
            if (rx)
            {
                string filter2 = filterSQL;
                if (tx)
                {
                    // Same rule as the detail query: same-country flows are counted only in the
                    // source half.
                    filter2 = string.Format("{0} AND (isnull(SourceCorrelation.CountryCode,'') <> isnull(DestCorrelation.CountryCode,''))", filter2);
                }
                destCountry = string.Format(COUNTRY_TOP_INNER, "DestCorrelation", "{0}", clauseSQL, filter2);
            }

            return TimePeriodSettingsHelper.FormatQueryForRetentionExtended(string.Format("{0}{1}", sourceCountry, destCountry),
                                                   filters);           
        }


        /// <summary>
        /// Gets the outer query for the country report.  The outer query wraps the
        /// inner query and summarizes it.
        /// </summary>
        /// <param name="count">Amount of countries.</param>
        /// <param name="filters">Specifies the filter criteria used for sorting nodes.</param>
        /// <param name="tx">Transmitted (Tx) Netflow.</param>
        /// <param name="rx">Recieved (Rx) Netflow.</param>
        /// <returns>The outer query for the country report.</returns>
        private static string GetOuterTopQuery(int count, FilterCollection filters, bool tx, bool rx)
        {
            string time_windowed_filter_clause = String.Format("{0} {{1}}", filters.PeriodFilter.Interval == filters.PeriodFilter.Period.IntervalsCount ? filters.FilterSQL : filters.GetIntervalFilterSQL());

            // In Absolute percentage mode the total row from WITH ROLLUP is needed, so one extra
            // row is requested in TOP; for example count 10 becomes TOP 11.
            bool percentageOfTotal = (NetflowSettingsDAL.GetPercentageType() == PercentageType.Absolute);

            // Before the last interval the result is neither limited nor rolled up; all countries
            // are returned, sorted by bytes.
            if(filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                return string.Format(COUNTRY_TOP_OUTER, GetInnerTopQuery(filters, tx, rx), filters.FilterID);
            }
            else
            {
                // The HAVING clause of the outer template keeps the grand-total row (both columns
                // null) and drops the partial rollup rows per name.
                string rollup = (percentageOfTotal) ? "WITH ROLLUP" : string.Empty;
                return string.Format(COUNTRY_TOP_OUTER_FIRST_TIME, GetInnerTopQuery(filters, tx, rx), rollup, count + ((percentageOfTotal) ? 1 : 0), time_windowed_filter_clause);
            }
        }


        /// <summary>
        /// Builds a batch report query for the top countries.
        /// </summary>
        /// <param name="count">Amount of countries.</param>
        /// <param name="filters">The filter criteria used for sorting nodes.</param>
        /// <param name="tx">Transmitted (Tx) packets or bytes.</param>
        /// <param name="rx">Recieved (Rx) packets or bytes.</param>
        /// <param name="ids">The IDs (Country codes) associated with the report.</param>
        /// <param name="countryResourceType">The type of country resource (either Top Countries, 
        /// Top Source Countries, or Top Dest Countries).</param>
        /// <returns>The country batch report query.</returns>
        private static string BuildAsyncBatch(int count, FilterCollection filters, bool tx, bool rx, ArrayList ids, CountryResourceType countryResourceType)
        {

            // Before the last interval only the detail query runs, with no parms; after it, the
            // top countries are stored first and the detail is limited to them.
            if (filters.PeriodFilter.Interval < filters.PeriodFilter.Period.IntervalsCount)
            {
                return GetOuterDetailQuery(string.Empty, filters, tx, rx, ids, countryResourceType);
            } 
            else
            {  
                string outerTopQuery = GetOuterTopQuery(count, filters, tx, rx);

                // Becomes the IN list of COUNTRY_DETAIL_INNER, so the detail covers only countries
                // kept in the table variable.
                string topParms = "SELECT CountryCode FROM @TopCountries";
                string outerDetail = GetOuterDetailQuery(topParms, filters, tx, rx, ids, countryResourceType);
                return string.Format(COUNTRY_ASYNC_BATCH, outerTopQuery, outerDetail);
            }
        }




        /// <summary>
        /// Builds a country report query for the top countries.
        /// </summary>
        /// <param name="filters">The filter criteria used for sorting nodes.</param>
        /// <param name="count">Amount of countries.</param>
        /// <param name="tx">Transmitted (Tx) packets or bytes.</param>
        /// <param name="rx">Recieved (Rx) packets or bytes.</param>
        /// <returns></returns>
        protected override string BuildTopQuery(FilterCollection filters, int count, bool tx, bool rx)
        {
            return GetOuterTopQuery(count, filters, tx, rx);
        }

        /// <summary>
        /// Builds a batch report query for the top countries.
        /// </summary>
        /// <param name="count">Amount of countries.</param>
        /// <param name="filters">The filter criteria used for sorting nodes.</param>
        /// <param name="tx">Transmitted (Tx) packets or bytes.</param>
        /// <param name="rx">Recieved (Rx) packets or bytes.</param>
        /// <returns>The country batch report query.</returns>
        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx)
        {
            // An empty ids list means no country limit in GetTopFilter.
            return BuildBatch(filters, count, tx, rx, new ArrayList());
        }

        /// <summary>
        /// Builds a batch report query for the top countries.
        /// </summary>
        /// <param name="count">Amount of countries.</param>
        /// <param name="filters">The filter criteria used for sorting nodes.</param>
        /// <param name="tx">Transmitted (Tx) packets or bytes.</param>
        /// <param name="rx">Recieved (Rx) packets or bytes.</param>
        /// <param name="ids">The IDs (Country codes) associated with the report.</param>
        /// <returns>The country batch report query.</returns>
        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, ArrayList ids)
        {
            // This overload always reports the TopXXCountries resource type.
            return BuildAsyncBatch(count, filters, tx, rx, ids, CountryResourceType.TopXXCountries);
        }


        /// <summary>
        /// Builds a batch report query for the top countries.
        /// </summary>
        /// <param name="count">Amount of countries.</param>
        /// <param name="filters">The filter criteria used for sorting nodes.</param>
        /// <param name="tx">Transmitted (Tx) packets or bytes.</param>
        /// <param name="rx">Recieved (Rx) packets or bytes.</param>
        /// <param name="ids">The IDs (Country codes) associated with the report.</param>
        /// <param name="countryResourceType">The type of country resource (either Top Countries, 
        /// Top Source Countries, or Top Dest Countries).</param>
        /// <returns>The country batch report query.</returns>
        protected override string BuildBatch(FilterCollection filters, int count, bool tx, bool rx, ArrayList ids, CountryResourceType countryResourceType)
        {                      
            return BuildAsyncBatch(count, filters, tx, rx, ids, countryResourceType);
        }


        /// <summary>
        /// Gets the correct top filter depending on whether or not the the SourceTable or DestTable
        /// is on.       
        /// </summary>
        /// <param name="ids">The IDs (Country codes) associated with the report.</param>
        /// <param name="sourceTable">Distinguishes the source (Source Table) from the destination (Dest Table).</param>
        /// <returns>The filter used in the where clause of the SELECT statement.</returns>
        private static string GetTopFilter(ArrayList ids, bool sourceTable)
        {
            // Each id is matched with LIKE, so wildcard characters in an id act as patterns;
            // quotes are doubled to stay inside the literal.
            if (ids.Count > 0)
            {
                String table = sourceTable ? "SourceCorrelation" : "DestCorrelation";
                StringBuilder sb = new StringBuilder();
                sb.Append(" AND (");
                foreach (object o in ids)
                {
                    sb.Append(table).Append(".CountryCode LIKE ").Append("'");
                    sb.Append(o.ToString().Replace("'", "''"));
                    sb.Append("' OR ");
                }
                // Removes the trailing "OR " left after the last id; the space before it stays,
                // which SQL allows.
                sb.Remove(sb.Length - 3, 3);
                sb.Append(")");
                return sb.ToString();
            }
            else
            {
                return string.Empty;
            }
        }


        
        /// <summary>
        /// The batch fills its first result set into TopCountries and the detail one into
        /// CountryDetail.
        /// </summary>
        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopCountries;
        }

        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.CountryDetail;
        }

        /// <summary>
        /// The async result maps the same tables as this class, so both must be changed together.
        /// </summary>
        protected override IAsyncNTAResult BuildAsyncResult(SqlConnection conn, SqlCommand cmd, IAsyncResult result, IAsyncNTAContext context)
        {
            return new AsyncTopCountriesResult(conn, cmd, result, context);
        }
        #endregion

    }
}
