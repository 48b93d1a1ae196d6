/*
 * Holds one protocol's number, name, description and enabled flag as plain get/set properties,
 * with no validation or logic of its own.
 */
namespace ValteMex.Netflow.DAL
{
    public class ItemProtocol
    {
        private byte protocolID;
        /// <summary>
        /// Both string fields start as empty strings, so a new instance never returns null for name
        /// or description until a caller assigns null.
        /// </summary>
        private string protocolName = string.Empty;
        private string protocolDesc = string.Empty;
        private bool enabled;



        public byte ProtocolID
        {
            get { return protocolID; }
            set { protocolID = value; }
        }

        public string ProtocolName
        {
            get { return protocolName; }
            set { protocolName = value; }
        }

        public string ProtocolDesc
        {
            get { return protocolDesc; }
            set { protocolDesc = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
    }

}
