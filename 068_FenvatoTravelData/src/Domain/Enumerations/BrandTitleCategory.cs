/*
 * Two title categories; External is zero and thus the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum BrandTitleCategory
    {
        External,

        Short
    }
}
