/*
 * Bindable model of a card being entered or shown. The masked and unmasked numbers, the holder
 * name and the security code are held as SecureString, while the name, code, type and expiry are
 * plain values. Setters raise PropertyChanged only on a change. ExpirationDate is not stored: it
 * is computed from ExpirationDateText on every read, so the text setter also announces
 * ExpirationDate.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Security;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Controls.Models.Booking
{
    public class CreditCardDetailsDisplayModel : INotifyPropertyChanged
    {
        private SecureString _cardNumber;
        private SecureString _unmaskedCardNumber;
        private string _cardName;
        private string _cardCode;
        private Enum _cardType;
        private string _expirationDateText;
        private SecureString _cardholderName;
        private SecureString _cardSecurityCode;

        public SecureString CardNumber
        {
            get { return _cardNumber; }
            set
            {
                // SecureString has no value equality, so this compares references, and a new
                // instance with identical content still counts as a change.
                if (_cardNumber == value) return;
                _cardNumber = value;
                OnPropertyChanged(nameof(CardNumber));
            }
        }

        public SecureString UnmaskedCardNumber
        {
            get { return _unmaskedCardNumber; }
            set
            {
                if (_unmaskedCardNumber == value) return;
                _unmaskedCardNumber = value;
                OnPropertyChanged(nameof(UnmaskedCardNumber));
            }
        }

        public string CardName
        {
            get { return _cardName; }
            set
            {
                if (string.Equals(_cardName, value)) return;
                _cardName = value;
                OnPropertyChanged(nameof(CardName));
            }
        }

        public string CardCode
        {
            get { return _cardCode; }
            set
            {
                if (string.Equals(_cardCode, value)) return;
                _cardCode = value;
                OnPropertyChanged(nameof(CardCode));
            }
        }

        public Enum CardType
        {
            get { return _cardType; }
            set
            {
                // Enum is a reference type, so == compares boxed objects, and an equal value boxed
                // separately still raises the event.
                if (_cardType == value) return;
                _cardType = value;
                OnPropertyChanged(nameof(CardType));
            }
        }

        public string ExpirationDateText
        {
            get { return _expirationDateText; }
            set
            {
                if (string.Equals(_expirationDateText, value)) return;
                _expirationDateText = value;
                // ExpirationDate is announced too because its value is computed from this text and
                // it has no setter of its own.
                OnPropertyChanged(nameof(ExpirationDate));
                OnPropertyChanged(nameof(ExpirationDateText));
            }
        }

        /// <summary>
        /// Hyphens are removed before parsing with MMyy, so "08-27" and "0827" both give the first
        /// of August 2027. Null or malformed text throws inside the try. The error is then reported
        /// to Tracker.TrackError on each read, and the property returns DateTime.MinValue, so
        /// callers should treat MinValue as having no valid date.
        /// </summary>
        public DateTime ExpirationDate
        {
            get
            {
                try
                {
                    return DateTime.ParseExact(
                        ExpirationDateText.Replace("-", string.Empty),
                        "MMyy",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None);
                }
                catch (Exception exc)
                {
                    Tracker.TrackError(exc, null);
                    return DateTime.MinValue;
                }
            }
        }

        public SecureString CardholderName
        {
            get { return _cardholderName; }
            set
            {
                if (_cardholderName == value) return;
                _cardholderName = value;
                OnPropertyChanged(nameof(CardholderName));
            }
        }

        public SecureString CardSecurityCode
        {
            get { return _cardSecurityCode; }
            set
            {
                if (_cardSecurityCode == value) return;
                _cardSecurityCode = value;
                OnPropertyChanged(nameof(CardSecurityCode));
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
