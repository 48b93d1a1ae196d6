using System;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Filters flows by their direction.
    /// </summary>
    internal class FlowDirectionFilter : INetflowFilter
    {
        /// <summary>
        /// Defines filtering on flow direction.
        /// </summary>
        [Flags]
        public enum FlowDirectionType
        {
            /// <summary>
            /// Filter for ingress flow direction only.
            /// </summary>
            Ingress = 0x01,
            /// <summary>
            /// Filter for egress flow direction only.
            /// </summary>
            Egress = 0x02
        }

        /// <summary>
        /// "[FD:]" is a character class that matches one of F, D or ':', not the literal prefix.
        /// </summary>
        private const string REGEX_ID = "[FD:](([Ii][Nn][Gg][Rr][Ee][Ss])|([Ee][Gg][[Rr][Ee][Ss][Ss])|([Bb][Oo][Tt][Hh]))";

        private readonly string _filterID;
        private FlowDirectionType _direction;

        public FlowDirectionFilter(string pNewFilterID)
        {
            _filterID = pNewFilterID;
            
            // The parsed text is compared to "ingress" and "egress". Anything else, including
            // "both", selects both directions.
            string flowDirString = Utils.ParseFilterID(pNewFilterID, REGEX_ID)[0].ToString().ToLower();
            if (string.Compare(flowDirString, "ingress", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                _direction = FlowDirectionType.Ingress;
            }
            else if(string.Compare(flowDirString, "egress", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                _direction = FlowDirectionType.Egress;
            }
            else
            {
                // With the Flags enum, both directions are the combined value 0x03.
                _direction = FlowDirectionType.Ingress | FlowDirectionType.Egress;
            }
        }

        #region Properties
        public FlowDirectionType Direction
        {
            get { return _direction; }
        }

        /// <summary>
        /// Returns true if the this filter is a "view" type filter.  Always returns false for this filter.
        /// </summary>
        public bool IsViewDefinition
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the original Filter ID
        /// </summary>
        public string FilterID
        {
            get { return _filterID; }
        }
        #endregion

        /// <summary>
        /// Returns an empty SQL WHERE clause; this filter adds no condition.
        /// </summary>
        public string FilterSQL(bool ingress, bool egress)
        {
            // Direction is not applied as a WHERE condition here. It is exposed only through
            // Direction.
            return string.Empty;
        }

        /// <summary>
        /// Not supported by this filter.
        /// </summary>
        public string FilterName
        {
            // Calling any unsupported member throws, so generic filter-handling code must not
            // iterate over this filter.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Not supported by this filter.
        /// </summary>
        public string GetName(string id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported by this filter.
        /// </summary>
        public string[] FilterIDs
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Not supported by this filter.
        /// </summary>
        public bool IsExclusive
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Returns true if Correllation Join is required for the filter to work.
        /// Returns false indefinitely for FlowDirectionFilter.
        /// </summary>
        public bool RequiresCorrelationJoin
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the filter prefix
        /// </summary>
        public string Prefix
        {
            get { return "FD:"; }
        }

        /// <summary>
        /// Not supported by this filter.
        /// </summary>
        public void Include(string[] ids)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported by this filter.
        /// </summary>
        public void Exclude(string[] ids)
        {
            throw new NotSupportedException();
        }

    }
 

}
