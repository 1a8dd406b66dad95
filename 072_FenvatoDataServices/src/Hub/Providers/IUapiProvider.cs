using System;
using Fenvato.Core.Interfaces.Hub;

namespace Fenvato.DataServices.Hub.Providers
{
    /// <summary>
    /// The Universal API as a hub provider: search, details, rates, rate rules and parsing of
    /// search entries.
    /// </summary>
    public interface IUapiProvider : IHotelSearchProvider, IHotelDetailsProvider, IHotelRatesProvider,
        IHotelRateRulesProvider, ISearchParametersProvider, IDisposable
    {
    }
}
