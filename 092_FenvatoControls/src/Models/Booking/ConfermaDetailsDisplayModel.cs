/*
 * Bindable holder for booking payment inputs: seven string fields and a collection of selected
 * payment instructions. Each setter stores the value and raises PropertyChanged only when it
 * differs from the stored one, so assigning the same text again causes no binding update. No
 * property depends on another, so each setter announces only its own name.
 */
using System;
using System.ComponentModel;

using Fenvato.Controls.Common;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Models.Booking
{
    public class ConfermaDetailsDisplayModel : INotifyPropertyChanged
    {
        private string _accountIdOrName;
        private string _deploymentId;
        private string _alternativeEmail;
        private string _hotelFaxNumber;
        private string _travelerEmail;
        private string _totalAmount;
        private string _freeFormText;

        public string AccountIdOrName
        {
            get { return _accountIdOrName; }
            set
            {
                // string.Equals here is ordinal and treats two nulls as equal. Going from null to
                // null is therefore a no-op, but going from null to an empty string counts as a
                // change.
                if (string.Equals(_accountIdOrName, value)) return;
                _accountIdOrName = value;
                OnPropertyChanged(nameof(AccountIdOrName));
            }
        }

        public string DeploymentId
        {
            get { return _deploymentId; }
            set
            {
                if (string.Equals(_deploymentId, value)) return;
                _deploymentId = value;
                OnPropertyChanged(nameof(DeploymentId));
            }
        }

        public string AlternativeEmail
        {
            get { return _alternativeEmail; }
            set
            {
                if (string.Equals(_alternativeEmail, value)) return;
                _alternativeEmail = value;
                OnPropertyChanged(nameof(AlternativeEmail));
            }
        }

        public string HotelFaxNumber
        {
            get { return _hotelFaxNumber; }
            set
            {
                if (string.Equals(_hotelFaxNumber, value)) return;
                _hotelFaxNumber = value;
                OnPropertyChanged(nameof(HotelFaxNumber));
            }
        }

        public string TravelerEmail
        {
            get { return _travelerEmail; }
            set
            {
                if (string.Equals(_travelerEmail, value)) return;
                _travelerEmail = value;
                OnPropertyChanged(nameof(TravelerEmail));
            }
        }

        public string TotalAmount
        {
            get { return _totalAmount; }
            set
            {
                if (string.Equals(_totalAmount, value)) return;
                _totalAmount = value;
                OnPropertyChanged(nameof(TotalAmount));
            }
        }

        public string FreeFormText
        {
            get { return _freeFormText; }
            set
            {
                if (string.Equals(_freeFormText, value)) return;
                _freeFormText = value;
                OnPropertyChanged(nameof(FreeFormText));
            }
        }

        /// <summary>
        /// The comparison is by reference. Assigning a different collection raises the event even
        /// if it holds the same items. Adding items to or removing them from the existing
        /// collection raises no PropertyChanged from this class.
        /// </summary>
        public RangeObservableCollection<PaymentInstruction> SelectedPaymentInstructions
        {
            get { return _selectedPaymentInstructions; }
            set
            {
                if (_selectedPaymentInstructions == value) return;
                _selectedPaymentInstructions = value;
                OnPropertyChanged(nameof(SelectedPaymentInstructions));
            }
        }

        /// <summary>
        /// Starts as an empty collection, so readers get a non-null value until a caller assigns
        /// null.
        /// </summary>
        private RangeObservableCollection<PaymentInstruction> _selectedPaymentInstructions = new RangeObservableCollection<PaymentInstruction>();

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a derived model can intercept notifications. With no subscribers, the
        /// null-conditional call does nothing.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
