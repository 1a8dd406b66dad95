using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Response;

namespace Fenvato.TravelData
{
    /// <summary>
    /// The answer to a low fare search: the priced itineraries, the flights they are built from
    /// and the host's warning, with the result messages of <see cref="BaseResponse"/> and the host
    /// tokens the priced itineraries refer to.
    /// </summary>
    public class LowCostFareResponse : Response.BaseResponse
    {
        private readonly List<HostToken> hostTokens = new List<HostToken>();

        public LowCostFareResponse()
        {
            FareQuotes = new ReadOnlyCollection<AirfareQuote>(new List<AirfareQuote>());
            RailFareQuotes = new ReadOnlyCollection<RailFareQuote>(new List<RailFareQuote>());
            AllAirSegments = new ReadOnlyCollection<AirSegment>(new List<AirSegment>());
            Routings = new ReadOnlyCollection<List<AirSegment>>(new List<List<AirSegment>>());
            BlacklistedCarriers = new ReadOnlyCollection<AirVendor>(new List<AirVendor>());
        }

        /// <summary>Name of the factory that answered.</summary>
        public string FactoryName { get; set; }

        public ReadOnlyCollection<AirfareQuote> FareQuotes { get; internal set; }

        public ReadOnlyCollection<RailFareQuote> RailFareQuotes { get; internal set; }

        /// <summary>All flights of the priced itineraries.</summary>
        public ReadOnlyCollection<AirSegment> AllAirSegments { get; internal set; }

        /// <summary>The flight combinations the host offered, one list per routing.</summary>
        public ReadOnlyCollection<List<AirSegment>> Routings { get; internal set; }

        /// <summary>Carriers the host left out of the search.</summary>
        public ReadOnlyCollection<AirVendor> BlacklistedCarriers { get; internal set; }

        public WarningMessage WarningMessage { get; internal set; }

        /// <summary>The host tokens the priced itineraries refer to.</summary>
        public ReadOnlyCollection<HostToken> HostTokens
        {
            get { return hostTokens.AsReadOnly(); }
        }

        public void AddHostToken(HostToken hostToken)
        {
            hostTokens.Add(hostToken);
        }
    }
}
