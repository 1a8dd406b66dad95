using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for NoHotelImages dimentions
    /// </summary>
    public class NoHotelImagesDimensions : ICustomDimentions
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
        /// Gets or sets NoImagesReason
        /// </summary>
        public string NoImagesReason { get; set; }

        /// <summary>
        /// Gets or sets FailedImages
        /// </summary>
        public string FailedImages { get; set; }
    }
}
