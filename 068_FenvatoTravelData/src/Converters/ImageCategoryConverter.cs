/*
 * Parses an image category name into ImageCategory regardless of letter case, after passing the
 * argument to Verify. Any unrecognized name, such as "logo", falls back to Agent, the same result
 * as "agent" itself, so the two cannot be told apart afterwards.
 */
using System;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    public static class ImageCategoryConverter
    {
        public static ImageCategory ToImageCategory(string imageCategoryValue)
        {
            Verify.ArgumentIsNotNullOrEmpty("imageCategoryValue", imageCategoryValue);
            switch (imageCategoryValue.ToLower())
            {
                case "agent":
                    return ImageCategory.Agent;
                case "carrier":
                    return ImageCategory.Carrier;
                case "consumer":
                    return ImageCategory.Consumer;
                case "marketing":
                    return ImageCategory.Marketing;
                case "upsell":
                    return ImageCategory.Upsell;
                default:
                    return ImageCategory.Agent;
            }
        }
    }
}
