/*
 * Holds a trip quote action, new and old quote sequences and a count, all plain settable
 * properties with no checks.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Events
{
    public class TripQuoteChangedArgs
    {
        public TripQuoteAction Action { get; set; }

        public IEnumerable<TripQuote> NewItems { get; set; }

        public IEnumerable<TripQuote> OldItems { get; set; }

        public int Count { get; set; }
    }
}
