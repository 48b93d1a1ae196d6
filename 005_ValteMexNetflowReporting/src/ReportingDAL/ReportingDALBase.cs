using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Netflow.Reporting.Common.Filters;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting.ReportingDAL
{
    /// <summary>
    /// Base of the T-SQL report builders (the data provider's side of the Top/Detail verbs): a subclass
    /// builds the top and detail batches from the filters; the host asks for the batch text or for its
    /// rows. 011 holds an older class of the same full name (over its own FilterCollection); this one is
    /// ValteMex.Netflow.Reporting's.
    /// </summary>
    public abstract class ReportingDALBase
    {
        /// <summary>The detail batch reads the ids of the top items (a list, empty for none).</summary>
        protected virtual bool IdsRequired => true;

        public static object GetSingleParameter(string query)
        {
            using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
                return SqlHelper.ExecuteScalar(cmd);
        }

        /// <summary>
        /// count: number of top items (-1 all); tx/rx: the sent/received side; customArguments: the
        /// report's own arguments (StatsID, ConversationType, TopCount); isAbsolute: also the total of all
        /// items; topKey: one item, broken down by node and interface.
        /// </summary>
        public string GetTopQuery(IFilterCollection filters, int count, bool tx, bool rx, Dictionary<string, string> customArguments, bool isAbsolute, string topKey)
        {
            return BuildTopQuery(filters, count, tx, rx, customArguments, isAbsolute, topKey);
        }

        /// <summary>The time series of the items in ids; includeAbsolute also the total of each interval.</summary>
        public string GetDetailQuery(IFilterCollection filters, bool includeAbsolute, bool tx, bool rx, ArrayList ids, Dictionary<string, string> customArguments)
        {
            if (IdsRequired && ids == null)
                throw new ArgumentNullException("ids", "This report's detail needs the ids of its top items.");
            return BuildDetailQuery(filters, includeAbsolute, tx, rx, ids, customArguments);
        }

        public IEnumerable<IDataRecord> GetTopData(IFilterCollection filters, int count, bool tx, bool rx, Dictionary<string, string> customArguments, bool isAbsolute, string topKey)
        {
            return SqlReportingHelper.GetData(GetTopQuery(filters, count, tx, rx, customArguments, isAbsolute, topKey));
        }

        public IEnumerable<IDataRecord> GetDetailData(IFilterCollection filters, bool includeAbsolute, bool tx, bool rx, ArrayList ids, Dictionary<string, string> customArguments)
        {
            return SqlReportingHelper.GetData(GetDetailQuery(filters, includeAbsolute, tx, rx, ids, customArguments));
        }

        protected abstract string BuildTopQuery(IFilterCollection filters, int count, bool tx, bool rx, Dictionary<string, string> customArguments, bool isAbsolute, string topKey);

        protected abstract string BuildDetailQuery(IFilterCollection filters, bool includeAbsolute, bool tx, bool rx, ArrayList ids, Dictionary<string, string> customArguments);
    }
}
