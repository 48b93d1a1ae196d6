/*
 * Loads the enabled IP address groups from a stored procedure and indexes them by the start of
 * their range. Column 3 holds the enabled flag, and columns 0 to 2 hold the ID and the range
 * bounds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow;

namespace ValteMex.Orion.NetFlow
{
	internal class IPAddressGroupDAL : IIPAddressGroupDAL
	{
		public Dictionary<double, IPAddressGroup> EnumerateEnabled()
		{
			Dictionary<double, IPAddressGroup> result = new Dictionary<double, IPAddressGroup>();
			const string SQLEnumerateIPAddressGroups = @"EXEC dbo.swsp_IPAddressGroupsEnumerateEnabled";

			using (SqlCommand dbCommand = SqlHelper.GetTextCommand(SQLEnumerateIPAddressGroups))
			{
				using (IDataReader reader = SqlHelper.ExecuteReader(dbCommand))
				{
					while (reader.Read())
					{
						bool enabled = DatabaseFunctions.GetBoolean(reader,3);
						
						if (enabled)
						{
							IPAddressGroup group = new IPAddressGroup(DatabaseFunctions.GetInt32(reader, 0),Convert.ToDouble(reader[1]),Convert.ToDouble(reader[2]));
							// Only the first group seen for a given range start is kept. Later
							// rows with the same start are skipped instead of throwing.
							if (!result.ContainsKey(group.IPRangeStart))
								result.Add(group.IPRangeStart, group);
						}
					}

					return result;
				}
			}
		}
	}
}
