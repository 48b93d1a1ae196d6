namespace ValteMex.Netflow.Common.Licensing
{
    /// <summary>
    /// How a product is installed: on its own or within the platform's installation.
    /// </summary>
    public enum InstallTypes
    {
        UNDEFINED = 0,
        STANDALONE = 1,
        INTEGRATED = 2
    }
}
