/*
 * Describes one leg of a shop request: origin, destination, date text and per-leg cabin, flight
 * type, time and carrier filters. Date stays a string, so no date parsing happens here, and the
 * lists start null until a caller assigns them.
 */
using System.Collections.Generic;

namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class Route
    {
        public string Origin { get; set; }
        public string Destination { get; set; }
        public bool IsSurfaceSector { get; set; }
        public string Date { get; set; }
        public List<string> FlightTypes { get; set; }
        public List<string> CabinPreference { get; set; }
        public string ConnectionPoint { get; set; }
        public string TimeOfDay { get; set; }
        public List<string> IncludeOnlyCarriers { get; set; }
        public List<string> ExcludeCarriers { get; set; }
        public List<string> IncludeCarriers { get; set; }
    }
}
