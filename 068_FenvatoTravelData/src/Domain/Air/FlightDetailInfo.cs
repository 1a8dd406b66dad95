using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents Flight Detail Information
    /// </summary>
    public class FlightDetailInfo
    {
        /// <summary>
        /// Creates a new instance of .<see cref="FlightDetailInfo"/>
        /// </summary>
        /// <param name="key">FlightDetail key</param>
        /// <param name="originCityOrAirportCode">Origin City or Airport Code</param>
        /// <param name="destinationCityOrAirportCode">Destination City or Airport Code</param>
        public FlightDetailInfo(string key, string originCityOrAirportCode, string destinationCityOrAirportCode)
        {
            // Only the key is validated; the origin and destination codes are stored as given, so
            // they may be null or empty.
            ValidateParameters(key);
            OriginCityOrAirportCode = originCityOrAirportCode;
            DestinationCityOrAirportCode = destinationCityOrAirportCode;
        }

        /// <summary>
        /// Gets the FlightDetail key
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the Origin City or Airport Code
        /// </summary>
        public string OriginCityOrAirportCode { get; private set; }

        /// <summary>
        /// Gets the Destination City or Airport Code
        /// </summary>
        public string DestinationCityOrAirportCode { get; private set; }

        /// <summary>
        /// Gets the Arrival Time
        /// </summary>
        public DateTime? ArrivalTime { get; internal set; }

        /// <summary>
        /// Gets the DepartureTime
        /// </summary>
        public DateTime? DepartureTime { get; internal set; }

        /// <summary>
        /// Gets the Destination Terminal
        /// </summary>
        public string DestinationTerminal { get; internal set; }
        
        /// <summary>
        /// Gets the Distance
        /// </summary>
        public int? Distance { get; internal set; }

        /// <summary>
        /// Gets the FlightTime
        /// </summary>
        public int? FlightTime { get; internal set; }

        /// <summary>
        /// Gets the OnTimePerformance
        /// </summary>
        public double? OnTimePerformance { get; internal set; }

        /// <summary>
        /// Gets the Origin Terminal
        /// </summary>
        public string OriginTerminal { get; internal set; }
        
        /// <summary>
        /// Gets the TravelTime
        /// </summary>
        public int? TravelTime { get; internal set; }

        private void ValidateParameters(string key)
        {
            // Key is assigned the value returned by the validator rather than the raw argument.
            Key = KeyGenerationHelper.ValidateKey(key);
        }
    }
}
