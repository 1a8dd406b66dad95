/*
 * Fetches pages of hotels from either a coordinate search provider or a plain hotel search
 * provider, keeping the paging token between calls so a repeated call with the same parameters
 * object loads the next page. Each call asks page after page, tracking a statistics event per page
 * and merging rate access codes, until a page contains hotels, similar place names come back, or
 * the pages run out. Empty pages end in an empty result or HotelsNotFoundException depending on
 * the GDS provider and error messages. Presentation data is taken from the first page of the call.
 */
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Hub;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking;
using Fenvato.Core.Tracking.Events;
using Fenvato.DataServices.NewSearchBookService.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Fenvato.DataServices.NewSearchBookService.Search
{
    public class HotelSearchProcessor
    {
        private readonly IHotelSearchProvider hotelSearchProvider;
        private readonly IGeoSearchProvider geoSearchProvider;
        private readonly IStatisticTrackingService statisticTrackingService;
        private readonly ILocationDescriptionService locationDescriptionService;
        private readonly ILaunchParametersService launchParametersService;
        private readonly ILoggingService loggingService;
        
        /// <summary>
        /// Paging token from the last response; null means no further page, which CanLoadMoreHotels
        /// reports.
        /// </summary>
        private INextResultReferenceInfo nextResultReferenceInfo;
        /// <summary>
        /// Identity of the last request, compared to decide whether a call starts over or continues
        /// paging.
        /// </summary>
        private ISearchParameters currentSearchParameters;

        public HotelSearchProcessor(
            IHotelSearchProvider hotelSearchProvider,
            IGeoSearchProvider geoSearchProvider,
            IStatisticTrackingService statisticTrackingService,
            ILocationDescriptionService locationDescriptionService,
            ILaunchParametersService launchParametersService,
            ILoggingService loggingService)
        {
            this.hotelSearchProvider = hotelSearchProvider;
            this.geoSearchProvider = geoSearchProvider;
            this.statisticTrackingService = statisticTrackingService;
            this.locationDescriptionService = locationDescriptionService;
            this.launchParametersService = launchParametersService;
            this.loggingService = loggingService;
        }

        public bool CanLoadMoreHotels
        {
            get { return nextResultReferenceInfo != null; }
        }

        public HotelSearchResult SearchHotels(ISearchParameters searchParameters, CancellationToken token)
        {
            loggingService.LogInfo();
            // Comparison through the interface type is by reference, so an equal but different
            // parameters object still starts a new search and drops the paging token.
            var newSearch = currentSearchParameters != searchParameters;

            if (newSearch)
            {
                currentSearchParameters = searchParameters;
                nextResultReferenceInfo = null;
            }

            var additionalAddressParams = searchParameters.HotelAddressParameters;
            bool hotelsReceived;
            List<HotelInfo> hotels;
            var ratesWithHotelsAccessCodes = new List<string>();
            var ratesWithoutHotelsAccessCodes = new List<string>();
            // Kept from the first page of this call only, for the preference type and headlines
            // set at the end.
            IHotelSearchResponseInfo firstSearchResponse = null;

            do
            {
                var eventTracking = new HotelsSearchLoadingEventTracking
                {
                    SearchParameters = searchParameters,
                    LocationDescriptionService = locationDescriptionService,
                    SearchLaunchPoint = launchParametersService.SearchLaunchPoint
                };

                IHotelSearchResponseInfo hotelSearchResponseInfo;
                // Coordinates choose the geo provider; both providers get the current paging
                // token, which is null on a new search.
                if (searchParameters.GeoCoordinatesForSearch != null)
                {
                    eventTracking.ProviderType = geoSearchProvider.ProviderType;
                    hotelSearchResponseInfo = geoSearchProvider.SearchByCoordinate(
                        searchParameters,
                        nextResultReferenceInfo,
                        token);
                }
                else
                {
                    eventTracking.ProviderType = hotelSearchProvider.ProviderType;
                    hotelSearchResponseInfo = hotelSearchProvider.SearchHotels(
                        searchParameters,
                        nextResultReferenceInfo,
                        token);
                }

                if (firstSearchResponse == null)
                {
                    firstSearchResponse = hotelSearchResponseInfo;
                }

                var places = hotelSearchResponseInfo?.SimilarNamedPlaces;
                hotels = hotelSearchResponseInfo?.Hotels;

                // Every page of one call is tracked with the same LoadMore value, so a new search
                // that skips empty pages still reports false.
                eventTracking.LoadMore = !newSearch;
                eventTracking.LoadedHotelsAmount = hotels?.Count ?? 0;
                eventTracking.RateAccessCodes = hotelSearchResponseInfo?.RateAccessCodes;
                statisticTrackingService.TrackEvent(eventTracking, hotelSearchResponseInfo?.ErrorMessages);

                // This return happens before the paging token is updated, so the previous token
                // stays in place.
                if (places != null && places.Any())
                {
                    return new HotelSearchResult
                    {
                        SimilarPlaces = places,
                        Hotels = null,
                        IsNewSearch = newSearch,
                        RateAccessCodesWithHotels = null,
                        RateAccessCodesWithoutHotels = null
                    };
                }

                nextResultReferenceInfo = hotelSearchResponseInfo?.NextResultReferenceInfo;
                hotelsReceived = hotels != null && hotels.Any();
                // Codes are merged without case, so "abc" then "ABC" are kept once, and each goes
                // to the list matching whether its page had hotels.
                if (hotelSearchResponseInfo?.RateAccessCodes?.Any() == true)
                {
                    if (hotelsReceived)
                    {
                        ratesWithHotelsAccessCodes = ratesWithHotelsAccessCodes
                            .Union(hotelSearchResponseInfo.RateAccessCodes, StringComparer.InvariantCultureIgnoreCase).ToList();
                    }
                    else
                    {
                        ratesWithoutHotelsAccessCodes = ratesWithoutHotelsAccessCodes
                            .Union(hotelSearchResponseInfo.RateAccessCodes, StringComparer.InvariantCultureIgnoreCase).ToList();
                    }
                }

                if (!hotelsReceived)
                {
                    // With provider "1P" an empty page ends the call at once: error messages
                    // throw, otherwise a result with null hotels is returned, without trying
                    // further pages.
                    if (searchParameters.GdsProvider == "1P")
                    {
                        if (hotelSearchResponseInfo?.ErrorMessages?.Any() == true)
                        {
                            throw new HotelsNotFoundException(hotelSearchResponseInfo.ErrorMessages);
                        }

                        return new HotelSearchResult
                        {
                            Hotels = null,
                            SimilarPlaces = null,
                            IsNewSearch = newSearch,
                            RateAccessCodesWithHotels = null,
                            RateAccessCodesWithoutHotels = null
                        };
                    }

                    // Other providers throw only when no next page remains; otherwise the loop
                    // asks for the next page with the new token.
                    if (nextResultReferenceInfo == null)
                    {
                        throw new HotelsNotFoundException(hotelSearchResponseInfo?.ErrorMessages)
                        {
                            HasSimilarPlaces = additionalAddressParams?.IsSimilarNamesSearch == true
                        };
                    }
                }
            } while (!hotelsReceived && nextResultReferenceInfo != null);

            // Hotels holds only the last fetched page, the first one that had hotels; earlier
            // empty pages contribute only rate access codes.
            var searchResult = new HotelSearchResult
            {
                Hotels = hotels,
                SimilarPlaces = null,
                IsNewSearch = newSearch,
                RateAccessCodesWithHotels = ratesWithHotelsAccessCodes,
                RateAccessCodesWithoutHotels = ratesWithoutHotelsAccessCodes
            };

            searchResult.TravelScreenPreferenceType = firstSearchResponse?.TravelScreenPreferenceType;
            searchResult.AdvertisingHeadlines = firstSearchResponse?.AdvertisingHeadlines?.ToList();

            return searchResult;
        }
    }
}
