/*
 * Contract for a provider that books a property and supplies the booking context around it: client
 * files, PNR details, per-hotel booking preferences, optional-field settings for a
 * check-in/check-out range, and modifiers keyed by ModifierType, whose values are typed only as
 * object.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.Booking;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IHotelBookingProvider : IProvider
    {
        List<string> IataNumbers { get; }

        IBookingResult BookProperty(IBookingInfo bookingParameters);

        List<IClientFile> GetClientFiles();

        IPnrDetails GetPnrDetails();

        IBookingPreferences GetBookingPreferences(IHotelIdentifier hotelIdentifier, string locationCode, ISearchParameters searchParameters);

        IBookingOptionalFieldsSettings GetBookingOptionalFieldsSettings(IHotelIdentifier hotelIdentifier, DateTime checkinDate, DateTime checkoutDate);

        Dictionary<ModifierType, object> GetBookingModifiers();
    }
}
