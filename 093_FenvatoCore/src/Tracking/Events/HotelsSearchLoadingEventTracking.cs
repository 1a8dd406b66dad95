/*
 * Builds one telemetry record for a hotel search. Dimensions describe the search from
 * SearchParameters plus caller-set fields such as launch point, rate access codes and the
 * load-more flag. Measurements carry the stopwatch time and LoadedHotelsAmount. Duration counts
 * from construction or the last Restart, so a reused instance reports time since whichever came
 * later.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Tracking.Measurements;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class HotelsSearchLoadingEventTracking : IEventTracking
    {
        public HotelsSearchLoadingEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
        }

        public string EventName => "Hotels Search";

        public Stopwatch WatchTimer { get; }

        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public int LoadedHotelsAmount { get; set; }

        public ILocationDescriptionService LocationDescriptionService { get; set; }

        public SearchLaunchPoint SearchLaunchPoint { get; set; }

        public List<string> RateAccessCodes { get; set; }

        public bool LoadMore { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            var sp = SearchParameters;

            string searchAddress = null;
            IGeoCoordinates coordinates = null;
            // Address and coordinates are captured only for map-field and coordinate searches;
            // otherwise both stay null.
            if (sp.SearchType == SearchTypes.ByMapLocationField || sp.SearchType == SearchTypes.ByCoordinates)
            {
                searchAddress = sp.HotelAddressParameters?.AddressLine;
                coordinates = LocationDescriptionService?.SearchCoordinates;
            }

            // Materialized once, so Any and Distinct below work on the same array instead of
            // enumerating the source again.
            var trackedErrorsArary = errorMessages?.ToArray();

            // Errors are null for null or empty input, else distinct messages one per line; rate
            // access codes are joined with a bare comma, unlike the ", " used for chain codes.
            var dim = new HotelsSearchDimentions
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
                TrackedErrors = errorMessages != null && trackedErrorsArary.Any() ? string.Join(System.Environment.NewLine, trackedErrorsArary.Distinct()) : null,
                SearchLaunchPoint = SearchLaunchPoint.ToString(),
                SearchAddress = searchAddress,
                SearchCoordinates = coordinates != null ? coordinates.ToString() : null,
                RateAccessCodes = RateAccessCodes != null && RateAccessCodes.Any() ? string.Join(",", RateAccessCodes) : null,
                LoadMore = LoadMore,
            };

            // A null HotelAddressParameters counts as false; like IsModifiedSearch below, this
            // flag is only ever assigned true and is otherwise left at the dimensions object's own
            // default.
            if (sp.HotelAddressParameters?.IsSimilarNamesSearch ?? false)
            {
                dim.IsSimilarNamesSearch = true;
            }

            if (sp.AreModified)
            {
                dim.IsModifiedSearch = true;
            }

            // Elapsed milliseconds are read at generation time, so calling this later yields a
            // larger duration.
            var measurements = new HotelSearchMeasurements
            {
                Duration = WatchTimer.ElapsedMilliseconds,
                LoadedHotelsAmount = LoadedHotelsAmount,
            };

            return new DynamicTelemetryData(dim, measurements);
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
