/*
 * Carries a HotelInfo, set after construction, for handlers of a rates update.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class RatesUpdatedEvent
    {
        public HotelInfo HotelInfo { get; set; }
    }
}
