/*
 * Asks for the displayed hotel to be reloaded, identified by IHotelIdentifier; this is a plain
 * class, not an IControlEvent.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class DisplayedHotelReloadEvent
    {
        public DisplayedHotelReloadEvent(IHotelIdentifier hotelIdentifier)
        {
            HotelIdentifier = hotelIdentifier;
        }

        public IHotelIdentifier HotelIdentifier { get; private set; }
    }
}
