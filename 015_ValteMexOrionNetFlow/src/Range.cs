namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// One address range of an IP address group; a range not yet stored has no ID (0).
    /// </summary>
    public class Range
    {
        public Range(int id, NetflowIPAddress start, NetflowIPAddress end)
        {
            ID = id;
            Start = start;
            End = end;
        }

        public int ID { get; set; }

        public bool IsNew
        {
            get { return ID <= 0; }
        }

        public NetflowIPAddress Start { get; private set; }
        public NetflowIPAddress End { get; private set; }
    }
}
