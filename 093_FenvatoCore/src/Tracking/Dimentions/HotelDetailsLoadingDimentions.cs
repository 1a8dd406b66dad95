/*
 * Holds the text values of a hotel-details-loading event: title, search query, provider, status,
 * error lines, and chain codes that were not parsed.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class HotelDetailsLoadingDimentions : ICustomDimentions
    {
        public string Title { get; set; }
        public string HoaQuery { get; set; }
        public string GpsQuery { get; set; }
        public string TrackedErrors { get; set; }
        
        public string ProviderType { get; set; }
        public string StatusMessage { get; set; }
        public string NotParsedChainCodes { get; set; }
    }
}
