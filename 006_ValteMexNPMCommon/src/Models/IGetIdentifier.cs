/*
 * Lets a type expose a read-only identifier of key type K.
 */
namespace ValteMex.NPM.Common.Models
{
    public interface IGetIdentifier<K>
    {
        K ID { get; }
    }
}
