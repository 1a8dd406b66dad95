/*
 * Models one air segment of a shop request: one or more destination locations, one or more origin
 * locations, one or more search times, and an optional modifier. Instances come only from the
 * static Create factories, which all end in a private constructor that checks each input
 * collection, copies it into private lists, and throws ArgumentException on the first problem.
 * After construction, the Add methods grow the same lists but return a message instead of
 * throwing, with an empty string meaning success. Both paths keep the same rules: at most 400
 * locations per side, at most 400 times, and the times must be all arrivals or all departures.
 */
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    public class SearchAirSegment
    {
        #region Private Fields

        /// <summary>
        /// Each collection is kept as a pair: a private List that this class changes and a
        /// ReadOnlyCollection handed to callers. Every use passes both fields of a pair to the
        /// helper together.
        /// </summary>
        private ReadOnlyCollection<SearchTime> _readOnlySearchTimes;
        private List<SearchTime> _underlyingSearchTimes;
        private ReadOnlyCollection<SearchLocation> _readOnlyOriginLocations;
        private List<SearchLocation> _underlyingOriginLocations;
        private ReadOnlyCollection<SearchLocation> _readOnlyDestinationLocations;
        private List<SearchLocation> _underlyingDestinationLocations;

        // Conveniently hide away the related collections as we want as we don't
        // want the Consuming Application to have/need visibility into those objects.
        private List<SearchTime> UnderlyingSearchTimes
        {
            get
            {
                // The helper gets both fields by ref, so whatever it assigns is what this getter
                // returns. All internal changes go through these private getters, not the raw
                // fields.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSearchTimes, ref _readOnlySearchTimes);
                return _underlyingSearchTimes;
            }
        }

        private List<SearchLocation> UnderlyingOriginLocations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOriginLocations, ref _readOnlyOriginLocations);
                return _underlyingOriginLocations;
            }
        }

        private List<SearchLocation> UnderlyingDestinationLocations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDestinationLocations, ref _readOnlyDestinationLocations);
                return _underlyingDestinationLocations;
            }
        }

        #endregion Private Fields

        #region Public Properties

        // The Segment will populate the three primary internal lists if needed.
        public ReadOnlyCollection<SearchTime> SearchTimes
        {
            get
            {
                // Makes the same helper call with the same field pair as UnderlyingSearchTimes.
                // Callers read the times filled by the constructor and AddSearchTime, but
                // ReadOnlyCollection gives them no way to add or remove.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSearchTimes, ref _readOnlySearchTimes);
                return _readOnlySearchTimes;
            }
        }

        public ReadOnlyCollection<SearchLocation> OriginLocations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOriginLocations, ref _readOnlyOriginLocations);
                return _readOnlyOriginLocations;
            }
        }

        public ReadOnlyCollection<SearchLocation> DestinationLocations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDestinationLocations, ref _readOnlyDestinationLocations);
                return _readOnlyDestinationLocations;
            }
        }

        // Convenience Property to determine whether this instance's
        // SearchTimes collection contains Arrival/Departure times.
        public bool? SearchTimesAreForArrival
        {
            get
            {
                // Stays null when there are no search times, so callers can tell an empty segment
                // apart from a departure search, which gives false.
                bool? returnValue = null;

                if (SearchTimes.Count > 0)
                {
                    // Checking only the first element is enough because construction and
                    // AddSearchTime both reject mixing arrivals with departures; for example,
                    // three departures give false.
                    returnValue = SearchTimes[0].IsArrival;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Optional and settable at any time. The basic factories and the three-collection
        /// CreateDetailedRequest leave it null, and nothing here validates it.
        /// </summary>
        public AirSegmentSearchModifier AirSegmentSearchModifier { get; set; }

        #endregion Public Properties

        #region Public Methods

        // Add special methods to build up this objects collections and/or modifiers.

        public string AddDestinationLocation(SearchLocation destinationLocation)
        {
            // Returns a message instead of throwing. The count check passes 1 as the number being
            // added, so with 399 destinations the add succeeds (399 + 1 = 400). With 400 it
            // returns the limit message and leaves the list unchanged.
            string returnValue = ValidateMaximumSearchLocations(UnderlyingDestinationLocations, 1);

            if (string.IsNullOrEmpty(returnValue))
            {
                UnderlyingDestinationLocations.Add(destinationLocation);
            }

            return returnValue;
        }

        /// <summary>
        /// Same rule as AddDestinationLocation, applied to the origin list. The two sides are
        /// counted separately, so each may hold up to 400.
        /// </summary>
        public string AddOriginLocation(SearchLocation originLocation)
        {
            string returnValue = ValidateMaximumSearchLocations(UnderlyingOriginLocations, 1);

            if (string.IsNullOrEmpty(returnValue))
            {
                UnderlyingOriginLocations.Add(originLocation);
            }

            return returnValue;
        }

        public string AddSearchTime(SearchTime searchTime)
        {
            // The count limit is checked before the arrival/departure check, so a full list
            // reports the limit message even when the new time's type also conflicts.
            string returnValue = ValidateMaximumSearchTimes(UnderlyingSearchTimes, 1);

            if (string.IsNullOrEmpty(returnValue))
            {
                // Runs against the current list. On an empty list nothing opposes the new time, so
                // the first time added decides whether the segment holds arrivals or departures.
                returnValue = ValidateForSearchTimeType(searchTime, UnderlyingSearchTimes);

                if (string.IsNullOrEmpty(returnValue))
                {
                    UnderlyingSearchTimes.Add(searchTime);
                }
            }

            return returnValue;
        }

        // These CreateXXXRequest method proved an alternate mechanism to create a fully populated instance...not that the client couldn't simply
        // construct the instance and then call the corresponding Add(X) methods to achiece equal functionality.  This approach just gives the client a 
        // slightly alternate programing model to work with.
        public static SearchAirSegment CreateBasicRequest(string destinationCityOrAirportCode, bool isArrival, string originCityOrAirportCode, System.DateTime preferredTime)
        {
            // Both codes are checked before any object is built. Each code then becomes a single
            // location, and isArrival picks whether preferredTime becomes an arrival or a
            // departure time.
            Verify.ArgumentIsNotNullOrEmpty("destinationCityOrAirportCode", destinationCityOrAirportCode);
            Verify.ArgumentIsNotNullOrEmpty("originCityOrAirportCode", originCityOrAirportCode);

            var destinationLocation = SearchLocation.CreateCityOrAirport(destinationCityOrAirportCode, false);
            var originLocation = SearchLocation.CreateCityOrAirport(originCityOrAirportCode, false);
            SearchTime searchTime = null;

            if (isArrival)
            {
                searchTime = SearchTime.CreateArrival(preferredTime);
            }
            else
            {
                searchTime = SearchTime.CreateDeparture(preferredTime);
            }

            // Delegates so that both basic factories share the one-item collection building and
            // the constructor's checks.
            return CreateBasicRequest(destinationLocation, originLocation, searchTime);
        }

        /// <summary>
        ///     Return the most basic form of a valid request.  No Shop information (other
        ///     than the most basic information) is provided.  No Modifier information is
        ///     provided.
        /// </summary>
        public static SearchAirSegment CreateBasicRequest(SearchLocation destinationLocation, SearchLocation originLocation, SearchTime searchTime)
        {
            Verify.ArgumentIsNotNull("destinationLocation", destinationLocation);
            Verify.ArgumentIsNotNull("originLocation", originLocation);
            Verify.ArgumentIsNotNull("searchTime", searchTime);

            // Each argument goes into its own one-item collection. That always meets the
            // constructor's minimum of one and maximum of 400, and a single time cannot conflict
            // with itself.
            var destinationLocations = new Collection<SearchLocation>();
            destinationLocations.Add(destinationLocation);
            var originLocations = new Collection<SearchLocation>();
            originLocations.Add(originLocation);
            var searchTimes = new Collection<SearchTime>();
            searchTimes.Add(searchTime);

            // We are constructing an instance of the SearchAirSegmentRequest that has the absolute minimum information populated.
            var returnValue = new SearchAirSegment(destinationLocations, originLocations, searchTimes, null);

            // The returned segment has a null modifier; set AirSegmentSearchModifier afterwards if
            // one is needed.
            return returnValue;
        }

        /// <summary>
        ///     Return a fully populatd SearchAirSegmentRequest object with the collections supplied.  This
        ///     method can be used when the client application already has the actual collections.
        /// </summary>
        /// <remarks>
        ///     Each of the three collections must contain at least one item.
        /// </remarks>
        public static SearchAirSegment CreateDetailedRequest(Collection<SearchLocation> destinationLocations, Collection<SearchLocation> originLocations, Collection<SearchTime> searchTimes)
        {
            // Only null is checked here. Empty collections, more than 400 items, or mixed arrival
            // and departure times are caught by the constructor, which throws ArgumentException.
            Verify.ArgumentIsNotNull("destinationLocations", destinationLocations);
            Verify.ArgumentIsNotNull("originLocations", originLocations);
            Verify.ArgumentIsNotNull("searchTimes", searchTimes);

            // The items are copied into the segment's own lists, so later additions to the
            // caller's collections do not reach the segment.
            var returnValue = new SearchAirSegment(destinationLocations, originLocations, searchTimes, null);

            return returnValue;
        }

        /// <summary>
        ///     Return a fully populatd SearchAirSegmentRequest object with the collections supplied and the
        ///     modifiers supplied.  This method can be used when the client application already has the actual
        ///     collections and modifier objects.
        /// </summary>
        /// <remarks>
        ///     Each of the three collections must contain at least one item.
        /// </remarks>
        public static SearchAirSegment CreateDetailedRequest(Collection<SearchLocation> destinationLocations, Collection<SearchLocation> originLocations,
                                                                                Collection<SearchTime> searchTimes, AirSegmentSearchModifier airSegmentSearchModifier)
        {
            // Same checks as the three-collection overload. The modifier is stored as given,
            // including null.
            Verify.ArgumentIsNotNull("destinationLocations", destinationLocations);
            Verify.ArgumentIsNotNull("originLocations", originLocations);
            Verify.ArgumentIsNotNull("searchTimes", searchTimes);

            var returnValue = new SearchAirSegment(destinationLocations, originLocations, searchTimes, airSegmentSearchModifier);

            return returnValue;
        }

        /// <summary>
        ///     Construct a valid SearchAirSegment object..
        /// </summary>
        /// <param name="destinationLocations">Minimum Required: 1 item/Maximum: 400 items</param>
        /// <param name="originLocations">Minimum Required: 1 item/Maximum: 400 items</param>
        /// <param name="searchTimes">Minimum Required: 1 item/Maximum: 400 items AND must be all Arrivals or all Departures</param>
        /// <param name="airSegmentSearchModifier">Minimum Required: NONE/Maximum: ONE</param>
        private SearchAirSegment(Collection<SearchLocation> destinationLocations, Collection<SearchLocation> originLocations,
                                                            Collection<SearchTime> searchTimes, AirSegmentSearchModifier airSegmentSearchModifier)
        {
            // Destinations are checked first, then origins, then times. The first failure throws
            // out of the constructor, so the caller never receives a partly filled segment, and
            // the order only decides which error is reported.
            ValidateAndPopulateDestinationLocations(this, destinationLocations);
            ValidateAndPopulateOriginLocations(this, originLocations);
            ValidateAndPopulateSearchTimes(this, searchTimes);

            AirSegmentSearchModifier = airSegmentSearchModifier;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Returns an empty string when Count + numberAdding stays within 400, otherwise a message
        /// naming the limit. numberAdding is 1 for single adds and 0 when checking a whole incoming
        /// collection, so a 400-item collection passes and a 401-item one fails.
        /// </summary>
        private static string ValidateMaximumSearchLocations(ICollection<SearchLocation> searchLocations, int numberAdding)
        {
            const int MAXIMUM_ORIGIN_AND_DESTINATION_LOCATIONS_COUNT = 400;

            string returnValue = string.Empty;
            if (((searchLocations.Count + numberAdding) > MAXIMUM_ORIGIN_AND_DESTINATION_LOCATIONS_COUNT))
            {
                returnValue =
                    string.Format(
                        "The Air Shop Shared Service will only accept up to '{0}' Origin or Destination Locations in an Air Shop request.",
                        MAXIMUM_ORIGIN_AND_DESTINATION_LOCATIONS_COUNT.ToString());
            }

            return returnValue;
        }

        /// <summary>
        /// Same rule and the same limit of 400 as ValidateMaximumSearchLocations, applied to search
        /// times.
        /// </summary>
        private static string ValidateMaximumSearchTimes(ICollection<SearchTime> searchLocations, int numberAdding)
        {
            const int MAXIMUM_ARRIVAL_AND_DEPARTURE_TIMES_COUNT = 400;

            string returnValue = string.Empty;
            if (((searchLocations.Count + numberAdding) > MAXIMUM_ARRIVAL_AND_DEPARTURE_TIMES_COUNT))
            {
                returnValue =
                    string.Format(
                        "The Air Shop Shared Service will only accept up to '{0}' Arrival or Departure Times in an Air Shop request.",
                        MAXIMUM_ARRIVAL_AND_DEPARTURE_TIMES_COUNT.ToString());
            }

            return returnValue;
        }

        private static string ValidateForSearchTimeType(SearchTime searchTime, List<SearchTime> searchTimes)
        {
            // Passes the negation of the new time's IsArrival, so it collects the existing times
            // of the other kind. For example, adding an arrival to two departures finds two and
            // returns the error; adding a departure finds none.
            var opposingSearchTimes = GetSearchTimes(searchTimes, (searchTime.IsArrival == false));

            const string ARRIVAL_DEPARTURE_TYPE_ERROR =
                @"Cannot add the given Search Time because the existing collection already contains members of the opposing time (i.e. adding an Arrival into a collection of Departures or vice versa.)";

            string returnValue = string.Empty;
            if (opposingSearchTimes.Count > 0)
            {
                returnValue = ARRIVAL_DEPARTURE_TYPE_ERROR;
            }

            return returnValue;
        }

        /// <summary>
        /// Needs a non-empty collection because it reads element 0; ValidateAndPopulateSearchTimes
        /// calls it only after its own empty check. Success comes back as null instead of an empty
        /// string, and callers treat both the same through IsNullOrEmpty.
        /// </summary>
        private static string ValidateSearchTimes(Collection<SearchTime> searchTimes)
        {
            string returnValue = null;
            // The first time's kind is the reference, and the counts match only if every time
            // shares it. For example, an arrival first followed by one more arrival and one
            // departure gives 2 against 3, which yields the error.
            var arrivalSearchTimes = GetSearchTimes(searchTimes, searchTimes[0].IsArrival);

            if (arrivalSearchTimes.Count != searchTimes.Count)
            {
                const string ARRIVAL_DEPARTURE_TYPE_ERROR =
                    @"The given collection of SearchTimes contains both Arrival and Departure times, which is not valid for the Air Shop Shared Service.";

                returnValue = ARRIVAL_DEPARTURE_TYPE_ERROR;
            }

            return returnValue;
        }

        /// <summary>
        /// Retrieve the sub-set of the searchTimes collection which matches that of the isArrival parameter.
        /// </summary>
        private static List<SearchTime> GetSearchTimes(ICollection<SearchTime> searchTimes, bool isArrival)
        {
            // Builds a new list on every call, so callers can count it without touching the
            // source. An empty source gives an empty list.
            var returnValue = (from searchTime in searchTimes.Cast<SearchTime>()
                               where (searchTime.IsArrival == isArrival)
                               select searchTime).ToList();

            return returnValue;
        }

        private static void ValidateAndPopulateDestinationLocations(SearchAirSegment request, Collection<SearchLocation> searchLocations)
        {
            // The errors are chained in one string: each later check runs only while the message
            // is still empty, and the single throw at the end reports whichever check failed
            // first.
            string errorMessage = (searchLocations.Count == 0) ? "Cannot create SearchAirSegmentRequest with an empty collection of SearchLocation objects for the Destination(s)." : string.Empty;
            if (string.IsNullOrEmpty(errorMessage))
            {
                // Passes 0 as the number being added because the incoming collection is the whole
                // prospective content, so exactly 400 items are allowed.
                errorMessage = ValidateMaximumSearchLocations(searchLocations, 0);
                if (string.IsNullOrEmpty(errorMessage))
                {
                    foreach (SearchLocation destinationLocation in searchLocations)
                    {
                        request.UnderlyingDestinationLocations.Add(destinationLocation);
                    }
                }
            }

            // Turns any message into an ArgumentException, unlike the Add methods, which return
            // the message to the caller.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new System.ArgumentException(errorMessage);
            }
        }

        /// <summary>
        /// Mirrors ValidateAndPopulateDestinationLocations for the origin side, with its own
        /// empty-collection message and the same 400 limit.
        /// </summary>
        private static void ValidateAndPopulateOriginLocations(SearchAirSegment request, Collection<SearchLocation> searchLocations)
        {
            string errorMessage = (searchLocations.Count == 0) ? "Cannot create SearchAirSegmentRequest with an empty collection of SearchLocation objects for the Origin(s)." : string.Empty;
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = ValidateMaximumSearchLocations(searchLocations, 0);
                if (string.IsNullOrEmpty(errorMessage))
                {
                    foreach (SearchLocation originLocation in searchLocations)
                    {
                        request.UnderlyingOriginLocations.Add(originLocation);
                    }
                }
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new System.ArgumentException(errorMessage);
            }
        }

        /// <summary>
        /// Runs three checks in order: non-empty, at most 400, and a single kind of time. It copies
        /// the times only when all three pass. The empty check must come first because
        /// ValidateSearchTimes reads the first element.
        /// </summary>
        private static void ValidateAndPopulateSearchTimes(SearchAirSegment request, Collection<SearchTime> searchTimes)
        {
            string errorMessage = (searchTimes.Count == 0) ? "Cannot create SearchAirSegmentRequest with an empty collection of SearchTime objects." : string.Empty;
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = ValidateMaximumSearchTimes(searchTimes, 0);
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = ValidateSearchTimes(searchTimes);
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        foreach (SearchTime searchTime in searchTimes)
                        {
                            request.UnderlyingSearchTimes.Add(searchTime);
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new System.ArgumentException(errorMessage);
            }
        }

        #endregion Private Methods
    }
}
