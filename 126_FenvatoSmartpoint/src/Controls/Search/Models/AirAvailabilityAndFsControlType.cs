/*
 * Selects between two search controls, with explicit values zero and one.
 */
namespace Fenvato.Smartpoint.Controls.Search.Models
{
    public enum AirAvailabilityAndFsControlType
    {
        AirAvailability = 0, 
        FocalpointShopping = 1 
    }
}
