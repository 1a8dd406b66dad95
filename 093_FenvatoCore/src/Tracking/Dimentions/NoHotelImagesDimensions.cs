/*
 * Holds the hotel chain and code, the reason images are missing, and the failed image list as
 * JSON.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class NoHotelImagesDimensions : ICustomDimentions
    {
        public string HotelChain { get; set; }

        public string HotelCode { get; set; }

        public string NoImagesReason { get; set; }

        public string FailedImages { get; set; }
    }
}
