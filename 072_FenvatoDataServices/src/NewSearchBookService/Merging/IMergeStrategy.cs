/*
 * Declares the contract for combining rate, detail and image data into HotelInfo objects, held
 * either in dictionaries keyed by IHotelIdentifier or in plain sequences. Every member returns
 * void, so an implementation can only deliver its result by changing the collections or objects it
 * is given.
 */
using System.Collections.Generic;

using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.DataServices.NewSearchBookService.Merging
{
    public interface IMergeStrategy
    {
        void MergeRates(List<HotelInfo> newHotels, IDictionary<IHotelIdentifier, HotelInfo> hotelsWithRates, ISearchParameters searchParameters);

        /// <summary>
        /// Callers that omit the last argument pass true.
        /// </summary>
        void MergeRates(IDictionary<IHotelIdentifier, HotelInfo> loadedHotels, IDictionary<IHotelIdentifier, HotelInfo> hotelsWithRates, ISearchParameters searchParameters, bool useMarkIsNewInRates = true);

        void MergeDetails(IDictionary<IHotelIdentifier, HotelInfo> loadedHotels, IDictionary<IHotelIdentifier, HotelInfo> hotelsWithDetails);

        void MergeDetails(IEnumerable<HotelInfo> loadedHotels, IEnumerable<HotelInfo> hotelsWithDetails);

        void MergeDetails(IEnumerable<HotelInfo> loadedHotels, IDictionary<IHotelIdentifier, HotelInfo> hotelsWithDetails);

        void MergeDetails(HotelInfo newHotel, HotelInfo hotelWithDetails);

        /// <summary>
        /// The identifier comes as its own argument, separate from the dictionary and the MediaInfo
        /// list.
        /// </summary>
        void MergeImages(IHotelIdentifier hotelIdentifier, IDictionary<IHotelIdentifier, HotelInfo> loadedHotels, List<MediaInfo> mediaInfo);
    }
}
