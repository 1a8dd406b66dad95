/*
 * Converts between EMDFulfillmentType and the single-digit codes "1" through "5", kept in private
 * constants that both directions share. ToCode always returns one of those digits and falls back
 * to the Other code. Parsing returns null for anything it cannot match.
 */
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    public static class EMDFulfillmentTypeConverter
    {
        #region CONSTANTS

        /// <summary>
        /// ToEMDFulfillmentType uses each constant as a switch label, so the values must stay
        /// distinct single characters to pass its length check.
        /// </summary>
        private const string _standaloneCode = "1";
        private const string _couponCode = "2";
        private const string _standaloneTicketNoCouponCode = "3";
        private const string _otherCode = "4";
        private const string _electronicTicketCode = "5";

        #endregion

        #region METHODS

        public static string ToCode(EMDFulfillmentType emdFulfillmentType)
        {
            switch (emdFulfillmentType)
            {
                case EMDFulfillmentType.Standalone:
                    return _standaloneCode;
                case EMDFulfillmentType.Coupon:
                    return _couponCode;
                case EMDFulfillmentType.StandaloneTicketNoCoupon:
                    return _standaloneTicketNoCouponCode;
                case EMDFulfillmentType.Other:
                    return _otherCode;
                case EMDFulfillmentType.ElectronicTicket:
                    return _electronicTicketCode;
                default:
                    // Enum values with no case, such as an undefined integer cast to the type, are
                    // written as "4", the same code as Other.
                    return _otherCode;
            }
        }

        public static EMDFulfillmentType? ToEMDFulfillmentType(string emdFulfillmentCode)
        {
            // Verify that emdFulfillmentCode is not null or horribly wrong
            if (string.IsNullOrEmpty(emdFulfillmentCode) || emdFulfillmentCode.Length > 1)
            {
                // Null, empty or any code longer than one character gives null, so "12" or "1 "
                // never reaches the switch.
                return null;
            }

            switch (emdFulfillmentCode)
            {
                case _standaloneCode:
                    return EMDFulfillmentType.Standalone;

                case _couponCode:
                    return EMDFulfillmentType.Coupon;
               
                case _standaloneTicketNoCouponCode:
                    return EMDFulfillmentType.StandaloneTicketNoCoupon;
               
                case _otherCode:
                    return EMDFulfillmentType.Other;
                
                case _electronicTicketCode:
                    return EMDFulfillmentType.ElectronicTicket;

                default:
                    // A single character outside "1" to "5", such as "6" or "A", also gives null,
                    // not Other.
                    return null;
            }
        }

        #endregion
    }
}
