/*
 * Exposes a get-only but mutable modifier dictionary; its values are object, so readers cast them
 * per ModifierType key.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain.Booking;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IBookingModifiersStorageProvider
    {
        Dictionary<ModifierType, object> BookingModifiers { get;  }
    }
}
