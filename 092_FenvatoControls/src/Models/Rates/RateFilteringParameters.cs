using System;
using System.ComponentModel;

using Fenvato.Controls.Services.Data.RateData.Interfaces;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Controls.Models.Rates
{
    /// <summary>
    /// It holds the rate filtering parameters.
    /// </summary>
    public class RateFilteringParameters : IRateFilteringParameters, INotifyPropertyChanged
    {
        private readonly IHotelRetailStateService hotelRetailStateService;
        private bool isNonRefundableIncluded;
        private bool isBreakfast;
        private bool isNonSmoking;
        private bool isNameSearchFilter;
        private string nameSearchText;

        /// <summary>
        /// The service stays null, so IsNonRefundableIncluded is not saved to session state.
        /// </summary>
        public RateFilteringParameters()
        {
        }

        public RateFilteringParameters(IHotelRetailStateService hotelRetailStateService)
        {
            this.hotelRetailStateService = hotelRetailStateService;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is breakfast.
        /// </summary>
        /// <value>
        /// The value indicating whether is breakfast.
        /// </value>
        public bool IsBreakfast
        {
            get
            {
                return isBreakfast;
            }
            set
            {
                if (Equals(isBreakfast, value))
                {
                    return;
                }

                isBreakfast = value;
                OnPropertyChanged("IsBreakfast");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [non smoking].
        /// </summary>
        /// <value>
        /// The value indicating whether [non smoking].
        /// </value>
        public bool IsNonSmoking
        {
            get
            {
                return isNonSmoking;
            }
            set
            {
                if (Equals(isNonSmoking, value))
                {
                    return;
                }

                isNonSmoking = value;
                OnPropertyChanged("IsNonSmoking");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [non refundable rate codes are included].
        /// </summary>
        /// <value>
        /// The value indicating whether [non refundable is included].
        /// </value>
        public bool IsNonRefundableIncluded
        {
            get
            {
                return isNonRefundableIncluded;
            }
            set
            {
                if (Equals(isNonRefundableIncluded, value))
                {
                    return;
                }

                isNonRefundableIncluded = value;
                OnPropertyChanged("IsNonRefundableIncluded");

                // With the parameterless constructor the service is null, so the choice is only
                // held here and never reaches the session state. The notification above fires
                // before the state is written, so handlers still read the old session value.
                if (hotelRetailStateService != null)
                {
                    hotelRetailStateService.CurrentState.RatesIsNonRefundableIncluded = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is name search filter].
        /// </summary>
        public bool IsNameSearchFilter
        {
            get
            {
                return isNameSearchFilter;
            }
            set
            {
                if (Equals(isNameSearchFilter, value))
                {
                    return;
                }

                isNameSearchFilter = value;
                OnPropertyChanged("IsNameSearchFilter");
            }
        }

        /// <summary>
        /// Gets or sets the name search text.
        /// </summary>
        public string NameSearchText
        {
            get
            {
                return nameSearchText;
            }
            set
            {
                // Ordinal comparison treats a case change such as "Paris" to "paris" as a change,
                // and null differs from empty.
                if (string.Equals(nameSearchText, value, StringComparison.Ordinal))
                {
                    return;
                }

                nameSearchText = value;
                OnPropertyChanged("NameSearchText");
            }
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // IsNonRefundableIncluded is left untouched, so the session-backed choice survives a
            // reset. Setters raise events only on a real change, so resetting twice raises nothing
            // the second time.
            IsBreakfast = false;
            IsNonSmoking = false;
            // The text is cleared before the filter flag is turned off, so handlers of
            // IsNameSearchFilter already see empty text. The text starts null, so the first reset
            // raises a change even if nothing was typed.
            NameSearchText = string.Empty;
            IsNameSearchFilter = false;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the null check valid if the last handler unsubscribes before
            // the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
