/*
 * Abstract base giving results a Success flag, false by default, and an Errors list.
 */
using System.Collections.Generic;

namespace Fenvato.GdsCommandParser.TravelTypes
{
    public abstract class TravelType
    {
        public bool Success { get; set; }
        public List<string> Errors { get; set; }
    }
}
