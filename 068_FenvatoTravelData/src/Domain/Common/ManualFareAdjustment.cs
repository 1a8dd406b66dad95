using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Holds a manual adjustment to apply while pricing for one passenger reference.
    /// </summary>
    public class ManualFareAdjustment
    {
        /// <summary>
        /// Constructor for ManualFareAdjustment.
        /// </summary>
        /// <param name="adjustmentType"></param>
        /// <param name="appliedOn"></param>
        /// <param name="value"></param>
        /// <param name="passengerReference"></param>
        /// <param name="fareType"></param>
        public ManualFareAdjustment(AdjustmentType adjustmentType, PricingComponentType appliedOn, decimal value, string passengerReference, string fareType)
        {
          
            // Only the passenger reference is required; fareType may be null or empty.
            Verify.ArgumentIsNotNullOrEmpty("passengerReference", passengerReference);

            AppliedOn = appliedOn;
            AdjustmentType = adjustmentType;
            // The value is stored as given; no sign or range is enforced here.
            Value = value;
            PassengerReference = passengerReference;
            FareType = fareType;
        }

        /// <summary>
        /// Constructor for ManualFareAdjustment without FareType parameter.
        /// </summary>
        /// <param name="adjustmentType"></param>
        /// <param name="appliedOn"></param>
        /// <param name="value"></param>
        /// <param name="passengerReference"></param>
        public ManualFareAdjustment(AdjustmentType adjustmentType, PricingComponentType appliedOn, decimal value, string passengerReference)
        {
           
            // Without a fare type, FareType stays null.
            Verify.ArgumentIsNotNullOrEmpty("passengerReference", passengerReference);

            AppliedOn = appliedOn;
            AdjustmentType = adjustmentType;
            Value = value;
            PassengerReference = passengerReference;
        }

        
        /// <summary>
        /// Get the adjustment type to be applied to the price request
        /// </summary>
        public AdjustmentType AdjustmentType { get; private set; }

        /// <summary>
        /// Get the components to be adjusted while pricing
        /// </summary>
        public PricingComponentType AppliedOn { get; private set; }

        /// <summary>
        /// Get the passenger referces
        /// </summary>
        public string PassengerReference { get; private set; }

        /// <summary>
        /// Get the value of manual fare ajustement
        /// </summary>
        public decimal Value { get; private set; }

        /// <summary>
        /// Get the fare type
        /// </summary>
        public string FareType { get; private set; }
    }
}
