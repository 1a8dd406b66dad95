/*
 * String-keyed on/off settings, plus IsEnabled, which answers by ModifierType.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain.Booking;

namespace Fenvato.Core.Interfaces
{
    public interface IBookingOptionalFieldsSettings : IDictionary<string, bool>
    {
        bool IsEnabled(ModifierType modifierType);
    }
}
