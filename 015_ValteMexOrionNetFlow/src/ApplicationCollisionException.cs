/*
 * Collects application collisions and reports them as one exception. Each ApplicationCollision
 * records the application, port, protocol and direction involved, plus the IP group and range when
 * the clash is an IP group one. The exception's Message joins the text of every collected
 * collision.
 */
using System;
using System.Text;

namespace ValteMex.Orion.NetFlow
{
    public class ApplicationCollision
    {
        public int AppID { get; set; }
        public int Port { get; set; }
        public ApplicationProtocol Protocol { get; set; }
        public ConditionDirection Direction { get; set; }
        public bool IPGroupCollision { get; internal set; }
        public int IPGroupID { get; set; }
        public int RangeID { get; set; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("*****\nApplication: {0}\nPort:{1}\nProtocol:{2}\nDirection:{3}",
                AppID, Port, Protocol, Direction);
            // The IP group lines are written only when IPGroupCollision is set, and only code in
            // this assembly can set it.
            if (IPGroupCollision)
            {
                builder.AppendFormat("\nIPGroupID:{0}\nRangeID:{1}",
                    IPGroupID, RangeID);
            }
            return builder.ToString();
        }
    }

    public class ApplicationCollisionsCollection : System.Collections.Generic.List<ApplicationCollision>
    { }

    public class ApplicationCollisionException : Exception
    {
        public override string Message
        {
            // Rebuilt from Items on each read, one block per collision; an empty Items gives an
            // empty message.
            get
            {
                StringBuilder builder = new StringBuilder();
                foreach (ApplicationCollision collision in Items)
                {
                    builder.AppendLine(collision.ToString());
                }
                return builder.ToString();
            }
        }

        public ApplicationCollisionsCollection Items
        {
            get { return _items; }
        }

        ApplicationCollisionsCollection _items = new ApplicationCollisionsCollection();
    }
}
