/*
 * Distance units; Miles is 0, so it is the default.
 */
namespace Fenvato.Core.Domain
{
    public enum DistanceUnits
    {
        Miles,
        Kilometers
    }
}
