/*
 * Contract for reporting a finished booking, given its result and the booking details.
 */
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.DataServices.NewSearchBookService.Book
{
    public interface IBookingNotifyService
    {
        void Notify(IBookingResult bookingResult, IBookingInfo bookingInfo);
    }
}
