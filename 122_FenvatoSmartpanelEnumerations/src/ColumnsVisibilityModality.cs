/*
 * Two column visibility modes; the default value is AirSearchVisibilityMode (0).
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum ColumnsVisibilityModality
    {
        AirSearchVisibilityMode,
        AirPricingVisibilityMode
    }
}
