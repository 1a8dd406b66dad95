/*
 * Converts search-criteria segments into the routing of a LowCostFareSearch, one
 * AirAvailabilitySearch per segment in input order. Each search is built from the segment's
 * extension-point XML (departure date, passenger count, origin and destination locations) and,
 * when present, its air search modifiers.
 */
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Extensions;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData.Search;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;



namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Request
{
    internal class OTMSearchCriteriaSegmentsLowCostFareAirAvailabilitySearchsAdapter
    {
        /// <summary>
        /// Routing is always assigned, so a null or empty segment array leaves the request with an
        /// empty routing rather than its previous one.
        /// </summary>
        internal static void PerformConversion(SearchCriteriaSegment[] searchCriteriaSegments, ref LowCostFareSearch request)
        {
            Collection<AirAvailabilitySearch> routing = new Collection<AirAvailabilitySearch>();
            if (searchCriteriaSegments != null && searchCriteriaSegments.Any())
            {
                foreach (SearchCriteriaSegment searchCriteriaSegment in searchCriteriaSegments)
                {
                    //Build the search
                    AirAvailabilitySearch airAvailabilitySearch = CreateAirAvailabilitySearch(searchCriteriaSegment);

                    //Add to the route
                    routing.Add(airAvailabilitySearch);
                }
            }

            request.Routing = routing;
        }

        private static AirAvailabilitySearch CreateAirAvailabilitySearch(SearchCriteriaSegment searchCriteriaSegment)
        {
            //Get the extensions from each travelSegment that have been passed in as part of the request build
            XmlElement[] searchCriteriaSegmentExtensions = searchCriteriaSegment.ExtensionPoint?.Any;

            // The extension array may be null; the helper extensions then return DateTime.MinValue
            // or an empty element instead of throwing.
            System.DateTime departureDate = searchCriteriaSegmentExtensions.XmlExtensionPointDateTime("DepartureDate");
            // An absent NumberOfPassengers element yields an empty element whose text does not
            // parse, so the count becomes 0.
            _ = int.TryParse(searchCriteriaSegmentExtensions?.XmlExtensionPointXElement("NumberOfPassengers")?.Value, out int numberOfPassengers);

            // A Code attribute on the Destination or Origin extension element wins over To.Value
            // or From.Value, which serve only as fallback codes; XElementIataLocation always
            // assigns LocationType.City.
            AirAvailabilitySearch airAvailabilitySearch = new AirAvailabilitySearch
            {
               
                DepartureDate = departureDate,
                NumberOfPassengers = numberOfPassengers,

                Destination = searchCriteriaSegmentExtensions.XmlExtensionPointXElement("Destination").XElementIataLocation(searchCriteriaSegment.To.Value),

                Origin = searchCriteriaSegmentExtensions.XmlExtensionPointXElement("Origin").XElementIataLocation(searchCriteriaSegment.From.Value),
            };

            if (searchCriteriaSegment.GeneralSearchModifiersAirSubGrp != null)
            {
                AddAirAvailabilitySearch(searchCriteriaSegment.GeneralSearchModifiersAirSubGrp, ref airAvailabilitySearch);
            }

            return airAvailabilitySearch;
        }

        /// <summary>
        /// Sets only ExcludeTransportationType on the search passed in; nothing else on it changes.
        /// </summary>
        private static void AddAirAvailabilitySearch(GeneralSearchModifiersAir generalSearchModifiersAir, ref AirAvailabilitySearch routing)
        {
            if (generalSearchModifiersAir != null && routing != null)
            {
                // excludeGround is only honoured when excludeGroundSpecified is true. A specified
                // Include maps to Air and a specified Exclude maps to Ground, otherwise None.
                routing.ExcludeTransportationType = generalSearchModifiersAir.excludeGroundSpecified == true ? (generalSearchModifiersAir.excludeGround == ExcludeGroundType_Enum.Include ? TravelData.ExcludeTransportationType.Air : TravelData.ExcludeTransportationType.Ground) : TravelData.ExcludeTransportationType.None;
            }
        }
    }
}
