/*
 * Converts between FeeApplicationType and one-character fee codes: the digits "1" to "5" and the
 * letters "K" and "F". Encoding falls back to the PerItem code, while decoding returns null for
 * input it cannot match.
 */
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    public class FeeApplicationTypeConverter
    {
        #region METHODS

        public static string ToCode(FeeApplicationType feeApplicationType)
        {
            switch (feeApplicationType)
            {
                case FeeApplicationType.PerOneWay:
                    return "1";

                case FeeApplicationType.PerRoundTrip:
                    return "2";

                case FeeApplicationType.PerItem:
                    return "3";
                case FeeApplicationType.PerTravel:
                    return "4";
                case FeeApplicationType.PerTicket:
                    return "5";
                case FeeApplicationType.Per1KG:
                    return "K";
                case FeeApplicationType.Per5KG:
                    return "F";
                default:
                    // Values with no case, for example an integer cast to the enum, are written as
                    // "3", which decodes back as PerItem.
                    return "3";
            }
        }

        public static FeeApplicationType? ToFeeApplicationType(string feeApplicationCode)
        {
            // Verify that feeApplicationCode is not null or horribly wrong
            if (string.IsNullOrEmpty(feeApplicationCode) || feeApplicationCode.Length > 1)
            {
                // Null, empty or longer-than-one-character input returns null before the switch,
                // so "10" gives null rather than PerOneWay.
                return null;
            }

            // Letter codes are case-sensitive: "k" and "f" reach the default and give null.
            switch (feeApplicationCode)
            {
                case "1":
                    return FeeApplicationType.PerOneWay;

                case "2":
                    return FeeApplicationType.PerRoundTrip;

                case "3":
                    return FeeApplicationType.PerItem;
                case "4":
                    return FeeApplicationType.PerTravel;
                case "5":
                    return FeeApplicationType.PerTicket;
                case "F":
                    return FeeApplicationType.Per5KG;
                case "K":
                    return FeeApplicationType.Per1KG;
                default:
                    return null;
            }
        }

        #endregion METHODS
    }
}
