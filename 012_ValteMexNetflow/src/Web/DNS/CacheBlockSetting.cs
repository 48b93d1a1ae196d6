/*
 * Plain settable property bag implementing ICacheBlockSetting, covering cache size, block count,
 * rotation interval and hit behaviour.
 */
namespace ValteMex.Netflow.Web.DNS
{
    public class CacheBlockSetting : ICacheBlockSetting
    {
        public int MaxSize { get; set; }
        public int MaxBlocks { get; set; }
        public int RotationInterval { get; set; }
        public int BlockInitialSize { get; set; }
        public bool KeepAliveOnHit { get; set; }
    }
}
