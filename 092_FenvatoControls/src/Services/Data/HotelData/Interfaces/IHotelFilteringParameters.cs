using System.Collections.Generic;
using Fenvato.Controls.Models.Entities;

namespace Fenvato.Controls.Services.Data.HotelData.Interfaces
{
    public interface IHotelFilteringParameters
    {
        /// <summary>
        /// Kept as a string, with SelectedDistanceUnit given as a separate value.
        /// </summary>
        string SelectedDistanceString { get; }
        /// <summary>
        /// Indicates if the 'chains' filter is active. 
        /// The Chains filter is presumed active if at least 1 chain is selected
        /// </summary>
        bool IsChainsFilter { get; }

        /// <summary>
        /// Indicates if the 'only available' filter is selected
        /// </summary>
        bool IsAvailableFilter { get; }

        /// <summary>
        /// Indicates if the 'WiFi' filter is selected
        /// </summary>
        bool IsWiFiFilter { get; }

        /// <summary>
        /// Indicates if the 'free breakfast' filter is selected
        /// </summary>
        bool IsBreakfastFilter { get; }

        /// <summary>
        /// Indicates if the 'airport shuttle' filter is selected
        /// </summary>
        bool IsAirportShuttleFilter { get; set; }

        /// <summary>
        /// Indicates whether the search box contains text
        /// </summary>
        bool IsSearchTextFilter { get; }

        /// <summary>
        /// The set of (chains) selected by the user
        /// </summary>
        IList<Chain> SelectedChains { get; }

        /// <summary>
        /// Indicates whether the 'Distance' filter is set
        /// </summary>
        bool IsDistanceFilter { get; }

        /// <summary>
        /// The unit selected for the 'distance' filter
        /// </summary>
        string SelectedDistanceUnit { get; }

        /// <summary>
        /// The filter applied to search text
        /// </summary>
        string SearchText { get; }

        /// <summary>
        /// If true, show only hotels which have rates above the Max average rate price,
        /// or hotels with no Searched Rate
        /// </summary>
        bool FilterByRatesAboveMax{ get; }

        /// <summary>
        /// Indicates whether there is a refundable filter set on request
        /// </summary>
        bool IsRefundableFilter { get; }
    }
}
