using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ValteMex.Netflow.Web.Reporting.Filters;

namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>
    /// Parses the web filter ids: elements joined by ";", each a prefix and its ids. "T:" gives the
    /// web time period (TimePeriodUiFilter), so the parser lives beside it in ValteMex.Netflow; its
    /// database form ("T:start~end,sampleMinutes,isLastInterval,canUseAggregated") a TimePeriodDbFilter.
    /// </summary>
    public class FiltersParser : IFiltersParser
    {
        public static FiltersParser Instance = new FiltersParser();

        private static readonly Dictionary<string, Func<string, IFiltersNameProvider, INetflowFilter>> creators =
            new Dictionary<string, Func<string, IFiltersNameProvider, INetflowFilter>>(StringComparer.OrdinalIgnoreCase)
            {
                { "A:", (id, np) => new ApplicationFilter(id, np) },
                { "S:", (id, np) => new AutonomousSystemFilter(id, np) },
                { "ASC:", (id, np) => new AutonomousSystemConversationFilter(id, np) },
                { "C:", (id, np) => new ConversationFilter(id, np) },
                { "CM:", (id, np) => new CBQoSClassMapFilter(id, np) },
                { "D:", (id, np) => new DomainFilter(id, np) },
                { "E:", (id, np) => new EndpointFilter(id, np) },
                { "FD:", (id, np) => new FlowDirectionFilter(id, np) },
                { "G:", (id, np) => new IPAddressGroupFilter(id, np) },
                { "I:", (id, np) => new InterfaceFilter(id, np) },
                { "L1:", (id, np) => new CountryFilter(id, np) },
                { "N:", (id, np) => new NodeFilter(id, np) },
                { "P:", (id, np) => new ProtocolFilter(id, np) },
                { "T:", (id, np) => id.Contains(",") ? ParseDbPeriod(id) : (INetflowFilter)new TimePeriodUiFilter(id) },
                { "TS:", (id, np) => new TypeOfServiceFilter(id, np) },
            };

        /// <summary>The filters in the order written; empty elements (a trailing ";") are skipped.</summary>
        public IEnumerable<INetflowFilter> ParseFilterString(string filterString, IFiltersNameProvider filtersNameProvider)
        {
            return filterString.Split(';').Where(e => e.Length > 0).Select(e => CreateFilter(e, filtersNameProvider)).ToList();
        }

        public INetflowFilter CreateFilter(string filterID, IFiltersNameProvider filtersNameProvider)
        {
            int colon = filterID.IndexOf(':');
            Func<string, IFiltersNameProvider, INetflowFilter> create;
            if (colon < 0 || !creators.TryGetValue(filterID.Substring(0, colon + 1), out create))
                throw new ArgumentException(string.Format("Failure to parse filter string \"{0}\".", filterID));
            return create(filterID, filtersNameProvider);
        }

        /// <summary>The id TimePeriodDbFilter.FilterID writes; the times are UTC.</summary>
        private static TimePeriodDbFilter ParseDbPeriod(string filterID)
        {
            string[] parts = filterID.Substring(2).Split('~', ',');
            const DateTimeStyles utc = DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal;
            return new TimePeriodDbFilter(DateTime.ParseExact(parts[0], "s", CultureInfo.InvariantCulture, utc),
                DateTime.ParseExact(parts[1], "s", CultureInfo.InvariantCulture, utc),
                int.Parse(parts[2], CultureInfo.InvariantCulture), parts[3] == "1", parts[4] == "1");
        }

        /// <summary>"P" gives "P:"; a prefix that has its colon stays as it is.</summary>
        public string AddColon(string prefix)
        {
            return prefix.EndsWith(":") ? prefix : prefix + ":";
        }
    }
}
