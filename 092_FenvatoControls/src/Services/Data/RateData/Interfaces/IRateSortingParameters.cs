/*
 * Holds the chosen rate sort type and sort order, both settable.
 */
using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Services.Data.RateData.Interfaces
{
    public interface IRateSortingParameters
    {
        RateSortType SelectedSortType { get; set; }
        SortOrder SelectedSortOrder { get; set; }		
    }
}
