/*
 * Exposes read-only sizing, block-count, rotation and hit-refresh settings that a cache block
 * reports through its Setting property.
 */
namespace ValteMex.Netflow.Web.DNS
{
    public interface ICacheBlockSetting
    {
        int MaxSize { get; }

        int MaxBlocks { get; }

        int RotationInterval { get; }

        int BlockInitialSize { get; }

        bool KeepAliveOnHit { get; }
    }
}
