/*
 * What a warning targets; CountryWarning, not Neutral, is the default.
 */
namespace Fenvato.PolicyGateway.Models.Highlighting
{
    public enum WarningType
    {
        CountryWarning,
        CityWarning,
        VendorWarning,
        Neutral
    }
}
