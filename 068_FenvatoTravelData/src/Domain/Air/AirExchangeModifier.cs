#region Using

using System;

#endregion

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>An object encapsulating air exchange modification information.</summary>
    public class AirExchangeModifier
    {
        /// <summary>The account code that will be used for the new price. This property is optional.</summary>
        public string AccountCode { get; set; }

        /// <summary>Date of booking.</summary>
        public DateTime? BookingDate { get; set; }

        /// <summary>The date when the exchange is processed for accounting purpose.</summary>
        public DateTime? TicketingDate { get; set; }

        /// <summary>The post exchange price will only be calculated against published penalty fares. This property is optional.</summary>
        public bool AllowPenaltyFares { get; set; }

        /// <summary>The post-exchange price will only be calculated against PII private-fares that satisfies the current travel supplier (airline) of the best-priced itinerary. This property is optional and only applies to Elsavan pricing sessions.</summary>
        public bool PrivateFaresOnly { get; set; }

        /// <summary>The provider locator code for the reservation that is to be priced for the exchange.</summary>
        public string ProviderLocatorCode { get; set; }

        /// <summary>The provider code for the reservation that is to be priced for the exchange.</summary>
        public string ProviderCode { get; set; }

        /// <summary>The ticket designator code that will be used for the new price. The designator value is interpreted based on the given target branch. This property is optional.</summary>
        public string TicketDesignator { get; set; }

        /// <summary>The universal record locator code for the itinerary that is to be priced.</summary>
        public string UniversalRecordLocatorCode { get; set; }
    }
}
