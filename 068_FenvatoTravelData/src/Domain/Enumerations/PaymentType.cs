/*
 * Things a payment applies to; AirlineFee is zero, the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum PaymentType
    {
        AirlineFee,

        DeliveryFee,

        Itinerary,

        Passenger,

        ServiceFee,

        OptionalService,

        TicketFee
    }
}
