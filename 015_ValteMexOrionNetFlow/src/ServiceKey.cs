/*
 * Holds an application number with TCP and UDP flags as an immutable key; two keys are equal only
 * when all three values match.
 */
using System;

namespace ValteMex.Orion.NetFlow
{
    internal class ServiceKey
    {
        private readonly int _appNumber;
        private readonly bool _udp;
        private readonly bool _tcp;

        public int AppNumber { get { return _appNumber; } }
		public bool TCP { get { return _tcp; } }
		public bool UDP { get { return _udp; } }

		public ServiceKey(int appNumber, bool tcp, bool udp)
		{
			_appNumber = appNumber;
			_tcp = tcp;
			_udp = udp;
		}

		public override bool Equals(object obj)
		{
			// Objects of any other runtime type, subclasses included, are unequal before the cast
			// is tried.
			if (!obj.GetType().Equals(this.GetType()))
				return false;

			var val = obj as ServiceKey;

			if (this.AppNumber.Equals(val.AppNumber))
				if (this.TCP.Equals(val.TCP))
					return (this.UDP.Equals(val.UDP));
			return false;
		}
    }
}
