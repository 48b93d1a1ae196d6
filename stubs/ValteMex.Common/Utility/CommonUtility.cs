// Stand-in for the maker's common library ValteMex.Common.Utility.CommonUtility (not available): the
// product only names it in an alias, so it carries no members.
namespace ValteMex.Common.Utility
{
    public static class CommonUtility
    {
    }
}
