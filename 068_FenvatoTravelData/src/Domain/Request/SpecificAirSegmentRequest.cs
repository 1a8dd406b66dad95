using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Request
{
    /// <summary>
    /// Represents a Specific Air Segment element in an Agnostic XML request.
    /// Provides the search criteria for the segment.
    /// </summary>
    public class SpecificAirSegmentRequest
    {
        /// <summary>
        /// Specific Air Segment request constructor
        /// </summary>
        /// <param name="carrierCode">
        /// The code or name of the operating carrier for the flight.
        /// </param>
        /// <param name="departureTime">
        /// Departure time of the flight. 
        /// DateTime.Kind is DateTimeKind.Unspecified. Controlled by code.
        /// </param>
        /// <param name="destinationCityOrAirportCode">
        /// The city or airport code for the destination of the flight.
        /// </param>
        /// <param name="flightNumber">
        /// The number of the flight
        /// </param>
        /// <param name="originCityOrAirportCode">
        /// The city or airport code for the origin of the flight.
        /// </param>
        /// <exception cref="System.ArgumentException">
        /// Thrown if an invalid carrier code is passed into the constructor.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if carrierCode is null or empty
        /// Thrown if destinationCityOrAirportCode is null or empty
        /// Thrown if originCityOrAirportCode is null or empty
        /// </exception>
        public SpecificAirSegmentRequest(string carrierCode,
                                         DateTime departureTime,
                                         string destinationCityOrAirportCode,
                                         int flightNumber,
                                         string originCityOrAirportCode)
        {
            // Validation runs before any property is assigned, so a failing argument leaves no
            // partly built request.
            ValidateParameters(carrierCode, destinationCityOrAirportCode, originCityOrAirportCode);

            CarrierCode = carrierCode;
            // The time is stored as given; no conversion of Kind or time zone happens here.
            DepartureTime = departureTime;
            DestinationCityOrAirportCode = destinationCityOrAirportCode;
            // The flight number is not range-checked, so zero or negative values are accepted.
            FlightNumber = flightNumber;
            OriginCityOrAirportCode = originCityOrAirportCode;
        }

        /// <summary>
        /// The code or name of the operating carrier for the flight.
        /// </summary>
        public string CarrierCode { get; internal set; }

        /// <summary>
        /// Departure time of the flight.
        /// DateTime.Kind is DateTimeKind.Unspecified. Controlled by code.
        /// </summary>
        public DateTime DepartureTime { get; private set; }

        /// <summary>
        /// <para>Gets the destination city or airport code.</para>
        /// The city or airport code for the destination of the flight.
        /// </summary>
        public string DestinationCityOrAirportCode { get; private set; }

        /// <summary>
        /// The number of the flight
        /// </summary>
        public int FlightNumber { get; private set; }

        /// <summary>
        /// The city or airport code for the origin of the flight.
        /// </summary>
        public string OriginCityOrAirportCode { get; private set; }

        /// <summary>
        /// Identify the Segment Index of the Air Segment request if this result is part of a selection list
        /// </summary>
        public Int32 SegmentIndex { get; set; }

        /// <summary>
        /// Validates the parameters sent into the SpecificAirSegment constructor
        /// </summary>
        private void ValidateParameters(string carrierCode, string destinationCityOrAirportCode, string originCityOrAirportCode)
        {
            // Empty strings are rejected along with null, so each code must contain at least one
            // character.
            Verify.ArgumentIsNotNullOrEmpty("carrierCode", carrierCode);
            Verify.ArgumentIsNotNullOrEmpty("destinationCityOrAirportCode", destinationCityOrAirportCode);
            Verify.ArgumentIsNotNullOrEmpty("originCityOrAirportCode", originCityOrAirportCode);

            // The carrier code is checked only after the null-or-empty checks, so this helper
            // always receives a non-empty value.
            string carrierCodeValidationErrors = ValidationHelper.ValidateCarrierCode(carrierCode);

            // The helper reports problems as text; any non-empty result becomes an
            // ArgumentException carrying that text as its message.
            if (!string.IsNullOrEmpty(carrierCodeValidationErrors))
            {
                throw new ArgumentException(carrierCodeValidationErrors);
            }
        }
    }
}
