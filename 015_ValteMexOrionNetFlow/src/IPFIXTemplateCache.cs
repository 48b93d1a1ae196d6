/*
 * Stores templates in a dictionary keyed by a string made from the sender, the observation domain
 * and the template ID. A reader-writer lock guards it, so lookups can run together while an update
 * runs alone.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// IPFIX templates by sender, observation domain and template ID, as V9TemplateCache keeps v9
    /// templates; a resent template replaces the older one.
    /// </summary>
    internal class IPFIXTemplateCache
    {
        private readonly Dictionary<string, IPFIXTemplate> _templates = new Dictionary<string, IPFIXTemplate>();
        private readonly ReaderWriterLock _lock = new ReaderWriterLock();

        private static string Key(IPAddress sender, uint observationDomainID, ushort templateID)
        {
            return string.Format("{0}|{1}|{2}", sender, observationDomainID, templateID);
        }

        public bool TryGetTemplate(IPAddress sender, uint observationDomainID, ushort templateID, out IPFIXTemplate template)
        {
            // Waits at most 250 ms. If the lock is not granted, ApplicationException is thrown
            // before the try, so ReleaseLock is not reached.
            _lock.AcquireReaderLock(250);
            try
            {
                return _templates.TryGetValue(Key(sender, observationDomainID, templateID), out template);
            }
            finally
            {
                _lock.ReleaseLock();
            }
        }

        public void UpdateTemplate(IPFIXTemplate template, IPAddress sender, uint observationDomainID)
        {
            _lock.AcquireWriterLock(250);
            try
            {
                _templates[Key(sender, observationDomainID, template.TemplateID)] = template;
            }
            finally
            {
                _lock.ReleaseLock();
            }
        }
    }
}
