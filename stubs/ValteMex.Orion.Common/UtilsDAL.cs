// Stand-in for the platform's ValteMex.Orion.Common.UtilsDAL (the maker's platform, not available): reads the
// database schema version through dbo.GetNetflowDbVersion() and refuses a newer schema than the caller supports.
using System;

namespace ValteMex.Orion.Common
{
    public static class UtilsDAL
    {
        public static void CheckDBSchemaCompatibility(int highestSupportedVersion)
        {
            using (var command = SqlHelper.GetTextCommand("SELECT dbo.GetNetflowDbVersion()"))
            {
                int version = Convert.ToInt32(SqlHelper.ExecuteScalar(command));
                if (version > highestSupportedVersion)
                    throw new SWException(string.Format("The database schema version {0} is newer than the highest supported version {1}.", version, highestSupportedVersion));
            }
        }
    }
}
