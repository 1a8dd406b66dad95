using System.Collections.Generic;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Factories.Interfaces
{
    public interface IRateDisplayInfoFactory
    {
        /// <summary>
        /// tripQuoteAddedRates is optional and defaults to null.
        /// </summary>
        IEnumerable<IRateInfoDisplayModel> Convert(IEnumerable<RateInfo> domainRatesInfos, HotelInfo hotel, List<string> tripQuoteAddedRates = null);
        
        /// <summary>
        /// rateModelToUpdate is optional and defaults to null.
        /// </summary>
        IEnumerable<IRateRuleInfoDisplayModel> ConvertRateRules(RateInfo rate, IRateInfoDisplayModel rateModelToUpdate = null);

        /// <summary>
        /// Updates the model with fields that are available after the input of rate number.
        /// </summary>
        /// <param name="hotel">Hotel that owns the given RateInfo.</param>
        /// <param name="rateInfo">RateInfo to be added to the model.</param>
        /// <param name="model">The model to be updated.</param>
        IRateInfoDisplayModel UpdateModel(HotelInfo hotel, RateInfo rateInfo, IRateInfoDisplayModel model);
    }
}
