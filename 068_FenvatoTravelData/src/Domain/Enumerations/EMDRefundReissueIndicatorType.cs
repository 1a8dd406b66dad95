/*
 * Refund or reuse indicators; NonRefundable is zero and so the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum EMDRefundReissueIndicatorType
    {
        NonRefundable,

        Refundable,

        ReUse
    }
}
