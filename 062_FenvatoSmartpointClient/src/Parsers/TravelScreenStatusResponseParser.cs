/*
 * Reads travel-screen status data into domain values. One method maps the status code to a
 * preferences type. The other builds booking preferences from the hotel sell options. Card details
 * are attached only when an account number and a positive expiry month are present. Otherwise the
 * preferences are built with no card.
 */
using System;
using System.Globalization;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.TravelScreen;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Smartpoint.Common;
using Fenvato.SmartpointClient.Models.Responses;
using Fenvato.TravelData.Converters;
using BookingPreferences = Fenvato.Core.Domain.BookingPreferences;
using TravelScreenPreferencesType = Fenvato.Core.Domain.TravelScreenPreferencesType;

namespace Fenvato.SmartpointClient.Parsers
{
    public static class TravelScreenStatusResponseParser
    {
        /// <summary>
        /// details must be non-null. "B", "P" and "M" map to Business, Client and Agency. "N" and
        /// every other code, including null, map to None.
        /// </summary>
        public static TravelScreenPreferencesType GetPreferencesType(TravelScreenStatusDetails details)
        {
            switch (details.TSStatusInd)
            {
                case "B":
                    return TravelScreenPreferencesType.Business;
                case "P":
                    return TravelScreenPreferencesType.Client;
                case "M":
                    return TravelScreenPreferencesType.Agency;
                case "N":
                    return TravelScreenPreferencesType.None;
                default:
                    return TravelScreenPreferencesType.None;
            }
        }

        /// <summary>
        /// Returns null when the response, its root or the sell options are missing.
        /// </summary>
        public static IBookingPreferences GetBookingPreferences(TravelScreenStatusResponse response)
        {
            var travelScreenHotelSellOptions = response?.TravelScreenStatusRoot?.TravelScreenHotelSellOptions;
            if (travelScreenHotelSellOptions == null) return null;

            CreditCardDetails creditCardDetails = null;

            // Convert.ToInt32 returns 0 for a null month, so no card is built in that case. A
            // non-numeric month throws FormatException.
            if (!string.IsNullOrWhiteSpace(travelScreenHotelSellOptions.CCAcct)
                && Convert.ToInt32(travelScreenHotelSellOptions.ExpMonth) > 0)
            {
                creditCardDetails = new CreditCardDetails
                                    {
                                        CardNumber = travelScreenHotelSellOptions.CCAcct.ToSecureString()
                                    };

                if (!string.IsNullOrEmpty(travelScreenHotelSellOptions.CCV))
                {
                    // The card type is set only when the CCV code converts to a known issuer.
                    // Otherwise it keeps its default.
                    var travelDataType = CreditCardIssuerConverter.ToCreditCardIssuer(travelScreenHotelSellOptions.CCV);
                    if (travelDataType != TravelData.CreditCardIssuer.Unknown)
                    {
                        creditCardDetails.CardType = (travelDataType);
                    }
                }

                // The month is left-padded to two digits, so "3" becomes "03", and is joined with
                // ExpYear for the "MMyyyy" pattern. A value that does not fit the pattern throws.
                creditCardDetails.ExpirationDate = DateTime.ParseExact(travelScreenHotelSellOptions.ExpMonth.PadLeft(2, '0')
                                                                       + travelScreenHotelSellOptions.ExpYear, "MMyyyy",
                    CultureInfo.InvariantCulture);
            }

            // The air frequent-customer value is AirV concatenated with AirFreqCustAcct. A null
            // part is treated as empty by string concatenation.
            return new BookingPreferences(creditCardDetails,
                travelScreenHotelSellOptions.SpclInfo,
                travelScreenHotelSellOptions.HtlFreqCustAcct,
                travelScreenHotelSellOptions.AirV + travelScreenHotelSellOptions.AirFreqCustAcct,
                travelScreenHotelSellOptions.CDAcct);
        }
    }
}
