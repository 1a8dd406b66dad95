/*
 * Three card categories, valued 0 to 2 in declaration order.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum CardTypeDescription
    {
        ReductionCards,
        LoyaltyCards,
        CorporateProgramCards
    }
}
