/*
 * Holds the hotel brand and chain codes recorded when the loyalty tab is clicked.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class LoyaltyTabDimentions : ICustomDimentions
    {
        public string HotelBrandCode { get; set; }

        public string HotelChainCode { get; set; }
    }
}
