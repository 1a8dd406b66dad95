/*
 * Holds the sort state for a rate list with three sort buttons. Each button keeps its own
 * SortOrder, and SelectedSortType and SelectedSortOrder record the active one. UpdateButtonStates
 * ties these together: it marks a button active, copies that button's order into SelectedSortOrder
 * and resets the other two buttons to SortOrder.None. Every setter raises PropertyChanged only
 * when the value changes, so resetting a button that is already None, or reassigning the active
 * one, raises nothing.
 */
using System;
using System.ComponentModel;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Services.Data.RateData.Interfaces;

namespace Fenvato.Controls.Models.Rates
{
    public class RateSortingParameters : IRateSortingParameters, INotifyPropertyChanged
    {
        public SortOrder RateTypeButtonSortOrder
        {
            get => this._rateTypeButtonSortOrder;
            set
            {
                // Equals on the boxed enums compares values, so setting the same order twice
                // raises no notification.
                if (Equals(this._rateTypeButtonSortOrder, value))
                {
                    return;
                }

                this._rateTypeButtonSortOrder = value;
                OnPropertyChanged(nameof(RateTypeButtonSortOrder));
            }
        }

        public SortOrder NightRateButtonSortOrder
        {
            get => this._nightRateButtonSortOrder;
            set
            {
                if (Equals(this._nightRateButtonSortOrder, value))
                {
                    return;
                }

                this._nightRateButtonSortOrder = value;
                OnPropertyChanged(nameof(NightRateButtonSortOrder));
            }
        }

        public SortOrder ApproxTotalButtonSortOrder
        {
            get => this._approxTotalButtonSortOrder;
            set
            {
                if (Equals(this._approxTotalButtonSortOrder, value))
                {
                    return;
                }

                this._approxTotalButtonSortOrder = value;
                OnPropertyChanged(nameof(ApproxTotalButtonSortOrder));
            }
        }

        public RateSortType SelectedSortType
        {
            get => this._selectedSortType;
            set
            {
                if (Equals(this._selectedSortType, value))
                {
                    return;
                }

                this._selectedSortType = value;
                OnPropertyChanged(nameof(SelectedSortType));
            }
        }

        public SortOrder SelectedSortOrder
        {
            get => this._selectedSortOrder;
            set
            {
                if (Equals(this._selectedSortOrder, value))
                {
                    return;
                }

                this._selectedSortOrder = value;
                OnPropertyChanged(nameof(SelectedSortOrder));
            }
        }

        /// <summary>
        /// SelectedSortOrder takes the button's order as it stands at call time; an order set on
        /// the button after this call is not copied until the next call. Example: with a non-None
        /// RateTypeButtonSortOrder and sortType NightRate, SelectedSortOrder copies
        /// NightRateButtonSortOrder. RateTypeButtonSortOrder then becomes None, and the night
        /// button keeps its order.
        /// </summary>
        public void UpdateButtonStates(RateSortType sortType)
        {
            // Assigned before the switch, so an unrecognised sortType still changes
            // SelectedSortType before the switch throws ArgumentOutOfRangeException.
            this.SelectedSortType = sortType;

            switch (sortType)
            {
                case RateSortType.RateType:
                    this.SelectedSortOrder = this.RateTypeButtonSortOrder;
                    break;
                case RateSortType.NightRate:
                    this.SelectedSortOrder = this.NightRateButtonSortOrder;
                    break;
                case RateSortType.ApproximateTotalRate:
                    this.SelectedSortOrder = this.ApproxTotalButtonSortOrder;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(sortType), sortType, null);
            }

            // Need to untoggle the buttons that are not currently selected to prevent their indicated order
            // from being used if they are selected again during the same search session
            this.RateTypeButtonSortOrder =
                sortType == RateSortType.RateType ? this.RateTypeButtonSortOrder : SortOrder.None;
            this.NightRateButtonSortOrder =
                sortType == RateSortType.NightRate ? this.NightRateButtonSortOrder : SortOrder.None;
            this.ApproxTotalButtonSortOrder = sortType == RateSortType.ApproximateTotalRate
                ? this.ApproxTotalButtonSortOrder
                : SortOrder.None;
        }

        /// <summary>
        /// These fields hold their enum's default value until a setter or UpdateButtonStates
        /// assigns them.
        /// </summary>
        private SortOrder _rateTypeButtonSortOrder;

        private SortOrder _nightRateButtonSortOrder;

        private SortOrder _approxTotalButtonSortOrder;

        private RateSortType _selectedSortType;

        private SortOrder _selectedSortOrder;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
