using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.PriceAsOneTicket.ViewModels
{
    /// <summary>
    /// Fare view model implementation.
    /// </summary>
    public class FareViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes new instance of the <see cref="FareViewModel"/> class.
        /// </summary>
        /// <param name="currentFare">Fare that we will show.</param>
        public FareViewModel(Airfare currentFare)
        {
            // Copies the fare values once at construction. The properties have private setters and
            // never change afterwards.
            CurrencyCode = currentFare.TotalAmountCurrency;
            TotalAmount = currentFare.TotalAmount.ToPrice();
            PassengerTypeCode = GetPassengerTypeCode(currentFare.PassengerType, currentFare.SpecificPassengerTypeCode);
            NumberOfPassengers = currentFare.NumberOfPassengers;
        }

        /// <summary>
        /// Currency code.
        /// </summary>
        public string CurrencyCode { get; private set; }

        /// <summary>
        /// Total amount.
        /// </summary>
        public string TotalAmount { get; private set; }

        /// <summary>
        /// Passenger type.
        /// </summary>
        public string PassengerTypeCode { get; private set; }

        /// <summary>
        /// Number of passengers.
        /// </summary>
        public int NumberOfPassengers { get; private set; }

        /// <summary>
        /// Standard passenger types map to their own code, and Specific uses the code supplied with
        /// the fare. Any other value gives an empty string.
        /// </summary>
        private string GetPassengerTypeCode(PassengerType passengerType, string specificPassengerTypeCode)
        {
            switch (passengerType)
            {
                case PassengerType.Adult:
                    return "ADT";
                case PassengerType.Child:
                    return "CHD";
                case PassengerType.Infant:
                    return "INF";
                case PassengerType.PassengerTypeCode:
                    return specificPassengerTypeCode;
                default:
                    return string.Empty;
            }
        }
    }
}
