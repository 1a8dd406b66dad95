/*
 * Lists airports to search together and whether all are preferred; AirportList starts null until
 * assigned.
 */
using System.Collections.Generic;

namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class MultiAirportSearch
    {
        public bool PreferAllAirports { get; set; }
        public List<string> AirportList { get; set; }
    }
}
