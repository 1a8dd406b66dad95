/*
 * Builds an IBookingInfo from a BookingDetailsDisplayModel; the hotel identifier is optional and
 * is null when omitted.
 */
using Fenvato.Controls.Models;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Factories.Interfaces
{
    public interface IBookingInfoFactory
    {
        IBookingInfo Create(BookingDetailsDisplayModel bookingDetailsDisplayModel, IHotelIdentifier hotelIdentifier = null);
    }
}
