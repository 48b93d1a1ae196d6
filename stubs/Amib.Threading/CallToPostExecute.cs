// Stand-in for Amib.Threading (SmartThreadPool): when a work item's post-execute callback runs.
using System;

namespace Amib.Threading
{
    [Flags]
    public enum CallToPostExecute
    {
        Never = 0,
        WhenWorkItemCanceled = 1,
        WhenWorkItemNotCanceled = 2,
        Always = WhenWorkItemCanceled | WhenWorkItemNotCanceled
    }
}
