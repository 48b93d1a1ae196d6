// Stand-in for the platform web framework's ValteMex.Orion.Web.NetObjectFactory (the maker's platform,
// not available): creates a NetObject from its id by the id's prefix (the text before the first ':').
// The host registers each module's prefixes; the network monitor's nodes ("N") and interfaces ("I") are
// the platform's own.
using System;
using System.Collections.Generic;
using ValteMex.Orion.NPM.Web;

namespace ValteMex.Orion.Web
{
    public static class NetObjectFactory
    {
        private static readonly Dictionary<string, Func<string, NetObject>> creators =
            new Dictionary<string, Func<string, NetObject>>(StringComparer.OrdinalIgnoreCase)
            {
                { "N", id => new Node(id) },
                { "I", id => new Interface(id) },
            };

        public static void Register(string prefix, Func<string, NetObject> create)
        {
            lock (creators)
                creators[prefix] = create;
        }

        public static NetObject Create(string netObjectId)
        {
            if (string.IsNullOrEmpty(netObjectId))
                throw new ArgumentNullException("netObjectId");
            int colon = netObjectId.IndexOf(':');
            string prefix = colon < 0 ? netObjectId : netObjectId.Substring(0, colon);
            Func<string, NetObject> create;
            lock (creators)
                if (!creators.TryGetValue(prefix, out create))
                    throw new ArgumentException(string.Format("No net object type is registered for \"{0}\".", netObjectId));
            NetObject netObject = create(netObjectId);
            Limitation view = Limitation.GetCurrentViewLimitation();
            if (view != null && !netObject.PassesLimitation(view))
                throw new AccountLimitationException(netObjectId);
            return netObject;
        }
    }
}
