using System;

namespace ValteMex.Orion.NetFlow
{
    /// <summary>
    /// Days left of an evaluation licence.
    /// </summary>
    public class TrialLicenseReminderEventArgs : EventArgs
    {
        public readonly int DaysLeft;

        public TrialLicenseReminderEventArgs(int daysLeft)
        {
            DaysLeft = daysLeft;
        }
    }
}
