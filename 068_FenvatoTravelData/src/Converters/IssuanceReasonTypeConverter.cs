/*
 * Converts between IssuanceReasonType and one-letter codes kept in private constants that both
 * directions share. ToCode never returns null and uses the AirTransportation code for values
 * without a case. ToIssuanceReasonType is stricter and returns null for anything it cannot match.
 */
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    public static class IssuanceReasonTypeConverter
    {
        #region CONSTANTS

        /// <summary>
        /// The letters run "A" to "G" and then skip to "I". The parse switch uses these constants
        /// as its labels, so any new code must be a distinct single character to get past the
        /// length check.
        /// </summary>
        private const string _airTransportationCode = "A";
        private const string _surfaceTransportationCode = "B";
        private const string _baggageCode = "C";
        private const string _financialImpactCode = "D";
        private const string _airportServicesCode = "E";
        private const string _merchandiseCode = "F";
        private const string _inflightServicesCode = "G";
        private const string _individualAirlineUseCode = "I";

        #endregion

        #region METHODS

        public static string ToCode(IssuanceReasonType issuanceReasonType)
        {
            switch (issuanceReasonType)
            {
                case IssuanceReasonType.AirTransportation:
                    return _airTransportationCode;
                case IssuanceReasonType.SurfaceTransportation:
                    return _surfaceTransportationCode;
                case IssuanceReasonType.Baggage:
                    return _baggageCode;
                case IssuanceReasonType.FinancialImpact:
                    return _financialImpactCode;
                case IssuanceReasonType.AirportServices:
                    return _airportServicesCode;
                case IssuanceReasonType.Merchandise:
                    return _merchandiseCode;
                case IssuanceReasonType.InflightServices:
                    return _inflightServicesCode;
                case IssuanceReasonType.IndividualAirlineUse:
                    return _individualAirlineUseCode;
                default:
                    // Undefined enum values are written as "A", which parses back as
                    // AirTransportation, so the original value is lost on a round trip.
                    return _airTransportationCode;
            }
        }

        public static IssuanceReasonType? ToIssuanceReasonType(string issuanceReasonTypeCode)
        {
            // Verify that issuanceReasonTypeCode is not null or horribly wrong
            if (string.IsNullOrEmpty(issuanceReasonTypeCode) || issuanceReasonTypeCode.Length > 1)
            {
                // Null, empty or multi-character input returns null here, so "AB" and "A " are
                // rejected even though each starts with a valid letter.
                return null;
            }

            // Matching is exact and case-sensitive, so "a" does not give AirTransportation.
            switch (issuanceReasonTypeCode)
            {
                case _airTransportationCode:
                    return IssuanceReasonType.AirTransportation;

                case _surfaceTransportationCode:
                    return IssuanceReasonType.SurfaceTransportation;

                case _baggageCode:
                    return IssuanceReasonType.Baggage;

                case _financialImpactCode:
                    return IssuanceReasonType.FinancialImpact;

                case _airportServicesCode:
                    return IssuanceReasonType.AirportServices;

                case _merchandiseCode:
                    return IssuanceReasonType.Merchandise;

                case _inflightServicesCode:
                    return IssuanceReasonType.InflightServices;

                case _individualAirlineUseCode:
                    return IssuanceReasonType.IndividualAirlineUse;

                default:
                    // Unlisted single letters, including "H" between the listed codes, return
                    // null.
                    return null;
            }
        }

        #endregion
    }
}
