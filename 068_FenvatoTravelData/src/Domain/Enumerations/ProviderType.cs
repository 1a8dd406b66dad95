/*
 * Two provider kinds; ACH is zero, so it is the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum ProviderType
    {
        ACH,

        GDS
    }
}
