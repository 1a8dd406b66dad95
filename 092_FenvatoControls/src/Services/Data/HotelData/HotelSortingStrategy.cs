/*
 * Chooses and applies the order of a hotel list. SelectSortType moves a rate-based sort type down
 * a chain when no hotel has the matching rate. SortHotels passes the list to one of nine sorters
 * that the constructor creates once and every call reuses.
 */
using Fenvato.Controls.Controls.Sorters;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Models;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.Controls.Services.Data.HotelData
{
    /// <summary>
    /// Hotel sorting strategy
    /// </summary>
    public class HotelSortingStrategy : IHotelSortingStrategy
    {
        private readonly ISorter<HotelInfoDisplayModel> originalSorter;

        private readonly ISorter<HotelInfoDisplayModel> hotelNameSorter;

        private readonly ISorter<HotelInfoDisplayModel> distanceSorter;

        private readonly ISorter<HotelInfoDisplayModel> ratingSorter;

        private readonly ISorter<HotelInfoDisplayModel> negotiatedRateSorter;

        private readonly ISorter<HotelInfoDisplayModel> consortiumRateSorter;

        private readonly ISorter<HotelInfoDisplayModel> fenvatoRateSorter;

        private readonly ISorter<HotelInfoDisplayModel> otherRateSorter;

        private readonly ISorter<HotelInfoDisplayModel> allRatesSorter;

        /// <summary>
        /// Each sorter is created once here; the strategy keeps no other state.
        /// </summary>
        public HotelSortingStrategy()
        {
            originalSorter = new OriginalSorter();
            hotelNameSorter = new HotelNameSorter();
            distanceSorter = new DistanceSorter();
            ratingSorter = new RatingSorter();
            negotiatedRateSorter = new NegotiatedRateSorter();
            consortiumRateSorter = new ConsortiumRateSorter();
            fenvatoRateSorter = new FenvatoRateSorter();
            otherRateSorter = new OtherRateSorter();
            allRatesSorter = new AllRatesSorter();
        }

        /// <summary>
        /// The chain runs from NegotiatedRate to ConsortiumRate to ExclusiveRate and ends at
        /// OtherRate, which the default case returns unchanged. For example, if no hotel has a
        /// negotiated or consortium rate but one has an exclusive rate, the result is
        /// ExclusiveRate.
        /// </summary>
        public HotelSortType SelectSortType(IEnumerable<HotelInfoDisplayModel> hotels, HotelSortType initialSortType)
        {
            // The list is materialized once, so the All checks and the recursive calls do not
            // enumerate the source again.
            var hotelsEnum = hotels.ToList();
            switch (initialSortType)
            {
                case HotelSortType.NegotiatedRate:
                    // All is true for an empty list, so an empty list that starts at
                    // NegotiatedRate ends at OtherRate.
                    return hotelsEnum.All(h => h.CorporateNegotiatedRate == null)
                        ? SelectSortType(hotelsEnum, HotelSortType.ConsortiumRate)
                        : initialSortType;
                case HotelSortType.ConsortiumRate:
                    return hotelsEnum.All(h => h.ConsortiumRate == null)
                        ? SelectSortType(hotelsEnum, HotelSortType.ExclusiveRate)
                        : initialSortType;
                case HotelSortType.ExclusiveRate:
                    return hotelsEnum.All(h => h.FenvatoExclusiveRate == null)
                        ? SelectSortType(hotelsEnum, HotelSortType.OtherRate)
                        : initialSortType;
                default:
                    return initialSortType;
            }
        }

        public IEnumerable<HotelInfoDisplayModel> SortHotels(IEnumerable<HotelInfoDisplayModel> hotels, HotelSortType sortType, SortOrder sortOrder)
        {
            // With no order, the input sequence itself is returned as given.
            if (sortOrder == SortOrder.None)
            {
                return hotels;
            }

            // The flag is false for every order other than Ascending.
            var ascending = sortOrder == SortOrder.Ascending;
            switch (sortType)
            {
                case HotelSortType.Original:
                    // The original order is always applied ascending, whatever sortOrder says.
                    return originalSorter.Sort(hotels, true);
                case HotelSortType.HotelName:
                    return hotelNameSorter.Sort(hotels, ascending);
                case HotelSortType.Distance:
                    return distanceSorter.Sort(hotels, ascending);
                case HotelSortType.Rating:
                    return ratingSorter.Sort(hotels, ascending);
                case HotelSortType.NegotiatedRate:
                    return negotiatedRateSorter.Sort(hotels, ascending);
                case HotelSortType.ConsortiumRate:
                    return consortiumRateSorter.Sort(hotels, ascending);
                case HotelSortType.ExclusiveRate:
                    return fenvatoRateSorter.Sort(hotels, ascending);
                case HotelSortType.OtherRate:
                    return otherRateSorter.Sort(hotels, ascending);
                case HotelSortType.AllRates:
                    return allRatesSorter.Sort(hotels, ascending);
                default:
                    // Raised for any sort type value not listed above.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
