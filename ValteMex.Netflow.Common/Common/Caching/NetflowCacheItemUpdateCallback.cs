namespace ValteMex.Netflow.Common.Caching
{
    /// <summary>
    /// Handler signature, given the key and new value of an updated cache item.
    /// </summary>
    public delegate void NetflowCacheItemUpdateCallback(string key, object value);
}
