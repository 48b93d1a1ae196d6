using System;
using System.Collections.Generic;
using System.Text;

using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.Reporting
{
    public class DomainFilter : INetflowFilter
    {
        /// <summary>
        /// The ID takes the form D: or d:, an optional ~ that marks an exclusion, and then
        /// comma-separated names, each containing at least one dot.
        /// </summary>
        private const string _REGEX_ID = 
        @"^[dD]:~?[\w-]+(\.[\w-]+)+(,[\w-]+(\.[\w-]+)+)*$";

        private string _filterID;
        private readonly bool _exclusive;
        private readonly List<String> _domains;

        public DomainFilter(string newFilterID)
        {
            // ParseFilterID sets _exclusive from the ID and returns the domain tokens.
            string[] tokens = Utils.ParseFilterID(newFilterID, _REGEX_ID, out _exclusive);
            _filterID = newFilterID;
            _domains = new List<String>();
            foreach (string id in tokens)
            {
                _domains.Add(id);
            }
        }

        DomainFilter() { }

        public bool IsViewDefinition
        {
            get { return true; }
        }

        public string FilterID
        {
            get { return _filterID; }
        }

        /// <summary>
        /// Use the ID to insert the appropriate filter into a WHERE clause.  The
        /// default mode is an inner join and a where clause (no extra joins).  
        /// Derived views (ex: NBAR) will include these.
        /// </summary>
        public string FilterSQL(bool ingress, bool egress)
        {
            // An exclusion must reject the domain on every side and for every entry, hence AND. An
            // inclusion accepts a match on any side, hence OR.
            string seperator = _exclusive ? " AND " : " OR ";
            string not = _exclusive ? " NOT LIKE " : " LIKE ";
            string currentSeperator = string.Empty;
            StringBuilder strFilterSql = new StringBuilder();

            foreach (string domainName in _domains)
            {
                // A null entry becomes an empty literal. Quotes are doubled so a name cannot close
                // the SQL string.
                string safeDomainName = (domainName ?? string.Empty).Replace("'", "''");
                strFilterSql.AppendFormat("{0} (", currentSeperator);
                if(ingress)
                {
                    strFilterSql.AppendFormat("SourceCorrelation.Domain {0} '{1}'",
                        not, safeDomainName);
                }
                if (egress)
                {
                    strFilterSql.AppendFormat(" {0} DestCorrelation.Domain {1} '{2}'",
                        ingress ? seperator : "", not, safeDomainName);
                }
                strFilterSql.Append(")");
                currentSeperator = seperator;
            }

            // The outer parentheses keep the OR chain grouped when the caller appends it with AND.
            // With no domains, the result is just "(  )".
            strFilterSql.Insert(0, " ( ");
            strFilterSql.Append(" ) ");
            return strFilterSql.ToString();
        }

        /// <summary>
        /// A nicely readable english description of the filter.
        /// </summary>
        public string FilterName
        {
            get
            {
                string seperator = _exclusive ? " and " : " or ";
                string currentSeperator = string.Empty;
                StringBuilder filter = new StringBuilder("traffic to/from ");
                if(_exclusive)
                {
                    filter.Insert(0, "excluding ");
                }

                for (int j = 0; j < _domains.Count; j++)
                {
                    filter.Append(currentSeperator).Append(_domains[j]);
                    // The last pair is joined with "and" or "or" and earlier ones with ", ". For
                    // a, b, c that gives "a, b or c".
                    if (j == _domains.Count - 2)  // 1 less than the last one
                    {
                        currentSeperator = seperator;
                    }
                    else
                    {
                        currentSeperator = ", ";
                    }
                }
                return filter.ToString();
            }
        }

        /// <summary>
        /// Return an array of the domain to be displayed by this filter.
        /// </summary>
        public string[] FilterIDs
        {
            get 
            {
                string[] ips_array = new string[_domains.Count];
                _domains.CopyTo(ips_array, 0);
                return ips_array;
            }
        }

        /// <summary>
        /// Return if the items in the filter are exclusive from the main report.
        /// </summary>
        /// <remarks>
        /// THIS DOES NOT INDICATE THE HIDDING OF SUBSIDIARY ROWS IN TOP STATS TABLE.
        /// </remarks>
        public bool IsExclusive
        {
            get
            {
                return _exclusive;
            }
        }

        public bool RequiresCorrelationJoin
        {
            get { return true; }
        }

        public string Prefix
        {
            get { return "D:"; }
        }

        //Add ids to the list and recalculate the filterID
        public void Include(string[] ids)
        {
            foreach (string id in ids)
            {
                // Including into an exclusion filter means removing the name from the excluded
                // list, so the filter inverts.
                if (_exclusive)
                {
                    if (_domains.Contains(id))
                        _domains.Remove(id);
                }
                else if (!_domains.Contains(id))
                    _domains.Add(id);
            }

            // FilterID is rebuilt in the same D:[~]a,b form the constructor parses.
            StringBuilder newID = new StringBuilder(Prefix);
            {
                string prefix = string.Empty;
                if (_exclusive) newID.Append("~");
                foreach (string thisIP in _domains)
                {
                    newID.Append(prefix).Append(thisIP);
                    prefix = ",";
                }
                _filterID = newID.ToString();
            }
        }

        //remove ids from the list and recalculate the filterID
        public void Exclude(string[] ids)
        {
            foreach (string id in ids)
            {
                // Excluding from an inclusion filter drops the name. For an exclusion filter it
                // adds the name.
                if (!_exclusive)
                {
                    if (_domains.Contains(id))
                        _domains.Remove(id);
                }
                else if (!_domains.Contains(id))
                    _domains.Add(id);
            }

            StringBuilder newID = new StringBuilder(Prefix);
            {
                string prefix = string.Empty;
                if (_exclusive) newID.Append("~");
                foreach (string thisIP in _domains)
                {
                    newID.Append(prefix).Append(thisIP);
                    prefix = ",";
                }
                _filterID = newID.ToString();
            }
        }

        public string GetName(string id)
        {
            return id;
        }
    }
}
