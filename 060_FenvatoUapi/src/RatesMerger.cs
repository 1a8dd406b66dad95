/*
 * Merges rate results that arrive from separate loads. One overload combines two rate lists; the
 * other folds a batch of hotels into an existing list and calls the list overload for each
 * currency that both hotels carry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Domain;

namespace Fenvato.Uapi
{
    public static class RatesMerger
    {
        /// <summary>
        /// Returns newRates unchanged when currentRates is null. Otherwise it builds a new list
        /// from the current rates and tokens, leaving the currentRates list unmodified; in that
        /// case a null newRates throws.
        /// </summary>
        public static RateList MergeHotelRates(RateList currentRates, RateList newRates)
        {
            if (currentRates == null)
            {
                return newRates;
            }

            var result = new RateList();
            result.AddRange(currentRates);
            result.MoreRatesTokens = new List<RateReference>();
            if (currentRates.MoreRatesTokens != null)
            {
                result.MoreRatesTokens.AddRange(currentRates.MoreRatesTokens);
            }

            foreach (var newRate in newRates)
            {
                // A new rate is added only if its plan type is absent from currentRates. On a
                // match the new rate is dropped, and a matching RateSegment current rate is moved
                // to the end. Example: current [A plan X RateSegment, B plan Y] and new [C plan X,
                // D plan Z] give [B, A, D].
                var itemToCheck = currentRates.FirstOrDefault(x => x.RatePlanType == newRate.RatePlanType);
                if (itemToCheck == null)
                {
                    result.Add(newRate);
                    continue;
                }

                if (itemToCheck.RateType == RateType.RateSegment)
                {
                    var index = result.FindIndex(x => x.RatePlanType == itemToCheck.RatePlanType);
                    result.RemoveAt(index);
                    result.Add(itemToCheck);
                }
            }

            if (newRates.MoreRatesTokens != null)
            {
                foreach (var token in newRates.MoreRatesTokens)
                {
                    // Appends a new token only if no token already in the result equals it, so a
                    // token repeated in newRates is added once.
                    if (!result.MoreRatesTokens.Any(t => t.Equals(token)))
                    {
                        result.MoreRatesTokens.Add(token);
                    }
                }
            }

            return result;
        }

        public static void MergeHotelRates(List<HotelInfo> existingHotels, List<HotelInfo> moreHotels)
        {
            // Pairs each new hotel with its existing match by HotelIdentifier before the list
            // changes, so a hotel appended during the loop is not matched against later new
            // hotels.
            var mergedHotels = moreHotels
                .Select(mh => new { New = mh, Existing = existingHotels.FirstOrDefault(h => Object.Equals(h.HotelIdentifier, mh.HotelIdentifier)) })
                .ToList();

            foreach (var mh in mergedHotels)
            {
                var existingMatchingHotel = mh.Existing;
                var newMatchingHotel = mh.New;

                if (existingMatchingHotel == null)
                {
                    existingHotels.Add(newMatchingHotel);
                }
                else
                {
                    // An unavailable new hotel never overrides anything. An unavailable existing
                    // hotel is replaced outright, which moves that hotel to the end of the list.
                    if (!newMatchingHotel.IsAvailable)
                            continue;
                    if (!existingMatchingHotel.IsAvailable)
                        {
                            existingHotels.Remove(existingMatchingHotel);
                            existingHotels.Add(newMatchingHotel);
                            continue;
                        }
                    var currencies = existingMatchingHotel.RatesByCurrency.Keys.Union(newMatchingHotel
                            .RatesByCurrency.Keys)
                        .ToList();

                    foreach (var currency in currencies)
                    {
                        var existingCurrency = existingMatchingHotel.RatesByCurrency.ContainsKey(currency);
                        var newCurrency = newMatchingHotel.RatesByCurrency.ContainsKey(currency);
                        // Currencies held only by the existing hotel are kept, new-only currencies
                        // are taken as they are, and shared ones are merged.
                        if (newCurrency)
                        {
                            existingMatchingHotel.RatesByCurrency[currency] = existingCurrency
                                ? MergeHotelRates(existingMatchingHotel.RatesByCurrency[currency], 
                                    newMatchingHotel.RatesByCurrency[currency])
                                : newMatchingHotel.RatesByCurrency[currency];
                        }

                    }
                }
            }
        }
    }
}
