/*
 * Holds currency state as bindable properties: the available currencies, the one picked, and the
 * text typed for it. Each setter ignores an equal value and otherwise raises PropertyChanged, so
 * bound views refresh only on real changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Models.Hotels
{
    public class CurrencyParameters : INotifyPropertyChanged
    {
        private ObservableCollection<CurrencyInfo> allCurrencies;
        private CurrencyInfo selectedCurrency;
        private string currencyEnteredText;

        /// <summary>
        /// The field: target marks the event's delegate field NonSerialized, so serialization skips
        /// subscribed handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public CurrencyParameters()
        {
            AllCurrencies = new ObservableCollection<CurrencyInfo>();
        }

        public ObservableCollection<CurrencyInfo> AllCurrencies
        {
            get => allCurrencies;
            set
            {
                // Compares by reference, so a new collection holding the same items still raises a
                // change.
                if (ReferenceEquals(allCurrencies, value))
                {
                    return;
                }

                allCurrencies = value;
                OnPropertyChanged(nameof(AllCurrencies));
            }
        }

        public CurrencyInfo SelectedCurrency
        {
            get => selectedCurrency;
            set
            {
                if (ReferenceEquals(selectedCurrency, value))
                {
                    return;
                }

                selectedCurrency = value;
                OnPropertyChanged(nameof(SelectedCurrency));
            }
        }

        public string CurrencyEnteredText
        {
            get => currencyEnteredText;
            set
            {
                // Ordinal comparison counts case-only edits as changes, and null differs from
                // empty.
                if (String.Equals(currencyEnteredText, value, StringComparison.Ordinal))
                {
                    return;
                }

                currencyEnteredText = value;
                OnPropertyChanged(nameof(CurrencyEnteredText));
            }
        }

        /// <summary>
        /// Clears the typed text and selection but keeps the currency list.
        /// </summary>
        public void Reset()
        {
            CurrencyEnteredText = String.Empty;
            SelectedCurrency = null;
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a handler removed between the check and the call
            // from causing a null reference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
