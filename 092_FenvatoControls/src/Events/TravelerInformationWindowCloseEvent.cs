/*
 * Tells handlers that the traveler information window closed, and whether the close came from that
 * window itself; the flag stays settable.
 */
namespace Fenvato.Controls.Events
{
    public class TravelerInformationWindowCloseEvent : IControlEvent
    {
        public TravelerInformationWindowCloseEvent(bool isClosedFromTravelerWindow)
        {
            IsClosedFromTravelerWindow = isClosedFromTravelerWindow;
        }

        public bool IsClosedFromTravelerWindow { get; set; }
    }
}
