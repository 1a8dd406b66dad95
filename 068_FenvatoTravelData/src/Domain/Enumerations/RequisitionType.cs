/*
 * Requisition payment kinds; Cash is zero, so it is the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum RequisitionType
    {
        Cash,

        Credit
    }
}
