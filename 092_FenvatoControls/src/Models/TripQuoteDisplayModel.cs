/*
 * Holds one bindable hotel trip quote: stay dates, hotel, rate plan, room details, selection state
 * and rate info. It raises INotifyPropertyChanged itself through OnPropertyChanged. Setters return
 * early on unchanged values. Setters that feed the computed HotelDescription, HotelName,
 * HotelAddress or LocationCode also notify those names, because computed properties are rebuilt on
 * every read. An explicit conversion copies the data fields into a TripQuote and leaves out
 * IsSelected and RateInfo. The typed Equals matches quotes by stay dates, hotel identifier and
 * rate plan.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Models
{
    public class TripQuoteDisplayModel : INotifyPropertyChanged
    {
        private DateTime _checkinDate;
        private DateTime _checkoutDate;
        private HotelInfo _hotel;
        private string _ratePlanType;
        private string[] _additionalDescriptions;
        private string _creditCardDescription;
        private string[] _descriptions;
        private string _bed;
        private string _meal;
        private string _view;
        private bool _isSelected;
        private IRateInfoDisplayModel _rateInfo;

        public DateTime CheckinDate
        {
            get
            {
                return _checkinDate;
            }
            set
            {
                if (Equals(_checkinDate, value))
                {
                    return;
                }

                _checkinDate = value;
                OnPropertyChanged(nameof(CheckinDate));
            }
        }

        public DateTime CheckoutDate
        {
            get
            {
                return _checkoutDate;
            }
            set
            {
                if (Equals(_checkoutDate, value))
                {
                    return;
                }

                _checkoutDate = value;
                OnPropertyChanged(nameof(CheckoutDate));
            }
        }

        public HotelInfo Hotel
        {
            get
            {
                return _hotel;
            }
            set
            {
                if (_hotel == value)
                {
                    return;
                }

                _hotel = value;
                // HotelName, HotelAddress and LocationCode read through Hotel, so they are
                // notified along with it.
                OnPropertyChanged(nameof(HotelName));
                OnPropertyChanged(nameof(HotelAddress));
                OnPropertyChanged(nameof(LocationCode));
                OnPropertyChanged(nameof(Hotel));
            }
        }

        public string RatePlanType
        {
            get
            {
                return _ratePlanType;
            }
            set
            {
                if (string.Equals(_ratePlanType, value, StringComparison.Ordinal))
                {
                    return;
                }

                _ratePlanType = value;
                OnPropertyChanged(nameof(RatePlanType));
            }
        }

        public string[] AdditionalDescriptions
        {
            get
            {
                return _additionalDescriptions;
            }
            set
            {
                // Equals on arrays compares references. Assigning a new array with the same
                // elements still notifies, while changing an element in place raises no
                // notification.
                if (Equals(_additionalDescriptions, value))
                {
                    return;
                }

                _additionalDescriptions = value;
                // HotelDescription lists these entries, so its binding is refreshed.
                OnPropertyChanged(nameof(HotelDescription));
                OnPropertyChanged(nameof(AdditionalDescriptions));
            }
        }

        public string CreditCardDescription
        {
            get
            {
                return _creditCardDescription;
            }
            set
            {
                if (string.Equals(_creditCardDescription, value, StringComparison.Ordinal))
                {
                    return;
                }

                _creditCardDescription = value;
                // The card text appears in HotelDescription, so that binding is refreshed too.
                OnPropertyChanged(nameof(HotelDescription));
                OnPropertyChanged(nameof(CreditCardDescription));
            }
        }

        public string[] Descriptions
        {
            get
            {
                return _descriptions;
            }
            set
            {
                if (Equals(_descriptions, value))
                {
                    return;
                }

                _descriptions = value;
                OnPropertyChanged(nameof(HotelDescription));
                OnPropertyChanged(nameof(Descriptions));
            }
        }

        /// <summary>
        /// Rebuilt on every get. The two arrays, CreditCardDescription, Bed, Meal and View each
        /// notify this name when they change.
        /// </summary>
        public string HotelDescription
        {
            get
            {
                return ToFullHotelDescription();
            }
        }

        public string Bed
        {
            get
            {
                return _bed;
            }
            set
            {
                if (string.Equals(_bed, value, StringComparison.Ordinal))
                {
                    return;
                }

                _bed = value;
                OnPropertyChanged(nameof(HotelDescription));
                OnPropertyChanged(nameof(Bed));
            }
        }

        public string Meal
        {
            get
            {
                return _meal;
            }
            set
            {
                if (string.Equals(_meal, value, StringComparison.Ordinal))
                {
                    return;
                }

                _meal = value;
                OnPropertyChanged(nameof(HotelDescription));
                OnPropertyChanged(nameof(Meal));
            }
        }

        public string View
        {
            get
            {
                return _view;
            }
            set
            {
                if (string.Equals(_view, value, StringComparison.Ordinal))
                {
                    return;
                }

                _view = value;
                OnPropertyChanged(nameof(HotelDescription));
                OnPropertyChanged(nameof(View));
            }
        }
        
        /// <summary>
        /// Selection state used only by the view; neither the TripQuote conversion nor Equals uses
        /// it.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Equals(_isSelected, value))
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Like IsSelected, this is not copied by the TripQuote conversion and takes no part in
        /// Equals.
        /// </summary>
        public IRateInfoDisplayModel RateInfo
        {
            get { return _rateInfo; }
            set
            {
                if (_rateInfo == value)
                {
                    return;
                }

                _rateInfo = value;
                OnPropertyChanged(nameof(RateInfo));
            }
        }

        /// <summary>
        /// The null-conditional chains give null, rather than throwing, when Hotel or an
        /// intermediate part is missing; the same holds for the two properties below.
        /// </summary>
        public string HotelName => Hotel?.ShortName;

        public string HotelAddress => Hotel?.Contact?.Address;

        public string LocationCode => Hotel?.Location?.LocationCode;

        /// <summary>
        /// Arrays are assigned, not copied, so the TripQuote and this model share the same
        /// AdditionalDescriptions and Descriptions instances.
        /// </summary>
        public static explicit operator TripQuote(TripQuoteDisplayModel tripQuote)
        {
            var tq = new TripQuote
            {
                Hotel = tripQuote.Hotel,
                CheckinDate = tripQuote.CheckinDate,
                CheckoutDate = tripQuote.CheckoutDate,
                RatePlanType = tripQuote.RatePlanType,
                AdditionalDescriptions = tripQuote.AdditionalDescriptions,
                CreditCardDescription = tripQuote.CreditCardDescription,
                Descriptions = tripQuote.Descriptions,
                Bed = tripQuote.Bed,
                Meal = tripQuote.Meal,
                View = tripQuote.View,
            };

            return tq;
        }

        /// <summary>
        /// Two quotes match when check-in and check-out dates, hotel identifier and rate plan
        /// agree. The rate plan is compared case-insensitively under the invariant culture. This
        /// overload takes the typed model and does not override object.Equals.
        /// </summary>
        public bool Equals(TripQuoteDisplayModel tripQuoteDisplay)
        {
            var isEqualHotelIdentifier = false;
            if (Hotel == null)
            {
                // With no hotel here, the other quote must also have no hotel to match.
                isEqualHotelIdentifier = tripQuoteDisplay.Hotel == null;
            }
            else
            {
                // The other side's identifier is read through null-conditionals, so a missing
                // hotel there passes null to HotelIdentifier's Equals.
                isEqualHotelIdentifier = Hotel.HotelIdentifier.Equals(tripQuoteDisplay?.Hotel?.HotelIdentifier);
            }

            return CheckinDate.Equals(tripQuoteDisplay.CheckinDate) && CheckoutDate.Equals(tripQuoteDisplay.CheckoutDate) & isEqualHotelIdentifier && RatePlanType.Equals(tripQuoteDisplay.RatePlanType, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Builds the layout in order: each additional description on its own line, a blank line,
        /// then the card text and another blank line when the card text is non-empty, then each
        /// description, a blank line, and a summary line. Example: additional "A", no card text,
        /// description "D", Bed "King", Meal "None", View "Sea" gives A, blank, D, blank, then
        /// "Bed: King Meal: None", a tab, and "View: Sea".
        /// </summary>
        private string ToFullHotelDescription()
        {
            var descriptionBuilder = new StringBuilder();
            foreach (var additionalDescription in AdditionalDescriptions)
            {
                descriptionBuilder.AppendLine(additionalDescription);
            }

            // Separates the additional descriptions from what follows, even when the card text is
            // absent.
            descriptionBuilder.AppendLine();

            if (!string.IsNullOrEmpty(CreditCardDescription))
            {               
                descriptionBuilder.AppendLine(CreditCardDescription);
                descriptionBuilder.AppendLine();

            }


            foreach (var description in Descriptions)
            {
                descriptionBuilder.AppendLine(description);
            }

            descriptionBuilder.AppendLine();
            // Bed and Meal are separated by a space and View by a tab. A null Bed, Meal or View is
            // formatted as empty text.
            descriptionBuilder.AppendLine(string.Format("Bed: {0} Meal: {1}\tView: {2}", Bed, Meal, View));
            return descriptionBuilder.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event to a local first, so that a handler removed on another thread between
        /// the check and the call cannot leave a null delegate to invoke.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
    }
}
