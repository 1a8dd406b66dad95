/*
 * Static helpers that turn dates, status codes, card issuers, card details and frequent-guest data
 * into short uppercase strings for hotel selling. Date and time helpers build fixed-width pieces
 * such as 05MAR or 0905. They use en-US month and day names, so the output does not depend on the
 * user's culture. The card helpers take a two-letter issuer prefix from getCreditsCarsCode, then
 * append the full or masked number and an EXP expiry block. GetCardComprobationInformation and
 * GetFrequestGuestNumber build the strings the response screen compares exactly with a sold
 * segment's GT and FG keywords.
 */
namespace Fenvato.Smartpoint.Plugins.HotelSell
{
    using System;
    using System.Linq;
    using System.Globalization;
    using Fenvato.TravelData;

    /// <summary>
    /// Common Class
    /// </summary>
    public static class Common
    {

        #region Methods

        /// <summary>
        /// Converts a date to date formated string
        /// </summary>
        /// <param name="date">Date to Convert</param>
        /// <returns>Date Formated Dd-MMM</returns>
        internal static string formatedDate(DateTime date)
        {
            // The day is zero-padded and the en-US month abbreviation is uppercased, so 5 March
            // gives "05" + "MAR" = "05MAR" on any machine culture.
            return date.Day.ToString("00") + date.ToString("MMM", new CultureInfo("en-US")).ToUpper();
        }

        /// <summary>
        /// Converts a date to day formated string
        /// </summary>
        /// <param name="date">Date to Convert</param>
        /// <returns>Date Formated Day string</returns>
        internal static string formatedDay(DateTime date)
        {
            // Takes the en-US three-letter weekday, uppercases it and keeps the first two letters,
            // e.g. Tuesday gives TUE and then TU.
            return date.ToString("ddd", new CultureInfo("en-US")).ToUpper().Substring(0, 2);
        }

        /// <summary>
        /// Get Status Code Description
        /// </summary>
        /// <param name="statusCode">Status Code</param>
        /// <returns>Status Code Description</returns>
        internal static string getStatusCode(string statusCode)
        {
            // Matches by exact, case-sensitive text; a null or unrecognised code falls to default
            // and yields an empty string, so callers should read empty as unknown.
            string statusCodeDescription = String.Empty;
            switch (statusCode)
            {
                case "FS":
                    statusCodeDescription = "Sold on free sales basis";
                    break;
                case "HS":
                    statusCodeDescription = "Have sold - inventory adjusted";
                    break;
                case "IN":
                    statusCodeDescription = "If not holding, need";
                    break;
                case "IS":
                    statusCodeDescription = "If not holding, sell";
                    break;
                case "IX":
                    statusCodeDescription = "If holding, cancel";
                    break;
                case "LL":
                    statusCodeDescription = "Waitlist request";
                    break;
                case "NA":
                    statusCodeDescription = "Need specified segment or the alternate";
                    break;
                case "NN":
                    statusCodeDescription = "Need request";
                    break;
                case "OX":
                    statusCodeDescription = "Cancel if following requested segment is available";
                    break;
                case "PN":
                    statusCodeDescription = "Pending need - awaiting confirmation";
                    break;
                case "RR":
                    statusCodeDescription = "Reconfirming";
                    break;
                case "XK":
                    statusCodeDescription = "Cancel without generating message";
                    break;
                case "XX":
                    statusCodeDescription = "Cancel confirmed/requested SSR, seat date etc.";
                    break;
                case "SS":
                    statusCodeDescription = "Sell (sold within this transaction)";
                    break;
                case "HX":
                    statusCodeDescription = "Have cancelled (by airline)";
                    break;
                case "KK":
                    statusCodeDescription = "Confirming booking";
                    break;
                case "KL":
                    statusCodeDescription = "Confirming from waitlist";
                    break;
                case "NO":
                    statusCodeDescription = "No action taken (no inventory held)";
                    break;
                case "TK":
                    statusCodeDescription = "Holds confirmed - advise client of new timings";
                    break;
                case "TL":
                    statusCodeDescription = "Waitlisted - advise client of new timings";
                    break;
                case "UC":
                    statusCodeDescription = "Unable - vendor cannot supply service";
                    break;
                case "US":
                    statusCodeDescription = "Unable to sell - vendor cannot accept request, have waitlisted";
                    break;
                case "UU":
                    statusCodeDescription = "Unable - vendor cannot confirm, have waitlisted";
                    break;
                case "AK":
                    statusCodeDescription = "Confirmed outside Elsavan system - no message sent when cancelled";
                    break;
                case "AL":
                    statusCodeDescription = "Waitlisted outside Elsavan system - no message sent when cancelled";
                    break;
                case "BK":
                    statusCodeDescription = "Booked outside Elsavan system - messages still sent and received";
                    break;
                case "BL":
                    statusCodeDescription = "Waitlisted outside Elsavan system - messages still sent and received";
                    break;
                case "BN":
                    statusCodeDescription = "Requested outside Elsavan system - messages still sent and received";
                    break;
                case "HK":
                    statusCodeDescription = "Holds confirmed";
                    break;
                case "HL":
                    statusCodeDescription = "Holds waitlisted";
                    break;
                case "HN":
                    statusCodeDescription = "Have requested";
                    break;
                default:
                    statusCodeDescription = string.Empty;
                    break;
            }

            return statusCodeDescription;
        }

