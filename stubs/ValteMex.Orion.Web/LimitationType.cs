// Stand-in for the platform web framework's ValteMex.Orion.Web.LimitationType (the maker's platform,
// not available): the table a limitation applies to.
namespace ValteMex.Orion.Web
{
    public partial class LimitationType
    {
        public LimitationType(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; private set; }
    }
}
