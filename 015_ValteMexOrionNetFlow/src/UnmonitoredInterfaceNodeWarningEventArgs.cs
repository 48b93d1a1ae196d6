/*
 * Carries the details of a warning about an unmonitored interface. It adds the interface index,
 * the node IP and a settable stream type to the base interface arguments.
 */
namespace ValteMex.Orion.NetFlow
{
    internal class UnmonitoredInterfaceNodeWarningEventArgs : UnmonitoredInterfaceWarningEventArgs
    {
        private readonly int _interfaceIndex;
        private readonly string _nodeIP;

        /// <summary>
        /// Streamtype can either be Netflow, Geoip, etc
        /// </summary>
        public string StreamType { get { return _streamType; } set { _streamType = value; } }

        public int InterfaceIndex => _interfaceIndex;

        public string NodeIP => _nodeIP;

        /// <summary>
        /// The stream type is "Netflow" unless a caller assigns another value.
        /// </summary>
        private string _streamType = "Netflow";

        public UnmonitoredInterfaceNodeWarningEventArgs(int inputInterfaceID, int inputInterfaceIndex, string inputNodeIP)
            : base(inputInterfaceID, "unknown")
        {
            _interfaceIndex = inputInterfaceIndex;
            _nodeIP = inputNodeIP;
        }

        public UnmonitoredInterfaceNodeWarningEventArgs(int inputInterfaceID, int inputInterfaceIndex, string inputNodeIP, string interfaceName)
            : base(inputInterfaceID, interfaceName)
        {
            _interfaceIndex = inputInterfaceIndex;
            _nodeIP = inputNodeIP;
        }
    }
}
