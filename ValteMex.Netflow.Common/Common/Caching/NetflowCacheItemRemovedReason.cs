namespace ValteMex.Netflow.Common.Caching
{
    /// <summary>
    /// Reason passed to NetflowCacheItemRemovedCallback for an item leaving the cache.
    /// </summary>
    public enum NetflowCacheItemRemovedReason
    {
        Removed,
        Expired,
        Underused,
        DependencyChanged
    }
}
