namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    #region Using Directives
    using System;
    using System.Data;
    using System.Data.SqlClient;
    
    using ValteMex.Logging;
    #endregion

    /// <summary>
    /// Async result class for the Country Report
    /// </summary>
    public class AsyncTopCountriesResult : AsyncNTABase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new AsyncTopCountriesResult instance.
        /// </summary>
        /// <param name="conn">Connection used for query</param>
        /// <param name="cmd">Command used for query</param>
        /// <param name="res">Async result of the query</param>
        public AsyncTopCountriesResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res) : base(conn, cmd, res) 
		{}


        /// <summary>
        /// Initializes a new AsyncTopCountriesResult instance.
        /// </summary>
        /// <param name="conn">Connection used for query</param>
        /// <param name="cmd">Command used for query</param>
        /// <param name="res">Async result of the query</param>
        /// <param name="context">Context of async result for query</param>
        public AsyncTopCountriesResult(SqlConnection conn, SqlCommand cmd, IAsyncResult res, IAsyncNTAContext context)
            : base(conn, cmd, res, context)
        {}
        #endregion

        #region Overriden Members

        /// <summary>
        /// Must match CountriesDAL.GetTopTable so top rows from the async path land in the same
        /// table.
        /// </summary>
        protected override DataTable GetTopTable(ReportingDS ds)
        {
            return ds.TopCountries;
        }

        /// <summary>
        /// Must match CountriesDAL.GetDetailTable; the detail result set follows the top result set
        /// in the batch.
        /// </summary>
        protected override DataTable GetDetailTable(ReportingDS ds)
        {
            return ds.CountryDetail;
        }
        #endregion
    }
}
