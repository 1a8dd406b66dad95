/*
 * Static lookups that turn travel enums and codes into short codes or fixed upper-case text. Each
 * method is an independent switch with no shared state. A value without a case falls through to
 * the empty string set before the switch rather than throwing; the passenger type description is
 * the only lookup handed off to PassengerTypeCode.
 */
using System;
using Fenvato.TravelData;

namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// Provides translations for travel codes e.g. Credit Card Issuers, Passenger Type Codes (PTC) and Fare Filing Causes of Error.
    /// </summary>
    public class TravelCodeTranslator
    {
        public static string GetCreditCardCode(CreditCardIssuer issuer)
        {            
            // The switch has no default, so this empty string is what any issuer without a case
            // returns.
            string code = string.Empty;
            switch (issuer) {
                case CreditCardIssuer.AmericanExpress:
                    code = "AX";
                    break;
                case CreditCardIssuer.AirPlus:
                    code = "TP";
                    break;
                case CreditCardIssuer.DinersClub:
                    code = "DC";
                    break;
                case CreditCardIssuer.Discover:
                    code = "DS";
                    break;
                case CreditCardIssuer.Jcb:
                    code = "JC";
                    break;
                case CreditCardIssuer.MasterCard:
                    code = "MC";
                    break;
                case CreditCardIssuer.MasterCardAccessEuroCard:
                    code = "CA";
                    break;
                case CreditCardIssuer.VisaCard:
                    code = "VI";
                    break;
                // NotSpecified is listed but gives the same empty string as an unmatched issuer.
                case CreditCardIssuer.NotSpecified:
                    code = string.Empty;
                    break;
            }
            return code;
        }

        /// <summary>
        /// Passes -1 as the age, which makes a child come out as CNN.
        /// </summary>
        public static string GetPassengerTypeCode(PassengerType passengerType, string specificPassengerTypeCode) {
            return GetPassengerTypeCode(passengerType, specificPassengerTypeCode, -1);
        }

        /// <summary>
        /// Only PassengerTypeCode reads specificPassengerTypeCode, and only Child reads
        /// passengerAge; any other passenger type without a case returns the empty string.
        /// </summary>
        public static string GetPassengerTypeCode(PassengerType passengerType, string specificPassengerTypeCode, int passengerAge)
        {
            string code = string.Empty;
            switch (passengerType)
            {
                case PassengerType.Adult:
                    code = "ADT";
                    break;
                case PassengerType.Child:
                    // An age of zero or more gives C plus the age padded to two digits: 7 gives
                    // C07 and 12 gives C12. PadLeft never truncates, so 100 gives C100. Any
                    // negative age falls back to CNN.
                    if (passengerAge > -1) {
                        code = "C" + passengerAge.ToString().PadLeft(2, '0');
                    } else {
                        code = "CNN";
                    }
                    break;
                case PassengerType.Infant:
                    code = "INF";
                    break;
                case PassengerType.PassengerTypeCode:
                    // A null specific code leaves the empty string.
                    if (specificPassengerTypeCode != null) code = specificPassengerTypeCode;
                    break;
            }

            return code;
        }

        //-Get PTC Description
        public static string GetPassengerTypeCodeDescription(string PTC)
        {
            // The description comes entirely from PassengerTypeCode; this method only wraps its
            // construction.
            PassengerTypeCode ptc=new PassengerTypeCode(PTC);
            return ptc.Description;
        }

        /// <summary>
        /// Gets Global Indicator Description 
        /// </summary>
        /// <param name="globalIndicator">Global Indicator Code</param>
        /// <returns>Global Indicator Description</returns>
        public static string GetGlobalIndicatorDescription(String globalIndicator)
        {
            string result = String.Empty;
            // Matching is exact and case-sensitive, so lower-case, unknown or null codes give the
            // empty string without an exception.
            switch (globalIndicator)
            {
                case "AF":
                    result = "VIA AFRICA";
                    break;
                case "AP":
                    result = "VIA ATLANTIC PACIFIC";
                    break;
                case "AT":
                    result = "VIA ATLANTIC";
                    break;
                case "DI":
                    // Multi-part descriptions contain \n line breaks and leading spaces that line
                    // up their lettered and numbered notes.
                    result = "A) BETWEEN USSR AND SOUTH EAST ASIA/JAPAN/KOREA\n\n" +
                             "   NOTE - I) NOT VIA NON STOP FLIGHTS BETWEEN\n" +
                             "             MOSCOW AND JAPAN/KOREA\n\n" +
                             "         II) NOT VIA EUROPE (EXCLUDING USSR)\n" +
                             "             AND/OR MIDDLE EAST\n\n" +
                             "B) BETWEEN MOSCOW AND SOUTH WEST PACIFIC\n\n" +
                             "   NOTE - NOT VIA EUROPE/MIDDLE EAST";
                    break;
                case "DU":
                    result = "VIA NON-STOP FLIGHTS BETWEEN MOSCOW AND POINTS IN\n" +
                             "JAPAN/KOREA";
                    break;
                case "EH":
                    result = "WITHIN THE EASTERN HEMISPHERE";
                    break;
                case "EM":
                    result = "VIA EUROPE-MIDDLE EAST";
                    break;
                case "EU":
                    result = "VIA EUROPE";
                    break;
                case "FE":
                    result = "BETWEEN MOW AND POINTS IN AREA 3 (NOT VIA SIBERIA)";
                    break;
                case "ME":
                    result = "MIDDLE EAST (OTHER THAN ADEN)";
                    break;
                case "NP":
                    result = "VIA NORTH OR CENTRAL PACIFIC";
                    break;
                case "PA":
                    result = "VIA SOUTH / CENTRAL OR NORTH PACIFIC";
                    break;
                case "PN":
                    result = "VIA PACIFIC AND VIA NORTH AMERICA";
                    break;
                case "PO":
                    result = "VIA NORTH POLAR ROUTE";
                    break;
                case "SA":
                    result = "VIA SOUTH ATLANTIC IN BOTH DIRECTIONS";
                    break;
                case "SN":
                    result = "VIA SOUTH ATLANTIC IN AT LEAST ONE DIRECTION\n" +
                             "I.E. OTHER DIRECTION MAY BE VIA NORTH/MID ATLANTIC";
                    break;
                case "SP":
                    result = "VIA SOUTH POLAR";
                    break;
                case "TS":
                    result = "A) VIA NON-STOP FLIGHTS BETWEEN USSR AND JAPAN/KOREA\n" +
                             "B) VIA NON-STOP FLIGHTS BETWEEN EUROPE AND JAPAN/KOREA";
                    break;
                case "WH":
                    result = "WITHIN THE WESTERN HEMISPHERE";
                    break;
            }
            return result;
        }

        

        public static string GetFareFilingFailureReason(FareFilingCauseOfError error)
        {
            // The local is named code, but it holds the display text; any cause without a case
            // returns the empty string.
            string code = string.Empty;
            switch (error)
            {
                case FareFilingCauseOfError.AgentNotAllowedFullGuarantee:
                    code = "AGENT NOT ALLOWED FULL GUARANTEE";
                    break;
                case FareFilingCauseOfError.BaseFareExceedsSpaceOnTicket:
                    code = "BASE FARE EXCEEDS SPACE ON TICKET";
                    break;
                case FareFilingCauseOfError.BookingDateOverride:
                    code = "BOOKING DATE OVERRIDE";
                    break;
                case FareFilingCauseOfError.ClassOverride:
                    code = "CLASS OVERRIDE";
                    break;
                case FareFilingCauseOfError.CurrenciesDoesNotMatch:
                    code = "CURRENCY MISMATCH";
                    break;
                case FareFilingCauseOfError.FareNeedsRebooking:
                    code = "NEED REBOOK";
                    break;
                case FareFilingCauseOfError.ItineraryIsAmendedAndNotFiled:
                    code = "AMENDED ITINERARY";
                    break;
                case FareFilingCauseOfError.MarriageLogic:
                    code = "MARRIAGE LOGIC";
                    break;
                case FareFilingCauseOfError.MultiplePassengerTypeCodesOnNetFare:
                    code = "MULTIPLE PASSENGER TYPE CODES ON NET FARE";
                    break;
                case FareFilingCauseOfError.NeedPlatingCarrier:
                    code = "NEED PLATING CARRIER";
                    break;
                case FareFilingCauseOfError.NoNamesInBookingFile:
                    code = "NEED NAMES";
                    break;
                case FareFilingCauseOfError.NumberOfDecimalsDoNotMatch:
                    code = "NUMBER OF DECIMALS MISMATCH";
                    break;
                case FareFilingCauseOfError.OpenSegment:
                    code = "OPEN SEGMENT";
                    break;
                case FareFilingCauseOfError.PassengersDoesNotMatchPassengerInBookingFile:
                    code = "PASSENGER MISMATCH";
                    break;
                case FareFilingCauseOfError.PrivateFareTourCodeMismatch:
                    code = "PRIVATE FARE TOUR CODE MISMATCH";
                    break;
                case FareFilingCauseOfError.PseudoCodeItinerary:
                    code = "PSEUDO ITINERARY";
                    break;
                case FareFilingCauseOfError.ReturnTripSpecified:
                    code = "RETURN TRIP";
                    break;
                case FareFilingCauseOfError.TicketingDate:
                    code = "TICKET DATE";
                    break;
                case FareFilingCauseOfError.TicketingModifier:
                    code = "TICKET MODIFIER";
                    break;
                case FareFilingCauseOfError.TooManyTaxes:
                    code = "TOO MANY TAXES";
                    break;
            }

            return code;
        }
    }
}
