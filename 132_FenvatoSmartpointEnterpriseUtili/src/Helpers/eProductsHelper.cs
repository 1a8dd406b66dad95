/*
 * Parses a product string into eProducts, returning null instead of throwing when the text is
 * blank or names no defined product.
 */
using System;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Helpers
{
    public static class eProductsHelper
    {
        public static eProducts? TryParseProduct(string product)
        {
            eProducts? productResult = null;
            if (string.IsNullOrWhiteSpace(product))
            {
                return productResult;
            }

            // Numeric text must be a defined value: if 999 is not a member, "999" gives null.
            if (int.TryParse(product, out int productIN))
            {
                if (Enum.IsDefined(typeof(eProducts), productIN))
                {
                    productResult = (eProducts)productIN;
                }
            }
            else
            {
                // Names are matched ignoring case, so "nonhostcontentair" parses.
                if (Enum.TryParse(product, true, out eProducts valueKR))
                {
                    productResult = valueKR;
                }
            }

            return productResult;
        }
    }
}
