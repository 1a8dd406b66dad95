/*
 * Narrows rate display models with one deferred Where clause for each active flag in the filter
 * parameters, chaining them in order. Nothing is evaluated until the caller enumerates the result,
 * and no flags set returns the input sequence itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Controls.Services.Data.RateData.Interfaces;

namespace Fenvato.Controls.Services.Data.RateData
{
	public class RateFilteringStrategy : IRateFilteringStrategy
	{
		public IEnumerable<IRateInfoDisplayModel> FilterRates(IEnumerable<IRateInfoDisplayModel> mappedRates, IRateFilteringParameters rateFilteringParameters)
		{
			var mappedRatesAfterFiltering = mappedRates;

			if (rateFilteringParameters.IsBreakfast)
			{
				mappedRatesAfterFiltering = mappedRatesAfterFiltering.Where(r => r.BreakfastIncluded);
			}

			if (rateFilteringParameters.IsNonSmoking)
			{
				mappedRatesAfterFiltering = mappedRatesAfterFiltering.Where(r => r.IsSmoking == false);
			}

			// Non-refundable rates are removed unless they are explicitly included, so a false
			// flag hides them by default.
			if (!rateFilteringParameters.IsNonRefundableIncluded)
			{
				mappedRatesAfterFiltering = mappedRatesAfterFiltering.Where(r => r.ExcludeNonRefundableIndicator == false);
			}

			// A set name-search flag with empty text filters nothing. Otherwise the match is a
			// case-insensitive substring test, so "suite" matches "Junior Suite".
			if (rateFilteringParameters.IsNameSearchFilter && !string.IsNullOrEmpty(rateFilteringParameters.NameSearchText))
			{
				mappedRatesAfterFiltering = mappedRatesAfterFiltering.Where(t => t.RateName.IndexOf(rateFilteringParameters.NameSearchText, StringComparison.InvariantCultureIgnoreCase) >= 0);
			}

			return mappedRatesAfterFiltering;
		}
	}
}
