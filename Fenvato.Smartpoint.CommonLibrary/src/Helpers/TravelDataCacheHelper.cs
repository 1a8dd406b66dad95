using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.CommonLibrary.Helpers
{
    /// <summary>
    /// The reference lists the pickers show (cities and airports, currencies), read once from the
    /// travel data cache and shared by every control.
    /// </summary>
    public sealed class TravelDataCacheHelper
    {
        private static readonly TravelDataCacheHelper instance = new TravelDataCacheHelper();

        private readonly object sync = new object();

        private ObservableCollection<CityLocationModel> locations;

        private TravelDataCacheHelper()
        {
        }

        public static TravelDataCacheHelper Instance
        {
            get { return instance; }
        }

        /// <summary>Every city and airport of the cache as a picker entry, cities first.</summary>
        public ObservableCollection<CityLocationModel> UbietyModelObservableCollection
        {
            get
            {
                lock (this.sync)
                {
                    if (this.locations == null)
                    {
                        var all = IataLocation.Search(LocationType.City).Concat(IataLocation.Search(LocationType.Airport));
                        this.locations = new ObservableCollection<CityLocationModel>(all.Select(ToCityLocationModel));
                    }

                    return this.locations;
                }
            }
        }

        public ReadOnlyCollection<Currency> AllCurrencies
        {
            get { return Currency.AllCurrencies; }
        }

        internal static CityLocationModel ToCityLocationModel(IataLocation location)
        {
            return new CityLocationModel
            {
                IataCode = location.Code,
                Name = location.Name,
                CityName = location.CityName,
                CountryName = location.CountryName
            };
        }
    }
}
