/*
 * Defines ten status values numbered implicitly from 0, so Status_Unknown is 0, Status_Up is 1 and
 * Status_Unmanaged is 9.
 */
using System;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("3A0A0520-0D60-4627-BD43-31FC2BF10481")]
    public enum OBJECT_STATUS
    {
        Status_Unknown,
        Status_Up,
        Status_Down,
        Status_Warning,
        Status_Shutdown,
        Status_Testing,
        Status_Dormant,
        Status_NotPresent,
        Status_LowerLayerDown,
        Status_Unmanaged
    }
}
