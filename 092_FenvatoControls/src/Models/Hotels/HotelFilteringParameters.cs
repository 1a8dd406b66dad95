/*
 * Keeps the state of every hotel list filter as bindable properties. Each property has a backing
 * field and is written through the shared Set helper, which stores the value, raises
 * PropertyChanged only on a real change and reports whether a change happened. Filters are on/off
 * flags, paired where needed with a value such as the search text, the distance or the selected
 * chains, and IsAnyFilterApplied reads only the flags. Reset turns the flags off and empties the
 * values. The refundable flag is written one way into the current session state each time it
 * really changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Fenvato.Controls.Models.Entities;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Controls.Models.Hotels
{
    /// <summary>
    /// Holds the filters of the hotel list. Each setter raises PropertyChanged only when the value
    /// actually changes. The refundable choice is also kept in the session state.
    /// </summary>
    public class HotelFilteringParameters : IHotelFilteringParameters, INotifyPropertyChanged
    {
        /// <summary>
        /// May be null, and its CurrentState may be null too; IsRefundableFilter checks both before
        /// writing.
        /// </summary>
        private readonly IHotelRetailStateService hotelRetailStateService;

        /// <summary>
        /// Both collections start empty rather than null, so Reset can clear SelectedChains and
        /// binders can add items right away.
        /// </summary>
        private ObservableCollection<Chain> chains = new ObservableCollection<Chain>();
        private ObservableCollection<Chain> selectedChains = new ObservableCollection<Chain>();
        private bool isChainsFilter;
        private bool isAvailableFilter;
        private bool isWiFiFilter;
        private bool isBreakfastFilter;
        private bool isAirportShuttleFilter;
        private bool isSearchTextFilter;
        private bool isDistanceFilter;
        private bool isRefundableFilter;
        private bool filterByRatesAboveMax;
        private string selectedDistanceString;
        private string selectedDistanceUnit;
        private string searchText;

        public HotelFilteringParameters(IHotelRetailStateService hotelRetailStateService)
        {
            this.hotelRetailStateService = hotelRetailStateService;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The chains of the loaded hotels, offered for the chains filter.</summary>
        public ObservableCollection<Chain> Chains
        {
            get => chains;
            // ObservableCollection compares by reference, so assigning a new collection with the
            // same chains still raises PropertyChanged. Adding or removing items inside the
            // collection raises none here.
            set => Set(ref chains, value, nameof(Chains));
        }

        public ObservableCollection<Chain> SelectedChains
        {
            get => selectedChains;
            set => Set(ref selectedChains, value, nameof(SelectedChains));
        }

        /// <summary>
        /// Returns the same collection instance, so changes made through the interface reach bound
        /// views as collection changes.
        /// </summary>
        IList<Chain> IHotelFilteringParameters.SelectedChains => SelectedChains;

        public bool IsChainsFilter
        {
            get => isChainsFilter;
            set => Set(ref isChainsFilter, value, nameof(IsChainsFilter));
        }

        public bool IsAvailableFilter
        {
            get => isAvailableFilter;
            set => Set(ref isAvailableFilter, value, nameof(IsAvailableFilter));
        }

        public bool IsWiFiFilter
        {
            get => isWiFiFilter;
            set => Set(ref isWiFiFilter, value, nameof(IsWiFiFilter));
        }

        public bool IsBreakfastFilter
        {
            get => isBreakfastFilter;
            set => Set(ref isBreakfastFilter, value, nameof(IsBreakfastFilter));
        }

        public bool IsAirportShuttleFilter
        {
            get => isAirportShuttleFilter;
            set => Set(ref isAirportShuttleFilter, value, nameof(IsAirportShuttleFilter));
        }

        public bool IsSearchTextFilter
        {
            get => isSearchTextFilter;
            set => Set(ref isSearchTextFilter, value, nameof(IsSearchTextFilter));
        }

        public string SearchText
        {
            get => searchText;
            set => Set(ref searchText, value, nameof(SearchText));
        }

        public bool IsDistanceFilter
        {
            get => isDistanceFilter;
            set => Set(ref isDistanceFilter, value, nameof(IsDistanceFilter));
        }

        public string SelectedDistanceString
        {
            get => selectedDistanceString;
            set => Set(ref selectedDistanceString, value, nameof(SelectedDistanceString));
        }

        public string SelectedDistanceUnit
        {
            get => selectedDistanceUnit;
            set => Set(ref selectedDistanceUnit, value, nameof(SelectedDistanceUnit));
        }

        public bool FilterByRatesAboveMax
        {
            get => filterByRatesAboveMax;
            set => Set(ref filterByRatesAboveMax, value, nameof(FilterByRatesAboveMax));
        }

        public bool IsRefundableFilter
        {
            get => isRefundableFilter;
            set
            {
                // Set returns false when the value is unchanged, so a repeated assignment does not
                // rewrite the session state.
                if (!Set(ref isRefundableFilter, value, nameof(IsRefundableFilter)))
                {
                    return;
                }

                // The flag only flows from here into the session; nothing in this class reads it
                // back.
                if (hotelRetailStateService?.CurrentState != null)
                {
                    hotelRetailStateService.CurrentState.HotelRefundableFilterIncluded = value;
                }
            }
        }

        /// <summary>True when any filter narrows the hotel list.</summary>
        public bool IsAnyFilterApplied()
        {
            // Only the flags count: a non-empty SearchText with IsSearchTextFilter off, or
            // selected chains with IsChainsFilter off, reports no filter.
            return IsChainsFilter || IsAvailableFilter || IsWiFiFilter || IsBreakfastFilter
                   || IsAirportShuttleFilter || IsSearchTextFilter || IsDistanceFilter
                   || FilterByRatesAboveMax || IsRefundableFilter;
        }

        /// <summary>
        /// Turns every filter off and clears the chosen chains, distance and search text. The
        /// refundable choice is kept, as it belongs to the session.
        /// </summary>
        public void Reset()
        {
            // Clears in place, so views see a collection change and no SelectedChains
            // PropertyChanged. Chains and SelectedDistanceUnit are left as they are.
            SelectedChains?.Clear();
            // Each assignment raises its own PropertyChanged when the value changes, so listeners
            // can run between these steps and see a partly reset state.
            IsChainsFilter = false;
            IsAvailableFilter = false;
            IsWiFiFilter = false;
            IsBreakfastFilter = false;
            IsAirportShuttleFilter = false;
            // Set to empty rather than null; if the value was null, this still counts as a change
            // and raises PropertyChanged.
            SearchText = string.Empty;
            IsSearchTextFilter = false;
            SelectedDistanceString = string.Empty;
            IsDistanceFilter = false;
            FilterByRatesAboveMax = false;
        }

        private bool Set<T>(ref T field, T value, string propertyName)
        {
            // The default comparer compares strings and bools by value and collections by
            // reference.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
