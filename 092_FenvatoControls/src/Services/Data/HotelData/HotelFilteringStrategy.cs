/*
 * Narrows a sequence of hotel display models to those matching every enabled option in a
 * filtering-parameters object. Each enabled option adds one more Where clause to the same chain,
 * so the options combine as a logical AND. Nothing runs until the caller enumerates the result.
 * Because the lambdas capture the parameters object, values such as the selected chains and search
 * text are read at that point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Entities;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;

namespace Fenvato.Controls.Services.Data.HotelData
{
    public class HotelFilteringStrategy : IHotelFilteringStrategy
    {
        public IEnumerable<HotelInfoDisplayModel> FilterHotels(IEnumerable<HotelInfoDisplayModel> hotels,
                                                               IHotelFilteringParameters hotelFilteringParameters)
        {
            // Starts from the input unchanged, so when no option is enabled the caller gets the
            // original sequence back.
            IEnumerable<HotelInfoDisplayModel> filteredHotels = hotels;

            // Drops hotels whose IsOverrated flag is set.
            if (hotelFilteringParameters.FilterByRatesAboveMax)
                filteredHotels = filteredHotels.Where(h => !h.IsOverrated);

            if (hotelFilteringParameters.IsAvailableFilter)
                filteredHotels = filteredHotels.Where(h => h.IsAvailable);

            if (hotelFilteringParameters.IsBreakfastFilter)
                filteredHotels = filteredHotels.Where(h => h.IsBreakfastIncluded);

            if (hotelFilteringParameters.IsAirportShuttleFilter)
                filteredHotels = filteredHotels.Where(h => h.HasAirportShuttle);

            if (hotelFilteringParameters.IsRefundableFilter)
                filteredHotels = filteredHotels?.Where(h => h.OnlyRefundableRates);

            if (hotelFilteringParameters.IsWiFiFilter)
                filteredHotels = filteredHotels.Where(h => h.HasWiFi);

            if (hotelFilteringParameters.IsChainsFilter)
                filteredHotels = filteredHotels.Where(h => hotelFilteringParameters.SelectedChains.Select(c => c.Code).Contains(h.Chain.Code));

            decimal distanceValue;
            // If the distance text does not parse as a decimal, the distance filter is skipped
            // rather than failing.
            if (hotelFilteringParameters.IsDistanceFilter
                && decimal.TryParse(hotelFilteringParameters.SelectedDistanceString, out distanceValue))
            {
                var distanceUnit = hotelFilteringParameters.SelectedDistanceUnit;
                var distance     = new Distance(distanceValue, distanceUnit);

                // Hotels without a location or a distance are excluded. Both sides are rounded to
                // whole numbers, midpoint away from zero, before comparing. With a limit of 2.5
                // (becomes 3), a hotel at 3.4 (becomes 3) is kept and one at 3.5 (becomes 4) is
                // dropped.
                filteredHotels = filteredHotels.Where(h => h.Location?.Distance != null
                                && Math.Round(h.Location.Distance.Value, MidpointRounding.AwayFromZero)
                                <= Math.Round(distance.Value, MidpointRounding.AwayFromZero));
            }

            if (hotelFilteringParameters.IsSearchTextFilter)
            {
                // An empty search text leaves the list unfiltered even when the search flag is on.
                if (!string.IsNullOrEmpty(hotelFilteringParameters.SearchText))
                {
                    // Matches a case-insensitive substring of either the short name or the
                    // address. The && operator binds tighter than ||, so each null check guards
                    // only its own IndexOf call.
                    filteredHotels = filteredHotels.Where(t => t.ShortName != null &&
                                                 t.ShortName.IndexOf(
                                                                     hotelFilteringParameters.SearchText,
                                                                     StringComparison.InvariantCultureIgnoreCase)
                                                 >= 0
                                                 || t.Address != null &&
                                                 t.Address.IndexOf(
                                                                  hotelFilteringParameters.SearchText,
                                                                  StringComparison.InvariantCultureIgnoreCase) >= 0
                                                                  );
                }
            }

            return filteredHotels;
        }
    }
}
