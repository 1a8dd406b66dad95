/*
 * Five EMD fulfillment kinds; Coupon is zero, the default for unset fields.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum EMDFulfillmentType
    {
        Coupon,

        ElectronicTicket,

        Other,

        Standalone,

        StandaloneTicketNoCoupon
    }
}
