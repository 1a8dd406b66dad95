/*
 * Contract for the selected hotel's rates: loading, paging, currency change, filtering and sorting
 * into FilteredSortedRates, and selection. Most actions return bool, either plain or in a Task.
 * GetMostSuitableRate maps a domain RateInfo to a display model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Services.Data.RateData.Interfaces
{
    public interface IRateDataService
    {
        List<IRateInfoDisplayModel> FilteredSortedRates { get; set; }
        IRateInfoDisplayModel SelectedRate { get; set; }
        bool CanLoadMoreRates { get; }

        /// <summary>
        /// Synchronous, unlike the other load and change calls.
        /// </summary>
        bool LoadSelectedHotelRates();

        IEnumerable<IRateInfoDisplayModel> GetRatesWithFilteringAndSorting(IRateFilteringParameters rateFilteringParameters, IRateSortingParameters sortingParameters);

        void ClearRates();

        Task<bool> ChangeRatesCurrencyForSelectedHotel(string currencyCode);

        Task<bool> LoadMoreRatesForSelectedHotel();

        IRateInfoDisplayModel GetRateDisplayModel(string rate);

        string GetNoItemsText(IRateFilteringParameters rateFilteringParameters);

        Task<bool> AddToTripQuote(string ratePlanType);

        bool ContainsNonRefundableRates();
        bool ContainsNewRates();

        IRateInfoDisplayModel GetMostSuitableRate(RateInfo rate);

        void UpdateRateModels();
    }
}
