/*
 * Holds a filter's ids parsed from its filter id and keeps that id in step as ids are included or
 * excluded; subclasses give the prefix, the accepted pattern and the display names. The
 * constructor validates and splits the id once, and Include and Exclude then edit the list and
 * rebuild FilterID.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>
    /// A filter over a list of ids ("P:~1,2"): include and exclude change the list and rebuild
    /// the filter id, keeping the "~" of an exclusive filter.
    /// </summary>
    public abstract class NetflowFilterBase : INetflowFilter
    {
        protected readonly List<string> ids;

        protected NetflowFilterBase(string filterID, string regexID, IFiltersNameProvider filtersNameProvider)
        {
            bool exclusive;
            // Throws ArgumentException for a null id or one the pattern rejects; the given id is
            // kept verbatim, so "p:1" stays lower-case until a change rebuilds it as "P:1".
            ids = new List<string>(Utils.ParseFilterID(filterID, regexID, out exclusive));
            IsExclusive = exclusive;
            FilterID = filterID;
            FiltersNameProvider = filtersNameProvider;
        }

        public IFiltersNameProvider FiltersNameProvider { get; private set; }
        public abstract string Prefix { get; }
        public string FilterID { get; private set; }
        /// <summary>
        /// A copy, so callers cannot change the list through it.
        /// </summary>
        public string[] FilterIDs { get { return ids.ToArray(); } }
        public bool IsExclusive { get; private set; }
        public virtual bool IsViewDefinition { get { return true; } }
        public virtual bool RequiresCorrelationJoin { get { return false; } }
        public virtual bool IsBidirectional { get { return false; } }

        public virtual string GetName(string id)
        {
            return id;
        }

        /// <summary>For an exclusive filter including an id means excluding it no more.</summary>
        public virtual void Include(string[] newIds)
        {
            // "P:~1,2" with Include(["2"]) removes 2 and gives "P:~1"; on "P:1" it adds 2, giving
            // "P:1,2".
            Change(newIds, !IsExclusive);
        }

        public virtual void Exclude(string[] newIds)
        {
            Change(newIds, IsExclusive);
        }

        private void Change(string[] newIds, bool add)
        {
            foreach (string id in newIds)
            {
                // Adds skip ids already present; removing every id leaves just the prefix, e.g.
                // "P:".
                if (!add)
                    ids.Remove(id);
                else if (!ids.Contains(id))
                    ids.Add(id);
            }
            FilterID = Prefix + (IsExclusive ? "~" : string.Empty) + string.Join(",", ids);
        }

        protected static void SingleIdOnly()
        {
            throw new NotImplementedException("Multiple-ID filters of this kind are not supported.");
        }
    }
}
