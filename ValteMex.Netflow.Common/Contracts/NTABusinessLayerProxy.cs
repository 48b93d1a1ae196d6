using System.ServiceModel;

namespace ValteMex.Netflow.Contracts
{
    /// <summary>
    /// WCF client of the collector's business-layer service; the web site caches one open channel
    /// (its State and Close are ClientBase's).
    /// </summary>
    public class NTABusinessLayerProxy : ClientBase<INTABusinessLayerService>
    {
    }
}
