/*
 * Three air display modes; the first two share names and values with AirSearchModes.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum AirModifiersDisplayMode
    {
        AirAvailabilityMode,
        AirShoppingMode,
        AirPricingMode
    }
}
