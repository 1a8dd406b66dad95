/*
 * Extends HotelInfo with a nested table of long counters and is built by copying properties from
 * an existing HotelInfo. The rates client returns it with that table filled from its request
 * helper.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Uapi
{
    public class HotelRatesTrackingInfo : HotelInfo
    {
        /// <summary>
        /// Takes each assigned property from the source hotel. A HotelInfo property not assigned
        /// here is not taken, so a property added to HotelInfo needs its own line to be carried
        /// over.
        /// </summary>
        public HotelRatesTrackingInfo(HotelInfo hotelInfo)
        {
            Contact = hotelInfo.Contact;
            Currency = hotelInfo.Currency;
            Description = hotelInfo.Description;
            Errors = hotelInfo.Errors;
            FloorsCount = hotelInfo.FloorsCount;
            HotelBrandInfo = hotelInfo.HotelBrandInfo;
            HotelChainCode = hotelInfo.HotelChainCode;
            HotelChainName = hotelInfo.HotelChainName;
            HotelId = hotelInfo.HotelId;
            HotelLoadingState = hotelInfo.HotelLoadingState;
            Images = hotelInfo.Images;
            IsAvailable = hotelInfo.IsAvailable;
            IsNew = hotelInfo.IsNew;
            LineNumber = hotelInfo.LineNumber;
            Location = hotelInfo.Location;
            MeetingRoomsCount = hotelInfo.MeetingRoomsCount;
            RatesByCurrency = hotelInfo.RatesByCurrency;
            Rating = hotelInfo.Rating;
            RestaurantsCount = hotelInfo.RestaurantsCount;
            RoomAmenities = hotelInfo.RoomAmenities;
            HotelAmenities = hotelInfo.HotelAmenities;
            HotelRecreations = hotelInfo.HotelRecreations;
            RoomsCount = hotelInfo.RoomsCount;
            SearchContext = hotelInfo.SearchContext;
            ShortName = hotelInfo.ShortName;
            IsFeaturedProperty = hotelInfo.IsFeaturedProperty;
        }

        /// <summary>
        /// Starts empty, so it is never null unless set to null. The rates client replaces it with
        /// a new outer dictionary built from its helper's statistics.
        /// </summary>
        public Dictionary<string, Dictionary<string, long>> RatesRetrieveStatistic { get; set; } = new Dictionary<string, Dictionary<string, long>>();
    }
}
