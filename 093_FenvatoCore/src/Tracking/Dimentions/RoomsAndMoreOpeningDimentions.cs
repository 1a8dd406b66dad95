using System;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for RoomsAndMore opening dimentions
    /// </summary>
    public class RoomsAndMoreOpeningDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets Tracked errors
        /// </summary>
        public string TrackedErrors { get; set; }

        /// <summary>
        /// Gets or sets checkin date
        /// </summary>
        public DateTime? CheckinDate { get; set; }

        /// <summary>
        /// Gets or sets checkout date
        /// </summary>
        public DateTime? CheckoutDate { get; set; }

        /// <summary>
        /// Gets or sets city code
        /// </summary>
        public string CityCode { get; set; }

        /// <summary>
        /// Gets or sets number of adults
        /// </summary>
        public int? NumberOfAdults { get; set; }

        /// <summary>
        /// Gets or sets number of children
        /// </summary>
        public int? NumberOfChildren { get; set; }

        /// <summary>
        /// Gets or sets requested address
        /// </summary>
        public string RequestedAddress { get; set; }
    }
}
