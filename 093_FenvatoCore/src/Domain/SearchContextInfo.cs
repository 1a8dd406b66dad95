using System;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The stay dates of the search a hotel was found by, and the provider that found it.
    /// </summary>
    public class SearchContextInfo
    {
        public DateTime CheckinDate { get; set; }
        public DateTime CheckoutDate { get; set; }
        public ProviderType SearchProvider { get; set; }
    }
}
