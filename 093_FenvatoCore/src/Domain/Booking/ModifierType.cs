/*
 * Names the kinds of optional booking modifiers. It is the key type of the modifier dictionaries
 * on IBookingInfo and IBookingModifiersStorageProvider, and the argument of
 * IBookingOptionalFieldsSettings.IsEnabled.
 */
namespace Fenvato.Core.Domain.Booking
{
    public enum ModifierType
    {
        /// <summary>
        /// Values are implicit from zero, so Address is the default and inserting a member
        /// renumbers every later one.
        /// </summary>
        Address,
        AdultRollaway,
        CardholderName,
        CardSecurityCode,
        ChildRollaway,
        CorporateDiscountId,
        CreditCard,
        ExtraAdults,
        ExtraChildren,
        FrequentFlyerId,
        FrequentGuestId,
        InfantCrib,
        NameOverride,
        PaymentType,
        SpecialService,
        TourNumber,
        BookingSource,
        ArrivalInfo,
        AirportPickup,
        SpecialPrint,
        NumberOfRooms,
        AgencyGuarantee,
        ConfermaNewDeployment,
        ConfermaAlreadyDeployedCard,
        AgencyEmail,
        TravellerEmail,
        ConfermaStoreLocation,
        ConfermaPaymentMethodInstructions
    }
}
