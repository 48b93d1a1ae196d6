/*
 * Three guest power states; PoweredOn is 0, the default value.
 */
namespace ValteMex.NPM.Common.Enums
{
    public enum VMGuestStateType
    {
        PoweredOn,
        PoweredOff,
        Suspended
    }
}
