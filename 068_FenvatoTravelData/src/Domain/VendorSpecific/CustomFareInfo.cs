using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Represents information about what custom fare options are supported by an adapter
    /// </summary>
    /// <example>
    /// Airlines that support custom fares require specific field data with the booking. This is 
    /// communicated by the IsCustomFareFieldsRequired flag and the WorkflowCustomFareRequirements property.
    /// The methods to creates reservations, AddHoldReservation, MakeHoldReservationAvailable, MakeReservation, 
    /// and MakeReservationWithProduct all take the CustomFareOffer element to implement support for the custom fare offer.
    /// </example>
    public class CustomFareInfo
    {
        /// <summary>
        /// Create a new CustomFareInfo instance
        /// </summary>
        public CustomFareInfo(bool accountFaresSupported, bool negotiatedFaresSupported, bool promotionalFaresSupported, bool taxExemptFaresSupported)
        {
            // All four flags are fixed at construction and cannot change afterwards.
            AccountFaresSupported = accountFaresSupported;
            NegotiatedFaresSupported = negotiatedFaresSupported;
            PromotionalFaresSupported = promotionalFaresSupported;
            TaxExemptFaresSupported = taxExemptFaresSupported;
        }

        /// <summary>
        /// Indicates whether the airline allows the use of account fares to be filed (AccessCode, AccountCode)
        /// </summary>        
        public bool AccountFaresSupported { get; private set; }

        /// <summary>
        /// Indicates whether the airline allows the use of negotiated fares to be filed (BestDeal, SpecialCommissionaryFare, USGovSpecialNegotiatedFares)
        /// </summary>
        public bool NegotiatedFaresSupported { get; private set; }

        /// <summary>
        /// Indicates whether the airline allows the use of promotional fares to be filed (CortesiaCode, Promotion, TravelTrade, TourCode)
        /// </summary>        
        public bool PromotionalFaresSupported { get; private set; } 

        /// <summary>
        /// Indicates whether the airline allows the use of tax exempt fares to be filed (ARC Discount Code, US Govt Marriage Code)
        /// </summary>        
        public bool TaxExemptFaresSupported { get; private set; } 
    }
}
