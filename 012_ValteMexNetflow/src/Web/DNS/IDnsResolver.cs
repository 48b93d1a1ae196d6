namespace ValteMex.Netflow.Web.DNS
{
    /// <summary>
    /// Resolve the given IP address into host name.
    /// </summary>
    public interface IDnsResolver
    {
        /// <summary>
        /// Resolve the given IP address into host name.
        /// </summary>
        /// <param name="ipAddress">The IP address in string format.</param>
        /// <param name="result">The output is an IDnsResult object.</param>
        /// <returns>True if the resolution was successful.</returns>
        bool Resolve(string ipAddress, out IDnsResult result);
    }
}
