/*
 * Read-only view of a prefilled card for display, adding formatting choices on top of the source
 * flags from BookingPrefillInfoDisplayModel. The constructors chain from four arguments down to
 * the base and set the provider and masking flags through private setters. Both flags stay fixed
 * after construction. ExpirationDateText and CardNumber are computed from CreditCard on each read,
 * with the flags choosing the date format and which number to return.
 */
using System.Security;

using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Models.Booking
{
    public class PrefillCreditCardDisplayModel : BookingPrefillInfoDisplayModel
    {
        private const string ElsavanCardExpirationDateFormat = "MMyy";
        private const string WorldspanCardExpirationDateFormat = "MM-yy";

        private bool _isWorldspanProvider;
        private bool _displayMaskedCardNumber;

        public PrefillCreditCardDisplayModel(ICreditCardDetails cardModel, BookingDetailsSourceType sourceType) : base(sourceType)
        {
            CreditCard = cardModel;
        }

        /// <summary>
        /// When false is passed, the field already holds false, so the setter returns early and
        /// raises nothing.
        /// </summary>
        public PrefillCreditCardDisplayModel(ICreditCardDetails cardModel, bool isWorldspanProvider, BookingDetailsSourceType sourceType)
            : this(cardModel, sourceType)
        {
            IsWorldspanProvider = isWorldspanProvider;
        }

        public PrefillCreditCardDisplayModel(
            ICreditCardDetails cardModel,
            bool isWorldspanProvider,
            bool displayMaskedCardNumber,
            BookingDetailsSourceType sourceType)
            : this(cardModel, isWorldspanProvider, sourceType)
        {
            DisplayMaskedCardNumber = displayMaskedCardNumber;
        }

        /// <summary>
        /// Set only by the constructor, and not checked for null there.
        /// </summary>
        public ICreditCardDetails CreditCard { get; }

        public bool IsWorldspanProvider
        {
            get => this._isWorldspanProvider;
            private set
            {
                if (Equals(this._isWorldspanProvider, value))
                {
                    return;
                }

                this._isWorldspanProvider = value;
                // ExpirationDateText depends on this flag, so its change is announced along with
                // the flag itself.
                OnPropertyChanged(nameof(this.ExpirationDateText));
                OnPropertyChanged(nameof(this.IsWorldspanProvider));
            }
        }

        public string ExpirationDateText
        {
            get
            {
                // Example: a March 2026 expiry becomes "03-26" for Worldspan and "0326" otherwise.
                // CreditCard is read here with no null check.
                var expirationDateFormat = IsWorldspanProvider
                                               ? WorldspanCardExpirationDateFormat
                                               : ElsavanCardExpirationDateFormat;

                return CreditCard.ExpirationDate.ToString(expirationDateFormat);
            }
        }

        public bool DisplayMaskedCardNumber
        {
            get => this._displayMaskedCardNumber;
            private set
            {
                if (Equals(this._displayMaskedCardNumber, value))
                {
                    return;
                }

                this._displayMaskedCardNumber = value;
                OnPropertyChanged(nameof(this.CardNumber));
                OnPropertyChanged(nameof(this.DisplayMaskedCardNumber));
            }
        }

        public SecureString CardNumber
        {
            get
            {
                return DisplayMaskedCardNumber ? CreditCard.MaskedCardNumber : CreditCard.CardNumber;
            }
        }
    }
}
