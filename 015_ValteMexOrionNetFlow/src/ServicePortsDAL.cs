using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
    class ServicePortsDAL : IServicePortsDAL
    {
        private static readonly Log myLog = new Log();

        public Dictionary<int, ServiceKey> EnumerateServicePorts()
        {
            var result = new Dictionary<int, ServiceKey>();

            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_ServicePortsGetEnabled"))
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        var number = System.Convert.ToInt32(reader[0]);
                        var inLogging = System.Convert.ToInt32(reader[1]) == 1;
                        var outLogging = System.Convert.ToInt32(reader[2]) == 1;

                        // A port listed more than once is logged in both directions, whatever its
                        // flags say.
                        if (result.ContainsKey(number))
                        {
                            result[number] = new ServiceKey(number, true, true);
                        }
                        else
                        {
                            result.Add(number, new ServiceKey(number, inLogging, outLogging));
                        }
                    }
                }
            }
            return result;
        }

        // The Dictionary key is the Application ID, The MultiPortApp contains BOTH the ServiceKey and the list of TCP/UDP port numbers assigned to that application
        public Dictionary<int, MultiPortApp> EnumerateMultiPortApps()
        {
            var result = new Dictionary<int, MultiPortApp>();

            using (SqlCommand cmd = SqlHelper.GetTextCommand("EXEC dbo.swsp_ServicePortsEnumerateMultiPortApps")) // selects AppID, TCP/UDP port members, inLogging and outLogging status
            {
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                {
                    // Rows must arrive grouped by app ID. If an ID shows up again after a
                    // different one, Add throws on the duplicate key.
                    ServiceKey prevKey = new ServiceKey(0, true, true);
                    List<int> tmpPortList = new List<int>();

                    while (reader.Read())
                    {
                        var appNumber = System.Convert.ToInt32(reader[0]);
                        var portNumber = System.Convert.ToInt32(reader[1]);
                        var inLogging = System.Convert.ToInt32(reader[2]) == 1;
                        var outLogging = System.Convert.ToInt32(reader[3]) == 1;

                        // The first real row closes the placeholder group with app ID 0, which is
                        // removed at the end. This means real app 0 entries are also dropped.
                        if (appNumber != prevKey.AppNumber)
                        {
                            // We have now read in the full port list for this "app number" and can add it to the results list
                            result.Add(prevKey.AppNumber, new MultiPortApp(prevKey, tmpPortList));
                            // and then set up the port list for the next "app number" in the dataset...
                            prevKey = new ServiceKey(appNumber, inLogging, outLogging);
                            tmpPortList = new List<int>();
                        }

                        // We have a new port number to add to the current port list
                        tmpPortList.Add(portNumber);
                    }

                    // Once we get to the end of the dataset, we add the LAST result out of the loop
                    result.Add(prevKey.AppNumber, new MultiPortApp(prevKey, tmpPortList));
                    // and (because we initialized prevKey as "0") we remove the BOGUS 0 result...
                    result.Remove(0);
                }
            }

            return result;
        }
    }
}
