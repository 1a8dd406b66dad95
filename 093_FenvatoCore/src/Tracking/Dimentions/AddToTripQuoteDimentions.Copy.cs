using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for AddToTripQuote dimentions
    /// </summary>
    public class AddToTripQuoteDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets HotelChain
        /// </summary>
        public string HotelChain { get; set; }

        /// <summary>
        /// Gets or sets HotelCode
        /// </summary>
        public string HotelCode { get; set; }

        /// <summary>
        /// Gets or sets RatePlanType
        /// </summary>
        public string RatePlanType { get; set; }

        /// <summary>
        /// Gets or sets is success
        /// </summary>
        public bool IsSuccess { get; set; }
    }
}
