using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for HotelBooking dimentions
    /// </summary>
    public class HotelBookingDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets BookCommand
        /// </summary>
        public string BookCommand { get; set; }

        /// <summary>
        /// Gets or sets BookHotelChain
        /// </summary>
        public string BookHotelChain { get; set; }

        /// <summary>
        /// Gets or sets BookPropertyId
        /// </summary>
        public string BookPropertyId { get; set; }

        /// <summary>
        /// Gets or sets BookRateCode
        /// </summary>
        public string BookRateCode { get; set; }

        /// <summary>
        /// Gets or sets BookRAC
        /// </summary>
        public string BookRAC { get; set; }

        /// <summary>
        /// Gets or sets CheckInDate
        /// </summary>
        public string CheckInDate { get; set; }

        /// <summary>
        /// Gets or sets CheckOutDate
        /// </summary>
        public string CheckOutDate { get; set; }

        /// <summary>
        /// Gets or sets BookSuccess
        /// </summary>
        public string BookSuccess { get; set; }

        /// <summary>
        /// Gets or sets BookError
        /// </summary>
        public string BookError { get; set; }

        /// <summary>
        /// Gets or sets BookSuccessMessage
        /// </summary>
        public string BookSuccessMessage { get; set; }

        /// <summary>
        /// Gets or sets FormOfPayment
        /// </summary>
        public string FormOfPayment { get; set; }

        /// <summary>
        /// Gets or sets BookRate
        /// </summary>
        public string BookRate { get; set; }

        /// <summary>
        /// Gets or sets BookTotal
        /// </summary>
        public string BookTotal { get; set; }

        /// <summary>
        /// Gets or sets BookCurrency
        /// </summary>
        public string BookCurrency { get; set; }

        /// <summary>
        /// Gets or sets BookRateUSD
        /// </summary>
        public string BookRateUSD { get; set; }

        /// <summary>
        /// Gets or sets BookTotalUSD
        /// </summary>
        public string BookTotalUSD { get; set; }

        /// <summary>
        /// Gets or sets HotelName
        /// </summary>
        public string HotelName { get; set; }

        /// <summary>
        /// Gets or sets RoomType
        /// </summary>
        public string RoomType { get; set; }

        /// <summary>
        /// Gets or sets CommissionDueOn
        /// </summary>
        public string CommissionDueOn { get; set; }

        /// <summary>
        /// Gets or sets Taxes
        /// </summary>
        public string Taxes { get; set; }

        /// <summary>
        /// Gets or sets CommissionPercent
        /// </summary>
        public string CommissionPercent { get; set; }

        /// <summary>
        /// Gets or sets RatePerNight
        /// </summary>
        public string RatePerNight { get; set; }

        /// <summary>
        /// Gets or sets IsCommissionable
        /// </summary>
        public string IsCommissionable { get; set; }

        /// <summary>
        /// Gets or sets Total
        /// </summary>
        public string Total { get; set; }

        /// <summary>
        /// Gets or sets PassengerName
        /// </summary>
        public string PassengerName { get; set; }

        /// <summary>
        /// Gets or sets IsAgencyEmailUsed
        /// </summary>
        public string IsAgencyEmailUsed { get; set; }

        /// <summary>
        /// Gets or sets IsTravellerEmailUsed
        /// </summary>
        public string IsTravellerEmailUsed { get; set; }
    }
}
