// Stand-in for the platform's base of polled entities (the maker's platform, not available): an entity is polled by
// the pollers whose type names match its identifier, a regular expression.
using System.Text.RegularExpressions;

namespace ValteMex.Orion.Core
{
    public abstract class PolledEntityBase
    {
        protected abstract string PollerTypeIdentifier { get; }

        public bool IsPolledBy(string pollerType)
        {
            return Regex.IsMatch(pollerType, PollerTypeIdentifier);
        }
    }
}
