/*
 * Builds a single telemetry record for an advertisement click from the current search parameters,
 * the provider type and the clicked advertisement's id. The stopwatch starts on construction and
 * Restart resets it, but GenerateTrackingObject reports only dimensions and no duration.
 * SearchParameters must be set before generating, while LocationDescriptionService may stay null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class AdvertisementClickEventTracking : IEventTracking
    {
        public AdvertisementClickEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
        }

        public string EventName => "Advertisement Click";

        public Stopwatch WatchTimer { get; }

        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public string AdvertisementId { get; set; }

        public ILocationDescriptionService LocationDescriptionService { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            var sp = SearchParameters;

            string searchAddress = null;
            IGeoCoordinates coordinates = null;
            // Address and coordinates are captured only for map-field and coordinate searches; for
            // any other search type both dimensions stay null, even when the search has an
            // address.
            if (sp.SearchType == SearchTypes.ByMapLocationField || sp.SearchType == SearchTypes.ByCoordinates)
            {
                searchAddress = sp.HotelAddressParameters?.AddressLine;
                coordinates = LocationDescriptionService?.SearchCoordinates;
            }

            // Yields true when the flag is set and null otherwise, never false, so a cleared flag
            // and a missing HotelAddressParameters look the same in telemetry.
            var isSimilarNamesSearch = sp.HotelAddressParameters != null && sp.HotelAddressParameters.IsSimilarNamesSearch
                ? (bool?)sp.HotelAddressParameters.IsSimilarNamesSearch
                : null;

            // Empty code or error lists become null rather than empty text; errors are
            // de-duplicated and joined one per line, so ["A","B","A"] becomes "A", newline, "B".
            var dim = new AdvertisementClickDimentions
            {
                TerminalEntry = string.IsNullOrEmpty(sp.TerminalEntry) ? null : sp.TerminalEntry,
                CheckInDate = sp.CheckinDate,
                CheckOutDate = sp.CheckoutDate,
                AmountOfNights = sp.NumberOfNights,
                SearchCurrency = sp.Currency,
                ProviderType = ProviderType.ToDescriptionString(false, false),
                AdultsAmount = sp.NumberOfAdults,
                ChildrenAmount = sp.NumberOfChildren,
                ChainsSearch = sp.ChainCodesForSearch != null && sp.ChainCodesForSearch.Any() ? string.Join(", ", sp.ChainCodesForSearch) : null,
                TrackedErrors = errorMessages != null && errorMessages.Any() ? string.Join(System.Environment.NewLine, errorMessages.Distinct()) : null,
                SearchType = sp.SearchType.ToString(),
                SearchAddress = searchAddress,
                SearchCoordinates = coordinates != null ? coordinates.ToString() : null,
                IsSimilarNamesSearch = isSimilarNamesSearch,
                AdvertisementId = AdvertisementId,
            };

            return new DynamicTelemetryData(dim);
        }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(IEnumerable<string> errorMessages = null)
        {
            return null;
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }
    }
}
