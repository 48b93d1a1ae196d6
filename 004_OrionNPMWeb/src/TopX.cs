/*
 * Three ranking modes valued 0 to 2 by declaration order.
 */
namespace OrionNPMWeb
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("44AD38A0-4226-4922-B7AC-18316C745029")]
    public enum TopX
    {
        TopX_All,
        TopX_Count,
        TopX_Percent
    }
}
