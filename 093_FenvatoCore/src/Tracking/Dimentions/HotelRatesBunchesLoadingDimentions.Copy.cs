using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for HotelRatesBunchesLoading dimentions
    /// </summary>
    public class HotelRatesBunchesLoadingDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets TrackId
        /// </summary>
        public string TrackId { get; set; }

        /// <summary>
        /// Gets or sets Codes
        /// </summary>
        public string Codes { get; set; }

        /// <summary>
        /// Gets or sets Duration
        /// </summary>
        public long Duration { get; set; }
    }
}
