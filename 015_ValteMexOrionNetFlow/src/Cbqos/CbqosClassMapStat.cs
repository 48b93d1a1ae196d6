using System;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    /// <summary>
    /// One statistic of a class map (cbQosCMStatsTable): the policy and object it belongs to, the
    /// kind of statistic, when it was read and its value.
    /// </summary>
    internal class CbqosClassMapStat
    {
        public CbqosClassMapStat(string policyIndex, string objectsIndex, string statType, string statDescr, DateTime retrieveTime, string statValue)
        {
            PolicyIndex = policyIndex;
            ObjectsIndex = objectsIndex;
            StatType = statType;
            StatDescr = statDescr;
            RetrieveTime = retrieveTime;
            StatValue = statValue;
        }

        public string PolicyIndex { get; private set; }
        public string ObjectsIndex { get; private set; }
        public string StatType { get; private set; }
        public string StatDescr { get; private set; }
        public DateTime RetrieveTime { get; private set; }
        public string StatValue { get; private set; }
    }
}
