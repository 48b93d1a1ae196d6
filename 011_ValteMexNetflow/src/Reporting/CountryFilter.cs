using System.Collections.Generic;

namespace ValteMex.Netflow.Reporting
{
    public class CountryFilter : INetflowFilter
    {
        const string _REGEX_ID = @"^[Ll]1:~?[(\-)|(A-Z)]{2}(,[(\-)|(A-Z)]{2})*$";
        /// <summary>
        /// Filter ID string of this country filter
        /// ex: L1:US,UK,CA
        /// </summary>
        private string _filterID;

        /// <summary>
        /// Exclusive flag is parsed from the filter ID
        /// Add "~" character to beginning to indicate an exclusive filter
        /// ex: L1:~US,UK,CA -> NOT IN (US,UK,CA)
        /// ex: L1:US,UK,CA -> IN (US,UK,CA)
        /// </summary>
        private readonly bool _exclusive;

        /// <summary>
        /// Country codes parsed from the filter ID
        /// </summary>
        private readonly List<string> _countries;


        public CountryFilter(string newFilterID)
        {
            _exclusive = false;
            // get the list of country codes from the filterID
            var ids = Utils.ParseFilterID(newFilterID, _REGEX_ID, out _exclusive);
            _filterID = newFilterID;

            _countries = new List<string>();

            // convert it to a list so we can add and remove
            foreach (var id in ids)
                _countries.Add(id);
        }

        private CountryFilter()
        {
        }

        public bool IsViewDefinition
        {
            get { return true; }
        }

        public string FilterID
        {
            get { return _filterID; }
        }

        public string FilterSQL(bool ingress, bool egress)
        {
            // Exclusive filters join terms with AND and NOT LIKE, so every listed country must be
            // absent from each selected direction; inclusive ones use OR and LIKE.
            string or = _exclusive ? " AND " : " OR ";
            string op = _exclusive ? " NOT LIKE " : " LIKE ";
            string sep = string.Empty;
            var sql = new System.Text.StringBuilder();
            foreach (var country in _countries)
            {
                // Codes are quoted into the SQL text, so single quotes are doubled to keep each
                // value inside its literal.
                var ccode = country.Replace("'", "''");
                sql.AppendFormat("{0} (", sep);
                if (ingress) 
                    sql.AppendFormat("SourceCorrelation.CountryCode {0} '{1}'", op, ccode);
                if (egress)
                    sql.AppendFormat(" {0} DestCorrelation.CountryCode {1}'{2}'", ingress ? or : string.Empty, op, ccode);

                sql.Append(")");

                sep = or;
            }

            // Wrapping the whole list keeps the combined terms grouped when the result is joined
            // with other conditions. With no countries this yields " (  ) ".
            sql.Insert(0, " ( ");
            sql.Append(" ) ");

            return sql.ToString();
        }

        public string FilterName
        {
            get
            {
                var or = _exclusive ? " and " : " or ";
                var sep = string.Empty;
                var sqlFilterName = new System.Text.StringBuilder("traffic to/from ");

                // Prepended after construction so the text reads "excluding traffic to/from ...".
                if (_exclusive)
                    sqlFilterName.Insert(0, "excluding ");

                for (int i = 0; i < _countries.Count; ++i)
                {
                    sqlFilterName.Append(sep).Append(ReportingDAL.CountriesDAL.GetCountryName(_countries[i]));
                    // The connector before the last name is "or" (or "and" when exclusive) and the
                    // rest use commas, e.g. three countries read "A, B or C".
                    if (i == _countries.Count - 2)
                        sep = or;
                    else
                        sep = ", ";
                }

                return sqlFilterName.ToString();
            }
        }

        public string[] FilterIDs
        {
            get
            {
                // Returns a copy, so callers cannot change the filter's country list through it.
                var ret = new string[_countries.Count];
                _countries.CopyTo(ret, 0);

                return ret;
            }
        }

        public bool IsExclusive
        {
            get { return _exclusive; }
        }

        public bool RequiresCorrelationJoin
        {
            get { return true;  }
        }

        public string Prefix
        {
            get { return "L1:"; }
        }

        public void Include(string[] ids)
        {
            foreach (var id in ids)
            {
                // the incoming ids that we must exclude should not be included
                if (_exclusive)
                {
                    if (_countries.Contains(id))
                        _countries.Remove(id);
                }
                else if (!_countries.Contains(id))
                    _countries.Add(id);
            }
            { // block prevents vars from being used later
                // The filter ID is rebuilt from the list so it always matches the countries and
                // keeps the "~" marker for exclusive filters.
                var sbFilterID = new System.Text.StringBuilder(Prefix);
                var sep = string.Empty;

                if (_exclusive)
                    sbFilterID.Append("~");

                foreach (var ipgroup in _countries)
                {
                    // reconstruct the filterID from the contents of the list
                    sbFilterID.Append(sep).Append(ipgroup);
                    sep = ",";
                }

                _filterID = sbFilterID.ToString();
            }
        }

        public void Exclude(string[] ids)
        {
            foreach (var id in ids)
            {
                // the incoming ids that we must include should not be excluded
                if (!_exclusive)
                {
                    if (_countries.Contains(id))
                        _countries.Remove(id);
                }
                else if (!_countries.Contains(id))
                    _countries.Add(id);
            }
            { // block prevents vars from being used later
                var sbFilterID = new System.Text.StringBuilder(Prefix);
                var sep = string.Empty;

                if (_exclusive)
                    sbFilterID.Append("~");

                foreach (var ipgroup in _countries)
                {
                    // reconstruct the filterID from the contents of the list
                    sbFilterID.Append(sep).Append(ipgroup);
                    sep = ",";
                }

                _filterID = sbFilterID.ToString();
            }
        }

        public string GetName(string id)
        {
            return ReportingDAL.CountriesDAL.GetCountryName(id);
        }
    }
}
