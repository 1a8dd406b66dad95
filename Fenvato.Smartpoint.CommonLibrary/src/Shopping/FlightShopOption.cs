using System.Collections.ObjectModel;
using Fenvato.TravelData;
using Fenvato.TravelData.Air.Shopping;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.CommonLibrary.Shopping
{
    /// <summary>
    /// One priced flight option of a shopping search, as the plug-ins hand it to each other
    /// (shopping displays, wish lists, trip quotes): the search it answers, its fare quote and its
    /// flights, grouped by leg.
    /// </summary>
    public class FlightShopOption
    {
        /// <summary>
        /// An explicit segment list becomes one ready-made itinerary option (connected segments
        /// share a group); otherwise the legs are built from the fare quote's origin-destinations.
        /// </summary>
        public FlightShopOption(LowCostFareSearch originalSearch, AirfareQuote fareQuote, ReadOnlyCollection<AirVendor> blacklistedCarriers, Collection<AirSegment> segments, string factoryName, bool allowBook)
        {
            this.ItineraryOptions = new Collection<FlightGroupCollection>();
            this.Legs = new Collection<FlightGroupCollection>();
            this.OriginalSearchParameters = originalSearch;
            this.FareQuote = fareQuote;
            this.BlacklistedCarriers = blacklistedCarriers;
            this.FactoryName = factoryName;
            this.AllowBook = allowBook;
            this.AllowRebook = allowBook;

            if (segments != null)
            {
                this.LoadItineraryOption(segments);
            }
            else if (fareQuote != null && fareQuote.OriginDestinations != null)
            {
                this.LoadLegs(fareQuote.OriginDestinations);
            }
        }

        public LowCostFareSearch OriginalSearchParameters { get; set; }

        public AirfareQuote FareQuote { get; set; }

        public ReadOnlyCollection<AirVendor> BlacklistedCarriers { get; set; }

        /// <summary>Name of the content factory (source) that gave the option; empty for the host's.</summary>
        public string FactoryName { get; set; }

        public bool AllowBook { get; set; }

        public bool AllowRebook { get; set; }

        /// <summary>The flight groups offered for each leg.</summary>
        public Collection<FlightGroupCollection> Legs { get; private set; }

        /// <summary>Complete itineraries: one flight group per leg.</summary>
        public Collection<FlightGroupCollection> ItineraryOptions { get; private set; }

        private void LoadLegs(ReadOnlyCollection<AirOriginDestination> originDestinations)
        {
            foreach (AirOriginDestination originDestination in originDestinations)
            {
                var leg = new FlightGroupCollection();
                this.Legs.Add(leg);
                foreach (AirOriginDestinationSolution solution in originDestination.Solutions)
                {
                    var group = new FlightGroup();
                    foreach (AirSegment segment in solution.Segments)
                    {
                        group.Add(segment);
                    }

                    leg.Add(group);
                }
            }
        }

        private void LoadItineraryOption(Collection<AirSegment> segments)
        {
            var itinerary = new FlightGroupCollection();
            FlightGroup group = null;
            foreach (AirSegment segment in segments)
            {
                if (group == null || segment.ConnectingFromSegment == null)
                {
                    group = new FlightGroup();
                }

                group.Add(segment);
                if (segment.ConnectingToSegment == null)
                {
                    itinerary.Add(group);
                    group = null;
                }
            }

            if (group != null)
            {
                itinerary.Add(group);
            }

            this.ItineraryOptions.Add(itinerary);
        }
    }
}
