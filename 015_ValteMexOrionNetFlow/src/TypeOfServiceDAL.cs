/*
 * Loads the TypesOfService table into a map from the DSCP byte to its ToSID. Rows arrive ordered
 * by DSCPinByte, and only the first row read for each byte is kept. When several ToSIDs share a
 * byte, the one the database returns first wins, and later rows are skipped rather than throwing
 * on a duplicate key.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    class TypeOfServiceDAL : ITypeOfServiceDAL
    {
        public Dictionary<byte, int> EnumerateTypeOfService()
        {
            var result = new Dictionary<byte, int>();
            var sql = @"SELECT ToSID, DSCPinByte From TypesOfService
                             ORDER BY DSCPinByte";
            using (SqlCommand cmd = SqlHelper.GetTextCommand(sql))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        var key = DatabaseFunctions.GetInt32(reader, 0);
                        var val = DatabaseFunctions.GetByte(reader, 1);
                        if(!result.ContainsKey(val))
                            result.Add(val, key);
                    }
                }
            }
            return result;

        }
    }
}
