/*
 * Field names for preferencing metadata entries, held as compile-time string constants and grouped
 * loosely by travel type.
 */
using Fenvato.TravelData;

namespace Fenvato.PolicyGateway.Models.Preferencing
{
    public class PreferencingMetadataConstants
    {
        public const string TimeWindowFieldName = "TimeWindow";
        public const string PrivateFareAccountCodeFieldName = "PrivateFareAccountCode";
        public const string PreferredClassOfServiceFieldName = "PreferredClassOfService";
        public const string MultiLevelRateAccessCodesFieldName = "MultiLevelRateAccessCodes";
        /// <summary>
        /// The value says AdditionalPrivateFareAccountCode although the constant's name says
        /// AccountCode, so match on the value.
        /// </summary>
        public const string AdditionalAccountCodeFieldName = "AdditionalPrivateFareAccountCode";
        public const string AdditionalClassOfServiceFieldName = "AdditionalPreferredClassOfService";
        /// <summary>
        /// Unlike the others, this value ends with a hyphen.
        /// </summary>
        public const string PreferredClassOfServiceAdviceFieldName = "PreferredClassOfServiceAdvice-";
        public const string AdditionalSpecificRateCodeFieldName = "AdditionalSpecificRateCode";
        public const string SpecificRateCodeFieldName = "SpecificRateCode";
        
        // Rail Properties
        public const string SingleViaLocation = "SingleViaLocation";
        /// <summary>
        /// This constant and the rail, air and hotel ones after it, up to NoMinimumStay, each have
        /// a value equal to its name.
        /// </summary>
        public const string DoubleViaLocation = "DoubleViaLocation";

        // Air Properties
        public const string NoCabinDowngrade = "NoCabinDowngrade";

        //Hotel Properties
        public const string DiscountType = "DiscountType";
        public const string Discount = "Discount";
        public const string AgencyPrivateOnly = "AgencyPrivateOnly";
        public const string NoMaximumStay = "NoMaximumStay";
        public const string NoMinimumStay = "NoMinimumStay";

        /// <summary>
        /// These two values are upper-case and shorter than their constant names, so lookups must
        /// use the values.
        /// </summary>
        public const string AlternativeBenchmarking = "ALTERNATIVEBM";
        public const string IsAlternativeBenchmarking = "ISALTERNATIVE";
    }
}
