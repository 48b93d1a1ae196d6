/*
 * Declares the handler signature for events that carry DNSResolvedEventArgs.
 */
namespace ValteMex.Netflow.Web
{
    public delegate void DNSResolvedEventHandler(object sender, DNSResolvedEventArgs e);
}
