/*
 * Converts between net object ID strings and filter collections, and builds collections wired to
 * the shared FiltersNameProvider and FiltersParser instances. An ID that starts with "NSF"
 * followed by one separator character becomes a UniversalFilterCollection holding the single
 * filter parsed from the rest of the string. Any other ID becomes a FilterCollection built from
 * the whole string. Going back, only universal collections get the "NSF:" prefix, so the ID always
 * comes back with ':' whatever separator was read.
 */
using System;
using System.Linq;
using ValteMex.Netflow.Reporting.Common.Filters;

namespace ValteMex.Netflow.Web.Reporting.Filters
{
    public static class FiltersHelper
    {
        public static IFilterCollection NetObjectIdToFilterCollection(string netObjectId)
        {
            var separators = new[] { '-', '_', '=', ':', '#', ' ', '.' };
            // The Length check keeps index 3 in range: "NSF:abc" passes and Substring(4) yields
            // "abc", while "NSFX1" or a bare "NSF" falls through to a plain FilterCollection.
            if (netObjectId.StartsWith("NSF") && netObjectId.Length > 3 && separators.Contains(netObjectId[3]))
            {
                var col = new UniversalFilterCollection(FiltersNameProvider.Instance, FiltersParser.Instance);
                col.Add(FiltersParser.Instance.ParseFilterString(
                    netObjectId.Substring(4), //"NSF:".Length = 4
                    FiltersNameProvider.Instance));

                return col;
            }

            var ret = new FilterCollection(netObjectId, FiltersNameProvider.Instance, FiltersParser.Instance);
            return ret;
        }

        public static string FilterCollectionToNetObjectId(IFilterCollection filterCollection)
        {
            if (filterCollection == null)
            {
                throw new ArgumentNullException("filterCollection");
            }

            var fid = filterCollection.FilterID;
            // Summary status is decided by the collection's runtime type, not by the content of
            // FilterID.
            if (IsSummary(filterCollection))
            {
                return "NSF:" + fid;
            }
            
            return fid;
        }

        /// <summary>
        /// Extension method, true for a UniversalFilterCollection or any subclass of it.
        /// </summary>
        public static bool IsSummary(this IFilterCollection filterCollection)
        {
            return filterCollection is UniversalFilterCollection;
        }

        public static FilterCollection CreateFilterCollection(string filterID)
        {
            return new FilterCollection(filterID, FiltersNameProvider.Instance, FiltersParser.Instance);
        }

        public static UniversalFilterCollection CreateUniversalFilterCollection(string filterID)
        {
            return new UniversalFilterCollection(filterID, FiltersNameProvider.Instance, FiltersParser.Instance);
        }

        public static UniversalFilterCollection CreateUniversalFilterCollection(
            System.Collections.Generic.IEnumerable<INetflowFilter> filters)
        {
            return new UniversalFilterCollection(filters, FiltersNameProvider.Instance, FiltersParser.Instance);
        }

        public static UniversalFilterCollection CreateUniversalFilterCollection()
        {
            return new UniversalFilterCollection(FiltersNameProvider.Instance, FiltersParser.Instance);
        }

        public static TimePeriodUiFilter PeriodFilterUi(this IFilterCollection filterCollection)
        {
            return filterCollection.GetFilter<TimePeriodUiFilter>(true);
        }
    }
}
