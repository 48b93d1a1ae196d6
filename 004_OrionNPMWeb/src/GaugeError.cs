/*
 * Defines five status codes for gauge operations, with GaugeError_OK at zero, and gives the enum a
 * COM GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace OrionNPMWeb
{
    [Guid("83709BD5-9072-4552-BED8-A22E6A4A8CE8")]
    public enum GaugeError
    {
        GaugeError_OK = 0,
        GaugeError_NoProperty = 1,
        GaugeError_BadProperty = 2,
        GaugeError_UnknownValue = 3,
        GaugeError_NoNetObject = 4,
    }
}
