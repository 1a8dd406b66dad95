using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using Fenvato.Smartpoint.Plugins.AirAvailability.Properties;
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Plugins.AirAvailability
{
    /// <summary>
    /// This class can be used to define Origin and Destination 
    /// combinations that should also use certain default connecting      
    /// points and default carriers. 
    /// 
    /// It is ment to be populated when you want teh search to be more constrained,
    /// but user does not know how to add additional search criteria.
    /// 
    /// It can also be initialized with the default app routings xml file.
    /// </summary>
    class AvailabilityRouting
    {
        /// <summary>
        /// Availability Router Contructor
        /// </summary>
        internal AvailabilityRouting()
        {
            // Both lists start empty, never null, so callers can check Count without a null test.
            FirstConnectionLocations = new Collection<ConnectionPointSearchItem>();
            SecondConnectionLocations = new Collection<ConnectionPointSearchItem>();
        }

        /// <summary>
        /// Origin of routing
        /// </summary>
        public IataLocation Origin { get; set; }

        /// <summary>
        /// Destination of routing
        /// </summary>
        public IataLocation Destination { get; set; }

        /// <summary>
        /// If true, connecting points will be applied in both directions
        /// </summary>
        public bool ApplyReverseDirection { get; set; }

        /// <summary>
        /// The airline to search on
        /// </summary>
        public AirVendor Carrier { get; set; }

        /// <summary>
        /// The first/secon set of search locations
        /// </summary>
        public Collection<ConnectionPointSearchItem> FirstConnectionLocations { get; set; }
        /// <summary>
        /// Used only when the first list is not empty; a non-empty second list makes the search ask
        /// for two connections.
        /// </summary>
        public Collection<ConnectionPointSearchItem> SecondConnectionLocations { get; set; }
    }
}
