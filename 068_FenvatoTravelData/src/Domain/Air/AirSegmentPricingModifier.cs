using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Pricing options for a single segment. Nullable flags and enums leave an option unset rather
    /// than forcing a default.
    /// </summary>
    public class AirSegmentPricingModifier
    {
        /// <summary>
        /// Lazily created booking-code list paired with the read-only view exposed as
        /// PermittedBookingCodes.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyPermittedBookingCodes;
        private List<string> _underlyingPermittedBookingCodes;
        private List<string> UnderlyingPermittedBookingCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedBookingCodes, ref _readOnlyPermittedBookingCodes);
                return _underlyingPermittedBookingCodes;
            }
        }

        public string AccountCode { get; set; }

        public string AirSegmentReference { get; set; }

        public ClassOfService? CabinClass { get; set; }

        public string FareBasisCode { get; set; }

        public string BrandTier { get; set; }

        public FareBreakType? FareBreakType { get; set; }

        public ReadOnlyCollection<string> PermittedBookingCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedBookingCodes, ref _readOnlyPermittedBookingCodes);
                return _readOnlyPermittedBookingCodes;
            }
        }

        public bool? ProhibitAdvancePurchaseFares { get; set; }

        public bool? ProhibitNonRefundableFares { get; set; }

        public bool? ProhibitPenaltyFares { get; set; }

        /// <summary>
        /// Specifies a permitted booking code that the pricing engine may acknowledge in the result set.
        /// </summary>
        /// <param name="permittedBookingCode">A permitted booking code contained within a request.</param>
        /// <returns>Returns the error text associated with a validation error; otherwise, empty string.</returns>
        public string AddPermittedBookingCode(string permittedBookingCode)
        {
            // Null or empty throws before validation, so ValidateBookingCode only ever receives a
            // non-empty code here.
            Verify.ArgumentIsNotNullOrEmpty("permittedBookingCode", permittedBookingCode);

            // Checks the code against the existing list. No separate count cap is applied in this
            // class.
            string errorText = ValidationHelper.ValidateBookingCode(permittedBookingCode, "Permitted", UnderlyingPermittedBookingCodes);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingPermittedBookingCodes.Add(permittedBookingCode);
            }

            return errorText;
        }

        /// <summary>
        /// Specifies one or more permitted booking codes that the pricing engine may acknowledge in the result set.
        /// </summary>
        /// <param name="permittedBookingCodes">A collection of permitted booking codes contained within a request.</param>
        /// <returns>Returns the error text associated with a validation error; otherwise, empty string.</returns>
        public string AddPermittedBookingCode(ICollection<string> permittedBookingCodes)
        {
            // Elements of the collection are not pre-verified, so a null or empty element reaches
            // ValidateBookingCode as-is.
            Verify.ArgumentIsNotNull("permittedBookingCodes", permittedBookingCodes);

            string errorText = null;
            foreach (string code in permittedBookingCodes)
            {
                // Each code is checked against the list before any insertion, so one bad code
                // rejects the whole batch. Codes repeated within the batch are not compared with
                // each other.
                errorText = ValidationHelper.ValidateBookingCode(code, "Permitted", UnderlyingPermittedBookingCodes);

                if (!string.IsNullOrEmpty(errorText))
                {
                    return errorText;
                }
            }

            // Reached with errorText still null when the batch is empty, in which case AddRange
            // adds nothing.
            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingPermittedBookingCodes.AddRange(permittedBookingCodes);
            }

            return errorText;
        }
    }
}
