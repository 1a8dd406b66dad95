/*
 * Maps a product string to an eProducts value. It first checks, ignoring case, two accepted
 * spellings for each of NonHostContentRail and NonHostContentAir, then falls back to the enum's
 * own parsing, and either throws or returns the zero value when nothing matches.
 */
using System;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    public static class EnumProductsHelper
    {
        public static eProducts GetProductEnum(string productString, bool throwExceptionIfNotValid = true)
        {
            // Stays zero when parsing fails and throwExceptionIfNotValid is false, so an unknown
            // string returns 0.
            eProducts productResult = 0;

            if (productString.Equals("NonHostContentRail", StringComparison.InvariantCultureIgnoreCase) 
                || productString.Equals("NonHostRail", StringComparison.InvariantCultureIgnoreCase))
            {
                productResult = eProducts.NonHostContentRail;
            }
            else if (productString.Equals("NonHostContentAir", StringComparison.InvariantCultureIgnoreCase) 
                || productString.Equals("LowCost", StringComparison.InvariantCultureIgnoreCase))
            {
                productResult = eProducts.NonHostContentAir;
            }
            else if (!Enum.TryParse(productString, out productResult) 
                && throwExceptionIfNotValid)
            {
                throw new Exception("Unknow value for an eProducts string.");
            }

            return productResult;
        }
    }
}
