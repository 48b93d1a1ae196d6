using System;
using System.ComponentModel;

namespace ValteMex.Orion.NetFlow
{  
    /// <summary>
    /// Sort direction; None means no sort is applied.
    /// </summary>
    public enum SortStyle
    {
        None = 0,
        Ascending = 1,
        Descending = 2,
    }

    public enum AppSortColumn
    {
        Name = 0,
        Port = 1,
        Protocol = 2,
        GroupNameSrc = 3,
        GroupNameDst = 4
    }
    
    /// <summary>
    /// IP protocol numbers, TCP being 6 and UDP being 17.
    /// </summary>
    internal enum ProtocolNumbers
    {
        TCP = 6,
        UDP = 17,
    }

    /// <summary>
    /// Special port-field values: 0 stands for random high ports and -1 for not monitored.
    /// </summary>
    internal enum SpecialValues
    {
        RandomHigh = 0,
        NotMonitored = -1,
    }

    /// <summary>
    /// Bit flags, so Both is TCP plus UDP (1 | 2 = 3).
    /// </summary>
    [Flags]
    public enum ApplicationProtocol
    {
        [Description("None")]
        None = 0,

        [Description("TCP")]
        TCP = 1,

        [Description("UDP")]
        UDP = 2,
        
        [Description("TCP,UDP")]
        Both = 3
    }

    /// <summary>
    /// Specifies the containers to which the application should be applied
    /// </summary>
    [Flags]
    public enum ConditionDirection
    {
        /// <summary>
        /// Application applied to source port of flow
        /// </summary>
        Source = 0x0001,
        
        /// <summary>
        /// Application applied to destination port of flow
        /// </summary>
        Destination = 0x0002,
        
        /// <summary>
        /// Application applied to source and destination port of the flow
        /// </summary>
        Both = 3
    }
}
