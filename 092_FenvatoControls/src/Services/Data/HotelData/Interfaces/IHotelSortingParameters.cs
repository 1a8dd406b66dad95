/*
 * Holds the chosen hotel sort type and order, plus a read-only AnyButtonSelected flag.
 */
using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Services.Data.HotelData.Interfaces
{
    public interface IHotelSortingParameters
    {
        HotelSortType SelectedSortType { get; set; }
        SortOrder SelectedSortOrder { get; set; }
        bool AnyButtonSelected { get; }
    }
}
