/*
 * Restricts report queries by IP protocol number, either to a listed set or, when the ID has a ~
 * after the prefix, to everything outside that set. The numbers are kept as strings in _protocols,
 * which FilterSQL turns into a Protocol predicate, FilterName into readable names through
 * ProtocolsDAL, and FilterIDs copies out. Include and Exclude edit the list in place and rebuild
 * FilterID in the same P:[~]n,n form the constructor accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValteMex.Netflow.Reporting.ReportingBLL;
using ValteMex.Netflow.Reporting.ReportingDAL;

namespace ValteMex.Netflow.Reporting
{   
    public class ProtocolFilter : INetflowFilter
    {
        /// <summary>
        /// Matches IDs such as P:6,17 or P:~1; the optional ~ marks an exclusive filter.
        /// </summary>
        private static readonly string _REGEX_ID = @"^[pP]:~?\d+(,\d+)*$";
        private string _filterID;
        private readonly List<string> _protocols;
        private readonly bool _exclusive;

        public ProtocolFilter(string newFilterID)
        {
            // _exclusive is set through the out parameter, and the values are copied into a list
            // so Include and Exclude can change them later.
            var ids = Utils.ParseFilterID(newFilterID, _REGEX_ID, out _exclusive);
            _filterID = newFilterID;
            _protocols = new List<string>();
            foreach (var id in ids)
            {
                _protocols.Add(id);
            }
        }

        private ProtocolFilter() { }


        public bool IsViewDefinition
        {
            get { return true; }
        }



        public string FilterID { get { return _filterID; } }

        public string FilterSQL(bool ingress, bool egress)
        {
            // Inclusive filters OR together equality tests and exclusive ones AND together
            // inequality tests: P:6,17 yields Protocol = 6 OR Protocol = 17, while P:~6,17 yields
            // Protocol <> 6 AND Protocol <> 17.
            var separator = _exclusive ? " AND " : " OR ";
            var comparitor = _exclusive ? " <> " : " = ";
            var joinString = String.Empty;
            var strFilter = String.Empty;
            foreach (var protocol in _protocols)
            {
                strFilter += joinString + " Protocol " + comparitor + Convert.ToInt32(protocol) + " ";
                joinString = separator;
            }
            // An emptied list matches every row when exclusive, since nothing is excluded, and no
            // row when inclusive, since nothing is allowed.
            if (_protocols.Count == 0) strFilter = _exclusive ? " 1 = 1 " : " 1 = 0 ";
            return " ( " + strFilter + " ) ";
        }

        public string FilterName
        {
            get
            {

                var separator = _exclusive ? " and " : " or ";
                var joinString = String.Empty;
                var builder = new StringBuilder();
                // Names are comma-joined with and/or before the last one: three protocols A, B, C
                // give "A, B or C".
                for (var i = 0; i < _protocols.Count; i++ )
                {
                    builder.Append(joinString).Append(ProtocolsDAL.GetProtocolName(Convert.ToInt32(_protocols[i])));
                    if (i == _protocols.Count - 2)
                    {
                        joinString = separator;
                    }
                    else
                    {
                        joinString = ", ";
                    }
                }
                if (_exclusive)
                    builder.Insert(0, "excluding ");
                builder.Append(" traffic");
                return builder.ToString();
            }
        }
        public string[] FilterIDs
        {
            get
            {
                // Returns a copy, so callers cannot change the filter's own list.
                var copy = new string[_protocols.Count];
                _protocols.CopyTo(copy, 0);
                return copy;
            }
        }

        public bool IsExclusive { get { return _exclusive; } }
        public bool RequiresCorrelationJoin { get { return false; } }

        public string Prefix
        {
            get
            {
                return "P:";
            }
        }

        public void Include(string[] ids)
        {
            foreach (string id in ids)
            {
                // For an exclusive filter the list holds excluded protocols, so including one
                // removes it; for an inclusive filter it is added once. Exclude does the mirror
                // image.
                if (_exclusive)
                    _protocols.Remove(id);
                else
                    if (!_protocols.Contains(id)) _protocols.Add(id);
            }
            // Rebuilds the ID from the current list, so an exclusive list of 1 and 6 becomes
            // P:~1,6 and FilterID matches the SQL the filter now produces.
            var name = new StringBuilder(Prefix);
            var joinString = string.Empty;
            if (_exclusive) name.Append("~");
            foreach (var protocol in _protocols)
            {
                name.Append(joinString).Append(protocol);
                joinString = ",";
            }
            _filterID = name.ToString();
        }

        public void Exclude(string[] ids)
        {
            foreach (string id in ids)
            {
                if (!_exclusive)
                    _protocols.Remove(id);
                else
                    if (!_protocols.Contains(id)) _protocols.Add(id);
            }

            var name = new StringBuilder(Prefix);
            var joinString = string.Empty;
            if (_exclusive) name.Append("~");
            foreach (var protocol in _protocols)
            {
                name.Append(joinString).Append(protocol);
                joinString = ",";
            }
            _filterID = name.ToString();
        }

        public string GetName(string id)
        {
            return ProtocolsDAL.GetProtocolName(Convert.ToInt32(id));
        }
    }
}
