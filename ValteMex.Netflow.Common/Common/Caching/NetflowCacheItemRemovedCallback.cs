namespace ValteMex.Netflow.Common.Caching
{
    /// <summary>
    /// Handler signature, given the key, value and reason of a removed cache item.
    /// </summary>
    public delegate void NetflowCacheItemRemovedCallback(string key, object value, NetflowCacheItemRemovedReason reason);
}
