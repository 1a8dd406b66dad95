/*
 * Signals that hotel loading finished and which LoadHotelsRequestType started it; the value is
 * fixed once built, and the class is not an IControlEvent.
 */
using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Events.ViewModelEvents
{

    /// <summary>
    /// ViewModel event
    /// </summary>
    public class HotelLoadingCompletedEvent
    {
        public HotelLoadingCompletedEvent(LoadHotelsRequestType hotelsRequestType)
        {
            HotelsRequestType = hotelsRequestType;
        }

        public LoadHotelsRequestType HotelsRequestType { get; private set; }
    }
}
