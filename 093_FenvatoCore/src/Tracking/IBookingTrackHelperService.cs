/*
 * Records a booking for tracking from its result, its booking info and the booked rates.
 */
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Tracking
{
    /// <summary>
    /// Singleton service
    /// </summary>
    public interface IBookingTrackHelperService
    {
        void Track(IBookingResult bookingResult, IBookingInfo bookingInfo, IRatesBookingInfo bookedRatesInfo);
    }
}
