using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for HotelRatesLoading dimentions
    /// </summary>
    public class HotelRatesLoadingDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets ProviderType
        /// </summary>
        public string ProviderType { get; set; }

        /// <summary>
        /// Gets or sets SearchCurrency
        /// </summary>
        public string SearchCurrency { get; set; }

        /// <summary>
        /// Gets or sets NegotiatedCodes
        /// </summary>
        public string NegotiatedCodes { get; set; }

        /// <summary>
        /// Gets or sets FenvatoExclusiveCodes
        /// </summary>
        public string FenvatoExclusiveCodes { get; set; }

        /// <summary>
        /// Gets or sets ConsortiumCodes
        /// </summary>
        public string ConsortiumCodes { get; set; }

        /// <summary>
        /// Gets or sets OtherCodes
        /// </summary>
        public string OtherCodes { get; set; }

        /// <summary>
        /// Gets or sets FrequentGuestCodes
        /// </summary>
        public string FrequentGuestCodes { get; set; }

        /// <summary>
        /// Gets or sets Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets TrackedErrors
        /// </summary>
        public string TrackedErrors { get; set; }

        /// <summary>
        /// Gets or sets RatesByHotelLoading
        /// </summary>
        public string RatesByHotelLoading { get; set; }

        /// <summary>
        /// Gets or sets AdditionalTelemetrics
        /// </summary>
        public string AdditionalTelemetrics { get; set; }

        /// <summary>
        /// Gets or sets HoaQuery
        /// </summary>
        public string HoaQuery { get; set; }

        /// <summary>
        /// Gets or sets GpsQuery
        /// </summary>
        public string GpsQuery { get; set; }

        /// <summary>
        /// Gets or sets IsFastLoading
        /// </summary>
        public bool IsFastLoading { get; set; }
    }
}
