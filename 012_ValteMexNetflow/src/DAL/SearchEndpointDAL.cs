using System;
using System.Collections;
using System.Data.SqlClient;
using ValteMex.Orion.Common;

namespace ValteMex.Netflow.DAL
{
	/// <summary>
	/// Summary description for SearchEndpointDAL.
	/// </summary>
	public class SearchEndpointDAL
	{
		
		/// <summary>
		/// Search Endpoint Item
		/// </summary>
		internal class Item
		{
			public String Field
			{
				get { return _field; }
				set { _field = value; }
			}

			public String Value
			{
				get { return _value; }
				set { _value = value; }
			}

			string _field = String.Empty;
			string _value = String.Empty;
		}

		/// <summary>
		/// Get Collection of Items
		/// </summary>
		public static ArrayList GetData()
		{
			using (SqlConnection myConnection = DatabaseFunctions.OpenNewDatabaseConnection())
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = myConnection;
					command.CommandText = @" SELECT table_name AS SampleTable
                                         FROM Information_Schema.Tables 
                                         WHERE table_name LIKE 'NetFlowDetail!_%' ESCAPE'!' ";

					using (SqlDataReader dataReader = command.ExecuteReader())
					{
						// A reader without rows means no matching table exists, which is reported
						// as an error rather than an empty list.
						if (dataReader.HasRows)
						{
							ArrayList items = new ArrayList();
							// The result list is never filled here, so GetData returns an empty
							// list whenever tables exist.
							Item add = new Item();

							// get id 
							while (dataReader.Read())
							{
								string sampleTable = (string)dataReader["SampleTable"];

								// A failure for one table is ignored so the remaining tables are
								// still read.
								try
								{
									string id = GetID(sampleTable);
								}
								catch (Exception)
								{
								}
							}
							return items;
						}
						else
						{
							throw new Exception("None of NetFlowDetail_ tables were found.");
						}
					}
				} // using
			} // using
		}

		/// <summary>
		/// Get ID from SampleTable
		/// </summary>
		/// <param name="sampleTable"></param>
		/// <returns>ID</returns>
		private static string GetID(string sampleTable)
		{
			string clearedTableName = "[" + sampleTable.Replace("]", "]]") + "]";

			using (SqlConnection myConnection = DatabaseFunctions.OpenNewDatabaseConnection())
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = myConnection;
					// SQL Server does not take a parameter as a table name, so the quoted table
					// name is placed in the command text.
					command.CommandText = @" Select Top 1 SourceIPSort AS ID From " + clearedTableName + " ";
					command.Parameters.AddWithValue("@SampleTable", clearedTableName);

					using (SqlDataReader dataReader = command.ExecuteReader())
					{
						if (dataReader.HasRows)
						{
							while (dataReader.Read())
							{
								// The query aliases the column as ID, so it is read by that name.
								return (string)dataReader["ID"];
							}
						}
						else
						{
							throw new Exception("No data in NetFlowDetail_ table was found.");
						}
					}
				} // using
			} // using

			return string.Empty;
		}
	}
}
