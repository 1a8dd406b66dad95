/*
 * Travel mode passed with a raw route to IBingRouteMapper.MapRoute; Driving is the zero default.
 */
namespace Fenvato.Core.Domain.Map
{
    public enum DirectionsType
    {
        Driving,
        Transit,
        Walking,
    }
}
