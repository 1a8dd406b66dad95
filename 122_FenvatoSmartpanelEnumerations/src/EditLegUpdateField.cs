/*
 * Three leg fields, valued 0 to 2 in declaration order.
 */
namespace Fenvato.Smartpanel.Enumerations
{
    public enum EditLegUpdateField
    {
        DepartureDate,
        SegmentStatus,
        CabinCode
    }
}
