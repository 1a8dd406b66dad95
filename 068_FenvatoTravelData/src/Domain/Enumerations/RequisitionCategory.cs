/*
 * Requisition categories; Government is zero, the default value.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum RequisitionCategory
    {
        Government,

        Other
    }
}
