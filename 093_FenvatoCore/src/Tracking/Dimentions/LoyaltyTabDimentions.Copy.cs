using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for LoyaltyTab dimentions
    /// </summary>
    public class LoyaltyTabDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets HotelBrandCode
        /// </summary>
        public string HotelBrandCode { get; set; }

        /// <summary>
        /// Gets or sets HotelChainCode
        /// </summary>
        public string HotelChainCode { get; set; }
    }
}
