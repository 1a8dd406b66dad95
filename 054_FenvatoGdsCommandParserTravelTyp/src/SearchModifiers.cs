/*
 * Holds the search-wide filters for a shop request, which a ShopRequest carries in
 * SearchModifiers. These filters cover cabins, flight types, carrier and alliance include and
 * exclude lists, time preferences, connection limits and a nested MultiAirportSearch. Values that
 * look numeric, such as DaysEarlier and RestrictMaxConxTime, are kept as strings. The lists and
 * the nested object start null until a caller assigns them.
 */
using System.Collections.Generic;

namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class SearchModifiers
    {
        public List<string> CabinPreferences { get; set; }
        public List<string> FlightType { get; set; }
        /// <summary>
        /// Route has the same three carrier lists for each leg; nothing here reconciles them with
        /// these search-wide lists.
        /// </summary>
        public List<string> IncludeCarriers { get; set; }
        public List<string> IncludeOnlyCarriers { get; set; }
        public List<string> ExcludeCarriers { get; set; }
        public List<string> ExcludeAllianceCarriers { get; set; }
        public string DaysEarlier { get; set; }
        public string DaysLater { get; set; }
        public List<string> IncludeAllianceCarriers { get; set; }
        public string PreferredDepartureTime { get; set; }
        public string PreferredJourneyTime { get; set; }
        public string PreferredArrivalTime { get; set; }
        public List<string> IncludeConnectionCity { get; set; }
        public List<string> ExcludeConnectionCity { get; set; }
        public string RestrictOvernightConxTime { get; set; }
        public string RestrictMaxConxTime { get; set; }
        public bool RestrictMultiAirportConx { get; set; }
        public string RequestedTimeOfDay { get; set; }
        public MultiAirportSearch MultiAirportSearch { get; set; }
        public bool ItineraryAsBooked { get; set; }
        public bool IgnoreTravelScreenPref { get; set; }
    }
}
