using System;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Helpers
{
    /// <summary>
    /// Both converters fall back to a catch-all code for any enum value without a case, so a new
    /// enum member silently maps to "NO" or "ALL" until a case is added here.
    /// </summary>
    public static class ExtensionMethods
    {
	    /// <summary>
	    /// Converts a Class of Service object type to its respsective simple code, which is a string value
	    /// The respective Classes of Services with the other shopping products are "NO = "NO VALUE, W = Premium Economy,
	    /// Y = Economy, J = Business, F = First, P = Premium Class Economy/Business, AB = Air BuisWare, 
	    /// U = Upper Class/Premium First"
	    /// <param name="value">ClassOfService object </param>
	    /// </summary>
	    /// <param name="isApollo">if is Apollo or not, if it is Apollo a sub code will be used</param>
	    /// <returns>a string object type</returns>
        public static string ParseToSimpleCabinCode(this ClassOfService value, bool isApollo)
        {
            string result;
            switch (value)
            {
                case ClassOfService.First:
                    result = @"F";
                    break;
                case ClassOfService.Business:
                    // Business is the only class whose code depends on isApollo, giving "C" for
                    // Apollo and "J" otherwise; every other class yields the same code either way.
                    result = isApollo ? @"C" : @"J";
                    break;
                case ClassOfService.PremiumEconomy:
                    result = @"W";
                    break;
                case ClassOfService.Economy:
                    result = @"Y";
                    break;
                case ClassOfService.PremiumBusiness:
                    result = @"P";
                    break;
                case ClassOfService.Premium:
                    // Air_Buisware is the only two-letter cabin code, so callers must not assume a
                    // single character.
                    result = @"AB";
                    break;
                case ClassOfService.Upper:
                    result = @"U";
                    break;
                default:
                    // Covers every unmatched value, including ones outside the defined enum range
                    // after a cast, so the method never returns null.
                    result = "NO";
                    break;
            }
            return result;
        }
	
        /// <summary>
	    /// Converts a Fare Type object type to its respsective code, which is a string value.
        /// <param name="value">Fare type object </param>
	    /// </summary>       
	    public static string ParseToFareTypeCode(this FareType value)
	    {
            string result;
            switch (value)
            {
                case FareType.NetOnly:
                    result = @"NET";
                    break;

                case FareType.PublishedOnly:
                    result = @"PUB";
                    break;

                case FareType.PrivateOnly:
                    result = @"PF";
                    break;

                case FareType.PublishedAndPrivate:
                    result = @"PPN";
                    break;

                default:
                    // Any fare type without a case, including undefined cast values, is treated as
                    // a request for all fares.
                    result = "ALL";
                    break;
            }
            return result;
        }
        
    }
}
