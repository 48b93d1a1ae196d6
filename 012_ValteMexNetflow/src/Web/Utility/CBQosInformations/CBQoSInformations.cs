/*
 * Holds CBQoS policy data for display. A named policy with an input or output direction owns a
 * mutable list of classes. Each class carries an id plus last-hour and last-day rates, with their
 * percentages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ValteMex.Logging;
using ValteMex.Netflow.Common;
using static ValteMex.Netflow.Web.Resources;
using ValteMex.Netflow.Contracts;
using ValteMex.Orion.Common;
using ValteMex.Orion.Web.DisplayTypes;

namespace ValteMex.Netflow.Web.Utility.CBQosInformations
{
    public class CBQoSPolicy
    {
        public enum PolicyDirection
        {
            Input = 0,
            Output = 1
        }

        public String Name
        {
            get;
            protected set;
        }

        public PolicyDirection Direction
        {
            get;
            protected set;
        }

        /// <summary>
        /// Exposes the backing list itself, so callers fill a policy by adding classes to this
        /// list.
        /// </summary>
        public IList<CBQoSClass> Classes { get { return _classes; } }
        private List<CBQoSClass> _classes = new List<CBQoSClass>();
        

        public CBQoSPolicy(String _name, PolicyDirection _dir)
        {
            Name = _name;
            Direction = _dir;
        }

        /// <summary>
        /// Equality and hash use only Name, so two policies with the same name but different
        /// Direction count as equal, for example as keys in a Dictionary or HashSet.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CBQoSPolicy)
                return this.Name == ((CBQoSPolicy)obj).Name;
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }
    }

    public class CBQoSClass
    {
        public String Name
        {
            get;
            protected set;
        }

        public CBQoSClass(String _name)
        {
            Name = _name;
        }

        public int ClassId { get; set; }
        public BitsPerSecond LastHourRate { get; set; }
        public double LastHourRatePerc { get; set; }
        public BitsPerSecond LastDayRate { get; set; }
        public double LastDayRatePerc { get; set; }
    }
}
