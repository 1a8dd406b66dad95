using System.Collections.Generic;
using System.Globalization;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// The form-of-payment dialog of optional services (ancillaries): it shows the amount to pay
    /// to the carriers and keeps the booking file's billing address.
    /// </summary>
    public class FormOfPaymentViewModel : SimpleViewModelBase
    {
        public FormOfPaymentViewModel(Gds gds, IList<AirVendor> airVendors, string currencyCode, double totalAmount, Fenvato.Smartpoint.Helpers.RetrieveUserInput userInput, FormOfPayment existingFormOfPayment, bool isDeferredPaymentOptionVisible, bool isHeldSeatOptionVisible)
        {
            this.TotalAmountText = string.Format(CultureInfo.InvariantCulture, "{0} {1:0.00}", currencyCode, totalAmount);
        }

        /// <summary>The amount with its currency, as shown.</summary>
        public string TotalAmountText { get; private set; }

        /// <summary>The booking file's billing address.</summary>
        public Address BillingAddress { get; private set; }

        /// <summary>Takes the billing address of <paramref name="bookingFile"/> (none when it has none).</summary>
        public void PopulatePaymentViewModelBillingAddress(BookingFile bookingFile)
        {
            this.BillingAddress = bookingFile == null ? null : bookingFile.BillingAddress;
            this.OnPropertyChanged("BillingAddress");
        }
    }
}
