using System;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for HotelsSearch event dimentions
    /// </summary>
    public class HotelsSearchDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets Terminal entry
        /// </summary>
        public string TerminalEntry { get; set; }

        /// <summary>
        /// Gets or sets SearchLaunchPoint
        /// </summary>
        public string SearchLaunchPoint { get; set; }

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
        public int? AmountOfNights { get; set; }

        /// <summary>
        /// Gets or sets search currency
        /// </summary>
        public string SearchCurrency { get; set; }

        /// <summary>
        /// Gets or sets provider type
        /// </summary>
        public string ProviderType { get; set; }

        /// <summary>
        /// Gets or sets adults amount
        /// </summary>
        public int? AdultsAmount { get; set; }

        /// <summary>
        /// Gets or sets children amount
        /// </summary>
        public int? ChildrenAmount { get; set; }

        /// <summary>
        /// Gets or sets search chains
        /// </summary>
        public string ChainsSearch { get; set; }

        /// <summary>
        /// Gets or sets tracked errors
        /// </summary>
        public string TrackedErrors { get; set; }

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
        /// Gets or sets a value indicating whether is search was modified
        /// </summary>
        public bool? IsModifiedSearch { get; set; }

        /// <summary>
        /// Gets or sets rate access codes
        /// </summary>
        public string RateAccessCodes { get; set; }

        /// <summary>
        /// Non-nullable, so false is sent whenever it is not set.
        /// </summary>
        public bool LoadMore { get; set; }
    }
}
