/*
 * Exposes one fare's amount, currency, passenger type and count for display, returning empty text
 * or zero when the fare is null. When an edited amount is entered, it updates the fare and moves
 * the owning option's total by the difference, so the total stays in step with the per-fare
 * amounts.
 */
using System;
using System.Globalization;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Model;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel
{
  public  class FareViewModel:ValidationViewModelBase
    {
        private FareModel fare;
        private OptionViewModel optionViewModel;
        public FareViewModel(OptionViewModel optionViewModel,FareModel fare, bool isEditable)
        {
            this.fare = fare;
            // Only stored for the view; the Amount setter does not check it.
            this.IsAmountReadOnly = !isEditable;
            this.optionViewModel = optionViewModel;
        }
        public string Amount
        {
            get{ return this.fare == null ? string.Empty : this.fare.Amount.ToPrice();}
            set {
                double parsedAmount;
                // Invalid text or a null fare is silently ignored; AllowDecimalPoint alone rejects
                // signs, surrounding spaces and thousands separators, and "12,50" fails under the
                // invariant culture.
                if (this.fare != null 
				&& Double.TryParse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out parsedAmount))
                {
					// Calculate new total amount
					double oldAmount = this.fare.Amount;
					double changeInAmount = (parsedAmount - oldAmount); // amount increased or decreased
					// E.g. old amount 100, entered "120", total "350" gives change 20 and new
					// total 370; the total is parsed with the invariant culture.
					double newTotalAmount = Convert.ToDouble( this.optionViewModel.TotalAmount, CultureInfo.InvariantCulture) + changeInAmount;
							
					// The fare is updated before the recomputed total is written back.
					this.fare.Amount = parsedAmount;
					
                    this.optionViewModel.TotalAmount = (newTotalAmount).ToPrice();
                }
            }
        }

        public string Currency
        {
            get{ return this.fare == null ? string.Empty : this.fare.Currency;}
        }

        public string PTC
        {
            get { return this.fare == null ? string.Empty : this.fare.PaxType; }
        }

        public int PaxNumber
        {
            get { return this.fare == null ? 0 : this.fare.PaxNumber; }
        }

        public string AditionalInfoInFaresHeaders
        {
            get
            {
                return this.fare == null || string.IsNullOrEmpty(this.fare.AditionalInfoInFaresHeaders)
                    ? string.Empty
                    : this.fare.AditionalInfoInFaresHeaders;
            }
        }

        public bool IsAmountReadOnly { get; set; }
    }
}
