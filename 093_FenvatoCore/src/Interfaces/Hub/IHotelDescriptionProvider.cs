/*
 * Fetches a hotel's description lines by keyword and check-in date, and the index of description
 * types it offers.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IHotelDescriptionProvider : IProvider
    {
        List<string> GetHotelDescription(string hotelIdentifier, string hotelDescriptionKeyword, DateTime checkInDate);
        List<HotelDescriptionType> GetHotelDescriptionIndex(string hotelIdentifier);
    }
}
