/*
 * Charge and availability indicators for an EMD; ServiceNotAvailable is zero, so None is not the
 * default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum EMDAvailabilityChargeIndicatorType
    {
        ServiceNotAvailable,

        NoChargeWithEmd,

        NoChargeOrEmd,

        NoChargeOrEmdAndNoBookingRequired,

        NoChargeWithEmdNoBookingRequired,

        None
    }
}
