/*
 * Wraps one IBookingInfo as an IControlEvent, keeping the given reference, which only the class
 * itself can reassign.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Events
{
    public class BookingWindowCompleteBookingEvent : IControlEvent
    {
        public BookingWindowCompleteBookingEvent(IBookingInfo bookingInfo)
        {
            BookingInfo = bookingInfo;
        }

        public IBookingInfo BookingInfo { get; private set; }
    }
}
