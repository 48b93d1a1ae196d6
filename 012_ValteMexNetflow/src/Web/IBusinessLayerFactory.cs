/*
 * Declares creation of an INTABusinessLayerService, with overloads that take a throwOnError flag.
 */
using ValteMex.Netflow.Contracts;

namespace ValteMex.Netflow.Web
{
    public interface IBusinessLayerFactory
    {
        INTABusinessLayerService CreateLayer(bool throwOnError);
        INTABusinessLayerService Create();
        INTABusinessLayerService Create(bool throwOnError);
    }
}
