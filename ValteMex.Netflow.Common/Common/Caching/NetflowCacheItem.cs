namespace ValteMex.Netflow.Common.Caching
{
    /// <summary>A cached value with the callbacks to run when it is updated or removed.</summary>
    public class NetflowCacheItem
    {
        public object Value { get; set; }
        public NetflowCacheItemUpdateCallback OnUpdateCallback { get; set; }
        public NetflowCacheItemRemovedCallback OnRemoveCallback { get; set; }
    }
}
