/*
 * Represents a class-map filter identified by an ID of the form CM:<number>, which is parsed into
 * a positive class ID at construction. It reports itself as a view definition that adds no SQL
 * condition and needs no correlation join. The many-ID members, Include and Exclude all throw
 * NotSupportedException.
 */
using System;

namespace ValteMex.Netflow.Reporting
{
    internal class CBQoSClassMapFilter : INetflowCBQoSClassMapFilter
    {
        private const string _REGEX_ID = @"^CM:\d+$";

        private readonly string _filterID;
        private readonly long _classID;

        public CBQoSClassMapFilter(string newFilterID)
        {
            // Uppercasing first lets a lowercase ID such as cm:42 match the uppercase pattern, and
            // FilterID keeps the uppercased form.
            string filterID = newFilterID.ToUpper();
            _classID = Convert.ToInt64(Utils.ParseFilterID(filterID, _REGEX_ID)[0]);
            // The pattern admits CM:0, so a zero class ID is rejected here.
            if (_classID <= 0)
                throw new ArgumentException("Node ID must be greater than zero.");
            _filterID = filterID;
        }

        public long ClassID
        {
            get { return _classID; }
        }

        #region INetflowFilter Members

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
            // An empty string means this filter adds no condition to the generated SQL.
            return String.Empty;
        }


        #endregion

        #region INetflowManyIDFilter Members

        public string FilterName
        {
            get { throw new NotSupportedException(); }
        }

        public string GetName(string id)
        {
            throw new NotSupportedException();
        }

        public string[] FilterIDs
        {
            get { throw new NotSupportedException(); }
        }

        public bool IsExclusive
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region INetflowFilter Members


        public bool RequiresCorrelationJoin
        {
            get { return false; }
        }

        #endregion

        #region INetflowCBQoSClassMapFilter Members

        public string Prefix
        {
            get { return "CCM:"; }
        }

        public void Include(string[] ids)
        {
            throw new NotSupportedException();
        }

        public void Exclude(string[] ids)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
