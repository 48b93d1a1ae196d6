/*
 * Maps DSCP bytes to type-of-service IDs in memory. Load swaps in the whole map from the data
 * layer, and Refresh reloads only when this host's LastToSUpdate is later than the last time seen.
 * Until one of them loads, TryFindType finds nothing.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Types of service by DSCP byte (TypesOfService), reloaded when LastToSUpdate moves.
    /// </summary>
    internal class ToSCollection : IToSCollection
    {
        private readonly ITypeOfServiceDAL _dal;
        private Dictionary<byte, int> _types = new Dictionary<byte, int>();
        private DateTime _lastUpdate;

        public ToSCollection(ITypeOfServiceDAL dal)
        {
            if (dal == null)
                throw new ArgumentNullException("dal");
            _dal = dal;
        }

        public bool TryFindType(byte dscp, out int id)
        {
            return _types.TryGetValue(dscp, out id);
        }

        public void Load()
        {
            _types = _dal.EnumerateTypeOfService();
        }

        public void Refresh()
        {
            DateTime lastUpdate = FlowEnginesDAL.LastToSUpdate(AppContext.HostName);
            if (_lastUpdate < lastUpdate)
            {
                Load();
                // The time is stored only after Load returns, so a failed Load is tried again on
                // the next Refresh.
                _lastUpdate = lastUpdate;
            }
        }
    }
}
