/*
 * Synchronous content lookup with two overloads: one hotel returns one HotelInfo, and a sequence
 * of identifiers returns a sequence.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces.Clients
{
    public interface IHcpClient
    {
        HotelInfo GetContent(IHotelIdentifier hotelIdentifier);
        IEnumerable<HotelInfo> GetContent(IEnumerable<IHotelIdentifier> hotelIdentifiers);
    }
}
