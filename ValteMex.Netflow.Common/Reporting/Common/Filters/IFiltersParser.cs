using System.Collections.Generic;

namespace ValteMex.Netflow.Reporting.Common.Filters
{
    /// <summary>Turns a filter id ("N:5;A:80;T:Today") into filters, in the order written.</summary>
    public interface IFiltersParser
    {
        IEnumerable<INetflowFilter> ParseFilterString(string filterString, IFiltersNameProvider filtersNameProvider);
        INetflowFilter CreateFilter(string filterID, IFiltersNameProvider filtersNameProvider);
        string AddColon(string prefix);
    }
}
