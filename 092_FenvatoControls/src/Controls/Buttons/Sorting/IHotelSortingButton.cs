using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Controls.Buttons.Sorting
{
    /// <summary>
    /// Carries the hotel sort key and the sort direction a sorting button applies.
    /// </summary>
    public interface IHotelSortingButton
    {
        /// <summary>
        /// Get or set sorting type.
        /// </summary>
        HotelSortType SortType { get; set; }


        /// <summary>
        /// Get or set sorting order.
        /// </summary>
        SortOrder SortOrder { get; set; }
    }
}
