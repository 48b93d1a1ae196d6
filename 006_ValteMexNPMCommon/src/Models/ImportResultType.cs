/*
 * Import outcomes are numbered from 1, so the default value 0 names no member.
 */
namespace ValteMex.NPM.Common.Models
{
    [System.Serializable]
    public enum ImportResultType
    {
        Managed = 1,
        AlreadyManaged = 2,
        NotFoundInDiscoveryDatabase = 3,
        Updated = 4,
        NotProcessed = 5,
    }
}
