/*
 * Caches V9 templates per exporter, keyed by sender address, source ID and template ID.
 * UpdateTemplate adds or replaces entries under a writer lock, and TryGetTemplate reads them under
 * a reader lock, so lookups can overlap while updates are exclusive.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace ValteMex.Orion.NetFlow
{
    class V9TemplateCache
    {
        /// <summary>
        /// Two keys match only when all three fields are equal.
        /// </summary>
        private struct TemplateKey
        {
            public IPAddress SourceAddress;
            public UInt32 SourceID;
            public ushort TemplateID;

            public override bool Equals(object obj)
            {
                if (!(obj is TemplateKey))
                    return false;
                TemplateKey key = (TemplateKey)obj;
                return this.SourceAddress.Equals(key.SourceAddress) && this.SourceID.Equals(key.SourceID) && this.TemplateID == key.TemplateID;
            }

            public override int GetHashCode()
            {
                // Packs the first four address bytes into the low 32 bits, ORs the source ID into
                // bits 32–63 and the template ID into bits 48–63, then folds the long into an int.
                long hash = BitConverter.ToUInt32(this.SourceAddress.GetAddressBytes(), 0);
                hash |= Convert.ToInt64(this.SourceID) << 32;
                hash |= Convert.ToInt64(this.TemplateID) << 48;
                return hash.GetHashCode();
            }
        }

        private readonly Dictionary<TemplateKey, V9Template> _templates = new Dictionary<TemplateKey, V9Template>();
        private readonly ReaderWriterLock _lock = new ReaderWriterLock();

        public V9TemplateCache()
        {

        }

        public bool TryGetTemplate(IPAddress sender, uint sourceID, ushort templateID, out V9Template template)
        {
            template = null;
            // Waits at most 250 ms; ReaderWriterLock throws ApplicationException if the lock is
            // not granted in time.
            _lock.AcquireReaderLock(250);
            try
            {
                TemplateKey key = new TemplateKey();
                key.TemplateID = templateID;
                key.SourceAddress = sender;
                key.SourceID = sourceID;

                // An unknown key returns false with template left null, and the finally block
                // still releases the lock.
                if (!_templates.ContainsKey(key))
                    return false;
                template = _templates[key];
            }
            finally
            {
                _lock.ReleaseLock();
            }

            return true;
        }

        public void UpdateTemplate(V9Template template, IPAddress sender, uint sourceID)
        {
            TemplateKey key = new TemplateKey();
            key.SourceAddress = sender;
            key.SourceID = sourceID;
            
                key.TemplateID = template.TemplateID;

            _lock.AcquireWriterLock(250);
            try
            {
                // The indexer adds a new key or overwrites the template already stored under it.
                _templates[key] = template;
            }
            finally
            {
                _lock.ReleaseLock();
            }
        }
    }
}
