using System;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents the details of an Origin/Destination combination
    /// </summary>
    public class LegDetail
    {
        /// <summary>
        /// Creates a new instance of a <see cref="LegDetail"/>
        /// </summary>
        /// <param name="key">Unique case sensitive identifier for leg connection.</param>
        /// <param name="carrier">Marketing carrier of a segment in the air shopping backbone</param>
        /// <param name="originAirport">An origin IATA Location</param>
        /// <param name="destinationAirport">A destination IATA Location</param>
        public LegDetail(string key, AirVendor carrier, IataLocation originAirport, IataLocation destinationAirport)
        {
            // The key is validated before the other arguments, so a bad key fails first.
            Key = KeyGenerationHelper.ValidateKey(key);

            // Carrier and both airports are required; FlightNumber and TravelDate are filled in
            // later through internal setters.
            Verify.ArgumentIsNotNull("carrier", carrier);
            Verify.ArgumentIsNotNull("originAirport", originAirport);
            Verify.ArgumentIsNotNull("destinationAirport", destinationAirport);

            Carrier = carrier;
            OriginAirport = originAirport;
            DestinationAirport = destinationAirport;
        }

        /// <summary>
        /// Gets the Marketing Carrier
        /// </summary>
        public AirVendor Carrier { get; private set; }

        /// <summary>
        /// Gets the Destination IATA Location
        /// </summary>
        public IataLocation DestinationAirport { get; private set; }

        /// <summary>
        /// Gets the Flight Number
        /// </summary>
        public string FlightNumber { get; internal set; }

        /// <summary>
        /// Gets the Key
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the Origin IATA Location
        /// </summary>
        public IataLocation OriginAirport { get; private set; }

        /// <summary>
        /// Gets the Travel Date
        /// </summary>
        public DateTime TravelDate { get; internal set; }
    }
}
