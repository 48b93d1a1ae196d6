using System;

namespace ValteMex.Netflow.Contracts
{
    /// <summary>
    /// The collector's licence as its business-layer service tells it.
    /// </summary>
    public interface ILicenseInfo
    {
        Version Version { get; }
        int ElementCount { get; }
        bool IsEvaluation { get; }
        int DaysRemaining { get; }
        int ElementsLicensed { get; }
        bool IsLicensed { get; }
    }
}