        /// <summary>
        /// Get Credit Card Code
        /// </summary>
        /// <param name="cardType">Credit Card Code</param>
        /// <returns>Credit Card Code per Provider</returns>
        internal static string getCreditsCarsCode(CreditCardIssuer cardType)
        {
            // An issuer outside the eight listed cases returns empty, and the card strings built
            // from it then start directly with the number.
            string cardTypeCode = string.Empty;
            switch (cardType)
            {
                case CreditCardIssuer.AmericanExpress:
                    cardTypeCode = "AX";
                    break;
                case CreditCardIssuer.AirPlus:
                    cardTypeCode = "TP";
                    break;
                case CreditCardIssuer.DinersClub:
                    cardTypeCode = "DC";
                    break;
                case CreditCardIssuer.Discover:
                    cardTypeCode = "DS";
                    break;
                case CreditCardIssuer.Jcb:
                    cardTypeCode = "JC";
                    break;
                case CreditCardIssuer.MasterCard:
                    cardTypeCode = "MC";
                    break;
                case CreditCardIssuer.CarteBlanche:
                    cardTypeCode = "CA";
                    break;
                case CreditCardIssuer.VisaCard:
                    cardTypeCode = "VI";
                    break;
                default:
                    cardTypeCode = string.Empty;
                    break;
            }

            return cardTypeCode;
        }

        /// <summary>
        /// Converts a date to BYearCmpleto DateDDMMMYY string
        /// </summary>
        /// <param name="birthDay">Date to Convert</param>
        /// <returns>Date Formated DdMMMYY</returns>
        internal static string formatedBDay(DateTime? birthDay)
        {
            // Builds day, en-US month and the year minus its first two digits, e.g. 7 July in a
            // year ending 85 gives 07JUL85. The argument must hold a value, since .Value on an
            // empty nullable throws InvalidOperationException.
            return birthDay.Value.Day.ToString("00") + birthDay.Value.ToString("MMM", new CultureInfo("en-US")).ToUpper() + birthDay.Value.Year.ToString().Substring(2);
        }

        /// <summary>
        /// Converts a date to OnlyTime HHmm string
        /// </summary>
        /// <param name="date">Date to Convert</param>
        /// <returns>Date Formated HHmm</returns>
        internal static string formatedTime(DateTime date)
        {
            // Hour in 24-hour form and minute, each zero-padded, with no separator: 9:05 gives
            // 0905 and 21:30 gives 2130.
            return date.Hour.ToString("00") + date.Minute.ToString("00");
        }

        /// <summary>
        /// Removes white spaces from a string
        /// </summary>
        /// <param name="sline">string to modify</param>
        /// <returns>sline without white spaces</returns>
        internal static string withoutSpaces(string sline)
        {
            string BlankString = string.Empty;
            // \s+ matches every run of whitespace, including tabs and line breaks, so "AB 12\tC"
            // becomes "AB12C".
            BlankString = System.Text.RegularExpressions.Regex.Replace(sline, @"\s+", string.Empty);
            return BlankString;
        }

        /// <summary>
        /// CreditCard Extensions Method: Gets the provider code with the card number and the format expires date of the card
        /// </summary>
        /// <param name="creditCard">Credit Card Info</param>
        /// <returns>Card Guarantee Information </returns>
        internal static string GetCardInformation(this CreditCard creditCard)
        {
            string cardType = getCreditsCarsCode(creditCard.Issuer);
            // The layout is issuer prefix + full number + EXP + two-digit month + year padded to
            // at least two digits. For example, a Visa with month 3 and year 27 gives
            // VI<number>EXP0327. Invariant formatting keeps the digits culture-independent.
            string cardGuarantee = cardType + creditCard.CardNumber + "EXP" + creditCard.ExpiryMonth.ToString("00", NumberFormatInfo.InvariantInfo) + creditCard.ExpiryYear.ToString("00", NumberFormatInfo.InvariantInfo);

            return cardGuarantee;
        }

        /// <summary>
        /// Gets the provider code with the MaskedCreditCard
        /// </summary>
        /// <param name="creditCard">Credit Card Info</param>
        /// <returns>Masked Card Guarantee Information </returns>
        internal static string GetCardComprobationInformation(this CreditCard creditCard)
        {
            string cardType = getCreditsCarsCode(creditCard.Issuer);
            // Keeps the first digit, writes eleven zeros and keeps everything from index 12 on, so
            // a 16-digit number stays 1 + 11 + 4 = 16 characters long. The number needs at least
            // 12 characters, or Substring(12) throws ArgumentOutOfRangeException.
            string maskedCreditCardNumber = creditCard.CardNumber.Substring(0, 1)
                + "00000000000"
                + creditCard.CardNumber.Substring(12);
            // Same layout as GetCardInformation but with the masked number;
            // GetSegmentIntoBookingFile compares this string exactly against a segment's GT
            // keyword.
            string cardGuarantee = cardType + maskedCreditCardNumber + "EXP" + creditCard.ExpiryMonth.ToString("00",
                NumberFormatInfo.InvariantInfo) + creditCard.ExpiryYear.ToString("00", NumberFormatInfo.InvariantInfo);

            return cardGuarantee;
        }

        /// <summary>
        /// FrequestHoterGuest Extensions Method: Gets the provider code with the GuestNumber
        /// </summary>
        /// <param name="frequentHoteGuest">Frequent Guest Info</param>
        /// <returns>Frequent Guest Information </returns>
        internal static string GetFrequestGuestNumber(this FrequentHotelGuest frequentHoteGuest)
        {
            string providerCode = string.Empty;
            // A missing vendor leaves the prefix empty, so the result is just the guest number.
            // Otherwise the vendor code and number are joined with no separator, e.g. XY and 12345
            // give XY12345.
            if (frequentHoteGuest.Vendor != null)
                providerCode = frequentHoteGuest.Vendor.Code;

            return providerCode + frequentHoteGuest.GuestNumber;
        }
        #endregion
    }
}
