/*
 * Contract for the booking workflow: client files, PNR details, user settings, per-hotel
 * preferences and optional fields, and placing the booking.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.DataServices.NewSearchBookService.Book
{
    /// <summary>
    /// Service to handle all Booking related actions
    /// </summary>
    public interface IBookingService
    {
        /// <summary>
        /// Modifiers are keyed by ModifierType, with values typed as object.
        /// </summary>
        Dictionary<ModifierType, object> BookingModifiers { get; }

        List<string> IataNumbers { get; }

        List<IClientFile> GetClientFiles();

        IPnrDetails GetPnrDetails();

        IPnrDetails GetPnrDetailsUnhandledExceptions();

        IUserSettings GetUserSettings();

        IBookingPreferences GetBookingPreferences(IHotelIdentifier hotelIdentifier, string locationCode, ISearchParameters searchParameters);

        IBookingOptionalFieldsSettings GetBookingOptionalFieldsSettings(IHotelIdentifier hotelIdentifier, DateTime checkinDate, DateTime checkoutDate);

        /// <summary>
        /// The only asynchronous member; every other member returns synchronously.
        /// </summary>
        Task<IBookingResult> BookProperty(IBookingInfo bookingInfo, IRatesBookingInfo bookingRatesInfo);

        void InitProviders();
    }
}
