/*
 * Three time-frame kinds valued 0 to 2 by position, so reordering changes values.
 */
namespace OrionNPMWeb
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("60103DD3-AC92-45EE-A3B2-6AAA7D025552")]
    public enum TimeFrame
    {
        TimeFrame_Relative,
        TimeFrame_Named,
        TimeFrame_Specific
    }
}
