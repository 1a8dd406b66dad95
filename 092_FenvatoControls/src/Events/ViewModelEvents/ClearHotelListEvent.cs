/*
 * Requests clearing the hotel list; the optional CustomInformationMessage is set after
 * construction.
 */
namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class ClearHotelListEvent : IControlEvent
    {
        public ClearHotelListEvent()
        {
        }

        public string CustomInformationMessage { get; set; }
    }
}
