using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// Represents a loyalty card.
    /// </summary>
    [Serializable]
    public class DiscountLoyaltyCardModel
    {
        /// <summary>
        /// Gets or sets vendor.
        /// </summary>
        [JsonIgnore]
        public string Vendor { get; set; }

        /// <summary>
        /// Gets or sets secondary vendor.
        /// </summary>
        [JsonIgnore]
        public string SecondaryVendor { get; set; }

        /// <summary>
        /// Gets or sets card type.
        /// </summary>
        [JsonIgnore]
        public DiscountLoyaltyCardType CardType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether card number required.
        /// </summary>
        public bool CardNumberRequired { get; set; }

        /// <summary>
        /// Gets or sets list of PTC's that can use the discount.
        /// </summary>
        [JsonIgnore]
        public List<string> PTCAllowed { get; set; }

        /// <summary>
        /// Gets or sets discount code.
        /// </summary>
        public string DiscountCode { get; set; }

        /// <summary>
        /// Gets or sets reference number.
        /// </summary>
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets discount name.
        /// </summary>
        [JsonIgnore]
        public string DiscountName { get; set; }

        /// <summary>
        /// Creates a shallow copy of this DiscountLoyaltyCardModel
        /// </summary>
        /// <returns>A copy of this DiscountLoyaltyCardModel.</returns>
        public DiscountLoyaltyCardModel Clone()
        {
            // Shallow copy: PTCAllowed is the same list object, so editing it through the copy
            // also changes the original.
            return new DiscountLoyaltyCardModel
            {
                Vendor = this.Vendor,
                SecondaryVendor = this.SecondaryVendor,
                CardType = this.CardType,
                CardNumberRequired = this.CardNumberRequired,
                PTCAllowed = this.PTCAllowed,
                DiscountCode = this.DiscountCode,
                ReferenceNumber = this.ReferenceNumber,
                DiscountName = this.DiscountName,
            };
        }
    }
}
