/*
 * Price components; Base is zero and so the default, with Other last.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum PricingComponentType
    {
        Base,

        Total,

        Other
    }
}
