/*
 * Filters mapped rate display models by the given rate filtering parameters, returning a sequence.
 */
using System.Collections.Generic;
using Fenvato.Controls.Models.Interfaces;

namespace Fenvato.Controls.Services.Data.RateData.Interfaces
{
    public interface IRateFilteringStrategy
    {
        IEnumerable<IRateInfoDisplayModel> FilterRates(IEnumerable<IRateInfoDisplayModel> mappedRates, IRateFilteringParameters rateFilteringParameters);
    }
}
