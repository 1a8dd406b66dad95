using System;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for AdvertisementClick event dimensions
    /// </summary>
    public class AdvertisementClickDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets terminal entry
        /// </summary>
        public string TerminalEntry { get; set; }

        /// <summary>
        /// Gets or sets check-in date
        /// </summary>
        public DateTime CheckInDate { get; set; }

        /// <summary>
        /// Gets or sets check-out date
        /// </summary>
        public DateTime CheckOutDate { get; set; }

        /// <summary>
        /// Gets or sets amount of nights
        /// </summary>
        public int AmountOfNights { get; set; }

        /// <summary>
        /// Gets or sets search currency
        /// </summary>
        public string SearchCurrency { get; set; }

        /// <summary>
        /// Gets or sets provider type
        /// </summary>
        public string ProviderType { get; set; }

        /// <summary>
        /// Gets or sets amount of adults
        /// </summary>
        public int AdultsAmount { get; set; }

        /// <summary>
        /// Gets or sets amount of children
        /// </summary>
        public int ChildrenAmount { get; set; }

        /// <summary>
        /// Gets or sets search chains
        /// </summary>
        public string ChainsSearch { get; set; }

        /// <summary>
        /// Gets or sets tracked errors
        /// </summary>
        public string TrackedErrors { get; set; }

        /// <summary>
        /// Gets or sets search type
        /// </summary>
        public string SearchType { get; set; }

        /// <summary>
        /// Gets or sets search address
        /// </summary>
        public string SearchAddress { get; set; }

        /// <summary>
        /// Gets or sets search coordinates
        /// </summary>
        public string SearchCoordinates { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Gets or sets is similar names search
        /// </summary>
        public bool? IsSimilarNamesSearch { get; set; }

        /// <summary>
        /// Gets or sets advertisement Id
        /// </summary>
        public string AdvertisementId { get; set; }
    }
}
