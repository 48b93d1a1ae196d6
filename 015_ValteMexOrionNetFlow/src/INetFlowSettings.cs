namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Querries/set global netflow configs
    /// </summary>
    internal interface INetFlowSettings
    {
        /// <summary>
        /// Indicates that we will retain data for interfaces on monitored nodes that are unmanaged
        /// </summary>
        bool RetainUnmanagedInterfaceData { get; }
        /// <summary>
        /// Indicated that we will retain data for monitored Ports that we don't officially cast the app for
        /// </summary>
        bool RetainUnmonitoredPortsData { get; }
        /// <summary>
        /// During inserting data the function will try to use an vCollector without ToS gnereted Agregation otherwise will use the generated one
        /// </summary>
        bool KeepPortsWithOriginalPort { get; }
        /// <summary>
        /// Indicates that the system should automatically add src nodes that have been monitored on the flow stream
        /// </summary>
        bool IsAutoAddSources { get; }
        /// <summary>
        /// The maximum number of unmanaged interface warnings to generate 
        /// </summary>
        int MaxNumberOfUnmanagedNodeInterfaceWarnings { get; }
        /// <summary>
        /// The maximum number of unmanaged node warnings to generate
        /// </summary>
        int MaxNumberOfUnmanagedNodeWarnings { get; }
    }

}
