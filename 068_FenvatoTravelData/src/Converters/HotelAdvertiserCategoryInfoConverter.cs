using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    /// <summary>
    /// This class will take care of converting between the Master data and the external models.
    /// </summary>
    public static class HotelAdvertiserCategoryInfoConverter
    {
        /// <summary>
        /// These IDs are matched as exact strings, so a value with padding or leading zeros falls
        /// through to the default case.
        /// </summary>
        private const string SpecialFeaturesID = "101";
        private const string PromotionalInformationID = "102";
        private const string LocalAttractionsID = "105";

        /// <summary>
        /// Converts the string into HotelAdvertiserCategory description.
        /// </summary>
        /// <param name="categoryID">The ID of the hotel category.</param>
        /// <returns>The string containing the hotel category description.</returns>
        public static string ToCategoryDescription(string categoryID)
        {
            // A switch on a null string in C# matches no case, so a null ID also returns an empty
            // string.
            switch (categoryID)
            {
                case SpecialFeaturesID:
                    return HotelAdvertiserCategory.SpecialFeatures.ToDescription();
                case PromotionalInformationID:
                    return HotelAdvertiserCategory.PromotionalInformation.ToDescription();
                case LocalAttractionsID:
                    return HotelAdvertiserCategory.LocalAttractions.ToDescription();
                // An unknown ID gives an empty string rather than an exception, so callers cannot
                // tell an unknown ID from a category whose description is empty.
                default:
                    return string.Empty;
            }
        }
    }
}
