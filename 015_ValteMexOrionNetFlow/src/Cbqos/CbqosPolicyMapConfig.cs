/*
 * Holds one read-only set of values for a CBQoS policy map: a config index, a name and a
 * description. The constructor sets them once and the properties only return them.
 */
namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosPolicyMapConfig
    {
        private readonly string _configIndex;
        private readonly string _policyMapName;
        private readonly string _policyMapDesc;

        /// <summary>
        /// Values are stored exactly as passed, with no null or format check.
        /// </summary>
        public CbqosPolicyMapConfig(string configIndex, string policyMapName, string policyMapDesc)
        {
            _configIndex = configIndex;
            _policyMapName = policyMapName;
            _policyMapDesc = policyMapDesc;
        }

        public string ConfigIndex
        {
            get { return _configIndex; }
        }

        public string PolicyMapName
        {
            get { return _policyMapName; }
        }

        public string PolicyMapDesc
        {
            get { return _policyMapDesc; }
        }
    }
}
