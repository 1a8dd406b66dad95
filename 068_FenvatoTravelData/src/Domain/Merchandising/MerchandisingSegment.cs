namespace Fenvato.TravelData.Domain.Merchandising
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Domain.Enumerations;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// This entity represents the merchandising segment of the flight.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Design",
        "CA1062:Validate arguments of public methods",
        Justification = "The parameter legality checks are done inside the constructor.")]
    public class MerchandisingSegment
    {
        /// <summary>
        /// Maximum number of object in a collection allowed.
        /// </summary>
        private const int _maxInCollections = 16;

        /// <summary>
        /// Backing field for the unmodifiable passenger reference collection.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyPassengerReferences;

        /// <summary>
        /// Backing field for the passenger reference collection.
        /// </summary>
        private List<string> _underlyingPassengerReferences;

        /// <summary>
        /// Initializes a new instance of the <see cref="MerchandisingSegment"/> class.
        /// </summary>
        /// <param name="arrival">Scheduled arrival time of the Merchandising segment.</param>
        /// <param name="departure">Scheduled departure time of the Merchandising segment.</param>
        /// <param name="originCityOrAirportCode">Scheduled departure location code of the Merchandising segment.</param>
        /// <param name="destinationCityOrAirportCode">Scheduled arrival location code of the Merchandising segment.</param>
        /// <param name="flightNumber">Flight number of the Merchandising segment.</param>
        /// <param name="key">Key of the Merchandising segment.</param>
        /// <param name="marketingCabin">Marketing Carrier Cabin of the Merchandising segment.</param>
        /// <param name="marketingCarrierCode">Marketing Carrier Code of the Merchandising segment.</param>
        /// <param name="operatingCarrierCode">Operating Carrier Code of the Merchandising segment.</param>
        /// <param name="passengerReference">Passenger Type Reference of the Merchandising segment.</param>
        public MerchandisingSegment(DateTime arrival, DateTime departure, string originCityOrAirportCode, string destinationCityOrAirportCode, int flightNumber, string key, ClassOfService marketingCabin, string marketingCarrierCode, string operatingCarrierCode, string passengerReference)
        {
            // The key is validated before the other arguments, so a bad key is reported first.
            key = KeyGenerationHelper.ValidateKey(key);
            Verify.ArgumentIsNotNullOrEmpty("originCityOrAirportCode", originCityOrAirportCode);
            Verify.ArgumentIsNotNullOrEmpty("destinationCityOrAirportCode", destinationCityOrAirportCode);
            Verify.ArgumentIsNotNullOrEmpty("marketingCarrierCode", marketingCarrierCode);
            Verify.ArgumentIsNotNullOrEmpty("operatingCarrierCode", operatingCarrierCode);
            Verify.ArgumentIsNotNullOrEmpty("passengerReference", passengerReference);

            // The operating carrier is checked only when the marketing carrier passes, so at most
            // one message is reported, the marketing one first.
            string validationResult = ValidationHelper.ValidateCarrierCode(marketingCarrierCode);
            if (string.IsNullOrEmpty(validationResult))
            {
                validationResult = ValidationHelper.ValidateCarrierCode(operatingCarrierCode);
            }

            if (!string.IsNullOrEmpty(validationResult))
            {
                throw new ArgumentException(validationResult);
            }

            // Arrival and departure are stored as given; their order is not checked, nor are the
            // location codes or flight number beyond presence.
            Arrival = arrival;
            Departure = departure;
            OriginCityOrAirportCode = originCityOrAirportCode;
            DestinationCityOrAirportCode = destinationCityOrAirportCode;
            Key = key;
            FlightNumber = flightNumber;
            MarketingCarrierCabin = marketingCabin;
            MarketingCarrierCode = marketingCarrierCode;
            OperatingCarrierCode = operatingCarrierCode;
            // Constructor adds bypass the 16-entry cap enforced by AddPassengerReference.
            UnderlyingPassengerReferences.Add(passengerReference);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MerchandisingSegment"/> class.
        /// </summary>
        /// <param name="arrival">Scheduled arrival time of the Merchandising segment.</param>
        /// <param name="departure">Scheduled departure time of the Merchandising segment.</param>
        /// <param name="originCityOrAirportCode">Scheduled departure location code of the Merchandising segment.</param>
        /// <param name="destinationCityOrAirportCode">Scheduled arrival location code of the Merchandising segment.</param>
        /// <param name="flightNumber">Flight number of the Merchandising segment.</param>
        /// <param name="key">Key of the Merchandising segment.</param>
        /// <param name="marketingCabin">Marketing Carrier Cabin of the Merchandising segment.</param>
        /// <param name="marketingCarrierCode">Marketing Carrier Code of the Merchandising segment.</param>
        /// <param name="operatingCarrierCode">Operating Carrier Code of the Merchandising segment.</param>
        /// <param name="passengerReference">Passenger Type Reference of the Merchandising segment.</param>
        public MerchandisingSegment(DateTime arrival, DateTime departure, string originCityOrAirportCode, string destinationCityOrAirportCode, int flightNumber, string key, ClassOfService marketingCabin, string marketingCarrierCode, string operatingCarrierCode, Collection<string> passengerReference)
        {
            key = KeyGenerationHelper.ValidateKey(key);
            Verify.ArgumentIsNotNullOrEmpty("originCityOrAirportCode", originCityOrAirportCode);
            Verify.ArgumentIsNotNullOrEmpty("destinationCityOrAirportCode", destinationCityOrAirportCode);
            Verify.ArgumentIsNotNullOrEmpty("marketingCarrierCode", marketingCarrierCode);
            Verify.ArgumentIsNotNullOrEmpty("operatingCarrierCode", operatingCarrierCode);
            // The reference collection may be empty, and its items are not checked for null or
            // empty.
            Verify.ArgumentIsNotNull("passengerReference", passengerReference);

            string validationResult = ValidationHelper.ValidateCarrierCode(marketingCarrierCode);
            if (string.IsNullOrEmpty(validationResult))
            {
                validationResult = ValidationHelper.ValidateCarrierCode(operatingCarrierCode);
            }

            if (!string.IsNullOrEmpty(validationResult))
            {
                throw new ArgumentException(validationResult);
            }

            Arrival = arrival;
            Departure = departure;
            OriginCityOrAirportCode = originCityOrAirportCode;
            DestinationCityOrAirportCode = destinationCityOrAirportCode;
            Key = key;
            FlightNumber = flightNumber;
            MarketingCarrierCabin = marketingCabin;
            MarketingCarrierCode = marketingCarrierCode;
            OperatingCarrierCode = operatingCarrierCode;
            // Every passed reference is copied in regardless of count, so a segment can start with
            // more than 16.
            UnderlyingPassengerReferences.AddRange(passengerReference);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MerchandisingSegment"/> class.
        /// </summary>
        /// <param name="arrival">Scheduled arrival time of the Merchandising segment.</param>
        /// <param name="departure">Scheduled departure time of the Merchandising segment.</param>
        /// <param name="originCityOrAirportCode">Scheduled departure location code of the Merchandising segment.</param>
        /// <param name="destinationCityOrAirportCode">Scheduled arrival location code of the Merchandising segment.</param>
        /// <param name="flightNumber">Flight number of the Merchandising segment.</param>
        /// <param name="key">Key of the Merchandising segment.</param>
        /// <param name="marketingCabin">Marketing Carrier Cabin of the Merchandising segment.</param>
        /// <param name="marketingCarrierCode">Marketing Carrier Code of the Merchandising segment.</param>
        /// <param name="operatingCarrierCode">Operating Carrier Code of the Merchandising segment.</param>
        /// <param name="passengerReference">Passenger Type Reference of the Merchandising segment.</param>
        /// <param name="brandIdList">Brand Identifier of the Merchandising segment.</param>
        public MerchandisingSegment(DateTime arrival, DateTime departure, string originCityOrAirportCode, string destinationCityOrAirportCode, int flightNumber, string key, ClassOfService marketingCabin, string marketingCarrierCode, string operatingCarrierCode, Collection<string> passengerReference, List<string> brandIdList)
        {
            key = KeyGenerationHelper.ValidateKey(key);
            Verify.ArgumentIsNotNullOrEmpty("originCityOrAirportCode", originCityOrAirportCode);
            Verify.ArgumentIsNotNullOrEmpty("destinationCityOrAirportCode", destinationCityOrAirportCode);
            Verify.ArgumentIsNotNullOrEmpty("marketingCarrierCode", marketingCarrierCode);
            Verify.ArgumentIsNotNullOrEmpty("operatingCarrierCode", operatingCarrierCode);
            Verify.ArgumentIsNotNull("passengerReference", passengerReference);
            Verify.ArgumentIsNotNull("brandIdList", brandIdList);

            string validationResult = ValidationHelper.ValidateCarrierCode(marketingCarrierCode);
            
            if (string.IsNullOrEmpty(validationResult))
            {
                validationResult = ValidationHelper.ValidateCarrierCode(operatingCarrierCode);
            }

            if (!string.IsNullOrEmpty(validationResult))
            {
                throw new ArgumentException(validationResult);
            }

            Arrival = arrival;
            Departure = departure;
            OriginCityOrAirportCode = originCityOrAirportCode;
            DestinationCityOrAirportCode = destinationCityOrAirportCode;
            Key = key;
            FlightNumber = flightNumber;
            MarketingCarrierCabin = marketingCabin;
            MarketingCarrierCode = marketingCarrierCode;
            OperatingCarrierCode = operatingCarrierCode;
            UnderlyingPassengerReferences.AddRange(passengerReference);
            // The brand ids are copied into a new list, so later changes to the caller's list are
            // not seen. Only this overload sets BrandIdList; the others leave it null.
            this.BrandIdList = new List<string>();
            BrandIdList.AddRange(brandIdList);
        }

        /// <summary>
        /// Gets the scheduled arrival time of Merchandising segment.
        /// </summary>
        /// <value>Merchandising segment arrival.</value>
        public DateTime Arrival { get; private set; }

        /// <summary>
        /// Gets the scheduled departure time of Merchandising segment.
        /// </summary>
        /// <value>Merchandising segment departure.</value>
        public DateTime Departure { get; private set; }

        /// <summary>
        /// Gets the scheduled arrival location code of Merchandising segment.
        /// </summary>
        /// <value>Merchandising segment destination.</value>
        public string DestinationCityOrAirportCode { get; private set; }

        /// <summary>
        /// Gets the flight number of Merchandising segment.
        /// </summary>
        /// <value>Merchandising segment flight number.</value>
        public int FlightNumber { get; private set; }

        /// <summary>
        /// Gets the Merchandising segment key.
        /// </summary>
        /// <value>Key of a Merchandising Segment.</value>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1721:PropertyNamesShouldNotMatchGetMethods",
            Justification = "Adding a key getter method name will create more confusion.")]
        public string Key { get; private set; }

        /// <summary>
        /// Gets the marketing carrier cabin of Merchandising segment.
        /// </summary>
        /// <value>Merchandising segment cabin.</value>
        public ClassOfService MarketingCarrierCabin { get; private set; }

        /// <summary>
        /// Gets the marketing carrier code of Merchandising segment.
        /// </summary>
        /// <value>Merchandising segment marketing carrier.</value>
        public string MarketingCarrierCode { get; private set; }

        /// <summary>
        /// Gets the operating carrier code of Merchandising segment.
        /// </summary>
        /// <value>Merchandising segment operating carrier.</value>
        public string OperatingCarrierCode { get; private set; }

        /// <summary>
        /// Gets the scheduled departure location code of Merchandising segment.
        /// </summary>
        /// <value>Merchandising segment origin.</value>
        public string OriginCityOrAirportCode { get; private set; }

        /// <summary>
        /// Gets the brand ids of Merchandising segment.
        /// </summary>
        /// <value>Merchandising segment brand ids.</value>
        public List<string> BrandIdList { get; private set; }

        /// <summary>
        /// Gets a collection of <paramref name="PassengerTypeReference"/> object (s).
        /// </summary>
        /// <value>Passenger Type Reference.</value>
        public ReadOnlyCollection<string> PassengerReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingPassengerReferences, ref _readOnlyPassengerReferences);
                return _readOnlyPassengerReferences;
            }
        }

        /// <summary>
        /// Gets the underlying list of passenger references.
        /// </summary>
        /// <value>List of passenger references.</value>
        private List<string> UnderlyingPassengerReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingPassengerReferences, ref _readOnlyPassengerReferences);
                return _underlyingPassengerReferences;
            }
        }

        /// <summary>
        /// Adds passenger base type reference(s) to the collection.
        /// </summary>
        /// <param name="passengerReference"><paramref name="PassengerTypeReference"/> object.</param>
        /// <returns>Error message in case the values could not be added.</returns>
        public string AddPassengerReference(string passengerReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("passengerReference", passengerReference);

            // The cap is 16 passenger references, counting existing entries plus the new one.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingPassengerReferences, string.Empty, "Passenger Type Reference", 1, _maxInCollections);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingPassengerReferences.Add(passengerReference);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds passenger base type reference(s) to the collection.
        /// </summary>
        /// <param name="passengerReferences"><paramref name="PassengerTypeReference"/> collection object.</param>
        /// <returns>Error message in case the values could not be added.</returns>
        public string AddPassengerReference(ICollection<string> passengerReferences)
        {
            Verify.ArgumentIsNotNull("passengerReferences", passengerReferences);

            // All or nothing: 15 existing plus 2 new exceeds 16, so neither is added and the
            // message is returned.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingPassengerReferences, string.Empty, "Passenger Type Reference", passengerReferences.Count, _maxInCollections);

            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingPassengerReferences.AddRange(passengerReferences);
            }

            return validationResult;
        }
    }
}
