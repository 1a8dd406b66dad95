using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for hotel details loading dimentions
    /// </summary>
    public class HotelDetailsLoadingDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets ProviderType
        /// </summary>
        public string ProviderType { get; set; }

        /// <summary>
        /// Gets or sets Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets TrackedErrors
        /// </summary>
        public string TrackedErrors { get; set; }

        /// <summary>
        /// Gets or sets HoaQuery
        /// </summary>
        public string HoaQuery { get; set; }

        /// <summary>
        /// Gets or sets GpsQuery
        /// </summary>
        public string GpsQuery { get; set; }

        /// <summary>
        /// Gets or sets StatusMessage
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Gets or sets NotParsedChainCodes
        /// </summary>
        public string NotParsedChainCodes { get; set; }
    }
}
