/*
 * Orders rate display models by a RateSortType and SortOrder, returning a sequence.
 */
using System.Collections.Generic;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Models.Interfaces;

namespace Fenvato.Controls.Services.Data.RateData.Interfaces
{
    public interface IRateSortingStrategy
    {
        IEnumerable<IRateInfoDisplayModel> SortRates(IEnumerable<IRateInfoDisplayModel> rates, RateSortType sortType, SortOrder sortOrder);
    }
}
