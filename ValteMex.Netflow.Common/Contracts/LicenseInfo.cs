/*
 * Data contract whose parameterless constructor leaves every member at its default, while the
 * other constructor copies its values and sets IsLicensed.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Netflow.Contracts
{
    /// <summary>
    /// A licence as the business-layer service hands it on; the empty one stands for no licence.
    /// </summary>
    [DataContract]
    public class LicenseInfo : ILicenseInfo
    {
        public LicenseInfo()
        {
        }

        public LicenseInfo(Version version, int elementCount, bool isEvaluation, int daysRemaining, int elementsLicensed)
        {
            Version = version;
            ElementCount = elementCount;
            IsEvaluation = isEvaluation;
            DaysRemaining = daysRemaining;
            ElementsLicensed = elementsLicensed;
            // Set only here, so IsLicensed tells a built licence from an empty one even when every
            // count is zero.
            IsLicensed = true;
        }

        /// <summary>
        /// Private setters still let the data contract serializer fill these members.
        /// </summary>
        [DataMember] public Version Version { get; private set; }
        [DataMember] public int ElementCount { get; private set; }
        [DataMember] public bool IsEvaluation { get; private set; }
        [DataMember] public int DaysRemaining { get; private set; }
        [DataMember] public int ElementsLicensed { get; private set; }
        [DataMember] public bool IsLicensed { get; private set; }
    }
}
