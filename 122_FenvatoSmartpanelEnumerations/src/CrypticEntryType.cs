/*
 * Six entry kinds; AirAvailability is 0 and so the default value.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum CrypticEntryType
    {
        AirAvailability,
        LowFareShop,
        LowFareShopWithBooking,
        QuoteOnly,
        QuoteAndStore,
        BestBuy
    }
}
