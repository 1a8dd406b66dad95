/*
 * Reference data: a currency list and brand lists keyed by string, both get-only yet mutable.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces
{
    public interface IReferencesProvider
    {
        List<CurrencyInfo> Currencies { get; }
        Dictionary<string, List<HotelBrandInfo>> Brands { get; }

    }
}
