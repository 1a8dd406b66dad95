using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for RatesByHotelLoading dimentions
    /// </summary>
    public class RatesByHotelLoadingDimentions : ICustomDimentions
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
        /// Gets or sets RatesAmount
        /// </summary>
        public int RatesAmount { get; set; }
    }
}
