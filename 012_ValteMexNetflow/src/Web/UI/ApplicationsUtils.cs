/*
 * Builds collision data for JSON output and merges the collision entries of each application into
 * one entry whose port text lists all its distinct ports as ranges.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.NetFlow;
using System.Runtime.Serialization;

namespace ValteMex.Netflow.Web.UI
{
    public static class ApplicationsUtils
    {

        [DataContract]
        public class JsonCollisionData
        {
            [DataMember]
            public string appName;
            [DataMember]
            public string port;
            [DataMember]
            public string protocol;

            /// <summary>
            /// Port as a number; null, empty or non-numeric text gives 0.
            /// </summary>
            public int portInt { get {
                int p = 0;
                if (!string.IsNullOrEmpty(port) && int.TryParse(port, out p))
                    return p;
                return 0;
            } }

            

            public JsonCollisionData() { }

            /// <summary>
            /// Looks up the application by ID through a new ApplicationsDAL and falls back to the
            /// ID text when it is not found.
            /// </summary>
            public JsonCollisionData(ApplicationCollision col)
            {
                Application app;
                if (new ApplicationsDAL().GetApplication(col.AppID, out app))
                    appName = app.Name;
                else
                    appName = col.AppID.ToString();

                port = col.Port.ToString();
                protocol = col.Protocol.ToString();
            }
        }

        public class TmpObj
        {
            public string appName;
            public List<ApplicationPort> portList;
            public string protocol;
        }

        /// <summary>
        /// Groups entries by appName, drops repeated ports per application and keeps the protocol
        /// of the first entry seen. Example: (A, 80, TCP), (A, 81, UDP), (A, 80, TCP) give one
        /// entry for A with ports 80 and 81 and protocol TCP, whose port text GetPortRangesString
        /// builds from that list.
        /// </summary>
        public static List<JsonCollisionData> MakeRanges(List<JsonCollisionData> jsonColData)
        {
            List<JsonCollisionData> retList = new List<JsonCollisionData>(jsonColData.Count);
            
            var dict = new Dictionary<String, TmpObj>();
            foreach (JsonCollisionData jSon in jsonColData)
            {
                if (dict.ContainsKey(jSon.appName))
                {
                    bool addIt = true;

                    // Linear scan of the ports already kept for this application; ports that fail
                    // to parse count as 0 and so collapse into one port 0.
                    foreach (ApplicationPort port in dict[jSon.appName].portList)
                    {
                        if (port.Port == jSon.portInt)
                        {
                            addIt = false;
                        }
                    }
                    if (addIt)
                    {
                        dict[jSon.appName].portList.Add(new ApplicationPort(jSon.portInt, ValteMex.Orion.NetFlow.ConditionDirection.Both));
                    }
                }
                else
                {
                    TmpObj obj = new TmpObj();
                    obj.portList = new List<ApplicationPort>();
                    obj.appName = jSon.appName;
                    obj.portList.Add(new ApplicationPort(jSon.portInt, ValteMex.Orion.NetFlow.ConditionDirection.Both));
                    obj.protocol = jSon.protocol;
                    dict.Add(jSon.appName, obj);
                }
            }
            // Output follows the dictionary's enumeration, one entry per distinct application
            // name.
            foreach (KeyValuePair<string, TmpObj> obj in dict)
            {
                JsonCollisionData jSon = new JsonCollisionData();
                jSon.port = ValteMex.Netflow.Web.Utility.NetFlowCommon.GetPortRangesString(obj.Value.portList);
                jSon.appName = obj.Value.appName;
                jSon.protocol = obj.Value.protocol;
                retList.Add(jSon);
            }
            return retList;
        }
    }
}
