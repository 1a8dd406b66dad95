/*
 * Supplies reference data made of the shared TempCurrencyList currencies and no hotel brands.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.DataServices.Hub.Providers {

    public class StubReferencesProvider : IReferencesProvider {
        public List<CurrencyInfo> Currencies {
            get { return TempCurrencyList.AllCurrencies; }
        }

        public Dictionary<string, List<HotelBrandInfo>> Brands {
            // Each read returns a new empty dictionary, so changes a caller makes are not kept.
            get { return new Dictionary<string, List<HotelBrandInfo>>(); }
        }
    }
}
