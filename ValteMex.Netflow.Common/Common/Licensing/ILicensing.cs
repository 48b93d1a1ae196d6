using System;

namespace ValteMex.Netflow.Common.Licensing
{
    /// <summary>
    /// What the licence of the module says.
    /// </summary>
    public interface ILicensing
    {
        bool HasValidLicense { get; }
        bool Expired { get; }
        bool IsEvaluationOrTempKey { get; }
        /// <summary>Days left of an evaluation or temporary key.</summary>
        int TimeRemaining { get; }
        /// <summary>The licensed element count; int.MaxValue for unlimited.</summary>
        int LicenseLimit { get; }
        InstallTypes InstallType { get; }
        DateTime Expiration { get; }
    }
}
