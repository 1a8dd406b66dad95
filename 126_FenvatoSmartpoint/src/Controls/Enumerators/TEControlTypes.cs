/*
 * Names two control placements, top and bottom, as an enumeration.
 */
namespace Fenvato.Smartpoint.Controls.Enumerators
{
    public enum TEControlTypes
    {
        Top,
        Bottom
    }
}
