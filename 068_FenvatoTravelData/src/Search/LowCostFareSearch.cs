using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData.Search
{
    /// <summary>
    /// A low fare search: the availability legs to price together (<see cref="Routing"/>), the
    /// cabin and connection preferences and the points of sale, on top of the private fare and
    /// pricing criteria of <see cref="AirfareSearchCriteria"/>.
    /// </summary>
    public class LowCostFareSearch : AirfareSearchCriteria
    {
        private readonly List<PointOfSale> pointOfSales = new List<PointOfSale>();

        public LowCostFareSearch()
        {
            Routing = new Collection<AirAvailabilitySearch>();
            PreferredClassOfServicePerSector = new Dictionary<int, ClassOfService>();
            PreferredClassOfService = ClassOfService.Unknown;
        }

        /// <summary>The legs of the journey, each an availability search.</summary>
        public Collection<AirAvailabilitySearch> Routing { get; internal set; }

        /// <summary>Which content to search: "H" host only, "L" low cost only, "B" both.</summary>
        public string SearchType { get; set; }

        /// <summary>The content provider to search, when the search goes to one.</summary>
        public string ProviderCode { get; set; }

        public bool IgnoreSeatAvailability { get; set; }

        /// <summary>Whether only flights between exactly the airports searched are wanted.</summary>
        public bool AllowOnlyMatchingAirports { get; set; }

        /// <summary>Whether the given airports are searched without their cities' other airports.</summary>
        public bool SearchAirportOnly { get; set; }

        /// <summary>Whether sponsored flights are returned as well.</summary>
        public bool ReturnSponsoredFlight { get; set; }

        /// <summary>The longest journey time wanted, as the provider writes it.</summary>
        public string MaxJourneyTime { get; set; }

        /// <summary>The fare basis the fares must have, when one is wanted.</summary>
        public string FareBasis { get; set; }

        public bool SolutionResults { get; set; }

        /// <summary>The provider's key to order the results by.</summary>
        public string OrderByKey { get; set; }

        /// <summary>The agency that will ticket, and the kind of ticket wanted.</summary>
        public string TicketAgency { get; set; }

        public Fenvato.TravelData.Domain.Enumerations.TicketType TicketType { get; set; }

        /// <summary>The pseudo city code the search is made for.</summary>
        public string PseudoCityCode { get; set; }

        /// <summary>One cabin for the whole journey; Unknown when given per sector.</summary>
        public ClassOfService PreferredClassOfService { get; set; }

        /// <summary>Cabin per journey sector (origin-destination number).</summary>
        public Dictionary<int, ClassOfService> PreferredClassOfServicePerSector { get; internal set; }

        /// <summary>Longest connection in minutes, when restricted.</summary>
        public int? RestrictConnectionTime { get; set; }

        /// <summary>Longest overnight connection in minutes, when restricted.</summary>
        public int? RestrictOvernightConnectionTime { get; set; }

        public bool RestrictMultipleAirportConnections { get; set; }

        public ReadOnlyCollection<PointOfSale> PointOfSales
        {
            get { return pointOfSales.AsReadOnly(); }
        }

        public void AddPointOfSale(PointOfSale pointOfSale)
        {
            pointOfSales.Add(pointOfSale);
        }

        public void AddPointOfSale(IEnumerable<PointOfSale> pointOfSalesToAdd)
        {
            pointOfSales.AddRange(pointOfSalesToAdd);
        }

        /// <summary>
        /// Checks that the search can be sent: it needs at least one leg and one passenger.
        /// </summary>
        public void ValidateSearchParameters()
        {
            if (Routing.Count == 0)
            {
                throw new InvalidOperationException("A low fare search needs at least one leg.");
            }

            if (Passengers.Count == 0)
            {
                throw new InvalidOperationException("A low fare search needs at least one passenger.");
            }
        }
    }
}
