/*
 * Names the traveler details that can be sent, one member per field.
 */
namespace Fenvato.Controls.Enums
{
    public enum TravelerInfoCommand
    {
        SendCardNumber,
        SendExpirationDate,
        SendCorpDiscount,
        SendSpecialService,
        SendFlyNumber,
        SendFrequentGuest,
    }
}
