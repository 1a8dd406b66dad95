using System.Collections.Generic;
using Fenvato.Core.Interfaces;
using Fenvato.Hads.Models;

namespace Fenvato.Hads.Interfaces
{
    /// <summary>
    /// Builds the availability request object for a set of hotels and rate codes.
    /// </summary>
    public interface IHadsRequestBuilder
    {
        /// <param name="hotelIdentifiers">The hotels, each with the token of the next rates page (null for the first page).</param>
        /// <param name="discountCodes">Rate access codes asked for.</param>
        /// <param name="otherRateCodes">Rate categories asked for.</param>
        HS3_HotelAvailRQ GetAvailRequestObject(
            Dictionary<IHotelIdentifier, string> hotelIdentifiers,
            ISearchParameters searchParameters,
            List<string> discountCodes,
            List<string> otherRateCodes,
            IHadsConfiguration configuration);
    }
}
