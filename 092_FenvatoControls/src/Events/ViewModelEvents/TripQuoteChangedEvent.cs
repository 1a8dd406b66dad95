/*
 * Describes a change to trip quotes: the TripQuoteAction, the new and old items and a count, all
 * assigned through public setters.
 */
using System.Collections.Generic;

using Fenvato.Core.Domain;
using Fenvato.Core.Events;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class TripQuoteChangedEvent
    {
        public TripQuoteAction Action { get; set; }

        public IEnumerable<TripQuote> NewItems { get; set; }

        public IEnumerable<TripQuote> OldItems { get; set; }

        public int Count { get; set; }
    }
}
