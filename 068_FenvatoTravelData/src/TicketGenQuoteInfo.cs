using System;
using System.Collections.Generic;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a generated quote from a ticketing command.
    /// </summary>
    public class TicketGenQuoteInfo
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public TicketGenQuoteInfo()
        {
            // Taxes starts as an empty list rather than null, so code can add to it or iterate it
            // straight away. Its setter is public, though, and can still store null.
            Taxes = new List<AirTax>();
        }

        /// <summary>
        /// Description of the passenger.
        /// </summary>
        public string PassengerDesc { get; set; }

        /// <summary>
        /// The number for the associated quote.
        /// </summary>
        public int QuoteNum { get; set; }

        /// <summary>
        /// The quote type (SPR, PUB, MXD).
        /// </summary>
        public string QuoteType { get; set; }

        /// <summary>
        /// Last ticket date for the quote.
        /// </summary>
        public DateTime LastTicketDate { get; set; }

        /// <summary>
        /// Date the quote was done.
        /// </summary>
        public DateTime QuoteDate { get; set; }

        /// <summary>
        /// 'Y' if the journey is neither entirely in the European Economic Area (EIA), nor begins
        /// outside the EIA.
        /// </summary>
        public string InternationalSaleIndicator { get; set; }

        /// <summary>
        /// The currency code for the base fare.
        /// </summary>
        public string BaseFareCurrency { get; set; }

        /// <summary>
        /// The base fare.
        /// </summary>
        public string BaseFare { get; set; }

        /// <summary>
        /// The decimal location.
        /// </summary>
        public int BaseFareDecimal { get; set; }

        /// <summary>
        /// The lowest fare shown on one of the FQS lines.
        /// </summary>
        public double LowestFare { get; set; }

        /// <summary>
        /// Equivalent currency.
        /// </summary>
        public string EquivalentCurrency { get; set; }

        /// <summary>
        /// Equivalent amount.
        /// </summary>
        public string EquivalentAmount { get; set; }

        /// <summary>
        /// Equivalent decimal.
        /// </summary>
        public int EquivalentDecimal { get; set; }

        /// <summary>
        /// Currency code for the taxes.
        /// </summary>
        public string TotalCurrency { get; set; }

        /// <summary>
        /// Total fare.
        /// </summary>
        public string TotalFare { get; set; }

        /// <summary>
        /// Decimal location.
        /// </summary>
        public int TotalFareDecimal { get; set; }

        /// <summary>
        /// The IT number.
        /// </summary>
        public string ITNumber { get; set; }

        /// <summary>
        /// True if one or more segments has a specified CityPair, false otherwise.
        /// </summary>
        public bool RouteBasedQuote { get; set; }

        /// <summary>
        /// True if the quote minimum stay is 0 days.
        /// </summary>
        public bool M0 { get; set; }

        /// <summary>
        /// True if the quote minimum stay is 5 days.
        /// </summary>
        public bool M5 { get; set; }

        /// <summary>
        /// True if the quote minimum stay is 10 days.
        /// </summary>
        public bool M10 { get; set; }

        /// <summary>
        /// True if the quote minimum stay is 15 days.
        /// </summary>
        public bool M15 { get; set; }

        /// <summary>
        /// True if the quote minimum stay is 20 days.
        /// </summary>
        public bool M20 { get; set; }

        /// <summary>
        /// True if the quote minimum stay is 25 days.
        /// </summary>
        public bool M25 { get; set; }

        /// <summary>
        /// True if a private fare was quoted.
        /// </summary>
        public bool PrivateFareQuoted { get; set; }

        /// <summary>
        /// True if an individual entry has been made in the entry for this quote.
        /// </summary>
        public bool PrivateFareOverrides { get; set; }

        /// <summary>
        /// True if the data block is for a flat rate quote.
        /// </summary>
        public bool FlatFareQuoted { get; set; }

        /// <summary>
        /// True if the fare data block is for a calculation using the Directional Minimum. The
        /// parameter has been introduced in May 2019 for Australia Reform.
        /// </summary>
        public bool DirectionalMinimumApplied { get; set; }

        /// <summary>
        /// True if the prices contain VAT in the EU.
        /// </summary>
        public bool VatIncluded { get; set; }

        /// <summary>
        /// True if the restrictions apply in addition to the cancellation fee.
        /// </summary>
        public bool PenaltyApplies { get; set; }

        /// <summary>
        /// Quote basis status.
        /// </summary>
        public string QuoteBasis { get; set; }

        /// <summary>
        /// Collection of taxes.
        /// </summary>
        public List<AirTax> Taxes { get; set; }
    }
}
