/*
 * Holds one read-only CBQoS service-policy entry, linking a policy index to an interface index,
 * interface type and direction. The constructor sets the four strings once and the properties
 * return them unchanged.
 */
namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class CbqosServicePolicy
    {
        private readonly string _policyIndex;
        private readonly string _interfaceType;
        private readonly string _policyDirection;
        private readonly string _interfaceIndex;

        /// <summary>
        /// Nothing is parsed or checked here, so a null or malformed argument comes back unchanged
        /// from its property.
        /// </summary>
        public CbqosServicePolicy(string policyIndex, string interfaceType, string policyDirection, string interfaceIndex)
        {
            _policyIndex = policyIndex;
            _interfaceType = interfaceType;
            _policyDirection = policyDirection;
            _interfaceIndex = interfaceIndex;
        }

        public string PolicyIndex
        {
            get { return _policyIndex; }
        }

        public string InterfaceType
        {
            get { return _interfaceType; }
        }

        public string PolicyDirection
        {
            get { return _policyDirection; }
        }

        public string InterfaceIndex
        {
            get { return _interfaceIndex; }
        }
    }
}
