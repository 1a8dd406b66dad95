/*
 * Add or Display options; Add is zero, so it is the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum VirtualAccountNumberPaymentOption
    {
        Add,

        Display
    }
}
