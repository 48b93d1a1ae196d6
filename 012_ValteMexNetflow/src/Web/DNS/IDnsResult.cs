namespace ValteMex.Netflow.Web.DNS
{
    /// <summary>
    /// Host holds the name resolved for IPAddress, and ToString takes a format token for output.
    /// </summary>
    public interface IDnsResult
    {
        /// <summary>
        /// The IP address in string format.
        /// </summary>
        string IPAddress { get; }

        /// <summary>
        /// The host name associated with the IP address.
        /// </summary>
        string Host { get; }

        /// <summary>
        /// Returns a string that represents the current used instance.
        /// </summary>
        /// <param name="format">
        /// The token to control how the expected format of the output is. 
        /// </param>
        /// <returns>
        /// A string that represents the current Object.
        /// </returns>
        string ToString(string format);
    }
}
