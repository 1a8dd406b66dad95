/*
 * Holds vendor routes keyed by origin code, so each origin lists at most one destination. A pair
 * is checked by an exact, case-sensitive match of both codes.
 */
namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class InformationVendorOriginDestination
    {
        public Dictionary<string, string> OriginDestinationList { get; set; }

        public bool IsRouteContained(string originCode, string destinationCode)
        {
            var allRoutes = OriginDestinationList.Where(pairs => pairs.Key.Equals(originCode) && pairs.Value.Equals(destinationCode));
            return allRoutes != null && allRoutes.Any();
        }

    }
}
