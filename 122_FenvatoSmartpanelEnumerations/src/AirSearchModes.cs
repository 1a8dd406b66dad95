/*
 * Two air search modes, valued 0 and 1 in declaration order.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum AirSearchModes
    {
        AirAvailabilityMode,
        AirShoppingMode
    }
}
