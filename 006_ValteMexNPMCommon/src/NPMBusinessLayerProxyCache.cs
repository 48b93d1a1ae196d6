/*
 * Keeps this process's business-layer channels, one per engine id plus a default one, behind the
 * shared Current instance. Setters store whatever they are given. Getters pass the stored channel
 * through Usable, so a channel that is no longer in the Opened state comes back as null. One lock
 * on the channels dictionary guards both the dictionary and defaultChannel.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace ValteMex.NPM.Common
{
    /// <summary>
    /// Opened business-layer channels of this process, one per engine and a default one.
    /// A channel that is no longer opened is not handed out.
    /// </summary>
    public sealed class NPMBusinessLayerProxyCache
    {
        private static readonly NPMBusinessLayerProxyCache current = new NPMBusinessLayerProxyCache();
        private readonly Dictionary<int, INPMBusinessLayer> channels = new Dictionary<int, INPMBusinessLayer>();
        private INPMBusinessLayer defaultChannel;

        public static NPMBusinessLayerProxyCache Current
        {
            get { return current; }
        }

        public INPMBusinessLayer this[int engineId]
        {
            get
            {
                lock (channels)
                {
                    INPMBusinessLayer channel;
                    // TryGetValue leaves channel null for an unknown engine id, and Usable passes
                    // that null straight through.
                    channels.TryGetValue(engineId, out channel);
                    return Usable(channel);
                }
            }
            set
            {
                lock (channels)
                    channels[engineId] = value;
            }
        }

        public INPMBusinessLayer DefaultChannel
        {
            get { lock (channels) return Usable(defaultChannel); }
            // Setting null stores null, and the getter then returns null.
            set { lock (channels) defaultChannel = value; }
        }

        private static INPMBusinessLayer Usable(INPMBusinessLayer channel)
        {
            ICommunicationObject communicationObject = channel as ICommunicationObject;
            // An object that is not an ICommunicationObject has no state to check and is returned
            // as it is; a communication object in any state other than Opened (created, faulted,
            // closed) reads as null.
            return communicationObject == null || communicationObject.State == CommunicationState.Opened ? channel : null;
        }
    }
}
