/*
 * Names of fields and Maximum limits a booking may require, listed in roughly alphabetical order.
 * AdultWithChild is zero and therefore the default. Inserting a member anywhere renumbers every
 * member below it.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum RequiredFieldType
    {
        AdultWithChild,

        AllowedPaymentTypes,

        CardVerificationValue,

        DateOfBirth,

        Document,

        EmailAddress,

        FrequentFlyer,

        Gender,

        HoldBooking,

        MailAddress,

        MailCountryCode,

        MailStateCode,

        MaximumAdults,

        MaximumAdultsAndChildren,

        MaximumChildren,

        MaximumInfants,

        MaximumNameLength,

        MaximumOriginsAndDestinations,

        MaximumPassengers,

        MaximumPassengerSegments,

        MaximumSegments,

        NamePrefix,

        Nationality,

        Passport,

        PartialPayment,

        Phone,

        PhoneCountryAccessCode,

        SplitPayment
    }
}
