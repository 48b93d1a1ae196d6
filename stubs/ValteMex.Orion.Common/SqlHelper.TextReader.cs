// Stand-in for the platform's ValteMex.Orion.Common.SqlHelper (the maker's platform, not available): the
// reader over a command text.
namespace ValteMex.Orion.Common
{
    public static partial class SqlHelper
    {
        public static System.Data.IDataReader ExecuteReader(string commandText)
        {
            return ExecuteReader(GetTextCommand(commandText));
        }
    }
}
