using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Request;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.SharedServices.Common;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// A flight shopping request built only through the static Create methods, holding either
    /// generic search segments or specific segments, never both, plus passengers and optional
    /// modifiers. Collection limits are enforced on every add.
    /// </summary>
    public class AirShopRequest : BaseRequest
    {
        #region Private Field Members
        /// <summary>
        /// Used to return flight results to consumers in a representation that is most similar to how raw data was returned from the host
        /// </summary>
        private bool _solutionResult;
        /// <summary>
        /// The cap on points of sale, used by both AddPointOfSale overloads.
        /// </summary>
        private const int _maximumPointOfSales = 5;
        private ReadOnlyCollection<PassengerRequest> _readOnlyPassengers;
        private List<PassengerRequest> _underlyingPassengers;
        private ReadOnlyCollection<PointOfSale> _readOnlyPointOfSales;
        private List<PointOfSale> _underlyingPointOfSales;
        private ReadOnlyCollection<SearchAirSegment> _readOnlySearchAirSegments;
        private List<SearchAirSegment> _underlyingSearchAirSegments;
        private ReadOnlyCollection<SpecificAirSegmentRequest> _readOnlySpecificAirSegments;
        private List<SpecificAirSegmentRequest> _underlyingSpecificAirSegments;

        #endregion

        #region Underlying Property Members
        /// <summary>
        /// Each private Underlying property goes through the helper before returning the list, so
        /// the list and its read-only view are set up on first use whichever of the two is touched
        /// first.
        /// </summary>
        private List<PassengerRequest> UnderlyingPassengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPassengers, ref _readOnlyPassengers);
                return _underlyingPassengers;
            }
        }

        private List<PointOfSale> UnderlyingPointOfSales
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPointOfSales, ref _readOnlyPointOfSales);
                return _underlyingPointOfSales;
            }
        }

        private List<SearchAirSegment> UnderlyingSearchAirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSearchAirSegments, ref _readOnlySearchAirSegments);
                return _underlyingSearchAirSegments;
            }
        }

        private List<SpecificAirSegmentRequest> UnderlyingSpecificAirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSpecificAirSegments, ref _readOnlySpecificAirSegments);
                return _underlyingSpecificAirSegments;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Search segments take precedence: when searchAirSegments is not null, specificAirSegments
        /// is ignored even if it was also supplied. When both are null, PopulateSpecificAirSegments
        /// reads Count on null.
        /// </summary>
        private AirShopRequest(Collection<SearchAirSegment> searchAirSegments,
                               Collection<SpecificAirSegmentRequest> specificAirSegments,
                               Collection<PassengerRequest> passengers,
                               AirExchangeModifier exchangeModifier,
                               AirPricingModifier pricingModifier,
                               AirSearchModifier searchModifier)
        {
            // Only the collection chosen here is filled; the other segment list stays empty unless
            // an Add method fills it later.
            if (searchAirSegments != null)
            {
                PopulateSearchAirSegments(this, searchAirSegments);
            }
            else
            {
                PopulateSpecificAirSegments(this, specificAirSegments);
            }

            // Passengers are filled after the segments, so a bad segment collection throws before
            // passengers are looked at. Passing by ref lets a null argument be swapped for the
            // default one-adult collection.
            PopulatePassengers(this, ref passengers);

            // The modifiers are stored as given and may be null; the basic Create methods always
            // pass null for all three.
            ExchangeModifier = exchangeModifier;
            PricingModifier = pricingModifier;
            SearchModifier = searchModifier;
        }

        #endregion

        #region Read-Only Properties

        /// <summary>
        /// Gets a flag indicating whether or not to return flight results to consumers in a representation that is most similar to how raw data was returned from the host
        /// </summary>
        public bool SolutionResult { get { return _solutionResult; } }

        /// <summary>
        /// Required - Provides specific passenger information.
        /// </summary>
        public ReadOnlyCollection<PassengerRequest> Passengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPassengers, ref _readOnlyPassengers);
                return _readOnlyPassengers;
            }
        }
        
        /// <summary>
        /// Optional - Provides point of sale information.
        /// </summary>
        public ReadOnlyCollection<PointOfSale> PointOfSales
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPointOfSales, ref _readOnlyPointOfSales);
                return _readOnlyPointOfSales;
            }
        }
        
        /// <summary>
        /// Required for a basic search request - Provides generic flight information, where it is relevant.
        /// </summary>
        public ReadOnlyCollection<SearchAirSegment> SearchAirSegments 
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSearchAirSegments, ref _readOnlySearchAirSegments);
                return _readOnlySearchAirSegments;
            }
        }
        
        /// <summary>
        /// Required for a specific search request  - Provides specific flight information.
        /// </summary>
        public ReadOnlyCollection<SpecificAirSegmentRequest> SpecificAirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSpecificAirSegments, ref _readOnlySpecificAirSegments);
                return _readOnlySpecificAirSegments;
            }
        }
        
        /// <summary>
        /// Provides ability for fare calculation only and Exchange Fare calculation only
        /// </summary>
        public AirExchangeModifier ExchangeModifier { get; private set; }
        
        /// <summary>
        /// Provides specific air pricing parameters to use.
        /// </summary>
        public AirPricingModifier PricingModifier { get; private set; }
        
        /// <summary>
        /// Provides ability to change search parameters to look in a different GDS.
        /// </summary>
        public AirSearchModifier SearchModifier { get; private set; }

        /// <summary>
        /// Optional - Provider Type for Searching Shells
        /// </summary>
        public ProviderType Provider { get; set; }

        #endregion

        #region Static Population Methods

        /// <summary>
        /// Fills passengers during construction and throws ArgumentException instead of returning
        /// the message, because a constructor has no way to hand back a validation string. A null
        /// collection becomes one default adult, but an empty one is rejected.
        /// </summary>
        private static void PopulatePassengers(AirShopRequest request, ref Collection<PassengerRequest> passengers)
        {
            HandleDefaultPassengerCollection(ref passengers);

            string errorMessage = passengers.Count == 0 ? "Cannot create AirShopRequest with an empty collection of PassengerRequest objects." : string.Empty;
            if (string.IsNullOrEmpty(errorMessage))
            {
                // An extra count of 0 checks the incoming collection's own size against the limit
                // of 18, since the request's list is still empty here.
                errorMessage = ValidationHelper.ValidateMaximumInCollection(passengers, string.Empty, "Passenger", 0, 18);
                if (string.IsNullOrEmpty(errorMessage))
                {
                    foreach (PassengerRequest passengerRequest in passengers)
                    {
                        request.UnderlyingPassengers.Add(passengerRequest);
                    }
                }
            }

            // Every failure is gathered into the one message so that a single throw covers both
            // the empty check and the maximum check.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ArgumentException(errorMessage);
            }
        }

        /// <summary>
        /// Same pattern as passengers, with a limit of 9 generic search segments. There is no null
        /// default here, so the caller must pass a collection.
        /// </summary>
        private static void PopulateSearchAirSegments(AirShopRequest request, Collection<SearchAirSegment> searchAirSegments)
        {
            string errorMessage = searchAirSegments.Count == 0 ? "Cannot create AirShopRequest with an empty collection of SearchAirSegment objects." : string.Empty;
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = ValidationHelper.ValidateMaximumInCollection(searchAirSegments, string.Empty, "SearchAirSegment", 0, 9);
                if (string.IsNullOrEmpty(errorMessage))
                {
                    foreach (SearchAirSegment searchAirSegment in searchAirSegments)
                    {
                        request.UnderlyingSearchAirSegments.Add(searchAirSegment);
                    }
                }
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ArgumentException(errorMessage);
            }
        }

        /// <summary>
        /// Same pattern with a limit of 400 specific segments. The entity name used in the message
        /// is "SpecificSearchAirSegment", matching AddSpecificAirSegment.
        /// </summary>
        private static void PopulateSpecificAirSegments(AirShopRequest request, Collection<SpecificAirSegmentRequest> specificAirSegments)
        {
            string errorMessage = specificAirSegments.Count == 0 ? "Cannot create AirShopRequest with an empty collection of SpecificAirSegmentRequest objects." : string.Empty;
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = ValidationHelper.ValidateMaximumInCollection(specificAirSegments, string.Empty, "SpecificSearchAirSegment", 0, 400);
                if (string.IsNullOrEmpty(errorMessage))
                {
                    foreach (SpecificAirSegmentRequest specificAirSegment in specificAirSegments)
                    {
                        request.UnderlyingSpecificAirSegments.Add(specificAirSegment);
                    }
                }
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                throw new ArgumentException(errorMessage);
            }
        }

        /// <summary>
        /// Only null is replaced; the caller's reference is overwritten, which is why it is passed
        /// by ref.
        /// </summary>
        private static void HandleDefaultPassengerCollection(ref Collection<PassengerRequest> passengers)
        {
            if (passengers == null)
            {
                passengers = new Collection<PassengerRequest> { RetrieveDefaultPassenger() };
            }
        }

        private static PassengerRequest RetrieveDefaultPassenger()
        {
            return new PassengerRequest(PassengerType.Adult);
        }

        #endregion

        #region Add Methods
        
        /// <summary>
        /// Adds a PassengerRequest to Passengers.
        /// </summary>
        /// <param name="passengerRequest">The PassengerRequest to add to Passengers.</param>
        /// <returns>String</returns>
        public string AddPassenger(PassengerRequest passengerRequest)
        {
            Verify.ArgumentIsNotNull("passengerRequest", passengerRequest);

            // An extra count of 1 checks whether one more item fits under 18. When it does not,
            // the message is returned, nothing is added and nothing is thrown. Each Add method in
            // this class follows this pattern.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(UnderlyingPassengers, string.Empty, "Passenger", 1, 18);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingPassengers.Add(passengerRequest);
            }

            return validationResult;
        }

        /// <summary>
        /// Overloaded version of AddPassenger which accepts multiple parameters.
        /// </summary>
        /// <param name="passengers">Collection of passenger objects to add to Passengers.</param>
        /// <returns>String</returns>
        public string AddPassenger(ICollection<PassengerRequest> passengers)
        {
            Verify.ArgumentIsNotNull("passengers", passengers);

            // The whole batch is checked against the limit before anything is added, so the add is
            // all or nothing. For example, 16 held plus 3 incoming goes over 18 and none of the 3
            // are added. Null items inside the batch are not checked.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(UnderlyingPassengers, string.Empty, "PassengerRequest", passengers.Count, 18);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingPassengers.AddRange(passengers);
            }

            return validationResult;
        }
        
        /// <summary>
        /// Adds a PointOfSale to PointOfSales.
        /// </summary>
        /// <param name="pointOfSale">The PointOfSale to add to PointOfSales.</param>
        /// <returns>String</returns>
        public string AddPointOfSale(PointOfSale pointOfSale)
        {
            Verify.ArgumentIsNotNull("pointOfSale", pointOfSale);

            string validationResult = ValidationHelper.ValidateMaximumInCollection(UnderlyingPointOfSales, string.Empty, "PointOfSale", 1, _maximumPointOfSales);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingPointOfSales.Add(pointOfSale);
            }

            return validationResult;
        }

        /// <summary>
        /// Overloaded version of AddPointOfSale which accepts multiple parameters.
        /// </summary>
        /// <param name="pointOfSales">Collection of point of sale objects to add to PointOfSales.</param>
        /// <returns>String</returns>
        public string AddPointOfSale(ICollection<PointOfSale> pointOfSales)
        {
            Verify.ArgumentIsNotNull("pointOfSales", pointOfSales);

            // The batch is checked against _maximumPointOfSales as a whole, so it either all fits
            // or nothing is added.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(UnderlyingPointOfSales, string.Empty, "PointOfSale", pointOfSales.Count, _maximumPointOfSales);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingPointOfSales.AddRange(pointOfSales);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds a SearchAirSegment to SearchAirSegments.
        /// </summary>
        /// <param name="searchAirSegment">The SearchAirSegment to add to SearchAirSegments.</param>
        /// <returns>String</returns>
        public string AddSearchAirSegment(SearchAirSegment searchAirSegment)
        {
            Verify.ArgumentIsNotNull("searchAirSegment", searchAirSegment);

            string validationResult = ValidationHelper.ValidateMaximumInCollection(UnderlyingSearchAirSegments, string.Empty, "SearchAirSegment", 1, 9);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingSearchAirSegments.Add(searchAirSegment);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds a SpecificAirSegmentRequest to SpecificAirSegments.
        /// </summary>
        /// <param name="specificAirSegment">The SpecificAirSegmentRequest to add to SpecificAirSegments.</param>
        /// <returns>String</returns>
        public string AddSpecificAirSegment(SpecificAirSegmentRequest specificAirSegment)
        {
            Verify.ArgumentIsNotNull("specificAirSegment", specificAirSegment);

            string validationResult = ValidationHelper.ValidateMaximumInCollection(UnderlyingSpecificAirSegments, string.Empty, "SpecificSearchAirSegment", 1, 400);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingSpecificAirSegments.Add(specificAirSegment);
            }

            return validationResult;
        }

        #endregion

        #region Create Search Request Methods

        /// <summary>
        /// Creates a Basic Search Request for processing
        /// </summary>
        /// <param name="searchAirSegment">Required - Provides generic flight information, where it is relevant.</param>
        /// <returns>AirShopRequest</returns>
        public static AirShopRequest CreateBasicSearchRequest(SearchAirSegment searchAirSegment)
        {
            Verify.ArgumentIsNotNull("searchAirSegment", searchAirSegment);

            // A single segment is wrapped so it goes through the same collection validation as the
            // collection overloads.
            Collection<SearchAirSegment> searchAirSegments = new Collection<SearchAirSegment> { searchAirSegment };

            return new AirShopRequest(searchAirSegments, null, null, null, null, null);
        }

        /// <summary>
        /// Creates a Basic Search Request for processing
        /// </summary>
        /// <param name="searchAirSegments">Required - Provides generic flight information, where it is relevant.</param>
        /// <returns>AirShopRequest</returns>
        public static AirShopRequest CreateBasicSearchRequest(Collection<SearchAirSegment> searchAirSegments)
        {
            // No null check here, unlike the single-item overloads; a null collection goes to the
            // constructor, which falls through to the specific-segment path.
            return new AirShopRequest(searchAirSegments, null, null, null, null, null);
        }

        /// <summary>
        /// Creates a Basic Search Request for processing
        /// </summary>
        /// <param name="searchAirSegments">Required - Provides generic flight information, where it is relevant.</param>
        /// <param name="passengers">Required - Provides specific passenger information.</param>
        /// <returns>AirShopRequest</returns>
        public static AirShopRequest CreateBasicSearchRequest(Collection<SearchAirSegment> searchAirSegments, Collection<PassengerRequest> passengers)
        {
            return new AirShopRequest(searchAirSegments, null, passengers, null, null, null);
        }

        /// <summary>
        /// Creates a Basic Search Request for processing
        /// </summary>
        /// <param name="specificAirSegment">Required - Provides specific flight information.</param>
        /// <returns>AirShopRequest</returns>
        public static AirShopRequest CreateBasicSearchRequest(SpecificAirSegmentRequest specificAirSegment)
        {
            Verify.ArgumentIsNotNull("specificAirSegment", specificAirSegment);

            Collection<SpecificAirSegmentRequest> specificAirSegments = new Collection<SpecificAirSegmentRequest> { specificAirSegment };

            return new AirShopRequest(null, specificAirSegments, null, null, null, null);
        }

        /// <summary>
        /// Creates a Basic Search Request for processing
        /// </summary>
        /// <param name="specificAirSegments">Required - Provides specific flight information.</param>
        /// <returns>AirShopRequest</returns>
        public static AirShopRequest CreateBasicSearchRequest(Collection<SpecificAirSegmentRequest> specificAirSegments)
        {
            // A null collection goes to the constructor, which then reaches
            // PopulateSpecificAirSegments with null.
            return new AirShopRequest(null, specificAirSegments, null, null, null, null);
        }

        /// <summary>
        /// Creates a Basic Search Request for processing
        /// </summary>
        /// <param name="specificAirSegments">Required - Provides specific flight information.</param>
        /// <param name="passengers">Required - Provides specific passenger information.</param>
        /// <returns>AirShopRequest</returns>
        public static AirShopRequest CreateBasicSearchRequest(Collection<SpecificAirSegmentRequest> specificAirSegments, Collection<PassengerRequest> passengers)
        {
            return new AirShopRequest(null, specificAirSegments, passengers, null, null, null);
        }

        /// <summary>
        /// Creates a detailed search request for processing
        /// </summary>
        /// <param name="searchAirSegments">Required - Provides generic flight information, where it is relevant.</param>
        /// <param name="passengers">Required - Provides specific passenger information.</param>
        /// <param name="exchangeModifier">Provides ability for fare calculation only and Exchange Fare calculation only </param>
        /// <param name="pricingModifier">Provides specific air pricing parameters to use.</param>
        /// <param name="searchModifier">Provides ability to change search parameters to look in a different GDS.</param>
        /// <returns>AirShopRequest</returns>
        public static AirShopRequest CreateDetailedSearchRequest(Collection<SearchAirSegment> searchAirSegments, Collection<PassengerRequest> passengers, AirExchangeModifier exchangeModifier, AirPricingModifier pricingModifier, AirSearchModifier searchModifier)
        {
            // The explicit check matters because a null search collection would otherwise be sent
            // silently to the specific-segment path.
            Verify.ArgumentIsNotNull("searchAirSegments", searchAirSegments);

            return new AirShopRequest(searchAirSegments, null, passengers, exchangeModifier, pricingModifier, searchModifier);
        }

        /// <summary>
        /// Creates a detailed search request for processing
        /// </summary>
        /// <param name="specificAirSegments">Required - Provides specific flight information.</param>
        /// <param name="passengers">Required - Provides specific passenger information.</param>
        /// <param name="exchangeModifier">Provides ability for fare calculation only and Exchange Fare calculation only </param>
        /// <param name="pricingModifier">Provides specific air pricing parameters to use.</param>
        /// <param name="searchModifier">Provides ability to change search parameters to look in a different GDS.</param>
        /// <returns>AirShopRequest</returns>
        public static AirShopRequest CreateDetailedSearchRequest(Collection<SpecificAirSegmentRequest> specificAirSegments, Collection<PassengerRequest> passengers, AirExchangeModifier exchangeModifier, AirPricingModifier pricingModifier, AirSearchModifier searchModifier)
        {
            Verify.ArgumentIsNotNull("specificAirSegments", specificAirSegments);

            return new AirShopRequest(null, specificAirSegments, passengers, exchangeModifier, pricingModifier, searchModifier);
        }

        #endregion

    }
}
